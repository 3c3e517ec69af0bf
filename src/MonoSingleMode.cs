/*
 * Gives each component type T one shared instance through mInstance, found among loaded objects on
 * first read.
 */
using UnityEngine;

public class MonoSingleMode<T>:MonoBehaviour where T:Component
{
    private static T instance;
    public static  T mInstance
    {
        get
        {
            if (instance == null)
            {
                instance = FindObjectOfType(typeof(T)) as T;
                if (instance == null)
                {
                    // No T exists yet, so one is built on a new object that survives scene loads.
                    GameObject obj = new GameObject(typeof(T).Name);
                    instance = obj.AddComponent<T>();
                    DontDestroyOnLoad(obj);
                }
            }
            return instance;
        }
    }
    private void Awake()
    {
        
    }
    void Start ()
    {
	}

	void Update ()
    {
	}
}
