/*
 * Writes slot saves, quick saves and the shared user save file, and works out the folder they go
 * in. Save and QuickSave first build a file name, with QuickSave choosing the number from the
 * quick save files already in SaveDataPath. SaveCommon then builds a thumbnail, stamps the current
 * time and packs game state into that file through DataEncrypt. The two Save_UserSaveData
 * overloads and Save_UserConfigData each pack lock flags, config, reading and gallery progress and
 * the current page into UserSaveData.dat, then set the same values into UserSaveData. SaveDataPath
 * reads company and product names from system.ini, packed or plain, once, and caches the resulting
 * folder.
 */
using System.Collections.Generic;
using System.Linq;
using System.IO;
using System.Drawing;
using UnityEngine;

namespace CaltaDex.System
{
    /// <summary>
    /// セーブ＆ロード関連のユーティリティクラス
    /// </summary>
    public static class SaveUtility
    {
        /// <summary>クイックセーブファイルの上書き数</summary>
        private static int OverwriteNumber = 1;
        /// <summary>機種依存のコンフィグ情報のファイル名</summary>
        public static readonly string UserSaveDataFileName = "UserSaveData.dat";

        /// <summary>
        /// 暗号化ツールを使用して作成した
        /// カタログのファイルがあるかを確認する
        /// </summary>
        /// <returns>True = あった　False = なかった</returns>
        private static bool CheckBinFile()
        {
            // 暗号化ツールを使用して作成したファイルパスを作る.
            string filePath = UnityEngine.Application.streamingAssetsPath
                + "/system.bin";
            // ファイルがないなら
            FileInfo fileInfo = new FileInfo(filePath);
            // The result is true exactly when streamingAssets/system.bin exists; SaveDataPath uses
            // it to choose between the packed and the plain system.ini.
            if (!fileInfo.Exists)
            {
                return false;
            }
            return true;
        }

        /// <summary>
        /// セーブ時のサムネイル関連のデータを作る関数
        /// </summary>
        /// <param name="renamefile">ファイル名</param>
        private static void SaveCommon(string renamefile)
        {
            //DataBaseHolderクラスからサムネイルの横幅と高さを取得する
            int width = GameManager.Instance.AdvSystemCore.DatabaseHolder.GetUigis("sl_area_thumbnail").uigisareawidth;
            // Both thumbnail dimensions come from the same UI entry, and every branch below
            // resizes its PNG to this width and height.
            int height = GameManager.Instance.AdvSystemCore.DatabaseHolder.GetUigis("sl_area_thumbnail").uigisareaheight;
            byte[] bin;
            Bitmap bitmap = null;
            DataEncrypt dataEncrypt = new DataEncrypt();
            // A non-empty ThumbFileName selects a stored CG thumbnail instead of a screenshot; it
            // holds the bare image name, since the folder and the .png extension are added below.
            string fileName = GameManager.Instance.WrapperManager.SetCommandWrapper.CommandManager.ThumbFile.ThumbFile.ThumbFileName;

            // CG回想から来た場合には直接サムネイルを応答
            if (fileName != string.Empty)
            {
                string path = "/gis/thumbs/" + fileName + ".png";
                ResourceManager rm = GameObject.Find("ResourceManager").GetComponent<ResourceManager>();
                // When CheckGisSpriteBinFile reports true, the thumbnail comes from
                // ResourceManager's sprite data; otherwise the PNG is read straight from
                // streamingAssets/gis/thumbs.
                if (rm.CheckGisSpriteBinFile())
                {
                    // CG回想で取ってきたデータを使う場合
                    LoadSprites loadSprites = new LoadSprites();
                    loadSprites.CGThumbnail(fileName);
                    // The indexer needs the /gis/thumbs/ entry to exist after CGThumbnail, or it
                    // throws; Find takes the first sprite whose name contains fileName.
                    SpriteData[] SpriteDatas = rm.spriteDataDic["/gis/thumbs/"];
                    SpriteData spriteData = SpriteDatas.ToList().Find(x => x.fileName.Contains(fileName));
                    // The entry is removed right after use, so each save loads the thumbnail anew.
                    rm.spriteDataDic.Remove("/gis/thumbs/");
                    dataEncrypt.PngImageResize(spriteData.fileData, bitmap, out bin, width, height);
                }
                else
                {
                    // 今までのバイナリを読んでいた方法を使う場合
                    BinaryReader reader = new BinaryReader(new FileStream(Application.streamingAssetsPath + path, FileMode.Open, FileAccess.Read));
                    // The whole PNG is read into memory in one call before it is resized.
                    var byteData = reader.ReadBytes((int)reader.BaseStream.Length);
                    dataEncrypt.PngImageResize(byteData, bitmap, out bin, width, height);
                }
            }
            else
            {
                // These are the bytes stored by the last finished ScreenshotCapture.Capture; they
                // are null if no capture has reached its end-of-frame step since the last Clear.
                byte[] binSrc = ScreenshotCapture.Instance.GetScreenShotData();
                dataEncrypt.PngImageResize(binSrc, bitmap, out bin, width, height);
            }

            global::System.DateTime now;
            // The current time is recorded as the save time, for new and overwritten slots alike.
            now = global::System.DateTime.Now;

            // Game state comes from the command manager, plus fresh SaveVariableData and
            // SaveListManager instances, the resized thumbnail bytes and the timestamp.
            PackSaveData packSaveData = new PackSaveData(GameManager.Instance.WrapperManager.SetCommandWrapper.CommandManager,
                new SaveVariableData(), bin, now, new SaveListManager());

            // renamefile is a bare name such as QuickSave003.dat and is handed to Pack as is.
            dataEncrypt.Pack(renamefile, packSaveData);

        }

