/*
 * Runs the post-battle report screen. Initialize finds the screen's images, button, texts, sliders
 * and level-up effects under Canvas by enum name, lays them out from per-element DB rows, and
 * plays a result voice and sound. ParamSet then fills in the loot and portraits. For each of the
 * four party slots, it either marks the slot finished at once or starts a coroutine that fills
 * that member's experience bar step by step, raising the level and playing the level-up effect at
 * each threshold. Every slot sets its isEnd flag when done, and ButtonClickWait_Coroutine enables
 * OK once all four are set. OK commits the rewards and either jumps to a scenario label or loads
 * DungeonSearch.
 */
using CaltaDex;
using System.Collections;
using System.Collections.Generic;
using System.Linq;
using UnityEngine;
using GuildMaster;
using CaltaDex.AdvSystem;
using CaltaDex.UI;
namespace GuildMaster
{
/// <summary>
/// The lists below are filled once in Initialize and indexed by the numeric values of the enums.
/// Each enum's member order must therefore match the order in which its list is filled.
/// </summary>
public class BattleReportController : UIBaseObjectController
{
    /// <summary>
    /// A member already at this level gets "+0exp" and no bar animation in ParamSet. The bar
    /// coroutines stop on a literal 50, not on this constant.
    /// </summary>
    const int MaxLevel = 50;
    /// <summary>
    /// Set by Coroutine_LevelUP for any slot. OkButton_Click reads it to decide whether to call
    /// ResetSkillClearFlag. Nothing in this class sets it back to false.
    /// </summary>
    bool levelUpFlag = false;

    /// <summary>
    /// Each member name is both the child object name under Canvas/Image and the DB key passed to
    /// UISetupFromDB. Its numeric value is its index in uiList, so reordering members changes which
    /// image each index refers to.
    /// </summary>
    enum UIImageType
    {
        battle_bg_report,
        infometion_tab_battlereport,
        battlereport_area_success,

        battlereport_area_pset1,
        battlereport_area_pset2,
        battlereport_area_pset3,
        battlereport_area_pset4,

        battlereport_area_levelup1,
        battlereport_area_levelup2,
        battlereport_area_levelup3,
        battlereport_area_levelup4,

        battlereport_area_item1,
        battlereport_area_item2,
        battlereport_area_item3,
        battlereport_area_item4
    }
    /// <summary>
    /// Parallel component lists. Element i is the object whose name is the enum member with value
    /// i.
    /// </summary>
    List<ButtonController> buttonList = new List<ButtonController>();
    List<ImageController> uiList = new List<ImageController>();
    List<TMPro.TextMeshProUGUI> textmeshList = new List<TMPro.TextMeshProUGUI>();
    List<SliderController> sliderList = new List<SliderController>();
    /// <summary>
    /// One entry per party slot 0-3, taken from LevelUpIcon1..4. The SpriteRenderer and the
    /// Animator at the same index sit on the same ef_lvup object.
    /// </summary>
    List<SpriteRenderer> levelUpAnimatorImage = new List<SpriteRenderer>();
    List<Animator> levelUpAnimator = new List<Animator>();
    /// <summary>
    /// The 4 is only a capacity. Initialize adds four nulls so slots 0-3 can be assigned by index.
    /// A slot holds only the most recently started level-up coroutine for it.
    /// </summary>
    List<Coroutine> levelUpCoroutine = new List<Coroutine>(4);
    /// <summary>
    /// Holds the bar coroutine per slot. It stays null for empty, excluded or max-level slots,
    /// which OnDestroy skips.
    /// </summary>
    List<Coroutine> addGaugeCoroutine = new List<Coroutine>(4);
    enum ButtonType
    {
        battlereport_btn_ok,
    }

    /// <summary>
    /// Bar n shows the experience progress of party slot n, as a rounded percentage of the current
    /// level's span.
    /// </summary>
    enum SliderType
    {
        battlereport_bg_bar1,
        battlereport_bg_bar2,
        battlereport_bg_bar3,
        battlereport_bg_bar4
    }
    /// <summary>
    /// exp1-4 show the experience gained per slot. The last three show the battle totals.
    /// </summary>
    enum TextMeshType
    {
        battlereport_area_exp1,
        battlereport_area_exp2,
        battlereport_area_exp3,
        battlereport_area_exp4,
        battlereport_area_money,
        battlereport_area_ore,
        battlereport_area_quartz,

    }

    /// <summary>
    /// Completion flag for slot 1. Set by ParamSet when the slot needs no animation, or by AddGage
    /// when its loop ends. isEnd02-04 do the same for slots 2-4, and ButtonClickWait_Coroutine
    /// waits on all four.
    /// </summary>
    bool isEnd01 = false;
    bool isEnd02 = false;
    bool isEnd03 = false;
    bool isEnd04 = false;

    /// <summary>
    /// Path prefix for sprites and for UISetupFromDB on images and buttons. Text setup does not use
    /// it.
    /// </summary>
    private readonly string directory = "battle/";

    /// <summary>
    /// Per-slot covers over the portraits, shown by ParamSet only for members whose conditionStatus
    /// is 1.
    /// </summary>
    List<ImageController> blackPanel = new List<ImageController>();

