/*
 * Runs the side-quest report screen, paging through the entries of QuestManager's side-quest
 * report table one at a time. Initialize binds the canvas children to the enum-indexed lists,
 * collects each report's order id into sidequestidList, shows the first report and plays the
 * result sound. ParamSet fills one page with reward texts, item icons, the success banner and up
 * to four party slots. Each slot gets a portrait and an experience gauge animated by its own
 * AddGage coroutine, and ParamSet then advances checkCounter. OkButton_Click uses checkCounter
 * either to fade to the next report or, after the last one, to clear the party list and leave for
 * an adventure script, the shop or the guild.
 */
using System;
using System.Collections;
using System.Collections.Generic;
using UnityEngine;
using CaltaDex;
using CaltaDex.AdvSystem;
using CaltaDex.UI;
using CaltaDex.System;
using System.Linq;
using TMPro;
using UnityEngine.UI;

namespace GuildMaster
{
	/// <summary>
	/// Initialize must run before ParamSet or OkButton_Click, since it creates mgr, fills the
	/// widget lists and sizes isChara.
	/// </summary>
	public class SidequestReportController : UIBaseObjectController
	{
		/// <summary>
		/// The only button is OK; its ordinal 0 is its index in buttonList.
		/// </summary>
		private enum ButtonType
		{
			sidequestreport_btn_ok
		}

		/// <summary>
		/// One experience bar per party slot, bar1 to bar4 for members 1 to 4; the ordinal indexes
		/// sliderList, and Initialize uses the digit to find the matching gage record.
		/// </summary>
		private enum SliderType
		{
			sidequestreport_bg_bar1,
			sidequestreport_bg_bar2,
			sidequestreport_bg_bar3,
			sidequestreport_bg_bar4
		}

		/// <summary>
		/// Ordinals index uiList: pset1 to pset4 hold member portraits, item1 to item4 the reward
		/// icons, and success the result banner.
		/// </summary>
		private enum UIImageType
		{
			sidequest_bg_report,
			sidequest_bg_report2,
			sidequestreport_area_info_icon01,
			infometion_tab_sidequestreport,
			sidequestreport_area_success,
			sidequestreport_area_levelup1,
			sidequestreport_area_levelup2,
			sidequestreport_area_levelup3,
			sidequestreport_area_levelup4,
			sidequestreport_area_pset1,
			sidequestreport_area_pset2,
			sidequestreport_area_pset3,
			sidequestreport_area_pset4,
			sidequestreport_area_item1,
			sidequestreport_area_item2,
			sidequestreport_area_item3,
			sidequestreport_area_item4
		}

		/// <summary>
		/// Ordinals index textmeshList: the order name, one exp label per party slot, then six
		/// reward amounts.
		/// </summary>
		private enum TextMeshType
		{
			sidequestreport_area_order_name,
			sidequestreport_area_exp1,
			sidequestreport_area_exp2,
			sidequestreport_area_exp3,
			sidequestreport_area_exp4,
			sidequestreport_area_money,
			sidequestreport_area_wood,
			sidequestreport_area_cloth,
			sidequestreport_area_stone,
			sidequestreport_area_ore,
			sidequestreport_area_quartz
		}

		/// <summary>
		/// Prefix for DB setup of images and buttons and for the slider sprite paths requested from
		/// mgr.
		/// </summary>
		private readonly string directory = "quest/";

		private List<ButtonController> buttonList = new List<ButtonController>();

		private List<ImageController> uiList = new List<ImageController>();

		private List<TextMeshProUGUI> textmeshList = new List<TextMeshProUGUI>();

		private List<SliderController> sliderList = new List<SliderController>();

		/// <summary>
		/// One flag per party slot, true when that slot has a member; Initialize adds four false
		/// values so ParamSet can assign indexes 0 to 3.
		/// </summary>
		private List<bool> isChara = new List<bool>();

		/// <summary>
		/// Order ids of the reports, in the order the report table enumerates them; checkCounter
		/// walks this list.
		/// </summary>
		private List<int> sidequestidList = new List<int>();

		/// <summary>
		/// Number of reports ParamSet has shown, which is also the index of the next one to show.
		/// With three reports it reads 1, 2 and then 3, and OK leaves the screen once it equals the
		/// list count.
		/// </summary>
		private int checkCounter;

		/// <summary>
		/// Found by GameObject name in Initialize and null until then.
		/// </summary>
		private ResourceManager mgr;

		public SidequestReportController()
		{
		}

