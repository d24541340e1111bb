using System.IO;
using UnityEngine;
using UnityEngine.UI;
using Xunit;

namespace Game.Tests
{
    public class HostTests
    {
        [Fact]
        public void ClickReachesButtonOnClickAndIsRefusedWhenNotInteractable()
        {
            var output = new StringWriter();
            var host = new Host.HostRunner(output);
            host.Start();

            var canvas = GameObject.Find("Canvas");
            Assert.NotNull(canvas);
            var go = new GameObject("OkButton");
            go.transform.SetParent(canvas.transform);
            go.AddComponent<Image>();
            var button = go.AddComponent<Button>();
            int clicks = 0;
            button.onClick.AddListener(() => clicks++);

            Assert.True(host.Execute("click Canvas/OkButton"));
            Assert.Equal(1, clicks);

            button.interactable = false;
            Assert.True(host.Execute("click Canvas/OkButton"));
            Assert.Equal(1, clicks);
            Assert.Contains("refused: not interactable", output.ToString());
        }
    }
}