    /// <summary>
    /// Must run before ParamSet and the coroutines, because every list they index is filled here.
    /// </summary>
    public void Initialize()
    {
        StatusManager.isGameDisplay = true;
        AudioManager.Instance.ForcedStopBGM();
        // Pre-fills four null handles so ParamSet can assign addGaugeCoroutine[0..3] by index and
        // OnDestroy can test each one.
        for (int i = 0; i < 4; i++)
        {
            addGaugeCoroutine.Add(null);
        }


        var uiRoot = FindChild(gameObject, "Canvas/Image").transform;
        var blackRoot = FindChild(gameObject, "Canvas/BlackPanel").transform;
        for (int i = 0; i < uiRoot.childCount; i++)
        {
            // Looks children up by the enum name at index i, not by child position. uiList[i]
            // therefore matches UIImageType value i, as long as the node has one child per enum
            // member.
            uiList.Add(FindChild(uiRoot.gameObject, typeof(UIImageType).GetEnumName(i)).GetComponent<ImageController>());

            DBUtility_GuildMaster.Instance.UISetupFromDB(uiList[i], directory, typeof(UIImageType).GetEnumName(i));

        }
        for (int i = 0; i < 4; i++)
        {
            // Panel objects are named after their portrait plus "_black". The resulting indices
            // 0-3 line up with slots 1-4.
            blackPanel.Add(FindChild(blackRoot.gameObject, "battlereport_area_pset" + (i + 1) + "_black").GetComponent<ImageController>());
        }

        // Each black panel sits exactly over its portrait.
        blackPanel[0].SetPosition(uiList[(int)UIImageType.battlereport_area_pset1].GetPosition());
        blackPanel[1].SetPosition(uiList[(int)UIImageType.battlereport_area_pset2].GetPosition());
        blackPanel[2].SetPosition(uiList[(int)UIImageType.battlereport_area_pset3].GetPosition());
        blackPanel[3].SetPosition(uiList[(int)UIImageType.battlereport_area_pset4].GetPosition());

        // Size comes from the portrait's DB row, so each cover matches the area of the portrait it
        // is moved onto.
        blackPanel[0].SetSize(DataBaseHolder_GuildMaster.Instance.GetGUigis("battlereport_area_pset1").areawidth, DataBaseHolder_GuildMaster.Instance.GetGUigis("battlereport_area_pset1").areaheight);
        blackPanel[1].SetSize(DataBaseHolder_GuildMaster.Instance.GetGUigis("battlereport_area_pset2").areawidth, DataBaseHolder_GuildMaster.Instance.GetGUigis("battlereport_area_pset2").areaheight);
        blackPanel[2].SetSize(DataBaseHolder_GuildMaster.Instance.GetGUigis("battlereport_area_pset3").areawidth, DataBaseHolder_GuildMaster.Instance.GetGUigis("battlereport_area_pset3").areaheight);
        blackPanel[3].SetSize(DataBaseHolder_GuildMaster.Instance.GetGUigis("battlereport_area_pset4").areawidth, DataBaseHolder_GuildMaster.Instance.GetGUigis("battlereport_area_pset4").areaheight);

        // All covers start hidden. ParamSet shows only those for excluded members.
        blackPanel[0].SetActive(false);
        blackPanel[1].SetActive(false);
        blackPanel[2].SetActive(false);
        blackPanel[3].SetActive(false);


        var buttonRoot = FindChild(gameObject, "Canvas/Button").transform;
        for (int i = 0; i < buttonRoot.childCount; i++)
        {
            // Each button gets its DB layout, plus a cursor sound on enter and a click sound on
            // release, both keyed by the button's name.
            buttonList.Add(FindChild(buttonRoot.gameObject, typeof(ButtonType).GetEnumName(i)).GetComponent<ButtonController>());
            DBUtility_GuildMaster.Instance.UISetupFromDB(buttonList[i], directory, typeof(ButtonType).GetEnumName(i));
            // The name goes into a fresh local per iteration, so each lambda captures its own
            // button's name rather than a shared loop variable.
            var enterSe = typeof(ButtonType).GetEnumName(i);
            buttonList[i].onEnter.AddListener(() => { NormalButtonSelect(enterSe); });
            var upSe = typeof(ButtonType).GetEnumName(i);
            buttonList[i].onUp.AddListener(() => { NormalButtonClick(upSe); });
        }
        // Added after the generic click-sound listener, so a release triggers both the sound and
        // the scene change.
        buttonList[(int)ButtonType.battlereport_btn_ok].onUp.AddListener(OkButton_Click);

        //初期は押せない
        buttonList[(int)ButtonType.battlereport_btn_ok].SetInteractive(false);

        var textRoot = FindChild(gameObject, "Canvas/Text").transform;
        for (int i = 0; i < textRoot.childCount; i++)
        {
            // Text nodes use the same name-to-index mapping as the images. Their DB setup call
            // takes no directory.
            textmeshList.Add(FindChild(textRoot.gameObject, typeof(TextMeshType).GetEnumName(i)).GetComponent<TMPro.TextMeshProUGUI>());
            DBUtility_GuildMaster.Instance.UISetupFromDB(textmeshList[i], typeof(TextMeshType).GetEnumName(i));
        }

        var sliderRoot = FindChild(gameObject, "Canvas/Slider").transform;
        for (int i = 0; i < sliderRoot.childCount; i++)
        {
            sliderList.Add(FindChild(sliderRoot.gameObject, typeof(SliderType).GetEnumName(i)).GetComponent<SliderController>());
            // The slider components are prepared before their position, sprites and size are
            // overridden from the DB below.
            sliderList[i].SetupComponent(string.Empty);

            var posX = DataBaseHolder_GuildMaster.Instance.GetGUigis(typeof(SliderType).GetEnumName(i)).disp_x;
            var posY = DataBaseHolder_GuildMaster.Instance.GetGUigis(typeof(SliderType).GetEnumName(i)).disp_y;
            sliderList[i].SetPosition(posX, posY);

            // Hides the drag handle so the bar can only be driven by SetValue.
            FindChild(sliderList[i].gameObject, "Slider/Handle Slide Area").gameObject.SetActive(false);

            var index = i + 1;
            // The background sprite comes from the bar row's module name. The fill sprite and the
            // fill size come from the matching battlereport_area_gage row with the same number.
            var module = DataBaseHolder_GuildMaster.Instance.GetGUigis("battlereport_bg_bar" + (index)).modulename;
            // The ResourceManager is found by object name on each pass. A scene object with that
            // name must exist.
            var resourceManager = GameObject.Find("ResourceManager").GetComponent<ResourceManager>();



            sliderList[i].transform.Find("Slider/Background").GetComponent<UnityEngine.UI.Image>().sprite = resourceManager.GetSprite(directory + module);
            var gageModule = DataBaseHolder_GuildMaster.Instance.GetGUigis("battlereport_area_gage" + (index)).modulename;
            sliderList[i].transform.Find("Slider/Fill Area/Fill").GetComponent<UnityEngine.UI.Image>().sprite = resourceManager.GetSprite(directory + gageModule);
            // Bars start empty. The AddGage coroutines later set them to values on a 0-100 scale.
            sliderList[i].SetValue(0);
            sliderList[i].SliderComponent.GetComponent<RectTransform>().sizeDelta = new Vector2(DataBaseHolder_GuildMaster.Instance.GetGUigis("battlereport_area_gage" + (index)).areawidth, DataBaseHolder_GuildMaster.Instance.GetGUigis("battlereport_area_gage" + (index)).areaheight);
        }

        var canvas = FindChild(gameObject, "Canvas");

        // The same steps repeat for icons 1-4. Each block activates nothing, registers one
        // animator and one renderer, and reserves one level-up coroutine handle. This gives
        // levelUpCoroutine exactly four entries for indices 0-3.
        var levelUpAnimator1 = canvas.transform.Find("LevelUpIcon1/ef_lvup").GetComponent<Animator>();
        levelUpAnimator1.gameObject.SetActive(false);
        levelUpAnimator.Add(levelUpAnimator1);

        var levelUpAnimatorImage1 = canvas.transform.Find("LevelUpIcon1/ef_lvup").GetComponent<SpriteRenderer>();
        levelUpAnimatorImage1.gameObject.SetActive(false);
        levelUpAnimatorImage.Add(levelUpAnimatorImage1);

        levelUpCoroutine.Add(null);

        var levelUpAnimator2 = canvas.transform.Find("LevelUpIcon2/ef_lvup").GetComponent<Animator>();
        levelUpAnimator2.gameObject.SetActive(false);
        levelUpAnimator.Add(levelUpAnimator2);

        var levelUpAnimatorImage2 = canvas.transform.Find("LevelUpIcon2/ef_lvup").GetComponent<SpriteRenderer>();
        levelUpAnimatorImage2.gameObject.SetActive(false);
        levelUpAnimatorImage.Add(levelUpAnimatorImage2);

        levelUpCoroutine.Add(null);

        var levelUpAnimator3 = canvas.transform.Find("LevelUpIcon3/ef_lvup").GetComponent<Animator>();
        levelUpAnimator3.gameObject.SetActive(false);
        levelUpAnimator.Add(levelUpAnimator3);

        var levelUpAnimatorImage3 = canvas.transform.Find("LevelUpIcon3/ef_lvup").GetComponent<SpriteRenderer>();
        levelUpAnimatorImage3.gameObject.SetActive(false);
        levelUpAnimatorImage.Add(levelUpAnimatorImage3);

        levelUpCoroutine.Add(null);

        var levelUpAnimator4 = canvas.transform.Find("LevelUpIcon4/ef_lvup").GetComponent<Animator>();
        levelUpAnimator4.gameObject.SetActive(false);
        levelUpAnimator.Add(levelUpAnimator4);

        var levelUpAnimatorImage4 = canvas.transform.Find("LevelUpIcon4/ef_lvup").GetComponent<SpriteRenderer>();
        levelUpAnimatorImage4.gameObject.SetActive(false);
        levelUpAnimatorImage.Add(levelUpAnimatorImage4);

        levelUpCoroutine.Add(null);

        // Sizes the level-up overlay images from DB layout rows looked up by enum name. These
        // images are shown later by Coroutine_LevelUP.
        var levelUpIndex1 = (int)UIImageType.battlereport_area_levelup1;
        var levelUpName1 = typeof(UIImageType).GetEnumName(levelUpIndex1);
        var levelUpUigis1 = DataBaseHolder_GuildMaster.Instance.GetGUigis(levelUpName1);
        uiList[(int)UIImageType.battlereport_area_levelup1].SetSize(new Vector2(levelUpUigis1.areawidth, levelUpUigis1.areaheight));
        var levelUpIndex2 = (int)UIImageType.battlereport_area_levelup1;
        var levelUpName2 = typeof(UIImageType).GetEnumName(levelUpIndex2);
        var levelUpUigis2 = DataBaseHolder_GuildMaster.Instance.GetGUigis(levelUpName2);
        uiList[(int)UIImageType.battlereport_area_levelup2].SetSize(new Vector2(levelUpUigis2.areawidth, levelUpUigis2.areaheight));

        var levelUpIndex3 = (int)UIImageType.battlereport_area_levelup1;
        var levelUpName3 = typeof(UIImageType).GetEnumName(levelUpIndex3);
        var levelUpUigis3 = DataBaseHolder_GuildMaster.Instance.GetGUigis(levelUpName3);
        uiList[(int)UIImageType.battlereport_area_levelup3].SetSize(new Vector2(levelUpUigis3.areawidth, levelUpUigis3.areaheight));
        var levelUpIndex4 = (int)UIImageType.battlereport_area_levelup1;
        var levelUpName4 = typeof(UIImageType).GetEnumName(levelUpIndex4);
        var levelUpUigis4 = DataBaseHolder_GuildMaster.Instance.GetGUigis(levelUpName4);
        uiList[(int)UIImageType.battlereport_area_levelup4].SetSize(new Vector2(levelUpUigis4.areawidth, levelUpUigis4.areaheight));

        // Shuffles the recorded result voices by ordering them on random GUIDs, then picks an
        // index with UnityEngine.Random.Range. The int overload excludes its upper bound.
        List<DungeonSaveData.T_ResultVoice> rmvoices = DungeonManager.Instance.t_resultVoice.OrderBy((x) => System.Guid.NewGuid()).ToList();
        var rand = UnityEngine.Random.Range(0, rmvoices.Count - 1);

        // A voice is played on SE channel 0 only when at least one was recorded.
        if (rmvoices.Count != 0)
        {
            string voiceName = rmvoices[rand].resultVoice;

            AudioManager.Instance.SeSetUp_ForGame(voiceName,0);
            AudioManager.Instance.PlaySE(0);
        }

        // Channel 5 is used for this sound. Level-up sounds use channels 1-4, so they do not cut
        // it off.
        SelectChannelSysSePlay(5, "result_battle");

        // ParamSet may set some isEnd flags synchronously. Those flags are then already set when
        // the waiter below first checks.
        ParamSet();

        StartCoroutine(ButtonClickWait_Coroutine());
    }


