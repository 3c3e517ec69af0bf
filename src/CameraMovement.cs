/*
 * Moves the camera forward along z at cameraSpeed units per second while a game is running, and
 * every physics step copies a marker object's position into a static field.
 */
using UnityEngine;

public class CameraMovement : MonoBehaviour
{
    public static float cameraSpeed = 4f;
    public GameObject MaxBackRangPositionGameObject;
    public static Vector3 MaxBackRangPosition;
    
    void Awake()
    {
        transform.localPosition = new Vector3(0, 0, -25.4f);
    }

    private void FixedUpdate()
    {
        if (GameManager.gm.boolGameStart == true && GameManager.gm.boolGameComplete == false && GameManager.gm.boolGameOver == false)
        {
            transform.position += Time.deltaTime* Vector3.forward * cameraSpeed;
        }
        
        MaxBackRangPosition = MaxBackRangPositionGameObject.transform.position;
        
    }
}
