/*
 * Holds an event-reporting hook: a KBI module whose Event, EventBegin and EventEnd do nothing
 * unless overridden, each taking a Param of an id and optional string pairs.
 */
using System.Collections.Generic;

namespace VELMENEX.DevKit
{
    public static class TJGsa
    {
        public class Api : KBI<Api>
        {
            public virtual void Event(Param param)
            {
            }

            public virtual void EventBegin(Param param)
            {
            }

            public virtual void EventEnd(Param param)
            {
            }
        }

        public class Param
        {
            public string id;
            public Dictionary<string, string> dic;
        }
    }
}
