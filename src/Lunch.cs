/*
 * Marks its game object to survive scene loads when it wakes.
 */
using UnityEngine;

public class Lunch : MonoBehaviour
{
    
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
