// Stand-in for UnityEngine.SceneManagement (scenes load at the end of the frame through the scene
// builders that the host registered) and UnityEngine.Analytics (each event is printed with its data).
using System.Collections.Generic;
using System.Linq;

namespace UnityEngine.SceneManagement
{
    public enum LoadSceneMode { Single, Additive }

    public static class SceneManager
    {
        public static void LoadScene(string sceneName, LoadSceneMode mode = LoadSceneMode.Single) { EngineHost.LoadScene(sceneName); }
    }
}

namespace UnityEngine.Analytics
{
    public static class AnalyticsEvent
    {
        public static void LevelStart(string levelName, IDictionary<string, object> eventData = null) { Send("level_start", levelName, eventData); }
        public static void LevelComplete(string levelName, IDictionary<string, object> eventData = null) { Send("level_complete", levelName, eventData); }
        public static void LevelSkip(string levelName, IDictionary<string, object> eventData = null) { Send("level_skip", levelName, eventData); }

        static void Send(string eventName, string levelName, IDictionary<string, object> eventData)
        {
            var data = eventData == null ? "" : " {" + string.Join(", ", eventData.Select(p => p.Key + ": " + p.Value)) + "}";
            EngineHost.Print("Analytics " + eventName + " " + levelName + data);
        }
    }
}
