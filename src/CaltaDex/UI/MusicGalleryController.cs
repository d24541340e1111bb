/*
 * Builds and runs the music tab of the gallery. Initialize reads the BGM list and layout data from
 * the database holder and hooks the music player's next, previous and shuffle events. It then
 * creates one text toggle per counted BGM in a radio-button view: unlocked tracks play when
 * selected, while locked ones show "???" and cannot be picked. Next and previous navigation skip
 * non-interactable toggles and wrap around at either end.
 */
using System.Collections.Generic;
using UnityEngine;
using UnityEngine.UI;
using System.Linq;
using DG.Tweening;
using TMPro;
using CaltaDex.AdvSystem;
using CaltaDex.System;

namespace CaltaDex.UI
{
	public class MusicGalleryController : GalleryBase
	{
		private const string LastExtraDirectoryName = "extra/";

		private MusicPlayerController	musicPlayer = null;

		private RadioButtonController musicView = null;

		private ImageController galleryMusicImage = null;

		private UiGalleryCount uiGalleryCount = null;

		private List<TextMeshProUGUI> AchievementTexts;

		private List<UiMusicList> uiMusicList = new List<UiMusicList>();

		private GridLayoutGroup gridLayout = null;	// グリッドレイアウト

		private UiDataSourse gridLayoutData = null;	// グリッドレイアウトパーツ
		private UiDataSourse bgmPanelData = null;	// BGMボタンパーツ
		private FontSetting nameFontSettingData = null;	// BGM名フォント情報

		private SystemCommonUI systemCommonUI = null;

		public override void Initialize()
		{
			base.Start();

			DebugForSetupMusic();

			var uiMusics = GameManager.Instance.AdvSystemCore.DatabaseHolder.GetUiMusicArray();
			uiMusicList.AddRange(uiMusics);

			// Layout data has to be loaded here, before SetupMusicView and SetupGridLayout read
			// its position, cell size and spacing values.
			gridLayoutData = GameManager.Instance.AdvSystemCore.DatabaseHolder.GetUigis("gallery_area_nameplate");
			bgmPanelData = GameManager.Instance.AdvSystemCore.DatabaseHolder.GetUigis("gallery_area_bgmpanel");

			nameFontSettingData = GameManager.Instance.AdvSystemCore.DatabaseHolder.LoadDataBase.GetFontSetting("gallery_area_nameplate");

			DOTween.Init(false, true, LogBehaviour.ErrorsOnly);

			// The player must be found before SetupMusicView, which adds NextMusic, PrevMusic,
			// Shuffle and ResetShuffle as listeners on its events.
			this.musicPlayer = FindChild(this.gameObject, "MusicPlayerPanel").GetComponent<MusicPlayerController>();
			this.musicPlayer.SetupComponent(string.Empty);
			this.musicPlayer.PanelEvent();
			SetupMusicView();

			SetupAchievement();

			SetupGridLayout();

			// Only direct children are scanned. When several carry an ImageController, the last
			// one in sibling order is kept.
			foreach (Transform childObject in this.transform)
			{
				var imageController = childObject.gameObject.GetComponent<ImageController>();
				if(imageController != null)
				{
					galleryMusicImage = imageController;
					Debug.Log(galleryMusicImage.name);
				}
			}

			CaltaDex.System.DBUtility.GetInstance().UISetupFromDB(galleryMusicImage, LastExtraDirectoryName, "gallery_music_image1");


			systemCommonUI = FindChild(this.gameObject, "SystemCommonUI").GetComponent<SystemCommonUI>();
            systemCommonUI.Initialize(LastExtraDirectoryName, "gallery", "music");
		}
		public void UpdateScene()
		{

		}
		public override void ChangeThumbnailSprite(int characterValue)
		{

		}

		/// <summary>
		/// Walks the interactable toggles in the order returned and takes the first with a higher
		/// IndexValue; if the active toggle holds the last entry's index, it wraps to the first.
		/// For example, with interactable indices 0, 2, 5, active 2 gives 5 and active 5 gives 0.
		/// An empty array makes Last throw.
		/// </summary>
		public int GetNextActiveToggleIndex()
		{
			var active = this.musicView.GetActiveToggleComponent();
			var toggles = this.musicView.GetOnInteractableToggle();
			ToggleButtonController nextActiveToggle = active;
			for (var i = 0; i < toggles.Length; i++) {
				if (active.IndexValue < toggles[i].IndexValue) {
					nextActiveToggle = toggles[i];
					break;
				}
			}
			if (active.IndexValue == toggles.Last().IndexValue) {
				nextActiveToggle = toggles.First();
			}
			var index = nextActiveToggle.IndexValue;
			return index;
		}

		/// <summary>
		/// Mirrors the next lookup over a descending copy: the first index below the active one
		/// wins, and the smallest index wraps to the largest. With 5, 2, 0, active 2 gives 0 and
		/// active 0 gives 5.
		/// </summary>
		public int GetPrevActiveToggleIndex()
		{
			var active = this.musicView.GetActiveToggleComponent();
			var toggles = this.musicView.GetOnInteractableToggle().OrderByDescending(x => x.IndexValue).ToArray();
			ToggleButtonController nextActiveToggle = active;
			for (var i = 0; i < toggles.Length; i++) {
				if (active.IndexValue > toggles[i].IndexValue) {
					nextActiveToggle = toggles[i];
					break;
				}
			}
			if (active.IndexValue == toggles.Last().IndexValue) {
				nextActiveToggle = toggles.First();
			}
			var index = nextActiveToggle.IndexValue;
			return index;
		}

