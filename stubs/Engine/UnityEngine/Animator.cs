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
        private readonly Dictionary<int, float> m_Floats = new Dictionary<int, float>();
        private readonly Dictionary<int, int> m_Ints = new Dictionary<int, int>();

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

        public float speed
        {
            get { return m_Speed; }
            set { m_Speed = value; }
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

        public void Play(string stateName, int layer = -1, float normalizedTime = float.NegativeInfinity)
        {
            Play(StringToHash(stateName), layer, normalizedTime);
        }

        public void CrossFade(string stateName, float normalizedTransitionDuration, int layer = -1, float normalizedTimeOffset = float.NegativeInfinity)
        {
            Play(stateName, layer, normalizedTimeOffset);
        }

        public void CrossFade(int stateHashName, float normalizedTransitionDuration, int layer = -1, float normalizedTimeOffset = float.NegativeInfinity)
        {
            Play(stateHashName, layer, normalizedTimeOffset);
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

        public bool GetBool(int id)
        {
            bool v;
            m_Bools.TryGetValue(id, out v);
            return v;
        }

        public bool GetBool(string name)
        {
            return GetBool(StringToHash(name));
        }

        /// <summary>A trigger enters the state of that name.</summary>
        public void SetTrigger(string name)
        {
            Play(name);
        }

        public void SetTrigger(int id)
        {
            Play(id);
        }

        public void ResetTrigger(string name)
        {
        }

        public void ResetTrigger(int id)
        {
        }

        public void SetFloat(string name, float value)
        {
            m_Floats[StringToHash(name)] = value;
        }

        public float GetFloat(string name)
        {
            float v;
            m_Floats.TryGetValue(StringToHash(name), out v);
            return v;
        }

        public void SetInteger(string name, int value)
        {
            m_Ints[StringToHash(name)] = value;
        }

        public int GetInteger(string name)
        {
            int v;
            m_Ints.TryGetValue(StringToHash(name), out v);
            return v;
        }

        public AnimatorStateInfo GetCurrentAnimatorStateInfo(int layerIndex)
        {
            Track(this);
            return new AnimatorStateInfo(m_StateHash, m_StateTime / DefaultStateLength, DefaultStateLength, m_Speed, false);
        }

        /// <summary>Back to the default state at its start, parameters cleared.</summary>
        public void Rebind()
        {
            m_StateHash = StringToHash(DefaultStateName);
            m_StateTime = 0f;
            m_Bools.Clear();
            m_Floats.Clear();
            m_Ints.Clear();
        }

        public void Update(float deltaTime)
        {
            Step(deltaTime);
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
