/*
 * Sends analytics to Umeng and TalkingData and starts Bugly, using keys read from the SDK config.
 * Start passes the config to Init, which sets one flag per service that gates every later call,
 * and an empty key turns that service off. Event, begin/end and pause calls go to each enabled
 * service.
 */
using System;
using System.Collections.Generic;
using UnityEngine;

namespace BelviNia.LANLANIA
{
    public class TJAnalyze : MonoSingleton<TJAnalyze>
    {
        protected String umengAppKey = string.Empty;
        protected String talkingDataAppKey = string.Empty;
        protected String channelId = string.Empty;
        protected String buglyAppID = string.Empty;

        /// <summary>
        /// Flags start true and Init only clears them, so calls made before Init reach both
        /// services, and a later Init never turns a service back on.
        /// </summary>
        protected bool umengFlag = true;
        protected bool talkingdataFlag = true;
        protected bool buglyFlag = true;

        public TJAnalyze()
        {
            
        }

        private void Start()
        {
            // The config comes from the LORVOTECBase singleton, which must be ready before this
            // Start runs.
            Init(LORVOTECBase.Instance.SDKConfig);
        }

        public void Init(LitJson.JsonData config)
        {
            // The channel is fixed here and reused by OnStart whenever the TalkingData session
            // restarts.
            channelId = "App Store";
            // Each key sits under a "TJAnalyze" object nested twice; an empty string disables the
            // matching service below.
            umengAppKey = (String)config["TJAnalyze"]["TJAnalyze"]["UmengKey"];
            talkingDataAppKey = (String)config["TJAnalyze"]["TJAnalyze"]["TalkingDataKey"];
            buglyAppID = (String)config["TJAnalyze"]["TJAnalyze"]["BuglyAppID"];
            if (umengAppKey.Length > 0)
            {
                Umeng.Analytics.SetLogEnabled(true);
            }
            else
            {
                umengFlag = false;
            }
            if (talkingDataAppKey.Length > 0)
            {
                TalkingDataGA.OnStart(talkingDataAppKey, channelId);
            }
            else
            {
                talkingdataFlag = false;
            }
            if (buglyAppID.Length > 0)
            {
                // Bugly only receives the app ID, and the instance is not kept.
                var bugly = new BelviNia.Bugly.Bugly();
                bugly.Init(buglyAppID);
            }
            else
            {
                buglyFlag = false;
            }
        }

        public void Events(String event_name, Dictionary<String,String> dict = null)
        {
            if (umengFlag)
            {
                // Umeng has separate overloads for events with and without attributes, while
                // TalkingData below is given dict even when it is null.
                if (dict != null)
                {
                    Umeng.Analytics.Event(event_name, dict);
                }
                else
                {
                    Umeng.Analytics.Event(event_name);
                }
            }
            if (talkingdataFlag)
            {
                TalkingDataGA.OnEvent(event_name, dict);
            }
        }

        /// <summary>
        /// One name marks both a Umeng page and a TalkingData mission, so EventsEnd needs the same
        /// string to close both.
        /// </summary>
        public void EventsBegin(String s)
        {
            if (umengFlag)
            {
                Umeng.Analytics.PageBegin(s);
            }
            if (talkingdataFlag)
            {
                TDGAMission.OnBegin(s);
            }
        }
        public void EventsEnd(String s)
        {
            if (umengFlag)
            {
                Umeng.Analytics.PageEnd(s);
            }
            if (talkingdataFlag)
            {
                TDGAMission.OnCompleted(s);
            }
        }

        /////////////////////////////////////////////
        //// 生命周期
        public void OnStart()
        {
            if (talkingdataFlag)
            {
                TalkingDataGA.OnStart(talkingDataAppKey, channelId);
            }
        }

        public void OnEnd()
        {
            if (talkingdataFlag)
            {
                TalkingDataGA.OnEnd();
            }
        }

        public  void OnApplicationPause(bool paused)
        {
            // Pausing ends the TalkingData session, and resuming starts a new one with the stored
            // key and channel.
            if (paused)
            {
                OnEnd();
            }
            else
            {
                OnStart();
            }
        }
    }
}
