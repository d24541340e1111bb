// Stand-in for UnityEngine.AnimatorStateInfo (engine animation): the state an Animator layer is in and how far it has played.
namespace UnityEngine
{
    public struct AnimatorStateInfo
    {
        private int m_Hash;
        private float m_NormalizedTime;
        private float m_Length;
        private float m_Speed;
        private bool m_Loop;

        internal AnimatorStateInfo(int hash, float normalizedTime, float length, float speed, bool loop)
        {
            m_Hash = hash;
            m_NormalizedTime = normalizedTime;
            m_Length = length;
            m_Speed = speed;
            m_Loop = loop;
        }

        public bool IsName(string name)
        {
            return Animator.StringToHash(name) == m_Hash;
        }

        public bool IsTag(string tag)
        {
            return false;
        }

        public int fullPathHash
        {
            get { return m_Hash; }
        }

        public int shortNameHash
        {
            get { return m_Hash; }
        }

        public int nameHash
        {
            get { return m_Hash; }
        }

        public float normalizedTime
        {
            get { return m_NormalizedTime; }
        }

        public float length
        {
            get { return m_Length; }
        }

        public float speed
        {
            get { return m_Speed; }
        }

        public bool loop
        {
            get { return m_Loop; }
        }
    }
}
