/*
 * Lazily finds or creates the root "TJDK" object, keeps it across scene loads, and returns the KBI
 * components of one type found under it, each initialised once first.
 */
using System.Collections.Generic;
using UnityEngine;

namespace VELMENEX.DevKit
{
    /// <summary>
    /// SDK 根节点 "TJDK"：Android 通过 UnitySendMessage("TJDK", …) 回调到它的组件。
    /// </summary>
    public static class TJDK
    {
        private static GameObject go;

        public static GameObject GO
        {
            get
            {
                // This runs again after destruction, since a destroyed object equals null; Find
                // skips inactive objects, so an inactive TJDK gets a twin.
                if (go == null)
                {
                    go = GameObject.Find("TJDK");
                    if (go == null)
                    {
                        go = new GameObject("TJDK");
                    }
                    Object.DontDestroyOnLoad(go);
                }
                return go;
            }
        }

        public static List<T> GetComponentsWithInit<T>() where T : KBI<T>
        {
            var list = new List<T>(GO.GetComponentsInChildren<T>());
            foreach (var e in list)
            {
                e.DoInit();
            }
            return list;
        }
    }
}
