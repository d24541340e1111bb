// Stand-in for UnityEngine.Animator (engine animation): states by hash and name, parameters, normalized time advancing on the frame clock; it feeds a blank sprite to an empty SpriteRenderer on its object.
using System.Collections.Generic;

namespace UnityEngine
{
    public class Animator : Behaviour
    {
        /// <summary>Stand-in only: the length in seconds of every state (controllers carry no clips here).</summary>
        public const float DefaultStateLength = 1f;

        private const string DefaultStateName = "Default";

        private static readonly List<Animator> animators = new List<Animator>();
        private static readonly Dictionary<int, string> names = new Dictionary<int, string>();
        private static bool hooked;

        [SerializeField] private RuntimeAnimatorController m_Controller;
        [SerializeField] private float m_Speed = 1f;

        private int m_StateHash = StringToHash(DefaultStateName);
        private float m_StateTime;
        private readonly Dictionary<int, bool> m_Bools = new Dictionary<int, bool>();

        public Animator()
        {
            Track(this);
        }

        public RuntimeAnimatorController runtimeAnimatorController
        {
            get { return m_Controller; }
            set
            {
                m_Controller = value;
                Track(this);
                Rebind();
            }
        }

        public static int StringToHash(string name)
        {
            // FNV-1a; the hash only has to be stable and shared by StringToHash and IsName.
            unchecked
            {
                uint h = 2166136261;
                foreach (char c in name ?? string.Empty)
                {
                    h ^= c;
                    h *= 16777619;
                }
                int hash = (int)h;
                lock (names)
                {
                    names[hash] = name;
                }
                return hash;
            }
        }

        public void Play(int stateNameHash, int layer = -1, float normalizedTime = float.NegativeInfinity)
        {
            Track(this);
            m_StateHash = stateNameHash;
            m_StateTime = float.IsNegativeInfinity(normalizedTime) ? 0f : normalizedTime * DefaultStateLength;
        }

        /// <summary>A bool turned on enters the state of that name; turned off again, the default state.</summary>
        public void SetBool(int id, bool value)
        {
            Track(this);
            bool old;
            m_Bools.TryGetValue(id, out old);
            m_Bools[id] = value;
            if (value && !old)
            {
                m_StateHash = id;
                m_StateTime = 0f;
            }
            else if (!value && old && m_StateHash == id)
            {
                m_StateHash = StringToHash(DefaultStateName);
                m_StateTime = 0f;
            }
        }

        public void SetBool(string name, bool value)
        {
            SetBool(StringToHash(name), value);
        }

        public AnimatorStateInfo GetCurrentAnimatorStateInfo(int layerIndex)
        {
            Track(this);
            return new AnimatorStateInfo(m_StateHash, m_StateTime / DefaultStateLength, DefaultStateLength);
        }

        /// <summary>Back to the default state at its start, parameters cleared.</summary>
        public void Rebind()
        {
            m_StateHash = StringToHash(DefaultStateName);
            m_StateTime = 0f;
            m_Bools.Clear();
        }

        private static void Track(Animator a)
        {
            if (!hooked)
            {
                hooked = true;
                EngineLoop.Tick += Advance;
            }
            if (!animators.Contains(a))
            {
                animators.Add(a);
            }
        }

        // Once a frame: each enabled animator on an active object plays on.
        private static void Advance()
        {
            float dt = EngineLoop.FrameTime;
            foreach (var a in animators.ToArray())
            {
                if (a == null)
                {
                    animators.Remove(a);
                    continue;
                }
                if (a.isActiveAndEnabled)
                {
                    a.Step(dt);
                }
            }
        }

        private void Step(float dt)
        {
            m_StateTime += dt * m_Speed;
            // The clips would set a frame on the object's sprite renderer; a blank one stands in.
            var sr = GetComponent<SpriteRenderer>();
            if (sr != null && sr.sprite == null)
            {
                string stateName;
                lock (names)
                {
                    names.TryGetValue(m_StateHash, out stateName);
                }
                var sprite = (Sprite)System.Activator.CreateInstance(typeof(Sprite), true);
                sprite.name = stateName ?? DefaultStateName;
                sr.sprite = sprite;
            }
        }
    }
}