    /// <summary>
    /// Plays the DB row's cursor sound on system SE channel 0. Returns without sound when the name
    /// has no DB row.
    /// </summary>
    void NormalButtonSelect(string buttonUigisStr)
    {
        string uigisName = buttonUigisStr;
        G_Uigis status = DataBaseHolder_GuildMaster.Instance.GetGUigis(uigisName);

        if (status == null)
        {
            return;
        }

        AudioManager.Instance.SysSeSetUp_ForGame(status.snd_cursor, 0);
        AudioManager.Instance.PlaySysSE(0);
    }

    /// <summary>
    /// Like NormalButtonSelect, but plays the row's click sound.
    /// </summary>
    void NormalButtonClick(string buttonUigisStr)
    {
        string uigisName = buttonUigisStr;
        G_Uigis status = DataBaseHolder_GuildMaster.Instance.GetGUigis(uigisName);

        if (status == null)
        {
            return;
        }

        AudioManager.Instance.SysSeSetUp_ForGame(status.snd_click, 0);
        AudioManager.Instance.PlaySysSE(0);
    }
    /// <summary>
    /// Plays the system sound registered under taskName on the given channel. The adventure-system
    /// DB is used only as an existence check, and nothing plays when the name is missing there.
    /// </summary>
    void SelectChannelSysSePlay(int channel, string taskName)
    {
        var dh = GameManager.Instance.AdvSystemCore.DatabaseHolder;

        var sysse = dh.GetSysSEDB(taskName);

        if (sysse == null)
        {
            return;
        }

        AudioManager.Instance.SysSeSetUp_ForGame(taskName, channel);

        AudioManager.Instance.PlaySysSE(channel);
    }