		public void PrevMusic()
		{
			var index = this.GetPrevActiveToggleIndex();
			this.musicView.GetToggleButton(index).ToggleComponent.Select();
		}

		public void NextMusic()
		{
			var index = this.GetNextActiveToggleIndex();
			this.musicView.GetToggleButton(index).ToggleComponent.Select();
		}

		public void Shuffle()
		{
			this.musicView.ShuffleButtonList();
		}

		public void ResetShuffle()
		{
			this.musicView.ShuffleResetButtonList();
		}


		public void SetupMusicView()
        {
			// GetReleaseCount and GetTotalCount read these counts, so they rely on this method
			// having run.
			uiGalleryCount = GameManager.Instance.AdvSystemCore.DatabaseHolder.GetGalleryCount();

			this.musicView = FindChild(this.gameObject, "MusicView").GetComponent<RadioButtonController>();
			this.musicView.SetPosition(new Vector3(gridLayoutData.uigisinitialX, gridLayoutData.uigisinitialY, 0));
			this.musicPlayer.onNext.AddListener(this.NextMusic);
			this.musicPlayer.onPrev.AddListener(this.PrevMusic);
			this.musicPlayer.onShuffle.AddListener(this.Shuffle);
			this.musicPlayer.onShuffleReset.AddListener(this.ResetShuffle);

			var musicCount = uiGalleryCount.countAllValue[(int)UiGalleryCount.Resource.Bgm];

			// The loop runs to the BGM count from the gallery counts, not uiMusicList.Count, so
			// the list must hold at least that many entries. The label number is 1-based while
			// IndexValue is 0-based: entry i = 0 is shown as "01." plus its title, or "01.???"
			// when it has not been read.
			int index = 1;
			for (var i = 0; i < musicCount; i++)
			{
				string viewTitleName = string.Format("{0:D2}.", index) + uiMusicList[i].bgmTitle;
				if(!uiMusicList[i].galleryReadingFlag)
				{
					viewTitleName = string.Format("{0:D2}.", index) + "???";
				}
				var bgmName = string.Format("BgmName{0}", index);

				var textToggleObj = UIManager.Create<TextToggleButtonController>(this.musicView.gameObject, bgmName, viewTitleName, false);
				textToggleObj.Text = CaltaDex.System.DBUtility.GetInstance().UISetupFromDB(textToggleObj.Text, "gallery_area_nameplate");
				textToggleObj.SetColor(nameFontSettingData.fontcolor, nameFontSettingData.fontcolor_off, nameFontSettingData.fontcolor_over, nameFontSettingData.fontcolor_on);
				textToggleObj.IndexValue = i;
				this.musicView.RegisterButtonToggleGroup(textToggleObj);

				if(!uiMusicList[i].galleryReadingFlag)
				{
					textToggleObj.SetInteractive(false);
				}
				else
				{
					var fileName = uiMusicList[i].bgmFileName;
					var titleName = uiMusicList[i].bgmTitle;
					// fileName and viewTitleName are declared inside the loop, so each closure
					// keeps its own track. The numbered label, not the bare title, is passed on as
					// the title.
					textToggleObj.onUp.AddListener(() =>
					{
						this.EventTextToggle(fileName, viewTitleName, textToggleObj);
					});
					textToggleObj.onSelect.AddListener(() =>
					{
						this.EventTextToggle(fileName, viewTitleName, textToggleObj);
					});
				}
				if(index == 1)
				{
					// Turning on the first toggle gives the radio group an initial active entry
					// for the next and previous lookups to start from.
					textToggleObj.ToggleComponent.isOn = true;
				}
				index++;
			}
		}

		public void EventTextToggle(string musicName, string titleName, TextToggleButtonController obj)
		{
			// Ignores toggles the view reports as non-interactable. The player panel is looked up
			// again on each call, and nothing plays if it is absent.
			if (!this.musicView.IsInteractable(obj))
				return;
			var musicPlayer = FindChild(this.gameObject, "MusicPlayerPanel").GetComponent<MusicPlayerController>();
			if (musicPlayer)
			{
				musicPlayer.PlayMusic(musicName, titleName, true);
			}
		}

		public void SetupAchievement()
		{
			if (AchievementTexts != null)
				return;

			AchievementTexts = new List<TextMeshProUGUI>();

			foreach (Transform childObject in this.transform)
			{
				var component = childObject.gameObject.GetComponent<TextMeshProUGUI>();
				if (component == null)
				{
					continue;
				}
				AchievementTexts.Add(component);
			}
		}

		public override int GetReleaseCount()
		{
			return uiGalleryCount.countReadingValue[(int)UiGalleryCount.Resource.Bgm];
		}

		public override int GetTotalCount()
		{
			return uiGalleryCount.countAllValue[(int)UiGalleryCount.Resource.Bgm];
		}

		public void DebugForSetupMusic()
        {
        }

	    public void SetupGridLayout()
		{
		    gridLayout = FindChild(gameObject, "MusicView").GetComponent<GridLayoutGroup>();
		    // Horizontal spacing comes from uigismaxvalue and vertical spacing from uigisminvalue.
		    // The constraint count comes from the separate BGM panel record and fixes the row or
		    // column count, depending on the grid's constraint mode.
		    gridLayout.cellSize = new Vector2(gridLayoutData.uigisareawidth, gridLayoutData.uigisareaheight);
		    gridLayout.spacing = new Vector2(gridLayoutData.uigismaxvalue, gridLayoutData.uigisminvalue);
		    gridLayout.constraintCount = bgmPanelData.uigismaxvalue;
		}

		public override void ParameterReset(int selectCharaId)
		{
		}
	}
}