		/// <summary>
		/// Sets up the screen once: binds widgets, prepares the sliders, collects the report ids
		/// and shows the first report. At least one report entry is required, because
		/// sidequestidList[0] is read without a check.
		/// </summary>
		public void Initialize()
		{
			mgr = GameObject.Find("ResourceManager").GetComponent<ResourceManager>();
			StatusManager.isGameDisplay = true;
			GameManager.Instance.AdvSystemCore.mainCamera.gameObject.SetActive(true);
			Transform transform = FindChild(gameObject, "Canvas/Image");
			// Children are named by enum ordinal, not by their own names. So the hierarchy must
			// have exactly as many children as UIImageType has members, and the indexes used later
			// follow the enum order.
			for (int i = 0; i < transform.childCount; i++)
			{
				// The enum name serves both as the child name and as the DB key, under the quest/
				// directory.
				uiList.Add(FindChild(transform.gameObject, Enum.GetName(typeof(UIImageType), i)).GetComponent<ImageController>());
				DBUtility_GuildMaster.Instance.UISetupFromDB(uiList[i], directory, Enum.GetName(typeof(UIImageType), i));
			}
			Transform transform2 = FindChild(gameObject, "Canvas/Button");
			// Buttons follow the same ordinal rule as the images above.
			for (int j = 0; j < transform2.childCount; j++)
			{
				buttonList.Add(FindChild(transform2.gameObject, Enum.GetName(typeof(ButtonType), j)).GetComponent<ButtonController>());
				DBUtility_GuildMaster.Instance.UISetupFromDB(buttonList[j], directory, Enum.GetName(typeof(ButtonType), j));
				// The name is copied into a per-iteration local so each listener keeps its own
				// button; capturing j instead would give every delegate the value j has after the
				// loop.
				string enterName = Enum.GetName(typeof(ButtonType), j);
				buttonList[j].onEnter.AddListener(delegate
				{
					NormalButtonSelect(enterName);
				});
				string upName = Enum.GetName(typeof(ButtonType), j);
				buttonList[j].onUp.AddListener(delegate
				{
					NormalButtonClick(upName);
				});
			}
			// Registered after the generic click-sound listener from the loop above.
			buttonList[(int)ButtonType.sidequestreport_btn_ok].onUp.AddListener(OkButton_Click);
			Transform transform3 = FindChild(gameObject, "Canvas/Text");
			for (int k = 0; k < transform3.childCount; k++)
			{
				textmeshList.Add(FindChild(transform3.gameObject, Enum.GetName(typeof(TextMeshType), k)).GetComponent<TextMeshProUGUI>());
				// Text setup from the DB takes the enum name only, without the quest/ directory.
				DBUtility_GuildMaster.Instance.UISetupFromDB(textmeshList[k], Enum.GetName(typeof(TextMeshType), k));
			}
			Transform transform4 = FindChild(gameObject, "Canvas/Slider");
			for (int l = 0; l < transform4.childCount; l++)
			{
				sliderList.Add(FindChild(transform4.gameObject, Enum.GetName(typeof(SliderType), l)).GetComponent<SliderController>());
				sliderList[l].SetupComponent(string.Empty);
				// The bar's position comes from the GUigis record named after the bar.
				double disp_x = DataBaseHolder_GuildMaster.Instance.GetGUigis(Enum.GetName(typeof(SliderType), l)).disp_x;
				double disp_y = DataBaseHolder_GuildMaster.Instance.GetGUigis(Enum.GetName(typeof(SliderType), l)).disp_y;
				sliderList[l].SetPosition(disp_x, disp_y);
				// Hides the slider's handle so only the background and the fill show.
				FindChild(sliderList[l].gameObject, "Slider/Handle Slide Area").gameObject.SetActive(false);
				int barNumber = l + 1;
				// The background sprite comes from the bar record, while the fill sprite and the
				// fill's size come from the matching sidequestreport_area_gageN record, N being l
				// + 1.
				string modulename = DataBaseHolder_GuildMaster.Instance.GetGUigis("sidequestreport_bg_bar" + barNumber).modulename;
				sliderList[l].transform.Find("Slider/Background").GetComponent<Image>().sprite = mgr.GetSprite(directory + modulename);
				string modulename2 = DataBaseHolder_GuildMaster.Instance.GetGUigis("sidequestreport_area_gage" + barNumber).modulename;
				sliderList[l].transform.Find("Slider/Fill Area/Fill").GetComponent<Image>().sprite = mgr.GetSprite(directory + modulename2);
				// Each bar starts empty and hidden; ParamSet activates only the bars of occupied
				// slots.
				sliderList[l].SetValue(0);
				sliderList[l].SliderComponent.GetComponent<RectTransform>().sizeDelta = new Vector2((float)DataBaseHolder_GuildMaster.Instance.GetGUigis("sidequestreport_area_gage" + barNumber).areawidth, (float)DataBaseHolder_GuildMaster.Instance.GetGUigis("sidequestreport_area_gage" + barNumber).areaheight);
				sliderList[l].SetActive(false);
			}
			for (int i = 0; i < 4; i++)
			{
				isChara.Add(item: false);
			}
			// Only the order ids are kept. ParamSet later uses each one as a key into this same
			// report table and into s_currentSideQuest, so every order id must be a key in both.
			List<KeyValuePair<int, QuestMasterData.D_SideQuestReport>> list = QuestManager.Instance.d_sideQuestReport.ToList();
			foreach (KeyValuePair<int, QuestMasterData.D_SideQuestReport> current in list)
			{
				sidequestidList.Add(current.Value.reportSideQuestOrderId);
			}
			// Showing the first report here raises checkCounter to 1.
			ParamSet(sidequestidList[0]);
			DataBaseHolder dataBaseHolder = GameManager.Instance.AdvSystemCore.DatabaseHolder;
			// The result sound is loaded into system SE slot 0, which the button sounds reuse; it
			// is skipped when no result_clear record exists.
			System_SE sysSEDB = dataBaseHolder.GetSysSEDB("result_clear");
			if (sysSEDB != null)
			{
				SingletonMonoBehaviour<AudioManager>.Instance.SysSeSetUp_ForGame(sysSEDB.file_name, 0);
				SingletonMonoBehaviour<AudioManager>.Instance.PlaySysSE(0);
			}
		}

		/// <summary>
		/// Plays the cursor sound from the button's GUigis record through SE slot 0, and does
		/// nothing when no record has that name.
		/// </summary>
		private void NormalButtonSelect(string buttonUigisStr)
		{
			string uigisName = buttonUigisStr;
			G_Uigis gUigis = DataBaseHolder_GuildMaster.Instance.GetGUigis(uigisName);
			if (gUigis != null)
			{
				SingletonMonoBehaviour<AudioManager>.Instance.SysSeSetUp_ForGame(gUigis.snd_cursor, 0);
				SingletonMonoBehaviour<AudioManager>.Instance.PlaySysSE(0);
			}
		}

		/// <summary>
		/// Same as NormalButtonSelect but with the record's click sound.
		/// </summary>
		private void NormalButtonClick(string buttonUigisStr)
		{
			string uigisName = buttonUigisStr;
			G_Uigis gUigis = DataBaseHolder_GuildMaster.Instance.GetGUigis(uigisName);
			if (gUigis != null)
			{
				SingletonMonoBehaviour<AudioManager>.Instance.SysSeSetUp_ForGame(gUigis.snd_click, 0);
				SingletonMonoBehaviour<AudioManager>.Instance.PlaySysSE(0);
			}
		}

