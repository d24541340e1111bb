using System;

namespace CaltaDex
{
    /// <summary>
    /// Recollection mode: a scene replayed from the event gallery. The flag is shared by every
    /// instance, since scripts and the gallery each make their own.
    /// </summary>
    public class ReplayMode
    {
        private static bool isReplay;
        private static string replayLabel = string.Empty;

        public ReplayMode()
        {
        }

        public bool GetReplayMode()
        {
            return isReplay;
        }

        public void SetReplayMode(bool isValue)
        {
            isReplay = isValue;
        }

        /// <summary>\RPSET: the replayed scene starts at labelName.</summary>
        public void ReplaySet(string labelName)
        {
            throw new NotImplementedException();
        }

        /// <summary>\RPEND: the replay ends and the gallery comes back.</summary>
        public void ReplayEnd()
        {
            throw new NotImplementedException();
        }
    }
}
