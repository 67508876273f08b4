using UnityEngine;

public class SmoothFollow : MonoBehaviour 
{
	
	// The target we are following
	public Transform Target;
	// The distance in the x-z plane to the target
	public float Distance = 10.0f;
	// the height we want the camera to be above the target
	public float Height = 5.0f;
	/// <summary>
	/// Damping times deltaTime is the Lerp fraction. Lerp clamps it at 1, so any product of 1 or
	/// more snaps straight to the target.
	/// </summary>
	public float HeightDamping = 2.0f;
	public float RotationDamping = 3.0f;
	
	// Use this for initialization
	void Start () {}
	

	// LateUpdate is called after all Update functions have been called. This is useful to order script execution. For example a follow camera should always be implemented in LateUpdate because it tracks objects that might have moved inside Update.
	void LateUpdate () 
	{
		// Without a target, the camera stays where it is.
		if(Target == null) return;
		
		// Calculate the current rotation angles
		float wantedRotationAngle = Target.eulerAngles.y;
		float wantedHeight = Target.position.y + Height;
		
		float currentRotationAngle= transform.eulerAngles.y;
		float currentHeight = transform.position.y;
		
		// Damp the rotation around the y-axis
		currentRotationAngle = Mathf.LerpAngle(currentRotationAngle, wantedRotationAngle, RotationDamping * Time.deltaTime);
		
		// Damp the height
		currentHeight = Mathf.Lerp(currentHeight, wantedHeight, HeightDamping * Time.deltaTime);
		
		// Convert the angle into a rotation
		Quaternion currentRotation = Quaternion.Euler(0, currentRotationAngle, 0);
		
		// Set the position of the camera on the x-z plane to:
		// Distance meters behind the target

		// Set the height of the camera
		transform.position += Target.position - transform.position;
		// After snapping onto the target, steps Distance back along the damped yaw only. Pitch and
		// roll are ignored.
		transform.position -= currentRotation * Vector3.forward * Distance;
		// Replaces only y, with the damped height. The x and z offsets are kept.
		transform.position += new Vector3(0, currentHeight - transform.position.y ,0);
		
		// Always look at the target
		transform.LookAt(Target);
	}
}