		/// <summary>
		/// Either shows the next report or, once checkCounter equals the number of reports, leaves
		/// the screen. Every exit except the bad-end script path calls IncreaseMoney and
		/// RecoverMemberDamage before the scene change.
		/// </summary>
		private void OkButton_Click()
		{
			if (sidequestidList.Count == checkCounter)
			{
				// The party member list is cleared before any exit path is chosen.
				QuestManager.Instance.t_partyMemberList.Clear();
				// A bad-end script runs only when the battle result flag is 1, both label and name
				// are set, and the script parser accepts the label; in every other case the exits
				// below apply.
				if (LoadSceneParam.Instance.battleResultFlag == 1 && DungeonManager.Instance.d_batendlist.scriptLabel != string.Empty && DungeonManager.Instance.d_batendlist.scriptName != string.Empty)
				{
					ScriptCheckParser scriptCheckParser = new ScriptCheckParser();
					if (scriptCheckParser.CheckScriptParser(DungeonManager.Instance.d_batendlist.scriptLabel))
					{
						SingletonMonoBehaviour<AudioManager>.Instance.ForcedStopBGM();
						SingletonMonoBehaviour<AudioManager>.Instance.StopAllSysSe();
						// Label and name are read into locals before ReSet_BadEndScript empties
						// the stored pair, so the scene change still gets the stored values.
						string scriptLabel = DungeonManager.Instance.d_batendlist.scriptLabel;
						string scriptName = DungeonManager.Instance.d_batendlist.scriptName;
						GuildStatusManager.Instance.ChangeSceneAdventure(scriptName, scriptLabel, false);
						DungeonManager.Instance.ReSet_BadEndScript(string.Empty, string.Empty);
						// Returning here skips IncreaseMoney and RecoverMemberDamage.
						return;
					}
				}
				// A guild go label stops BGM and system sounds even when the parser rejects it and
				// the shop or guild scene follows.
				if (GuildStatusManager.Instance.s_guildNowDate.gildGoLabel != string.Empty)
				{
					SingletonMonoBehaviour<AudioManager>.Instance.ForcedStopBGM();
					SingletonMonoBehaviour<AudioManager>.Instance.StopAllSysSe();
					ScriptCheckParser scriptCheckParser2 = new ScriptCheckParser();
					if (scriptCheckParser2.CheckScriptParser(GuildStatusManager.Instance.s_guildNowDate.gildGoLabel))
					{
						GuildStatusManager.Instance.IncreaseMoney();
						GuildStatusManager.Instance.RecoverMemberDamage();
						// Empty name and label are passed here, unlike in the bad-end path.
						GuildStatusManager.Instance.ChangeSceneAdventure(string.Empty, string.Empty, false);
					}
					else if (GuildStatusManager.Instance.s_guildNowStatus.gildSetItemFlag)
					{
						// A rejected label falls back to the shop when gildSetItemFlag is set, and
						// otherwise to the guild scene.
						GuildStatusManager.Instance.IncreaseMoney();
						GuildStatusManager.Instance.RecoverMemberDamage();
						SingletonMonoBehaviour<SceneManager>.Instance.SetScene(new ShopSceneController(), SceneManager.FadeType.Black);
					}
					else
					{
						GuildStatusManager.Instance.IncreaseMoney();
						GuildStatusManager.Instance.RecoverMemberDamage();
						SingletonMonoBehaviour<SceneManager>.Instance.SetScene(new GuildSceneController(), SceneManager.FadeType.Black);
					}
				}
				else if (GuildStatusManager.Instance.s_guildNowStatus.gildSetItemFlag)
				{
					// Without a go label the audio keeps playing; gildSetItemFlag still chooses
					// between the shop and the guild scene.
					GuildStatusManager.Instance.IncreaseMoney();
					GuildStatusManager.Instance.RecoverMemberDamage();
					SingletonMonoBehaviour<SceneManager>.Instance.SetScene(new ShopSceneController(), SceneManager.FadeType.Black);
				}
				else
				{
					GuildStatusManager.Instance.IncreaseMoney();
					GuildStatusManager.Instance.RecoverMemberDamage();
					SingletonMonoBehaviour<SceneManager>.Instance.SetScene(new GuildSceneController(), SceneManager.FadeType.Black);
				}
			}
			else
			{
				// Pages to the next report: the fade panel plays, and its callback calls ParamSet
				// before playing the fade again with true, so the page changes between the two
				// plays.
				FadePanel fadePanel = SingletonMonoBehaviour<SceneManager>.Instance.fadePanel;
				fadePanel.Play(false, Sysconf.Instance.SCENECHANGE_FADETIME, true, delegate
				{
					// checkCounter is read when the callback runs, and ParamSet then increments
					// it.
					ParamSet(sidequestidList[checkCounter]);
					fadePanel.Play(true, Sysconf.Instance.SCENECHANGE_FADETIME, true, null);
				});
			}
		}

