// Stand-in for UnityEngine.AnimatorStateInfo (engine animation): the state an Animator layer is in and how far it has played.
namespace UnityEngine
{
    public struct AnimatorStateInfo
    {
        private int m_Hash;
        private float m_NormalizedTime;
        private float m_Length;

        internal AnimatorStateInfo(int hash, float normalizedTime, float length)
        {
            m_Hash = hash;
            m_NormalizedTime = normalizedTime;
            m_Length = length;
        }

        public bool IsName(string name)
        {
            return Animator.StringToHash(name) == m_Hash;
        }

        public float normalizedTime
        {
            get { return m_NormalizedTime; }
        }

        public float length
        {
            get { return m_Length; }
        }
    }
}
