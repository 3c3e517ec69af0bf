/*
 * Gives plain classes and MonoBehaviours the same two logging helpers, each prefixing its line
 * with the runtime class name.
 */
using UnityEngine;

namespace BelviNia.Tools
{
    /// <summary>
    /// 日志：以类名为标签输出
    /// </summary>
    public class TJLogger
    {
        protected void TJLog(string msg)
        {
            // GetType() returns the runtime type, so GdtAds logs as "[GdtAds] ..." even though the
            // method is defined here.
            Debug.Log("[" + GetType().Name + "] " + msg);
        }

        protected void TJLogError(string msg)
        {
            Debug.LogError("[" + GetType().Name + "] " + msg);
        }
    }

    public class TJMonoLogger : MonoBehaviour
    {
        protected void TJLog(string msg)
        {
            Debug.Log("[" + GetType().Name + "] " + msg);
        }

        protected void TJLogError(string msg)
        {
            Debug.LogError("[" + GetType().Name + "] " + msg);
        }
    }
}
