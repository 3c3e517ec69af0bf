/*
 * At start logs TJDK.GO and calls Setup on LORVOTECBase.Instance.
 */
using VELMENEX.DevKit;
using UnityEngine;
using UnityEngine.SceneManagement;

public class init : MonoBehaviour
{
    void Start()
    {
        Debug.Log(TJDK.GO);
        LORVOTECBase.Instance.Setup();
    }

    void Update()
    {
        
    }
}
