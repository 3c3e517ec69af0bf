using UnityEngine;

public class HandleMovement : MonoBehaviour
{
    private Rigidbody rb;
    public Vector2 mousePos;
    public Vector3 offset,s;
    public Vector3 BallPos;
    bool clicked;

    void Start()
    {
        rb = GetComponent<Rigidbody>();
    }

    private void FixedUpdate()
    {
        if (Input.GetMouseButton(0))
        {


            // Offset from the camera is captured once per press and kept until release.
            if (!clicked)
            {
                    clicked = true;
                    offset = transform.position - FindObjectOfType<CameraMovement>().transform.position;

            }

            
            
            mousePos = Camera.main.ScreenToViewportPoint(Input.mousePosition);
            // Viewport x (0 to 1) becomes world x; z is viewport y plus offset z from the camera's z, e.g. (0.5, 0.3)
            // with offset.z 25 and the camera at 10 gives (0.5, 0, 35.3).
            Vector3 position = new Vector3(mousePos.x, 0, mousePos.y + offset.z + FindObjectOfType<CameraMovement>().transform.position.z);

            
            rb.MovePosition(position);
        }
        else
        {
            // Not pressed: moves cameraSpeed units along z each physics step.
            rb.MovePosition(transform.position + new Vector3(0, 0, CameraMovement.cameraSpeed));
            clicked = false;
        }
    }
}