		/// <summary>
		/// Animates bar1 from the member's current progress through any level-ups the reward
		/// causes, stepping once per frame. totalExp is the reward, nextExp and nowExp are the
		/// member's stored totals, level is the current level, and id is the character whose
		/// growtype plus a level number keys the experience rows.
		/// </summary>
		private IEnumerator AddGage(int totalExp, int nextExp, int nowExp, int level, int id)
		{
			// id must match a character in the table, because the growtype is read straight from
			// the Find result.
			string growType = DataBaseHolder_GuildMaster.Instance.GetCharactor().Find((Charactor x) => x.id == id).growtype;
			int beforeLevel = level - 1;
			string expKey = growType + beforeLevel;
			// The row for level - 1 gives the experience at which the current level began, and
			// both values are shifted by it to count within the level. With row 100, nowExp 130
			// and nextExp 200, nowExpValue is 30 and nextExpValue is 100. Without a row, both stay
			// as given.
			Experience expData = DataBaseHolder_GuildMaster.Instance.GetExperience(expKey);
			int levelValue = level;
			int nowExpValue = nowExp;
			int nextExpValue = nextExp;
			if (expData != null)
			{
				nowExpValue = nowExp - expData.expvalue;
			}
			if (expData != null)
			{
				nextExpValue -= expData.expvalue;
			}
			// differenceValue is the experience still needed to level up, 100 - 30 = 70 in the
			// example; it stays 0 when nowExpValue is 0.
			int differenceValue = 0;
			if (nowExpValue != 0)
			{
				differenceValue = nextExpValue - nowExpValue;
			}
			// With a reward of 150, totalExpValue = 150 - 70 + 30 = 110 and overValue = 30 + 150 =
			// 180, and the bar is first set to 30 * 100 / 100 = 30 percent.
			int totalExpValue = totalExp - differenceValue + nowExpValue;
			int overValue = nowExpValue + totalExp;
			int enRouteValue = nowExpValue * 100 / nextExpValue;
			sliderList[(int)SliderType.sidequestreport_bg_bar1].SetValue(enRouteValue);
			// The loop counts sliderValue up from 0, not from enRouteValue.
			int sliderValue = 0;
			int stopSliderValue = 0;
			bool stopFlag = false;
			// When the reward does not finish the level, the stop point is overValue as a
			// percentage of the level span. Integer division truncates before Mathf.Round, so
			// Round changes nothing: 80 * 100 / 150 gives 53.
			if (nextExpValue >= overValue)
			{
				stopFlag = true;
				int value = overValue * 100 / nextExpValue;
				stopSliderValue = (int)Mathf.Round(value);
			}
			// Larger totals move in bigger experience steps: above 100 the step is 10, above 1000
			// it is 100, and above 10000 it is 1000. An overValue of 180 gives 10.
			int addValue = 1;
			if (overValue > 10000)
			{
				addValue = 1000;
			}
			else if (overValue > 1000)
			{
				addValue = 100;
			}
			else if (overValue > 100)
			{
				addValue = 10;
			}
			yield return new WaitForEndOfFrame();
			while (true)
			{
				// A full bar means a level-up. lastExpValue is the row for the finished level, and
				// the new level span is the next row minus it.
				if (sliderValue >= 100)
				{
					expKey = growType + levelValue;
					expData = DataBaseHolder_GuildMaster.Instance.GetExperience(expKey);
					int lastExpValue = expData.expvalue;
					levelValue++;
					// Reaching level 50 empties the bar and ends the animation without a stop
					// point.
					if (levelValue == 50)
					{
						sliderList[(int)SliderType.sidequestreport_bg_bar1].SetValue(0);
						break;
					}
					expKey = growType + levelValue;
					expData = DataBaseHolder_GuildMaster.Instance.GetExperience(expKey);
					int stockExp = nextExpValue;
					nextExpValue = expData.expvalue - lastExpValue;
					sliderValue = 0;
					// The finished level's span is taken off the remaining reward. On the first
					// level-up with partial progress, nowExpValue is subtracted instead, leaving
					// 110 - 30 = 80, which is 150 minus the 70 needed; nowExpValue is then zeroed,
					// so later level-ups subtract stockExp.
					if (nowExpValue == 0)
					{
						overValue = totalExpValue - stockExp;
						totalExpValue -= stockExp;
					}
					else
					{
						overValue = totalExpValue - nowExpValue;
						totalExpValue -= nowExpValue;
						nowExpValue = 0;
					}
					// Same stop test as before, now against the new span. If the next row is 350
					// and the finished one 200, the span of 150 holds the 80 left, so the bar
					// stops at 53.
					if (nextExpValue >= overValue)
					{
						stopFlag = true;
						int stopValue = overValue * 100 / nextExpValue;
						stopSliderValue = (int)Mathf.Round(stopValue);
					}
				}
				else
				{
					// The per-frame step in percent is the experience step over the level span,
					// rounded and at least 1: 100 / 100 * 10 = 10, and 100 / 150 * 10 rounds to 7.
					float addRate = 100f / (float)nextExpValue * (float)addValue;
					int addSlider = (int)Mathf.Round(addRate);
					if (addSlider < 1)
					{
						addSlider = 1;
					}
					sliderValue += addSlider;
					// An overshoot is clamped to the stop point so the check after the wait can
					// end the loop.
					if (stopSliderValue < sliderValue && stopFlag)
					{
						sliderValue = stopSliderValue;
					}
				}
				// SetValue runs once per frame, and the stop test follows the wait, so the final
				// value stays on screen for a frame before the loop ends.
				sliderList[(int)SliderType.sidequestreport_bg_bar1].SetValue(sliderValue);
				yield return new WaitForEndOfFrame();
				// AddGage ends only on exact equality with the stop point, which the clamp above
				// makes reachable.
				if (stopSliderValue == sliderValue && stopFlag)
				{
					break;
				}
			}
			// A bar left exactly full is shown empty, as the start of the next level.
			if (sliderValue == 100)
			{
				sliderValue = 0;
			}
			sliderList[(int)SliderType.sidequestreport_bg_bar1].SetValue(sliderValue);
			yield return null;
		}

		/// <summary>
		/// Same animation as AddGage for the second party slot and bar2; the only difference is
		/// that the loop ends when sliderValue reaches or passes the stop point, not only on
		/// equality.
		/// </summary>
		private IEnumerator AddGage2(int totalExp, int nextExp, int nowExp, int level, int id)
		{
			string growType = DataBaseHolder_GuildMaster.Instance.GetCharactor().Find((Charactor x) => x.id == id).growtype;
			int beforeLevel = level - 1;
			string expKey = growType + beforeLevel;
			Experience expData = DataBaseHolder_GuildMaster.Instance.GetExperience(expKey);
			int levelValue = level;
			int nowExpValue = nowExp;
			int nextExpValue = nextExp;
			if (expData != null)
			{
				nowExpValue = nowExp - expData.expvalue;
			}
			if (expData != null)
			{
				nextExpValue -= expData.expvalue;
			}
			int differenceValue = 0;
			if (nowExpValue != 0)
			{
				differenceValue = nextExpValue - nowExpValue;
			}
			int totalExpValue = totalExp - differenceValue + nowExpValue;
			int overValue = nowExpValue + totalExp;
			int enRouteValue = nowExpValue * 100 / nextExpValue;
			sliderList[(int)SliderType.sidequestreport_bg_bar2].SetValue(enRouteValue);
			int sliderValue = 0;
			int stopSliderValue = 0;
			bool stopFlag = false;
			if (nextExpValue >= overValue)
			{
				stopFlag = true;
				int value = overValue * 100 / nextExpValue;
				stopSliderValue = (int)Mathf.Round(value);
			}
			int addValue = 1;
			if (overValue > 10000)
			{
				addValue = 1000;
			}
			else if (overValue > 1000)
			{
				addValue = 100;
			}
			else if (overValue > 100)
			{
				addValue = 10;
			}
			yield return new WaitForEndOfFrame();
			while (true)
			{
				if (sliderValue >= 100)
				{
					expKey = growType + levelValue;
					expData = DataBaseHolder_GuildMaster.Instance.GetExperience(expKey);
					// The level-up step reads rows for both the finished and the next level, so
					// the table needs a row for each level the gauge passes.
					int lastExpValue = expData.expvalue;
					levelValue++;
					if (levelValue == 50)
					{
						sliderList[(int)SliderType.sidequestreport_bg_bar2].SetValue(0);
						break;
					}
					expKey = growType + levelValue;
					expData = DataBaseHolder_GuildMaster.Instance.GetExperience(expKey);
					int stockExp = nextExpValue;
					nextExpValue = expData.expvalue - lastExpValue;
					sliderValue = 0;
					if (nowExpValue == 0)
					{
						overValue = totalExpValue - stockExp;
						totalExpValue -= stockExp;
					}
					else
					{
						overValue = totalExpValue - nowExpValue;
						totalExpValue -= nowExpValue;
						nowExpValue = 0;
					}
					if (nextExpValue >= overValue)
					{
						stopFlag = true;
						int stopValue = overValue * 100 / nextExpValue;
						stopSliderValue = (int)Mathf.Round(stopValue);
					}
				}
				else
				{
					float addRate = 100f / (float)nextExpValue * (float)addValue;
					int addSlider = (int)Mathf.Round(addRate);
					if (addSlider < 1)
					{
						addSlider = 1;
					}
					sliderValue += addSlider;
					if (stopSliderValue < sliderValue && stopFlag)
					{
						sliderValue = stopSliderValue;
					}
				}
				sliderList[(int)SliderType.sidequestreport_bg_bar2].SetValue(sliderValue);
				yield return new WaitForEndOfFrame();
				if (stopSliderValue <= sliderValue && stopFlag)
				{
					break;
				}
			}
			if (sliderValue == 100)
			{
				sliderValue = 0;
			}
			sliderList[(int)SliderType.sidequestreport_bg_bar2].SetValue(sliderValue);
			yield return null;
		}