    /// <summary>
    /// Animates slot 1's experience bar from memberChara.nowExpValue up to totalExp, one step per
    /// frame. It raises the level through CharaParam.LevelUp whenever a threshold is crossed. It
    /// works on memberChara directly and re-reads its level and next threshold every frame, so
    /// progress made by LevelUp is picked up on the next pass.
    /// </summary>
    IEnumerator AddGage(CharaStatus.S_MemberChara memberChara, int totalExp, int nextExp, int nowExp, int level, int id) {

		// The step size depends on the remaining experience. For example, 2500 remaining is above
		// 1000 but not above 10000, so it rises 100 per frame and fills in about 25 frames. 100 or
		// less moves 1 per frame.
		int t = 1;
		if (totalExp - memberChara.nowExpValue > 10000) {
			t = 1000;
		}
		else if (totalExp - memberChara.nowExpValue > 1000) {
			t = 100;
		}else if (totalExp - memberChara.nowExpValue > 100) {
			t = 5;
		}

		// The growth type of the DB character with this id is combined with a level to form the
		// key for the experience table.
		var groeType = DataBaseHolder_GuildMaster.Instance.GetCharactor().Find(x => x.id == id).growtype;
		int upExp = memberChara.nowExpValue;
		int exp_old = 0;
		var oldLevel = memberChara.nowLevel;

		// At level 1, exp_old stays 0, so the span starts at zero. Otherwise exp_old is the table
		// value for the previous level.
		if (memberChara.nowLevel > 1) {
			oldLevel = memberChara.nowLevel - 1;
			var old = groeType + oldLevel;
			exp_old = DataBaseHolder_GuildMaster.Instance.GetExperience(old).expvalue;
		}
		var nextExpValue = memberChara.nextExpValue;

		var now = groeType + memberChara.nowLevel;
		var exp_now = DataBaseHolder_GuildMaster.Instance.GetExperience(now).expvalue;
		// The bar shows progress within the current level. For example, with exp_old 100, exp_now
		// 250 and upExp 175: up 75 / exp 150 * 100 = 50.
		var exp = exp_now - exp_old;
		var up = upExp - exp_old;
		float temp1 = ((float)up / (float)exp) * (float)100;
		int gauge = Mathf.RoundToInt(temp1);

		CharaParam skill = new CharaParam();

		// Ends when level 50 is reached or when upExp catches up with totalExp. Each pass waits
		// for the end of the frame, so the bar visibly climbs.
		while (true) {

			if (memberChara.nowLevel == 50) {
				break;
			}
			// Adds the step before recomputing, so the first displayed value is already one step
			// ahead of the starting experience.
			upExp += t;
			oldLevel = memberChara.nowLevel - 1;
			nextExpValue = memberChara.nextExpValue;
			if (memberChara.nowLevel > 1) {
				var old = groeType + oldLevel;
				exp_old = DataBaseHolder_GuildMaster.Instance.GetExperience(old).expvalue;
			}
			now = groeType + memberChara.nowLevel;
			exp_now = DataBaseHolder_GuildMaster.Instance.GetExperience(now).expvalue;
			exp = exp_now - exp_old;
			up = upExp - exp_old;
			temp1 = ((float)up / (float)exp) * (float)100;
			gauge = Mathf.RoundToInt(temp1);

			// When a threshold is reached, upExp is clamped to it and the bar drops to 0. LevelUp
			// is handed the threshold value, and the slot's level-up effect starts.
			if (upExp >= nextExpValue) {
				upExp = nextExpValue;
				gauge = 0;
				skill.LevelUp(memberChara, nextExpValue);
                // A second level-up in the same run overwrites this handle, while the earlier
                // effect coroutine keeps running.
                levelUpCoroutine[0] = StartCoroutine(Coroutine_LevelUP(0, (int)UIImageType.battlereport_area_levelup1));
                // Re-read after LevelUp so the next comparison uses whatever threshold LevelUp
                // left in memberChara.
                nextExpValue = memberChara.nextExpValue;
			}
			else {
				// Below a threshold, the overshoot past totalExp is clamped so the stored
				// experience never exceeds the amount earned. The value is then written back to
				// memberChara.
				if (totalExp <= upExp) {
					upExp = totalExp;
				}
				memberChara.nowExpValue = upExp;
			}
			// Exits before SetValue, so the frame that reaches totalExp does not update the bar.
			if (totalExp <= upExp) {
				break;
			}
			sliderList[(int)SliderType.battlereport_bg_bar1].SetValue(gauge);
			yield return new WaitForEndOfFrame();
		}
		// Marks slot 1 done whichever condition ended the loop.
		isEnd01 = true;
		yield return null;
	}

