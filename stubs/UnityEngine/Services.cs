// Stand-in for the Unity engine's services (Time, Debug, PlayerPrefs) and for the platform's
// sign-in service behind Social: plain versions. PlayerPrefs keeps its keys in memory; Social's
// player stays signed out until the host signs it in, and a report is written to the console.
using System.Collections.Generic;

namespace UnityEngine
{
    public static class Time
    {
        public static float time { get; internal set; }
        public static float deltaTime { get; internal set; }
        public static float timeScale = 1;
    }

    public static class Debug
    {
        public static void Log(object message)
        {
            System.Console.WriteLine(message);
        }
    }

    public static class PlayerPrefs
    {
        static Dictionary<string, object> values = new Dictionary<string, object>();

        public static int GetInt(string key) { return values.TryGetValue(key, out object v) && v is int i ? i : 0; }
        public static float GetFloat(string key) { return values.TryGetValue(key, out object v) && v is float f ? f : 0; }
        public static void SetInt(string key, int value) { values[key] = value; }
        public static void SetFloat(string key, float value) { values[key] = value; }
        public static bool HasKey(string key) { return values.ContainsKey(key); }
        public static void DeleteAll() { values.Clear(); }
    }

    public class LocalUser
    {
        public bool authenticated;
    }

    public static class Social
    {
        public static LocalUser localUser = new LocalUser();

        public static void ReportProgress(string achievementID, double progress, System.Action<bool> callback)
        {
            Debug.Log("Achievement " + achievementID + ": " + progress);
            callback(true);
        }
    }
}