        /// <summary>
        /// クイックセーブをする時に使われる関数
        /// </summary>
        public static void QuickSave()
        {
            // number is kept as decimal text; RenameSaveFileName pads it to three digits.
            string number = string.Empty;
            try
            {
                // 現在のクイックセーブファイルを確認する
                string[] getQuickSaveDataFiles = Directory.GetFiles(SaveDataPath, "QuickSave*.dat");
                // Reading SaveDataPath above may run its one-time system.ini lookup, and the
                // pattern counts only files named QuickSave*.dat.
                DataBaseHolder databaseHolder = GameManager.Instance.AdvSystemCore.DatabaseHolder;
                // uigismaxvalue is the quick save slot count. Only a file count exactly equal to
                // it reuses slots; any other count takes count + 1, so two files with a maximum of
                // 3 give QuickSave003.dat.
                UiDataSourse uigis = databaseHolder.GetUigis("sl_area_qsaveloadvalue");

                // セーブの表示数マックスと同じ数だったら
                if (getQuickSaveDataFiles.Length == uigis.uigismaxvalue)
                {
                    // Once the file count equals the maximum, slots are reused in turn and
                    // OverwriteNumber wraps back to 1 after it passes the maximum. It is static
                    // and not stored, so after a restart reuse starts again from slot 1.
                    if (OverwriteNumber > uigis.uigismaxvalue)
                    {
                        OverwriteNumber = 1;
                    }
                    number = OverwriteNumber.ToString();
                    OverwriteNumber++;
                }
                // セーブの表示数マックスより一つ少ない数だったら
                else
                {
                    // 現在の保存件数+1でファイル名をリネームする
                    number = (getQuickSaveDataFiles.Length + 1).ToString();
                }
            }
            catch (DirectoryNotFoundException)
            {
                // クイックセーブファイルがなかったら初めてセーブする状態など
                number = "1";
            }

            string renamefile = RenameSaveFileName("QuickSave", number);

            // 共通処理として切り分け
            SaveCommon(renamefile);
        }

        /// <summary>
        /// ファイルの種類とセーブする番号を引数で受け取って
        /// ファイル名を作る
        /// </summary>
        /// <param name="filetype">タイプ（セーブ・クイックセーブ</param>
        /// <param name="filename">ファイル名</param>
        /// <returns>リネーム後のファイル名</returns>
        public static string RenameSaveFileName(string filetype, string filename)
        {
            // Pads on the left to at least three digits: ("QuickSave", "7") gives QuickSave007.dat
            // and ("Save", "12") gives Save012.dat, while "1234" keeps four digits because PadLeft
            // never truncates.
            string renamefile = filetype + filename.PadLeft(3, '0') + ".dat";
            return renamefile;
        }

        /// <summary>
        /// セーブする番号を引数で受け取ってファイル名を作り直して
        /// SaveCommonに投げる
        /// </summary>
        /// <param name="filename"></param>
        public static void Save(string filename)
        {
            // filename is the slot number as text; for example "5" becomes Save005.dat.
            string renamefile = RenameSaveFileName("Save", filename);

            SaveCommon(renamefile);
        }