	/// <summary>
	/// Same steps as AddGage for slot 2. It drives bar 2, starts level-up effect 1 with overlay
	/// levelup2, and sets isEnd02.
	/// </summary>
	IEnumerator AddGage2(CharaStatus.S_MemberChara memberChara, int totalExp, int nextExp, int nowExp, int level, int id) {

		int t = 1;
		if (totalExp - memberChara.nowExpValue > 10000) {
			t = 1000;
		}
		else if (totalExp - memberChara.nowExpValue > 1000) {
			t = 100;
		} else if (totalExp - memberChara.nowExpValue > 100) {
			t = 5;
		}
		var groeType = DataBaseHolder_GuildMaster.Instance.GetCharactor().Find(x => x.id == id).growtype;
		int upExp = memberChara.nowExpValue;
		int exp_old = 0;
		var oldLevel = memberChara.nowLevel;

		if (memberChara.nowLevel > 1) {
			oldLevel = memberChara.nowLevel - 1;
			var old = groeType + oldLevel;
			exp_old = DataBaseHolder_GuildMaster.Instance.GetExperience(old).expvalue;
		}
		var nextExpValue = memberChara.nextExpValue;

		var now = groeType + memberChara.nowLevel;
		var exp_now = DataBaseHolder_GuildMaster.Instance.GetExperience(now).expvalue;
		var exp = exp_now - exp_old;
		var up = upExp - exp_old;
		float temp1 = ((float)up / (float)exp) * (float)100;
		int gauge = Mathf.RoundToInt(temp1);

		CharaParam skill = new CharaParam();

		while (true) {

			if (memberChara.nowLevel == 50) {
				break;
			}
			upExp += t;
			oldLevel = memberChara.nowLevel - 1;
			nextExpValue = memberChara.nextExpValue;
			if (memberChara.nowLevel > 1) {
				var old = groeType + oldLevel;
				exp_old = DataBaseHolder_GuildMaster.Instance.GetExperience(old).expvalue;
			}

			now = groeType + memberChara.nowLevel;
			exp_now = DataBaseHolder_GuildMaster.Instance.GetExperience(now).expvalue;
			exp = exp_now - exp_old;
			up = upExp - exp_old;
			temp1 = ((float)up / (float)exp) * (float)100;
			gauge = Mathf.RoundToInt(temp1);

			if (upExp >= nextExpValue) {
				upExp = nextExpValue;
				gauge = 0;
				skill.LevelUp(memberChara, nextExpValue);
                levelUpCoroutine[1] = StartCoroutine(Coroutine_LevelUP(1, (int)UIImageType.battlereport_area_levelup2));
                nextExpValue = memberChara.nextExpValue;
			}
			else {
				if (totalExp <= upExp) {
					upExp = totalExp;
				}
				memberChara.nowExpValue = upExp;
			}
			if (totalExp <= upExp) {
				break;
			}
			sliderList[(int)SliderType.battlereport_bg_bar2].SetValue(gauge);
			yield return new WaitForEndOfFrame();
		}
		isEnd02 = true;
		yield return null;
	}

	/// <summary>
	/// Same steps as AddGage for slot 3. It drives bar 3, starts level-up effect 2 with overlay
	/// levelup3, and sets isEnd03.
	/// </summary>
	IEnumerator AddGage3(CharaStatus.S_MemberChara memberChara, int totalExp, int nextExp, int nowExp, int level, int id) {

		int t = 1;
		if (totalExp - memberChara.nowExpValue > 10000) {
			t = 1000;
		}
		else if (totalExp - memberChara.nowExpValue > 1000) {
			t = 100;
		} else if (totalExp - memberChara.nowExpValue > 100) {
			t = 5;
		}
		var groeType = DataBaseHolder_GuildMaster.Instance.GetCharactor().Find(x => x.id == id).growtype;
		int upExp = memberChara.nowExpValue;
		int exp_old = 0;
		var oldLevel = memberChara.nowLevel;

		if (memberChara.nowLevel > 1) {
			oldLevel = memberChara.nowLevel - 1;
			var old = groeType + oldLevel;
			exp_old = DataBaseHolder_GuildMaster.Instance.GetExperience(old).expvalue;
		}
		var nextExpValue = memberChara.nextExpValue;

		var now = groeType + memberChara.nowLevel;
		var exp_now = DataBaseHolder_GuildMaster.Instance.GetExperience(now).expvalue;
		var exp = exp_now - exp_old;
		var up = upExp - exp_old;
		float temp1 = ((float)up / (float)exp) * (float)100;
		int gauge = Mathf.RoundToInt(temp1);

		CharaParam skill = new CharaParam();

		while (true) {

			if (memberChara.nowLevel == 50) {
				break;
			}
			upExp += t;
			oldLevel = memberChara.nowLevel - 1;
			nextExpValue = memberChara.nextExpValue;
			if (memberChara.nowLevel > 1) {
				var old = groeType + oldLevel;
				exp_old = DataBaseHolder_GuildMaster.Instance.GetExperience(old).expvalue;
			}

			now = groeType + memberChara.nowLevel;
			exp_now = DataBaseHolder_GuildMaster.Instance.GetExperience(now).expvalue;
			exp = exp_now - exp_old;
			up = upExp - exp_old;
			temp1 = ((float)up / (float)exp) * (float)100;
			gauge = Mathf.RoundToInt(temp1);

			if (upExp >= nextExpValue) {
				upExp = nextExpValue;
				gauge = 0;
				skill.LevelUp(memberChara, nextExpValue);
                levelUpCoroutine[2] = StartCoroutine(Coroutine_LevelUP(2, (int)UIImageType.battlereport_area_levelup3));
                nextExpValue = memberChara.nextExpValue;
			}
			else {
				if (totalExp <= upExp) {
					upExp = totalExp;
				}
				memberChara.nowExpValue = upExp;
			}
			if (totalExp <= upExp) {
				break;
			}
			sliderList[(int)SliderType.battlereport_bg_bar3].SetValue(gauge);
			yield return new WaitForEndOfFrame();
		}
		isEnd03 = true;
		yield return null;
	}

