using UnityEngine;

public class TrignometricRotation : MonoBehaviour
{

    ///<summary>Rotation limit.</summary>
    public Vector3 RotationLimit;
    ///<summary>Rotation frequency.</summary>
    public Vector3 RotationFrequency;

    //starting rotation values.
    private Vector3 StartRotation;    
    private Vector3 FinalPosition;    

    /// <summary>
    /// Oscillation is centred on the angles the object has at start.
    /// </summary>
    void Start () {

        //initialize starting rotation values.
        StartRotation = transform.localEulerAngles;
		
	}
	
	/// <summary>
	/// Each axis swings ±RotationLimit degrees around its start angle, with RotationFrequency in
	/// radians per second. Frequency 2 gives a period of about 3.14 s, and the phase restarts on
	/// scene load.
	/// </summary>
	void Update () {


        //calculate final position.
        FinalPosition.x = StartRotation.x + Mathf.Sin(Time.timeSinceLevelLoad *  RotationFrequency.x) * RotationLimit.x;
        FinalPosition.y = StartRotation.y + Mathf.Sin(Time.timeSinceLevelLoad *  RotationFrequency.y) * RotationLimit.y;
        FinalPosition.z = StartRotation.z + Mathf.Sin(Time.timeSinceLevelLoad *  RotationFrequency.z) * RotationLimit.z;
        transform.localEulerAngles = new Vector3(FinalPosition.x, FinalPosition.y, FinalPosition.z);

    }
}
