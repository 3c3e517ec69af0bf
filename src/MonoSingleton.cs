using UnityEngine;

/// <summary>
/// MonoSingleMode under the name the SDK uses.
/// </summary>
public class MonoSingleton<T> : MonoSingleMode<T> where T : Component
{
    public static T Instance
    {
        get { return mInstance; }
    }
}