		/// <summary>
		/// Same as AddGage2 for the third party slot and bar3.
		/// </summary>
		private IEnumerator AddGage3(int totalExp, int nextExp, int nowExp, int level, int id)
		{
			string growType = DataBaseHolder_GuildMaster.Instance.GetCharactor().Find((Charactor x) => x.id == id).growtype;
			int beforeLevel = level - 1;
			string expKey = growType + beforeLevel;
			Experience expData = DataBaseHolder_GuildMaster.Instance.GetExperience(expKey);
			int levelValue = level;
			int nowExpValue = nowExp;
			int nextExpValue = nextExp;
			if (expData != null)
			{
				nowExpValue = nowExp - expData.expvalue;
			}
			if (expData != null)
			{
				nextExpValue -= expData.expvalue;
			}
			int differenceValue = 0;
			if (nowExpValue != 0)
			{
				differenceValue = nextExpValue - nowExpValue;
			}
			int totalExpValue = totalExp - differenceValue + nowExpValue;
			int overValue = nowExpValue + totalExp;
			int enRouteValue = nowExpValue * 100 / nextExpValue;
			sliderList[(int)SliderType.sidequestreport_bg_bar3].SetValue(enRouteValue);
			int sliderValue = 0;
			int stopSliderValue = 0;
			bool stopFlag = false;
			if (nextExpValue >= overValue)
			{
				stopFlag = true;
				int value = overValue * 100 / nextExpValue;
				stopSliderValue = (int)Mathf.Round(value);
			}
			int addValue = 1;
			if (overValue > 10000)
			{
				addValue = 1000;
			}
			else if (overValue > 1000)
			{
				addValue = 100;
			}
			else if (overValue > 100)
			{
				addValue = 10;
			}
			yield return new WaitForEndOfFrame();
			while (true)
			{
				if (sliderValue >= 100)
				{
					expKey = growType + levelValue;
					expData = DataBaseHolder_GuildMaster.Instance.GetExperience(expKey);
					int lastExpValue = expData.expvalue;
					levelValue++;
					if (levelValue == 50)
					{
						sliderList[(int)SliderType.sidequestreport_bg_bar3].SetValue(0);
						break;
					}
					expKey = growType + levelValue;
					expData = DataBaseHolder_GuildMaster.Instance.GetExperience(expKey);
					int stockExp = nextExpValue;
					nextExpValue = expData.expvalue - lastExpValue;
					sliderValue = 0;
					if (nowExpValue == 0)
					{
						overValue = totalExpValue - stockExp;
						totalExpValue -= stockExp;
					}
					else
					{
						overValue = totalExpValue - nowExpValue;
						totalExpValue -= nowExpValue;
						nowExpValue = 0;
					}
					if (nextExpValue >= overValue)
					{
						stopFlag = true;
						int stopValue = overValue * 100 / nextExpValue;
						stopSliderValue = (int)Mathf.Round(stopValue);
					}
				}
				else
				{
					// This division, like the one for enRouteValue, needs a nonzero level span.
					float addRate = 100f / (float)nextExpValue * (float)addValue;
					int addSlider = (int)Mathf.Round(addRate);
					if (addSlider < 1)
					{
						addSlider = 1;
					}
					sliderValue += addSlider;
					if (stopSliderValue < sliderValue && stopFlag)
					{
						sliderValue = stopSliderValue;
					}
				}
				sliderList[(int)SliderType.sidequestreport_bg_bar3].SetValue(sliderValue);
				yield return new WaitForEndOfFrame();
				if (stopSliderValue <= sliderValue && stopFlag)
				{
					break;
				}
			}
			if (sliderValue == 100)
			{
				sliderValue = 0;
			}
			sliderList[(int)SliderType.sidequestreport_bg_bar3].SetValue(sliderValue);
			yield return null;
		}

