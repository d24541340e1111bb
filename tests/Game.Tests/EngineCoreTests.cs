using System.Collections;
using System.Collections.Generic;
using System.IO;
using UnityEngine;
using Xunit;

namespace Game.Tests
{
    public class EngineProbe : MonoBehaviour
    {
        public readonly List<string> log = new List<string>();
        public int coroutineEndFrame = -1;

        private void Start()
        {
            log.Add("Start");
            StartCoroutine(WaitHalfSecond());
        }

        private void Update()
        {
            log.Add("Update");
        }

        private void OnDestroy()
        {
            log.Add("OnDestroy");
        }

        private IEnumerator WaitHalfSecond()
        {
            yield return new WaitForSeconds(0.5f);
            coroutineEndFrame = Time.frameCount;
        }
    }

    public class RemapProbe : MonoBehaviour
    {
        public GameObject target;
        [SerializeField] private Transform child;
        public int count;
        public bool awoken;

        public Transform Child { get { return child; } }

        private void Awake()
        {
            awoken = true;
        }
    }

    public class EngineCoreTests
    {
        [Fact]
        public void DestroyedObjectEqualsNullOnlyAfterEndOfFrame()
        {
            GameObject go = new GameObject("Doomed");
            EngineProbe probe = go.AddComponent<EngineProbe>();
            EngineLoop.RunFrame();
            Object.Destroy(go);
            Assert.False(go == null);
            Assert.NotNull(GameObject.Find("Doomed"));
            EngineLoop.RunFrame();
            Assert.True(go == null);
            Assert.True(probe == null);
            Assert.Null(GameObject.Find("Doomed"));
            Assert.Equal("OnDestroy", probe.log[probe.log.Count - 1]);
        }

        [Fact]
        public void StartRunsBeforeFirstUpdateAndWaitForSecondsEndsOnTheFrameClock()
        {
            GameObject go = new GameObject("Clock");
            EngineProbe probe = go.AddComponent<EngineProbe>();
            int first = Time.frameCount;
            EngineLoop.RunSeconds(1f);
            Assert.Equal(new[] { "Start", "Update" }, probe.log.GetRange(0, 2));
            Assert.Equal(30, probe.coroutineEndFrame - first);
            Object.DestroyImmediate(go);
        }

        [Fact]
        public void InstantiateOfAViewRemapsReferencesIntoTheClone()
        {
            string dir = Path.Combine(System.AppContext.BaseDirectory, "Resources", "tests");
            Directory.CreateDirectory(dir);
            File.WriteAllText(Path.Combine(dir, "RemapView.view"),
                "Panel: RemapProbe\n" +
                "  .RemapProbe.target = @Inner/Label\n" +
                "  .RemapProbe.child = @Inner\n" +
                "  .RemapProbe.count = 3\n" +
                "  Inner\n" +
                "    Label\n");
            GameObject prefab = Resources.Load<GameObject>("tests/RemapView");
            Assert.False(prefab.GetComponent<RemapProbe>().awoken);

            GameObject clone = Object.Instantiate(prefab);
            RemapProbe probe = clone.GetComponent<RemapProbe>();
            Assert.Equal("RemapView(Clone)", clone.name);
            Assert.True(probe.awoken);
            Assert.Equal(3, probe.count);
            Assert.Same(clone.transform.Find("Inner/Label").gameObject, probe.target);
            Assert.Same(clone.transform.Find("Inner"), probe.Child);
            Assert.NotSame(prefab.GetComponent<RemapProbe>().target, probe.target);
            Object.DestroyImmediate(clone);
        }
    }
}