	/// <summary>
	/// Same steps as AddGage for slot 4. It drives bar 4, starts level-up effect 3 with overlay
	/// levelup4, and sets isEnd04.
	/// </summary>
	IEnumerator AddGage4(CharaStatus.S_MemberChara memberChara, int totalExp, int nextExp, int nowExp, int level, int id) {

		int t = 1;
		if (totalExp - memberChara.nowExpValue > 10000) {
			t = 1000;
		}
		else if (totalExp - memberChara.nowExpValue > 1000) {
			t = 100;
		}
		else if (totalExp - memberChara.nowExpValue > 100) {
			t = 5;
		}
		var groeType = DataBaseHolder_GuildMaster.Instance.GetCharactor().Find(x => x.id == id).growtype;
		int upExp = memberChara.nowExpValue;
		int exp_old = 0;
		var oldLevel = memberChara.nowLevel;

		if (memberChara.nowLevel > 1) {
			oldLevel = memberChara.nowLevel - 1;
			var old = groeType + oldLevel;
			exp_old = DataBaseHolder_GuildMaster.Instance.GetExperience(old).expvalue;
		}
		var nextExpValue = memberChara.nextExpValue;

		var now = groeType + memberChara.nowLevel;
		var exp_now = DataBaseHolder_GuildMaster.Instance.GetExperience(now).expvalue;
		var exp = exp_now - exp_old;
		var up = upExp - exp_old;
		float temp1 = ((float)up / (float)exp) * (float)100;
		int gauge = Mathf.RoundToInt(temp1);

		CharaParam skill = new CharaParam();

		while (true) {

			if (memberChara.nowLevel == 50) {
				break;
			}
			upExp += t;
			oldLevel = memberChara.nowLevel - 1;
			nextExpValue = memberChara.nextExpValue;
			if (memberChara.nowLevel > 1) {
				var old = groeType + oldLevel;
				exp_old = DataBaseHolder_GuildMaster.Instance.GetExperience(old).expvalue;
			}

			now = groeType + memberChara.nowLevel;
			exp_now = DataBaseHolder_GuildMaster.Instance.GetExperience(now).expvalue;
			exp = exp_now - exp_old;
			up = upExp - exp_old;
			temp1 = ((float)up / (float)exp) * (float)100;
			gauge = Mathf.RoundToInt(temp1);

			if (upExp >= nextExpValue) {
				upExp = nextExpValue;
				gauge = 0;
				skill.LevelUp(memberChara, nextExpValue);
                levelUpCoroutine[3] = StartCoroutine(Coroutine_LevelUP(3, (int)UIImageType.battlereport_area_levelup4));
                nextExpValue = memberChara.nextExpValue;
			}
			else {
				if (totalExp <= upExp) {
					upExp = totalExp;
				}
				memberChara.nowExpValue = upExp;
			}
			if (totalExp <= upExp) {
				break;
			}
			sliderList[(int)SliderType.battlereport_bg_bar4].SetValue(gauge);
			yield return new WaitForEndOfFrame();
		}
		isEnd04 = true;
		yield return null;
	}

    /// <summary>
    /// レベルアップした際のアニメーション
    /// </summary>
    IEnumerator Coroutine_LevelUP(int index, int num)
    {
        // index selects the slot's animator, renderer and sound channel (index + 1, so 1-4). num
        // is the uiList index of the overlay image that mirrors the animation.
        levelUpAnimator[index].gameObject.SetActive(true);

        SelectChannelSysSePlay(index + 1, "levelup");
        //レベルアップフラグ
        levelUpFlag = true;
        // Waits until the animator has produced a frame, so the overlay image never shows an empty
        // sprite.
        yield return new WaitUntil(() => levelUpAnimatorImage[index].sprite != null);
        uiList[num].SetActive(true);


        uiList[num].ImageComponent.sprite = levelUpAnimatorImage[index].sprite;
        // The length is read from the state current before Play is called, and the overlay is
        // hidden after that many seconds.
        var time = levelUpAnimator[index].GetCurrentAnimatorStateInfo(0).length;
        int hashLevelUp = Animator.StringToHash("ef_lvup");
        levelUpAnimator[index].Play(hashLevelUp);
        // Starts a separate copier so the UI image keeps following the SpriteRenderer frames while
        // this coroutine waits.
        StartCoroutine(LevelUpAnimation(index, num));
        yield return new WaitForSeconds(time);
        // Only the overlay image is hidden. The ef_lvup object stays active.
        uiList[num].SetActive(false);
        yield return null;
    }
    /// <summary>
    /// Copies the renderer's sprite into the overlay image each time it changes. It loops without
    /// end and is not stored in levelUpCoroutine, so it stops only when this behaviour's coroutines
    /// stop, for example when it is destroyed.
    /// </summary>
    IEnumerator LevelUpAnimation(int index, int num)
    {
        while (true)
        {
            yield return new WaitUntil(() => uiList[num].ImageComponent.sprite != levelUpAnimatorImage[index].sprite);
            uiList[num].ImageComponent.sprite = levelUpAnimatorImage[index].sprite;

        }

    }