		/// <summary>
		/// Same as AddGage2 for the fourth party slot and bar4.
		/// </summary>
		private IEnumerator AddGage4(int totalExp, int nextExp, int nowExp, int level, int id)
		{
			string growType = DataBaseHolder_GuildMaster.Instance.GetCharactor().Find((Charactor x) => x.id == id).growtype;
			int beforeLevel = level - 1;
			string expKey = growType + beforeLevel;
			Experience expData = DataBaseHolder_GuildMaster.Instance.GetExperience(expKey);
			int levelValue = level;
			int nowExpValue = nowExp;
			int nextExpValue = nextExp;
			if (expData != null)
			{
				nowExpValue = nowExp - expData.expvalue;
			}
			if (expData != null)
			{
				nextExpValue -= expData.expvalue;
			}
			int differenceValue = 0;
			if (nowExpValue != 0)
			{
				differenceValue = nextExpValue - nowExpValue;
			}
			int totalExpValue = totalExp - differenceValue + nowExpValue;
			int overValue = nowExpValue + totalExp;
			int enRouteValue = nowExpValue * 100 / nextExpValue;
			sliderList[(int)SliderType.sidequestreport_bg_bar4].SetValue(enRouteValue);
			int sliderValue = 0;
			int stopSliderValue = 0;
			bool stopFlag = false;
			if (nextExpValue >= overValue)
			{
				stopFlag = true;
				int value = overValue * 100 / nextExpValue;
				stopSliderValue = (int)Mathf.Round(value);
			}
			int addValue = 1;
			if (overValue > 10000)
			{
				addValue = 1000;
			}
			else if (overValue > 1000)
			{
				addValue = 100;
			}
			else if (overValue > 100)
			{
				addValue = 10;
			}
			yield return new WaitForEndOfFrame();
			while (true)
			{
				if (sliderValue >= 100)
				{
					expKey = growType + levelValue;
					expData = DataBaseHolder_GuildMaster.Instance.GetExperience(expKey);
					int lastExpValue = expData.expvalue;
					levelValue++;
					if (levelValue == 50)
					{
						sliderList[(int)SliderType.sidequestreport_bg_bar4].SetValue(0);
						break;
					}
					expKey = growType + levelValue;
					expData = DataBaseHolder_GuildMaster.Instance.GetExperience(expKey);
					int stockExp = nextExpValue;
					nextExpValue = expData.expvalue - lastExpValue;
					sliderValue = 0;
					if (nowExpValue == 0)
					{
						overValue = totalExpValue - stockExp;
						totalExpValue -= stockExp;
					}
					else
					{
						overValue = totalExpValue - nowExpValue;
						totalExpValue -= nowExpValue;
						nowExpValue = 0;
					}
					if (nextExpValue >= overValue)
					{
						stopFlag = true;
						int stopValue = overValue * 100 / nextExpValue;
						stopSliderValue = (int)Mathf.Round(stopValue);
					}
				}
				else
				{
					float addRate = 100f / (float)nextExpValue * (float)addValue;
					int addSlider = (int)Mathf.Round(addRate);
					if (addSlider < 1)
					{
						addSlider = 1;
					}
					sliderValue += addSlider;
					if (stopSliderValue < sliderValue && stopFlag)
					{
						sliderValue = stopSliderValue;
					}
				}
				sliderList[(int)SliderType.sidequestreport_bg_bar4].SetValue(sliderValue);
				yield return new WaitForEndOfFrame();
				if (stopSliderValue <= sliderValue && stopFlag)
				{
					break;
				}
			}
			if (sliderValue == 100)
			{
				sliderValue = 0;
			}
			// The final SetValue repeats the last value, turned to 0 when the bar ended full.
			sliderList[(int)SliderType.sidequestreport_bg_bar4].SetValue(sliderValue);
			yield return null;
		}

