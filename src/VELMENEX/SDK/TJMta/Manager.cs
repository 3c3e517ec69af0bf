/*
 * Forwards TJGsa analytics events to a static native Android API. Event, EventBegin and EventEnd
 * pass the event id together with its dictionary serialised to JSON. Start calls DoInit, and
 * OnInit looks up the native class only on Android; until then, and on every other platform, each
 * track call returns without doing anything.
 */
using Newtonsoft.Json;
using System.Collections.Generic;
using VELMENEX.DevKit;
using UnityEngine;

namespace VELMENEX.SDK.TJMta
{
    public class Manager : TJGsa.Api
    {
        AndroidJavaClass jc;
        public override void OnInit()
        {
            if (Application.platform == RuntimePlatform.Android)
            {
                jc = new AndroidJavaClass("tj.sdk.mta.Api");
            }
        }
        void Start()
        {
            DoInit();
        }
        /// <summary>
        /// A null dictionary is sent as the JSON text "null"; a filled one is sent as a JSON
        /// object, for example {"level":"3"}.
        /// </summary>
        void TrackCustomKVEvent( string id, Dictionary<string, string> dic)//统计自定义事件
        {
            if (jc == null) return;
            jc.CallStatic("TrackCustomKVEvent", id, JsonConvert.SerializeObject(dic));
        }
        void TrackCustomBeginKVEvent(string id, Dictionary<string, string> dic)//自定义事件开始
        {
            if (jc == null) return;
            jc.CallStatic("TrackCustomBeginKVEvent", id, JsonConvert.SerializeObject(dic));
        }
        void TrackCustomEndKVEvent(string id, Dictionary<string, string> dic)//自定义事件结束
        {
            if (jc == null) return;
            jc.CallStatic("TrackCustomEndKVEvent", id, JsonConvert.SerializeObject(dic));
        }
        void TrackBeginPage(string pageName)//统计页面起始
        {
            if (jc == null) return;
            jc.CallStatic("TrackBeginPage", pageName);
        }
        void TrackEndPage(string pageName)//页面结束
        {
            if (jc == null) return;
            jc.CallStatic("TrackEndPage", pageName);
        }

        /// <summary>
        /// Single events, begin events and end events each go to their own native method with the
        /// same id and data.
        /// </summary>
        public override void Event(TJGsa.Param param)
        {
            TrackCustomKVEvent(param.id, param.dic);
        }
        public override void EventBegin(TJGsa.Param param)
        {
            TrackCustomBeginKVEvent(param.id, param.dic);
        }
        public override void EventEnd(TJGsa.Param param)
        {
            TrackCustomEndKVEvent(param.id, param.dic);
        }

    }
}