    /// <summary>
    /// Fills in the battle totals and item icons, then handles the four party slots in the same
    /// way. For each slot it shows the portrait and chooses one of four outcomes: empty slot,
    /// excluded member with a black cover, max level, or a bar animation. Every outcome other than
    /// the animation sets the slot's isEnd flag immediately.
    /// </summary>
    public void ParamSet() {
        // Shared label for every animated slot. For example, an exp value of 120 gives "+120exp".
        var getExpUi = "+" + BattleSettingManager.Instance.d_battleReport.battleReportExpValue + "exp";
		textmeshList[(int)TextMeshType.battlereport_area_ore].text = BattleSettingManager.Instance.d_battleReport.battleReportOreValue + "";
        textmeshList[(int)TextMeshType.battlereport_area_quartz].text = BattleSettingManager.Instance.d_battleReport.battleReportQuartzValue + "";
        textmeshList[(int)TextMeshType.battlereport_area_money].text = BattleSettingManager.Instance.d_battleReport.battleReportMoneyValue + "";

        uiList[(int)UIImageType.battlereport_area_item1].ChangeSprite("item/" + BattleSettingManager.Instance.d_battleReport.battleReportItem1Icon);
        uiList[(int)UIImageType.battlereport_area_item2].ChangeSprite("item/" + BattleSettingManager.Instance.d_battleReport.battleReportItem2Icon);
        uiList[(int)UIImageType.battlereport_area_item3].ChangeSprite("item/" + BattleSettingManager.Instance.d_battleReport.battleReportItem3Icon);
        uiList[(int)UIImageType.battlereport_area_item4].ChangeSprite("item/" + BattleSettingManager.Instance.d_battleReport.battleReportItem4Icon);

        // A partyCharaId of -1 marks an empty slot. It gets no portrait and counts as finished.
        PartySetting.S_BattleParty s_p = PartySettingManager.Instance.s_battleParty[0];
        if (s_p.partyCharaId != -1)
        {
            var icon_big = DataBaseHolder_GuildMaster.Instance.GetCharactorImageDataRelation(PartySettingManager.Instance.s_battleParty[0].partyCharaId).icon_party_big;
            uiList[(int)UIImageType.battlereport_area_pset1].ChangeSprite("chara/" + icon_big);
            // The key joins the three ids as strings with no separator. For example, party 1,
            // member 2, character 30 give "1230".
            var party_id = s_p.partyId.ToString() + s_p.memberId.ToString() + s_p.partyCharaId.ToString();
            // Members whose conditionStatus is 1 gain nothing. Their portrait is covered and the
            // exp text is left unchanged.
            if (DungeonManager.Instance.s_statusControl[party_id].conditionStatus != 1)
            {
                // The member lookup key drops the party id. For the example above it is "230".
                var memberId = s_p.memberId.ToString() + s_p.partyCharaId.ToString();
                var chara_status = CharaStatusManager.Instance.s_memberCharaDic[memberId];
                var charaId = PartySettingManager.Instance.s_battleParty[0].partyCharaId;
                var level = chara_status.nowLevel;
                var next = chara_status.nextExpValue;
                // The target total is the current experience plus the battle's exp. AddGage
                // animates toward it and may cross several levels.
                var total = chara_status.nowExpValue + BattleSettingManager.Instance.d_battleReport.battleReportExpValue;

                //経験値獲得量が0になってしまった場合止めるように
                //レベルがマックスになると経験値が変動しない時があるので
                if (chara_status.nowLevel == MaxLevel)
                {
                    textmeshList[(int)TextMeshType.battlereport_area_exp1].text = "+0exp";
                    isEnd01 = true;
                }
                else
                {
                    // The handle is kept so OnDestroy can stop the animation if the screen closes
                    // early.
                    addGaugeCoroutine[0] = StartCoroutine(AddGage(chara_status, total, next, chara_status.nowExpValue, level, charaId));
                    textmeshList[(int)TextMeshType.battlereport_area_exp1].text = getExpUi;
                }

            }
            else
            {
                isEnd01 = true;
                blackPanel[0].SetActive(true);
            }


        }
        else
        {
            isEnd01 = true;
        }

       // Slot 2, same steps as slot 1, using AddGage2, bar 2, exp2 and blackPanel[1].
       s_p = PartySettingManager.Instance.s_battleParty[1];
        if (s_p.partyCharaId != -1)
        {
            var icon_big = DataBaseHolder_GuildMaster.Instance.GetCharactorImageDataRelation(s_p.partyCharaId).icon_party_big;
            uiList[(int)UIImageType.battlereport_area_pset2].ChangeSprite("chara/" + icon_big);
            var party_id = s_p.partyId.ToString() + s_p.memberId.ToString() + s_p.partyCharaId.ToString();
            if (DungeonManager.Instance.s_statusControl[party_id].conditionStatus != 1)
            {
                var memberId = s_p.memberId.ToString() + s_p.partyCharaId.ToString();
                var chara_status = CharaStatusManager.Instance.s_memberCharaDic[memberId];
                var charaId = s_p.partyCharaId;
                var level = chara_status.nowLevel;
                var next = chara_status.nextExpValue;
                var total = chara_status.nowExpValue + BattleSettingManager.Instance.d_battleReport.battleReportExpValue;

                //経験値獲得量が0になってしまった場合止めるように
                //レベルがマックスになると経験値が変動しない時があるので
                if (chara_status.nowLevel == MaxLevel)
                {
                    textmeshList[(int)TextMeshType.battlereport_area_exp2].text = "+0exp";
                    isEnd02 = true;
                }
                else
                {

                    addGaugeCoroutine[1] = StartCoroutine(AddGage2(chara_status, total, next, chara_status.nowExpValue, level, charaId));

                    textmeshList[(int)TextMeshType.battlereport_area_exp2].text = getExpUi;
                }
            }
            else
            {
                isEnd02 = true;
                blackPanel[1].SetActive(true);
            }


        }
        else
        {
            isEnd02 = true;
        }

        // Slot 3, same steps, using AddGage3, exp3 and blackPanel[2].
        s_p = PartySettingManager.Instance.s_battleParty[2];
        if (s_p.partyCharaId != -1)
        {
            var icon_big = DataBaseHolder_GuildMaster.Instance.GetCharactorImageDataRelation(s_p.partyCharaId).icon_party_big;
            uiList[(int)UIImageType.battlereport_area_pset3].ChangeSprite("chara/" + icon_big);
            var party_id = s_p.partyId.ToString() + s_p.memberId.ToString() + s_p.partyCharaId.ToString();
            if (DungeonManager.Instance.s_statusControl[party_id].conditionStatus != 1)
            {
                var memberId = s_p.memberId.ToString() + s_p.partyCharaId.ToString();
                var chara_status = CharaStatusManager.Instance.s_memberCharaDic[memberId];
                var charaId = s_p.partyCharaId;
                var level = chara_status.nowLevel;
                var next = chara_status.nextExpValue;
                var total = chara_status.nowExpValue + BattleSettingManager.Instance.d_battleReport.battleReportExpValue;

                //経験値獲得量が0になってしまった場合止めるように
                //レベルがマックスになると経験値が変動しない時があるので
                if (chara_status.nowLevel == MaxLevel)
                {
                    textmeshList[(int)TextMeshType.battlereport_area_exp3].text = "+0exp";
                    isEnd03 = true;
                }
                else
                {
                    addGaugeCoroutine[2] = StartCoroutine(AddGage3(chara_status, total, next, chara_status.nowExpValue, level, charaId));
                    textmeshList[(int)TextMeshType.battlereport_area_exp3].text = getExpUi;
                }
            }
            else
            {
                isEnd03 = true;
                blackPanel[2].SetActive(true);
            }


        }
        else
        {

            isEnd03 = true;
        }
        // Slot 4, same steps, using AddGage4, exp4 and blackPanel[3].
        s_p = PartySettingManager.Instance.s_battleParty[3];
        if (s_p.partyCharaId != -1)
        {
            var icon_big = DataBaseHolder_GuildMaster.Instance.GetCharactorImageDataRelation(s_p.partyCharaId).icon_party_big;
            uiList[(int)UIImageType.battlereport_area_pset4].ChangeSprite("chara/" + icon_big);
            var party_id = s_p.partyId.ToString() + s_p.memberId.ToString() + s_p.partyCharaId.ToString();
            if (DungeonManager.Instance.s_statusControl[party_id].conditionStatus != 1)
            {
                var memberId = s_p.memberId.ToString() + s_p.partyCharaId.ToString();
                var chara_status = CharaStatusManager.Instance.s_memberCharaDic[memberId];
                var charaId = s_p.partyCharaId;
                var level = chara_status.nowLevel;
                var next = chara_status.nextExpValue;
                var total = chara_status.nowExpValue + BattleSettingManager.Instance.d_battleReport.battleReportExpValue;

                //経験値獲得量が0になってしまった場合止めるように
                //レベルがマックスになると経験値が変動しない時があるので
                if (chara_status.nowLevel == MaxLevel)
                {
                    textmeshList[(int)TextMeshType.battlereport_area_exp4].text = "+0exp";
                    isEnd04 = true;
                }
                else
                {
                    addGaugeCoroutine[3] = StartCoroutine(AddGage4(chara_status, total, next, chara_status.nowExpValue, level, charaId));
                    textmeshList[(int)TextMeshType.battlereport_area_exp4].text = getExpUi;
                }
            }
            else
            {
                isEnd04 = true;
                blackPanel[3].SetActive(true);
            }


        }
        else
        {
            isEnd04 = true;
        }
    }

