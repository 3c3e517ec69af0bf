/*
 * Sways the object's local rotation around the angles it had at Start, with each axis following
 * its own sine wave.
 */
using UnityEngine;

public class TrignometricRotation : MonoBehaviour
{

    ///<summary>Rotation limit.</summary>
    public Vector3 RotationLimit;
    ///<summary>Rotation frequency.</summary>
    public Vector3 RotationFrequency;

    //starting rotation values.
    private Vector3 StartRotation;    
    private Vector3 FinalRotation;    

    void Start () {

        //initialize starting rotation values.
        StartRotation = transform.localEulerAngles;
		
	}
	
	void Update () {


        //calculate final rotation.
        FinalRotation.x = StartRotation.x + Mathf.Sin(Time.timeSinceLevelLoad *  RotationFrequency.x) * RotationLimit.x;
        FinalRotation.y = StartRotation.y + Mathf.Sin(Time.timeSinceLevelLoad *  RotationFrequency.y) * RotationLimit.y;
        FinalRotation.z = StartRotation.z + Mathf.Sin(Time.timeSinceLevelLoad *  RotationFrequency.z) * RotationLimit.z;
        transform.localEulerAngles = FinalRotation;

    }
}
