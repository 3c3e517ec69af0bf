// Stand-in for the phone: AndroidJavaObject/AndroidJavaClass record each call and answer from a
// table the host fills; WWW reads file:// and loopback http:// URLs.
using System;
using System.Collections.Generic;
using System.IO;
using System.Linq;
using System.Net.Http;

namespace UnityEngine
{
    public class AndroidJavaObject : IDisposable
    {
        // Each call as "class.method(arg, arg)", a new object as "class.<init>(…)".
        public static readonly List<string> calls = new List<string>();

        // What Call<T> and GetStatic<T> answer, keyed "class.member"; else default.
        public static readonly Dictionary<string, object> answers = new Dictionary<string, object>();

        readonly string className;

        public AndroidJavaObject(string className, params object[] args)
        {
            this.className = className;
            Record("<init>", args);
        }

        void Record(string member, object[] args)
        {
            // Nothing reaches Java in this stub: a call is only recorded, unlike Unity, which runs
            // the Java method.
            calls.Add(className + "." + member + "(" + string.Join(", ", args.Select(a => a ?? "null")) + ")");
        }

        T Answer<T>(string member)
        {
            return answers.TryGetValue(className + "." + member, out object value) ? (T)value : default(T);
        }

        public void Call(string methodName, params object[] args)
        {
            Record(methodName, args);
        }

        public T Call<T>(string methodName, params object[] args)
        {
            Record(methodName, args);
            return Answer<T>(methodName);
        }

        public void CallStatic(string methodName, params object[] args)
        {
            Record(methodName, args);
        }

        public T GetStatic<T>(string fieldName)
        {
            // A phone always has a current activity; the host may set another.
            if (fieldName == "currentActivity" && !answers.ContainsKey(className + "." + fieldName))
            {
                return (T)(object)new AndroidJavaObject("Activity");
            }
            return Answer<T>(fieldName);
        }

        /// <summary>
        /// Empty here, whereas in Unity Dispose releases the reference to the Java object.
        /// </summary>
        public void Dispose()
        {
        }
    }

    public class AndroidJavaClass : AndroidJavaObject
    {
        public AndroidJavaClass(string className) : base(className)
        {
        }
    }

    public class WWW : CustomYieldInstruction
    {
        public string error { get; private set; }
        public byte[] bytes { get; private set; }

        public WWW(string url)
        {
            try
            {
                // The whole load finishes inside the constructor, unlike Unity's WWW, which loads
                // in the background.
                Uri uri = new Uri(url);
                if (uri.IsFile)
                {
                    bytes = File.ReadAllBytes(uri.LocalPath);
                }
                else if (uri.Scheme == Uri.UriSchemeHttp && uri.IsLoopback)
                {
                    using (HttpClient client = new HttpClient())
                    {
                        bytes = client.GetByteArrayAsync(uri).Result;
                    }
                }
                else
                {
                    // Any URL that is neither a file nor loopback http gets this error, and no
                    // request is made.
                    error = "Cannot connect to destination host";
                }
            }
            catch (Exception e)
            {
                error = e.GetBaseException().Message;
            }
        }

        public override bool keepWaiting
        {
            get { return false; }
        }

        // Width and height from a PNG or GIF header; null for anything else.
        public Texture2D texture
        {
            get
            {
                if (bytes != null && bytes.Length >= 24 && bytes[1] == 'P' && bytes[2] == 'N' && bytes[3] == 'G')
                {
                    return new Texture2D(BigEndian(16), BigEndian(20));
                }
                if (bytes != null && bytes.Length >= 10 && bytes[0] == 'G' && bytes[1] == 'I' && bytes[2] == 'F')
                {
                    return new Texture2D(bytes[6] | bytes[7] << 8, bytes[8] | bytes[9] << 8);
                }
                return null;
            }
        }

        int BigEndian(int at)
        {
            return bytes[at] << 24 | bytes[at + 1] << 16 | bytes[at + 2] << 8 | bytes[at + 3];
        }
    }
}
