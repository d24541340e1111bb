/*
 * Captures the screen into PNG bytes for save thumbnails through one shared instance. Capture
 * clears earlier data, stops any running capture and starts a coroutine that waits for the end of
 * the frame, reads the whole screen into a texture, stores its PNG encoding and frees the texture.
 * GetScriptFile-style readers use GetScreenShotData, whose bytes stay null until that frame ends.
 */
using System.Collections;
using UnityEngine;

namespace CaltaDex.System
{
    public class ScreenshotCapture
    {
        private static ScreenshotCapture instance = new ScreenshotCapture();
        public static ScreenshotCapture Instance
        {
            get { return instance; }
        }

        private byte[] binData;
        private bool isCreate;
        private Coroutine coroutine;

        public ScreenshotCapture()
        {

        }

        public void Capture()
        {
            Clear();

            coroutine = null;

            // Coroutineを開始
            IEnumerator co = Capture_Coroutine();
            coroutine = CoroutineHandler.StartStaticCoroutine(co);
        }

        private IEnumerator Capture_Coroutine()
        {
            while (true)
            {
                // シーン描画が完了したら画面を取るように yieldを使います
                yield return new WaitForEndOfFrame();

                // スクリーンショットを取る
                Texture2D texture = new Texture2D(Screen.width, Screen.height, TextureFormat.RGB24, false, false);
                texture.ReadPixels(new Rect(0, 0, Screen.width, Screen.height), 0, 0);
                texture.Apply(false);
                // テクスチャからバイトデータに変換
                binData = texture.EncodeToPNG();
                UnityEngine.Object.Destroy(texture);
                // binData is already set before this wait, so readers need not wait for the
                // coroutine to finish.
                yield return new WaitForSeconds(0.1f);
                texture = null;

                yield break;
            }
        }

        public byte[] GetScreenShotData()
        {
            return binData;
        }

        public void Clear()
        {
            binData = null;
            if (coroutine != null)
            {
                CoroutineHandler.StopStaticCoroutine(coroutine);
            }
        }
    }
}
