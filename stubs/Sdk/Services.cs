// Stand-in for third-party services the SDK calls (Umeng and TalkingData analytics, Bugly, ReYun,
// the in-game debug console): each logs what it was asked.
using System.Collections.Generic;
using Newtonsoft.Json;
using UnityEngine;

namespace Umeng
{
    public static class Analytics
    {
        /// <summary>
        /// Umeng's Unity plugin turns its own SDK logging on or off here; this stub changes no
        /// setting and only writes the value to the log.
        /// </summary>
        public static void SetLogEnabled(bool value)
        {
            Debug.Log("Umeng.Analytics.SetLogEnabled " + value);
        }

        public static void Event(string eventId)
        {
            Debug.Log("Umeng.Analytics.Event " + eventId);
        }

        public static void Event(string eventId, Dictionary<string, string> attributes)
        {
            Debug.Log("Umeng.Analytics.Event " + eventId + " " + JsonConvert.SerializeObject(attributes));
        }

        public static void PageBegin(string pageName)
        {
            Debug.Log("Umeng.Analytics.PageBegin " + pageName);
        }

        public static void PageEnd(string pageName)
        {
            Debug.Log("Umeng.Analytics.PageEnd " + pageName);
        }
    }
}

public static class TalkingDataGA
{
    /// <summary>
    /// TalkingData's SDK starts its session and reporting from OnStart; here no session starts, so
    /// later events and missions are only written to the log.
    /// </summary>
    public static void OnStart(string appId, string channelId)
    {
        Debug.Log("TalkingDataGA.OnStart " + appId + " " + channelId);
    }

    public static void OnEvent(string actionId, Dictionary<string, string> parameters)
    {
        Debug.Log("TalkingDataGA.OnEvent " + actionId + " " + JsonConvert.SerializeObject(parameters));
    }

    public static void OnEnd()
    {
        Debug.Log("TalkingDataGA.OnEnd");
    }
}

public static class TDGAMission
{
    public static void OnBegin(string missionId)
    {
        Debug.Log("TDGAMission.OnBegin " + missionId);
    }

    public static void OnCompleted(string missionId)
    {
        Debug.Log("TDGAMission.OnCompleted " + missionId);
    }
}

namespace BelviNia.Bugly
{
    public class Bugly
    {
        public void Init(string appId)
        {
            Debug.Log("Bugly.Init " + appId);
        }
    }
}

public static class TJReYunAPI
{
    public static void Event(string appId, string deviceId, string channelId, string accountId, string eventName)
    {
        Debug.Log("TJReYunAPI.Event " + appId + " " + channelId + " " + eventName);
    }
}

namespace BelviNia.TJAndroid.Tools
{
    public class TJConsole
    {
        private static TJConsole instance;

        // Set by the host: whether the console opens at start.
        public static bool open;

        public static TJConsole Instance
        {
            get { return instance ?? (instance = new TJConsole()); }
        }

        public static bool CheckOpen()
        {
            return open;
        }

        public void OpenConsole()
        {
            Debug.Log("TJConsole.OpenConsole");
        }
    }
}
