using System;
using System.Collections.Generic;

/// <summary>
/// 回调集合：事件键（枚举值或整数）对应一组处理函数。
/// </summary>
public class CallbackInfo
{
    private Dictionary<object, List<Delegate>> handlers = new Dictionary<object, List<Delegate>>();

    private List<Delegate> Get(object key)
    {
        List<Delegate> list;
        if (!handlers.TryGetValue(key, out list))
        {
            list = new List<Delegate>();
            handlers[key] = list;
        }
        return list;
    }

    public void Add(object key, Action action)
    {
        Get(key).Add(action);
    }

    public void Add(object key, Action<string> action)
    {
        Get(key).Add(action);
    }

    /// <summary>
    /// Replaces every handler of the key; null leaves none.
    /// </summary>
    public void Set(object key, Action action)
    {
        Get(key).Clear();
        if (action != null)
        {
            Get(key).Add(action);
        }
    }

    public void Run(object key)
    {
        Run(key, null);
    }

    /// <summary>
    /// Runs a copy of the list, so a handler may change the handlers of the key.
    /// </summary>
    public void Run(object key, string str)
    {
        foreach (var handler in Get(key).ToArray())
        {
            if (handler is Action<string>)
            {
                ((Action<string>)handler)(str);
            }
            else
            {
                ((Action)handler)();
            }
        }
    }

    public CallbackInfo Clone()
    {
        var clone = new CallbackInfo();
        foreach (var e in handlers)
        {
            clone.handlers[e.Key] = new List<Delegate>(e.Value);
        }
        return clone;
    }
}
