using System.Collections.Generic;
using UnityEngine;

namespace CaltaDex
{
    /// <summary>
    /// Keeps the audio clips the sound players have loaded, by file name. A player checks and
    /// loads a file with LoadAudioClip (through BaseSoundPlayer.SetAudioData), takes the clip with
    /// GetAudioClip and releases it with DestroyAudioClip when it has finished with it.
    /// </summary>
    public class SoundResourceManager
    {
        /// <summary>Loaded clips by file name (without folder).</summary>
        private Dictionary<string, AudioClip> clipDic = new Dictionary<string, AudioClip>();

        /// <summary>
        /// Loads directory + fileName (e.g. "/sound/bgm/" + "title") once and keeps it under
        /// fileName. False when the name is empty or the clip cannot be loaded.
        /// </summary>
        public bool LoadAudioClip(string directory, string fileName)
        {
            if (string.IsNullOrEmpty(fileName))
            {
                return false;
            }
            if (clipDic.ContainsKey(fileName) && clipDic[fileName] != null)
            {
                return true;
            }

            // Resources paths have no leading slash: "/sound/bgm/" + "title" -> "sound/bgm/title".
            string path = (directory + fileName).TrimStart('/');
            AudioClip clip = Resources.Load<AudioClip>(path);
            if (clip == null)
            {
                return false;
            }
            clip.name = fileName;
            clipDic[fileName] = clip;
            return true;
        }

        /// <summary>The clip loaded under this name, or null when it is not loaded.</summary>
        public AudioClip GetAudioClip(string fileName)
        {
            AudioClip clip;
            if (fileName != null && clipDic.TryGetValue(fileName, out clip))
            {
                return clip;
            }
            return null;
        }

        /// <summary>Releases the clip kept under this name; a later load reads it again.</summary>
        public void DestroyAudioClip(string fileName)
        {
            if (fileName != null)
            {
                clipDic.Remove(fileName);
            }
        }
    }
}
