/*
 * A MonoBehaviour base for modules: each subclass T gets its own static instance, set to the
 * latest one to wake, and DoInit runs OnInit only on its first call on each object.
 */
using UnityEngine;

namespace VELMENEX.DevKit
{
    /// <summary>
    /// SDK 模块基类：Awake 时登记实例，DoInit 只执行一次 OnInit。
    /// </summary>
    public class KBI<T> : MonoBehaviour where T : KBI<T>
    {
        public static T instance;

        private bool inited;

        void Awake()
        {
            instance = (T)this;
        }

        public void DoInit()
        {
            if (!inited)
            {
                inited = true;
                OnInit();
            }
        }

        public virtual void OnInit()
        {
        }
    }
}
