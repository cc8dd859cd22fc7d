// Stand-in for the Unity engine: the UI controls, TextMesh Pro's dropdown and scene loading.
using System;
using System.Collections.Generic;

namespace UnityEngine.UI
{
    public class Image : Component
    {
        public float fillAmount = 1;
    }

    public class Text : Component
    {
        public string text = "";
    }

    public class Toggle : Component
    {
        public bool isOn;
    }
}

namespace TMPro
{
    public class TMP_Dropdown : UnityEngine.Component
    {
        public List<string> options = new List<string>();
        public int value;
        public void ClearOptions() => options.Clear();
        public void AddOptions(List<string> options) => this.options.AddRange(options);
        public void RefreshShownValue() { }
    }
}

namespace UnityEngine.SceneManagement
{
    public struct Scene
    {
        public string name;
    }

    public static class SceneManager
    {
        // The host registers the builder of each scene by its name.
        public static void Register(string sceneName, Action build) => Host.builders[sceneName] = build;
        public static Scene GetActiveScene() => new Scene { name = Host.sceneName };

        // Inside a frame it takes effect at the frame's end.
        public static void LoadScene(string sceneName) => Host.LoadScene(sceneName);
    }
}
