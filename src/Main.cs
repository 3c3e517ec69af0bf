/*
 * Loads scene "Level" + (GetCurLevel() + 1) at start, so level 0 loads Level1.
 */
using UnityEngine;
using UnityEngine.SceneManagement;

public class Main : MonoBehaviour
{
    void Start()
    {
        SceneManager.LoadScene("Level"+(GameManager.GetCurLevel()+1));
    }

    void Update()
    {
        
    }
}