        /// <summary>
        /// SaveLoadのグリッドを削除するフラグ、あるのか
        /// </summary>
        /// <param name="isDataLock"></param>
        public static void Save_UserSaveData(List<List<bool>> isDataLock)
        {
            // One int of bit flags per page; page indexes map straight onto these 21 entries, so
            // the list can hold at most 21 pages.
            int[] lockdata = new int[21];

            //ロックされているデータのビットフラグを立てる
            for (int page = 0; page < isDataLock.Count; page++)
            {
                for (int pageData = 0; pageData < isDataLock[page].Count; pageData++)
                {
                    if (isDataLock[page][pageData] == true)
                    {
                        // The slot index is shifted by one before SetBitFlag, so slot 0 of a page
                        // is flag number 1.
                        BitOperation.SetBitFlag(pageData + 1, ref lockdata[page]);
                    }
                }

            }

            // Reading and gallery progress are taken from the command manager, so the file records
            // their state at the moment of saving.
            SetReadingLines readinglines = GameManager.Instance.WrapperManager.SetCommandWrapper.CommandManager.ReadingLines;
            SetGalleryVisualReading galleryvisual = GameManager.Instance.WrapperManager.SetCommandWrapper.CommandManager.GalleryVisualReading;
            SetGalleryEventReading galleryevent = GameManager.Instance.WrapperManager.SetCommandWrapper.CommandManager.GalleryEventReading;
            SetGalleryMusicReading gallerymusic = GameManager.Instance.WrapperManager.SetCommandWrapper.CommandManager.GalleryMusicReading;
            int savePageNum = StatusManager.isSaveLoadCurrentPageNum;

            DataEncrypt dataEncrypt = new DataEncrypt();

            PackUserSaveData packUserSaveData = new PackUserSaveData(
                lockdata, UserSaveData.UserConfig, readinglines, galleryvisual, galleryevent,
                gallerymusic, savePageNum);

            // The file is written before the in-memory copy is updated, so if Pack throws,
            // UserSaveData keeps its old values.
            dataEncrypt.Pack("UserSaveData.dat", packUserSaveData);

            // ユーザーセーブ情報の値をセットする。
            UserSaveData.SetParam(lockdata, UserSaveData.UserConfig, readinglines,
                galleryvisual, galleryevent,
                gallerymusic, savePageNum);
        }

        /// <summary>予めロック状態を通達する場合の保存用関数</summary>
        /// <param name="datalock">ロック状態(int型の配列)</param>
        public static void Save_UserSaveData(int[] datalock)
        {

            // Same write as the list overload, but the caller supplies lock words already in
            // bit-flag form, one int per page.
            SetReadingLines readinglines = GameManager.Instance.WrapperManager.SetCommandWrapper.CommandManager.ReadingLines;
            SetGalleryVisualReading galleryvisual = GameManager.Instance.WrapperManager.SetCommandWrapper.CommandManager.GalleryVisualReading;
            SetGalleryEventReading galleryevent = GameManager.Instance.WrapperManager.SetCommandWrapper.CommandManager.GalleryEventReading;
            SetGalleryMusicReading gallerymusic = GameManager.Instance.WrapperManager.SetCommandWrapper.CommandManager.GalleryMusicReading;
            int savePageNum = StatusManager.isSaveLoadCurrentPageNum;

            DataEncrypt dataEncrypt = new DataEncrypt();

            // ""ユーザーセーブ"に保存する
            PackUserSaveData packUserSaveData = new PackUserSaveData(
                datalock, UserSaveData.UserConfig, readinglines, galleryvisual, galleryevent,
                gallerymusic, savePageNum);

            dataEncrypt.Pack("UserSaveData.dat", packUserSaveData);
            // ユーザーセーブ情報の値をセットする。
            UserSaveData.SetParam(datalock, UserSaveData.UserConfig, readinglines,
                galleryvisual, galleryevent,
                gallerymusic, savePageNum);
        }

