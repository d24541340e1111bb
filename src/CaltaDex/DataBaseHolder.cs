using System.Collections.Generic;
using System.Linq;
using UnityEngine;

namespace CaltaDex
{
    /// <summary>
    /// The CaltaDex database: keyed access to the tables LoadDatabase reads. Setup must run before
    /// any lookup; keyed getters return null for an unknown key.
    /// </summary>
    public class DataBaseHolder
    {
        /// <summary>The loader, for the getters it answers itself (dialog messages, fonts, BGM rows).</summary>
        public LoadDatabase LoadDataBase;

        private Dictionary<string, UiDataSourse> uigisDic;
        private Dictionary<string, System_SE> systemSeDic;
        private Dictionary<string, UiMusicList> musicDic;
        private List<UiMusicList> musicList;
        private UiBgmSource titleBgm;

        public DataBaseHolder()
        {
        }

        /// <summary>
        /// Needs an active GameObject named "TestMain" carrying LoadDatabase.
        /// </summary>
        public void Setup()
        {
            LoadDataBase = GameObject.Find("TestMain").GetComponent<LoadDatabase>();
            LoadDataBase.Setup();

            uigisDic = LoadDataBase.GetUigis().ToDictionary(ui => ui.uigistaskname);
            systemSeDic = LoadDataBase.GetSystemSe().ToDictionary(se => se.name);

            musicList = new List<UiMusicList>();
            musicDic = new Dictionary<string, UiMusicList>();
            titleBgm = null;
            foreach (BgmMode bgm in LoadDataBase.LoadBgmMode)
            {
                UiMusicList music = new UiMusicList(bgm.name, bgm.filename, bgm.title, bgm.volume, bgm.halfway_loop, bgm.loop_position);
                musicDic.Add(bgm.name, music);
                if (bgm.gallery)
                {
                    musicList.Add(music);
                }
                // The first row marked 1 is the title BGM.
                if (bgm.title_call == 1 && titleBgm == null)
                {
                    titleBgm = new UiBgmSource(bgm.name, bgm.loop_position);
                }
            }
        }

        public UiDataSourse GetUigis(string taskname)
        {
            UiDataSourse data = null;
            if (uigisDic.ContainsKey(taskname))
            {
                data = uigisDic[taskname];
            }
            return data;
        }

        public System_SE GetSysSEDB(string name)
        {
            System_SE data = null;
            if (systemSeDic.ContainsKey(name))
            {
                data = systemSeDic[name];
            }
            return data;
        }

        public UiBgmSource GetTitleBgm()
        {
            return titleBgm;
        }

        /// <summary>
        /// The BGM with this sound name, or null.
        /// </summary>
        public UiMusicList GetBgmMode(string name)
        {
            UiMusicList data = null;
            if (musicDic.ContainsKey(name))
            {
                data = musicDic[name];
            }
            return data;
        }

        /// <summary>
        /// The music gallery's tracks in table order.
        /// </summary>
        public UiMusicList[] GetUiMusicArray()
        {
            return musicList.ToArray();
        }

        /// <summary>
        /// Marks a BGM as heard (or not) for the music gallery. Unknown names are ignored.
        /// </summary>
        public void SetBgmRedingFlag(string name, bool flag)
        {
            if (musicDic.ContainsKey(name))
            {
                musicDic[name].galleryReadingFlag = flag;
            }
        }

        /// <summary>
        /// The gallery entries of one kind (GalleryData.Visual or GalleryData.Event) in table order.
        /// </summary>
        public GalleryData[] GetGalleryArray(string kind)
        {
            return LoadDataBase.LoadGallery.Where(g => g.kind == kind).ToArray();
        }

        /// <summary>
        /// Marks a gallery entry (CG file or event label) as seen (or not). Unknown names are ignored.
        /// </summary>
        public void SetGalleryReadingFlag(string kind, string name, bool flag)
        {
            foreach (GalleryData data in LoadDataBase.LoadGallery)
            {
                if (data.kind == kind && data.name == name)
                {
                    data.galleryReadingFlag = flag;
                }
            }
        }

        /// <summary>
        /// Gallery totals: per kind, the entries there are and those seen (heard for music).
        /// </summary>
        public UiGalleryCount GetGalleryCount()
        {
            UiGalleryCount count = new UiGalleryCount();
            GalleryData[] visual = GetGalleryArray(GalleryData.Visual);
            GalleryData[] events = GetGalleryArray(GalleryData.Event);
            count.countAllValue[(int)UiGalleryCount.Resource.Visual] = visual.Length;
            count.countReadingValue[(int)UiGalleryCount.Resource.Visual] = LoadDataBase.GetVisualCount();
            count.countAllValue[(int)UiGalleryCount.Resource.Event] = events.Length;
            count.countReadingValue[(int)UiGalleryCount.Resource.Event] = events.Count(g => g.galleryReadingFlag);
            count.countAllValue[(int)UiGalleryCount.Resource.Bgm] = musicList.Count;
            count.countReadingValue[(int)UiGalleryCount.Resource.Bgm] = musicList.Count(m => m.galleryReadingFlag);
            return count;
        }
    }
}
