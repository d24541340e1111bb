namespace CaltaDex
{
    /// <summary>
    /// The player's settings, kept in UserSaveData.dat through UserSaveData.UserConfig: sound
    /// volumes (0..100) and switches, the dialog switch and the message window opacity (percent).
    /// </summary>
    public class UserConfigData
    {
        public class SoundConfig
        {
            public bool isMasterVol = true;
            public int MasterVolValue = 100;
            public bool isBgm = true;
            public int BgmValue = 100;
            public bool isSoundEffect = true;
            public int SoundEffectValue = 100;
            public bool isAmbient = true;
            public int AmbientValue = 100;
            public bool isVoice = true;
            public int VoiceValue = 100;
        }

        public class SystemConfig
        {
            /// <summary>Ask for confirmation (yes/no dialog) before loading, saving, leaving ...</summary>
            public bool isShowDialog = true;
        }

        public class TextConfig
        {
            /// <summary>Opacity of the message window background in percent.</summary>
            public int OpacityValue = 80;
        }

        public SoundConfig Sound = new SoundConfig();
        public SystemConfig System = new SystemConfig();
        public TextConfig Text = new TextConfig();
    }
}