        /// <summary>
        /// 共通コンフィグの保存
        /// </summary>
        public static void Save_UserConfigData(UserConfigData userConfigData)
        {
            SetReadingLines readinglines = GameManager.Instance.WrapperManager.SetCommandWrapper.CommandManager.ReadingLines;
            SetGalleryVisualReading galleryvisual = GameManager.Instance.WrapperManager.SetCommandWrapper.CommandManager.GalleryVisualReading;
            SetGalleryEventReading galleryevent = GameManager.Instance.WrapperManager.SetCommandWrapper.CommandManager.GalleryEventReading;
            SetGalleryMusicReading gallerymusic = GameManager.Instance.WrapperManager.SetCommandWrapper.CommandManager.GalleryMusicReading;
            int savePageNum = StatusManager.isSaveLoadCurrentPageNum;

            DataEncrypt dataEncrypt = new DataEncrypt();

            // Lock flags are carried over unchanged from UserSaveData; only the config is
            // replaced.
            PackUserSaveData packUserSaveData = new PackUserSaveData(
                UserSaveData.IsSaveDataLock, userConfigData, readinglines, galleryvisual, galleryevent,
                gallerymusic, savePageNum);

            dataEncrypt.Pack("UserSaveData.dat", packUserSaveData);

            // ユーザーセーブ情報の値をセットする。
            UserSaveData.SetParam(UserSaveData.IsSaveDataLock, userConfigData, readinglines,
                galleryvisual, galleryevent,
                gallerymusic, savePageNum);
        }

        /// <summary>
        /// Cache for the full save folder path; empty means it has not been worked out yet, and
        /// once set it is not recomputed.
        /// </summary>
        private static string ProductName = string.Empty;

        /// <summary>
        /// セーブデータ用保存パス
        /// パス：会社名/ゲーム名/
        /// </summary>
        public static string SaveDataPath
        {
            get
            {
                if (ProductName == string.Empty)
                {
                    iniFileLoader iniFileLoader = new iniFileLoader();

                    // system.iniが暗号化されていたら
                    if (CheckBinFile())
                    {
                        // In the packed case, system.idx lists each archived file's name, index
                        // and size, and system.bin holds the encrypted bytes.
                        DataEncrypt dataEncryptTool = new DataEncrypt();
                        //ヘッダー情報アーカイブ構造体を宣言し
                        List<PackInfo> packInfoList = new List<PackInfo>();
                        //ヘッダー情報ファイルのファイルパスを宣言し
                        string packInfoFilePath = Application.streamingAssetsPath + "/system.idx";
                        //ファイルが存在すれば
                        if (File.Exists(packInfoFilePath))
                        {
                            //バイナリファイルの復号化
                            dataEncryptTool.DecryptPackInfo(packInfoFilePath, out packInfoList);
                        }

                        string saveIniFileName = string.Empty;
                        byte[] saveIniFileData = null;

                        string filePath = Application.streamingAssetsPath
                            + "/system.bin";
                        // The first index entry whose name contains system.ini is used.
                        PackInfo packInfo = packInfoList.Find(x => x.fileName.Contains("system.ini"));
                        dataEncryptTool.DecryptBinFile(filePath, packInfo.index, packInfo.size, out saveIniFileData);
                        string x1 = "/";
                        char[] chArry = x1.ToCharArray();
                        string[] lines = packInfo.fileName.Split(chArry[0]);
                        saveIniFileName = lines[lines.Length - 1];
                        saveIniFileName = Application.temporaryCachePath + "/" + saveIniFileName;

                        // 先頭のnullがよく入っているので削除する
                        saveIniFileData = saveIniFileData.Where(x => x != '\0').ToArray();
                        //一時フォルダー先へバイナリデータを新規ファイルに書き込む
                        using (FileStream stream = new FileStream(saveIniFileName, FileMode.Create, FileAccess.Write))
                        using (BinaryWriter writer = new BinaryWriter(stream))
                        {
                            // The bytes go to a temporary file because iniFileLoader.Open takes a
                            // path; every zero byte was filtered out above, not only leading ones.
                            writer.Write(saveIniFileData);
                        }

                        // Open must read the file before the delete that follows; the values are
                        // then taken from iniFileLoader.
                        iniFileLoader.Open(saveIniFileName);
                        //一時ファイルの削除
                        File.Delete(saveIniFileName);
                    }
                    else
                    {
                        // Without system.bin, the plain file under streamingAssets/system is read
                        // instead.
                        iniFileLoader.Open(Application.streamingAssetsPath + "/system/system.ini");
                    }

                    string ApplicationDataPath = global::System.Environment.GetFolderPath(global::System.Environment.SpecialFolder.MyDocuments);
                    string saveDataFolderPath = ApplicationDataPath + "/" + iniFileLoader.GetProfileValue("General", "Company");

                    // The result is Documents/Company/Product/. The trailing separator is required
                    // because callers append file names directly, as in SaveDataPath + renamefile.
                    ProductName = saveDataFolderPath + "/" + iniFileLoader.GetProfileValue("General", "Product") + "/";
                }

                // Every call after the first returns the cached string without reading system.ini
                // again.
                return ProductName;
            }
        }
    }
}
