/*
 * Keeps its game object alive across scene loads, from Awake.
 */
using UnityEngine;

public class DonotDdestroyed : MonoBehaviour
{
    public DonotDdestroyed()
    {
        
    }
	void Awake ()
    {
        DontDestroyOnLoad(gameObject);
    }

    void Start ()
    {
	
	}

	void Update ()
    {
	
	}
}