    /// <summary>
    /// Commits the report's rewards first. It then resets the skill clear flag when any slot
    /// levelled up, silences leftover sounds and chooses the next scene.
    /// </summary>
    void OkButton_Click() {
		BattleSettingManager.Instance.SetBattleReportResource();

        if (levelUpFlag)
        {
            BattleSettingManager.Instance.ResetSkillClearFlag();
        }

        //戦闘後に鳴っているSEを止める処理
        AudioManager.Instance.StopAllSysSe();
        AudioManager.Instance.RefleshSE();

        string label = string.Empty;
        // Without a pending battle command the label stays empty, and play returns to
        // DungeonSearch.
        if (BattleSettingManager.Instance.d_battleCommand != null) {
            label = BattleSettingManager.Instance.d_battleCommand.goLabel;
        }

        var splitStr = "/";
        //FMからのシナリオジャンプ対応
        if(label != string.Empty)
        {
            // The label must be known to the global label table. An unknown label falls back to
            // DungeonSearch.
            if (SingletonMonoBehaviour<GlobalManager>.Instance.GetAllGlobalLabel().ContainsKey(label))
            {
                var sceName = SingletonMonoBehaviour<GlobalManager>.Instance.GetAllGlobalLabel()[label];
                // Keeps only the part after the last "/". For example, "scenario/ch1/s01" becomes
                // "s01", which is the name passed to LoadScenarioFile.
                var splitSceName = sceName.Split(splitStr[0]);
                sceName = splitSceName[splitSceName.Length - 1];


                // Clears the display flag that Initialize set and empties the battle command, so
                // the same jump is not taken again. This only happens on the scenario path.
                StatusManager.isGameDisplay = false;
                BattleSettingManager.Instance.SetBattleCommand(string.Empty, 0);

                // Switches to the adventure scene with a black fade, then loads the scenario so it
                // starts at the label.
                SceneManager.Instance.SetScene(new AdventureSceneController(), SceneManager.FadeType.Black);
                GameManager.Instance.AdvSystemCore.LoadScenarioFile(sceName, label);
            }
            else
            {
                SceneManager.Instance.LoadScene("DungeonSearch");
            }
        }
        else
        {
            SceneManager.Instance.LoadScene("DungeonSearch");
        }

    }
    /// <summary>
    /// Keeps OK disabled until all four slots report done. It then adds a short 0.1 s pause before
    /// enabling it.
    /// </summary>
    IEnumerator ButtonClickWait_Coroutine()
    {
        yield return new WaitUntil(() => isEnd01 && isEnd02 && isEnd03 && isEnd04);
        yield return new WaitForSeconds(0.1f);
         buttonList[(int)ButtonType.battlereport_btn_ok].SetInteractive(true);
        yield return null;
    }
    /// <summary>
    /// Any left mouse press enables OK at once, without waiting for the bars to finish.
    /// </summary>
    public void UpdateScene() {
        if (Input.GetMouseButtonDown(0)) {
           buttonList[(int)ButtonType.battlereport_btn_ok].SetInteractive(true);
        }
    }

    /// <summary>
    /// Stops the stored bar coroutines and the latest level-up coroutine per slot, so none of them
    /// touch destroyed UI. Slots left null are skipped.
    /// </summary>
    protected override void OnDestroy()
    {
        for (int i = 0; i < 4; i++)
        {
            if(addGaugeCoroutine[i] != null)
                StopCoroutine(addGaugeCoroutine[i]);

            if (levelUpCoroutine[i] != null)
                StopCoroutine(levelUpCoroutine[i]);
        }
    }
}
}