		/// <summary>
		/// Fills the screen with the report whose order id is id and advances checkCounter; the
		/// same id indexes both d_sideQuestReport and s_currentSideQuest. Each of the four slots is
		/// handled the same way, driven by isChara.
		/// </summary>
		public void ParamSet(int id)
		{
			// A member id of -1 marks an empty slot.
			if (PartySettingManager.Instance.s_currentSideQuest[id].member01Id != -1)
			{
				isChara[0] = true;
			}
			else
			{
				isChara[0] = false;
			}
			if (PartySettingManager.Instance.s_currentSideQuest[id].member02Id != -1)
			{
				isChara[1] = true;
			}
			else
			{
				isChara[1] = false;
			}
			if (PartySettingManager.Instance.s_currentSideQuest[id].member03Id != -1)
			{
				isChara[2] = true;
			}
			else
			{
				isChara[2] = false;
			}
			if (PartySettingManager.Instance.s_currentSideQuest[id].member04Id != -1)
			{
				isChara[3] = true;
			}
			else
			{
				isChara[3] = false;
			}
			// Shared exp label for every occupied slot below level 50: a value of 120 gives
			// +120exp.
			string text = "+" + QuestManager.Instance.d_sideQuestReport[id].reportSideQuestExpValue + "exp";
			textmeshList[(int)TextMeshType.sidequestreport_area_order_name].text = QuestManager.Instance.d_sideQuestReport[id].reportSideQuestShowName.ToString();
			textmeshList[(int)TextMeshType.sidequestreport_area_ore].text = QuestManager.Instance.d_sideQuestReport[id].reportSideQuestOreValue.ToString();
			textmeshList[(int)TextMeshType.sidequestreport_area_quartz].text = QuestManager.Instance.d_sideQuestReport[id].reportSideQuestQuartzValue.ToString();
			textmeshList[(int)TextMeshType.sidequestreport_area_stone].text = QuestManager.Instance.d_sideQuestReport[id].reportSideQuestStoneValue.ToString();
			textmeshList[(int)TextMeshType.sidequestreport_area_wood].text = QuestManager.Instance.d_sideQuestReport[id].reportSideQuestWoodValue.ToString();
			textmeshList[(int)TextMeshType.sidequestreport_area_cloth].text = QuestManager.Instance.d_sideQuestReport[id].reportSideQuestClothValue.ToString();
			textmeshList[(int)TextMeshType.sidequestreport_area_money].text = QuestManager.Instance.d_sideQuestReport[id].reportSideQuestMoneyValue.ToString();
			// The fourth item icon shows the added item.
			uiList[(int)UIImageType.sidequestreport_area_info_icon01].ChangeSprite("common/" + QuestManager.Instance.d_sideQuestReport[id].reportSideQuestIconImage1);
			uiList[(int)UIImageType.sidequestreport_area_item1].ChangeSprite("icon/" + QuestManager.Instance.d_sideQuestReport[id].reportSideQuestItem1Icon);
			uiList[(int)UIImageType.sidequestreport_area_item2].ChangeSprite("icon/" + QuestManager.Instance.d_sideQuestReport[id].reportSideQuestItem2Icon);
			uiList[(int)UIImageType.sidequestreport_area_item3].ChangeSprite("icon/" + QuestManager.Instance.d_sideQuestReport[id].reportSideQuestItem3Icon);
			uiList[(int)UIImageType.sidequestreport_area_item4].ChangeSprite("icon/" + QuestManager.Instance.d_sideQuestReport[id].reportSideQuestAddItemIcon);
			if (isChara[0])
			{
				sliderList[(int)SliderType.sidequestreport_bg_bar1].SetActive(true);
				// The member status key is the member id text followed by the dispatched character
				// id text: member 3 with character 12 gives 312.
				string key = PartySettingManager.Instance.s_currentSideQuest[id].member01Id.ToString() + PartySettingManager.Instance.s_currentSideQuest[id].dispathCharaId01.ToString();
				int nowLevel = CharaStatusManager.Instance.s_memberCharaDic[key].nowLevel;
				CharaStatus.S_MemberChara s_MemberChara = CharaStatusManager.Instance.s_memberCharaDic[key];
				int charaId = PartySettingManager.Instance.s_currentSideQuest[id].dispathCharaId01;
				int charaLevel = s_MemberChara.nowLevel;
				int nextExpValue = s_MemberChara.nextExpValue;
				int reportSideQuestExpValue = QuestManager.Instance.d_sideQuestReport[id].reportSideQuestExpValue;
				// A stored nextExpValue of 0 shows the bar without starting its animation.
				if (nextExpValue != 0)
				{
					StartCoroutine(AddGage(reportSideQuestExpValue, nextExpValue, s_MemberChara.nowExpValue, charaLevel, charaId));
				}
				// The portrait file name serves both to load the texture and, after chara/, as the
				// sprite path below.
				string icon_party_big = DataBaseHolder_GuildMaster.Instance.GetCharactorImageDataRelation(PartySettingManager.Instance.s_currentSideQuest[id].dispathCharaId01).icon_party_big;
				// The portrait comes either from the packed gameui.bin or from a loose PNG under
				// StreamingAssets. It is loaded into the resource manager before sidequestreport_area_pset1
				// switches to it.
				if (mgr.CheckGameUigisSpriteBinFile())
				{
					string fileName = "/gameui/chara/" + icon_party_big + ".png";
					mgr.SetupSpriteData("gameui.bin", "/gameui/chara/", fileName);
					SpriteData[] array = mgr.spriteDataDic["/gameui/chara/"];
					// Find picks the entry for this file name out of all entries held under
					// /gameui/chara/.
					SpriteData spriteData = array.ToList().Find((SpriteData x) => x.fileName == fileName);
					mgr.LoadBinSprite(spriteData.fileName, spriteData.fileData, -10);
				}
				else
				{
					string texturePath = Application.streamingAssetsPath + "/gameui/chara/" + icon_party_big + ".png";
					mgr.Load(texturePath, -10);
				}
				uiList[(int)UIImageType.sidequestreport_area_pset1].ChangeSprite("chara/" + icon_party_big);
				// From level 50 the label reads +0exp, whether or not the gauge was started above.
				if (nowLevel < 50)
				{
					textmeshList[(int)TextMeshType.sidequestreport_area_exp1].text = text;
				}
				else
				{
					textmeshList[(int)TextMeshType.sidequestreport_area_exp1].text = "+0exp";
				}
			}
			else
			{
				// An empty slot hides its bar and clears the portrait and exp label, so none of
				// these stays from a previous report.
				sliderList[(int)SliderType.sidequestreport_bg_bar1].SetActive(false);
				uiList[(int)UIImageType.sidequestreport_area_pset1].ChangeSprite(string.Empty);
				textmeshList[(int)TextMeshType.sidequestreport_area_exp1].text = string.Empty;
			}
			if (isChara[1])
			{
				// Slots 2 to 4 repeat slot 1 with their own member and dispatch fields, bar,
				// portrait and label.
				sliderList[(int)SliderType.sidequestreport_bg_bar2].SetActive(true);
				string key2 = PartySettingManager.Instance.s_currentSideQuest[id].member02Id.ToString() + PartySettingManager.Instance.s_currentSideQuest[id].dispathCharaId02.ToString();
				int nowLevel2 = CharaStatusManager.Instance.s_memberCharaDic[key2].nowLevel;
				CharaStatus.S_MemberChara s_MemberChara2 = CharaStatusManager.Instance.s_memberCharaDic[key2];
				int charaId2 = PartySettingManager.Instance.s_currentSideQuest[id].dispathCharaId02;
				int charaLevel2 = s_MemberChara2.nowLevel;
				int nextExpValue2 = s_MemberChara2.nextExpValue;
				int reportSideQuestExpValue2 = QuestManager.Instance.d_sideQuestReport[id].reportSideQuestExpValue;
				if (nextExpValue2 != 0)
				{
					StartCoroutine(AddGage2(reportSideQuestExpValue2, nextExpValue2, s_MemberChara2.nowExpValue, charaLevel2, charaId2));
				}
				string icon_party_big2 = DataBaseHolder_GuildMaster.Instance.GetCharactorImageDataRelation(PartySettingManager.Instance.s_currentSideQuest[id].dispathCharaId02).icon_party_big;
				if (mgr.CheckGameUigisSpriteBinFile())
				{
					string fileName2 = "/gameui/chara/" + icon_party_big2 + ".png";
					mgr.SetupSpriteData("gameui.bin", "/gameui/chara/", fileName2);
					SpriteData[] array2 = mgr.spriteDataDic["/gameui/chara/"];
					SpriteData spriteData2 = array2.ToList().Find((SpriteData x) => x.fileName == fileName2);
					mgr.LoadBinSprite(spriteData2.fileName, spriteData2.fileData, -10);
				}
				else
				{
					string texturePath2 = Application.streamingAssetsPath + "/gameui/chara/" + icon_party_big2 + ".png";
					mgr.Load(texturePath2, -10);
				}
				uiList[(int)UIImageType.sidequestreport_area_pset2].ChangeSprite("chara/" + icon_party_big2);
				if (nowLevel2 < 50)
				{
					textmeshList[(int)TextMeshType.sidequestreport_area_exp2].text = text;
				}
				else
				{
					textmeshList[(int)TextMeshType.sidequestreport_area_exp2].text = "+0exp";
				}
			}
			else
			{
				sliderList[(int)SliderType.sidequestreport_bg_bar2].SetActive(false);
				uiList[(int)UIImageType.sidequestreport_area_pset2].ChangeSprite(string.Empty);
				textmeshList[(int)TextMeshType.sidequestreport_area_exp2].text = string.Empty;
			}
			if (isChara[2])
			{
				sliderList[(int)SliderType.sidequestreport_bg_bar3].SetActive(true);
				string key3 = PartySettingManager.Instance.s_currentSideQuest[id].member03Id.ToString() + PartySettingManager.Instance.s_currentSideQuest[id].dispathCharaId03.ToString();
				int nowLevel3 = CharaStatusManager.Instance.s_memberCharaDic[key3].nowLevel;
				CharaStatus.S_MemberChara s_MemberChara3 = CharaStatusManager.Instance.s_memberCharaDic[key3];
				int charaId3 = PartySettingManager.Instance.s_currentSideQuest[id].dispathCharaId03;
				int charaLevel3 = s_MemberChara3.nowLevel;
				int nextExpValue3 = s_MemberChara3.nextExpValue;
				int reportSideQuestExpValue3 = QuestManager.Instance.d_sideQuestReport[id].reportSideQuestExpValue;
				if (nextExpValue3 != 0)
				{
					StartCoroutine(AddGage3(reportSideQuestExpValue3, nextExpValue3, s_MemberChara3.nowExpValue, charaLevel3, charaId3));
				}
				string icon_party_big3 = DataBaseHolder_GuildMaster.Instance.GetCharactorImageDataRelation(PartySettingManager.Instance.s_currentSideQuest[id].dispathCharaId03).icon_party_big;
				if (mgr.CheckGameUigisSpriteBinFile())
				{
					string fileName3 = "/gameui/chara/" + icon_party_big3 + ".png";
					mgr.SetupSpriteData("gameui.bin", "/gameui/chara/", fileName3);
					SpriteData[] array3 = mgr.spriteDataDic["/gameui/chara/"];
					SpriteData spriteData3 = array3.ToList().Find((SpriteData x) => x.fileName == fileName3);
					mgr.LoadBinSprite(spriteData3.fileName, spriteData3.fileData, -10);
				}
				else
				{
					string texturePath3 = Application.streamingAssetsPath + "/gameui/chara/" + icon_party_big3 + ".png";
					mgr.Load(texturePath3, -10);
				}
				uiList[(int)UIImageType.sidequestreport_area_pset3].ChangeSprite("chara/" + icon_party_big3);
				if (nowLevel3 < 50)
				{
					textmeshList[(int)TextMeshType.sidequestreport_area_exp3].text = text;
				}
				else
				{
					textmeshList[(int)TextMeshType.sidequestreport_area_exp3].text = "+0exp";
				}
			}
			else
			{
				sliderList[(int)SliderType.sidequestreport_bg_bar3].SetActive(false);
				uiList[(int)UIImageType.sidequestreport_area_pset3].ChangeSprite(string.Empty);
				textmeshList[(int)TextMeshType.sidequestreport_area_exp3].text = string.Empty;
			}
			if (isChara[3])
			{
				sliderList[(int)SliderType.sidequestreport_bg_bar4].SetActive(true);
				string key4 = PartySettingManager.Instance.s_currentSideQuest[id].member04Id.ToString() + PartySettingManager.Instance.s_currentSideQuest[id].dispathCharaId04.ToString();
				int nowLevel4 = CharaStatusManager.Instance.s_memberCharaDic[key4].nowLevel;
				CharaStatus.S_MemberChara s_MemberChara4 = CharaStatusManager.Instance.s_memberCharaDic[key4];
				int charaId4 = PartySettingManager.Instance.s_currentSideQuest[id].dispathCharaId04;
				int charaLevel4 = s_MemberChara4.nowLevel;
				int nextExpValue4 = s_MemberChara4.nextExpValue;
				int reportSideQuestExpValue4 = QuestManager.Instance.d_sideQuestReport[id].reportSideQuestExpValue;
				if (nextExpValue4 != 0)
				{
					StartCoroutine(AddGage4(reportSideQuestExpValue4, nextExpValue4, s_MemberChara4.nowExpValue, charaLevel4, charaId4));
				}
				string icon_party_big4 = DataBaseHolder_GuildMaster.Instance.GetCharactorImageDataRelation(PartySettingManager.Instance.s_currentSideQuest[id].dispathCharaId04).icon_party_big;
				if (mgr.CheckGameUigisSpriteBinFile())
				{
					string fileName4 = "/gameui/chara/" + icon_party_big4 + ".png";
					mgr.SetupSpriteData("gameui.bin", "/gameui/chara/", fileName4);
					SpriteData[] array4 = mgr.spriteDataDic["/gameui/chara/"];
					SpriteData spriteData4 = array4.ToList().Find((SpriteData x) => x.fileName == fileName4);
					mgr.LoadBinSprite(spriteData4.fileName, spriteData4.fileData, -10);
				}
				else
				{
					string texturePath4 = Application.streamingAssetsPath + "/gameui/chara/" + icon_party_big4 + ".png";
					mgr.Load(texturePath4, -10);
				}
				uiList[(int)UIImageType.sidequestreport_area_pset4].ChangeSprite("chara/" + icon_party_big4);
				if (nowLevel4 < 50)
				{
					textmeshList[(int)TextMeshType.sidequestreport_area_exp4].text = text;
				}
				else
				{
					textmeshList[(int)TextMeshType.sidequestreport_area_exp4].text = "+0exp";
				}
			}
			else
			{
				sliderList[(int)SliderType.sidequestreport_bg_bar4].SetActive(false);
				uiList[(int)UIImageType.sidequestreport_area_pset4].ChangeSprite(string.Empty);
				textmeshList[(int)TextMeshType.sidequestreport_area_exp4].text = string.Empty;
			}
			// Flag 1 shows the great-success banner and 0 the normal one; any other value leaves
			// the banner as it was.
			if (QuestManager.Instance.d_sideQuestReport[id].reportSideQuestAddSkillFlag == 1)
			{
				uiList[(int)UIImageType.sidequestreport_area_success].ChangeSprite("quest/greatsuccess");
			}
			else if (QuestManager.Instance.d_sideQuestReport[id].reportSideQuestAddSkillFlag == 0)
			{
				uiList[(int)UIImageType.sidequestreport_area_success].ChangeSprite("quest/success");
			}
			// ReportScreenDisplay receives the report only after the screen has been filled.
			QuestManager.Instance.ReportScreenDisplay(QuestManager.Instance.d_sideQuestReport[id]);
			// Incremented last, so OkButton_Click compares the report count against the number of
			// reports already shown.
			checkCounter++;
		}

		/// <summary>
		/// Empty per-frame hook; the gauges run as coroutines started by ParamSet.
		/// </summary>
		public void UpdateScene()
		{
		}
	}
}
