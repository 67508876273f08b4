/*
 * Runs a one-shot roll of this object about its z axis: Rotate() vibrates the device and sets mode
 * 1, then Update tilts one way past Angle degrees, swings back past Angle the other way, returns
 * to level and switches itself off. Speed is in degrees per second.
 */
using UnityEngine;

public class CameraRotator : MonoBehaviour {

	public float Speed = 0.5f;
	public float Angle = 2;
	public float Treshold = 1;

	private bool enable = false;
	
	private int mode = 0;

	// Use this for initialization
	void Start () 
	{
		
	}
	
	// Update is called once per frame
	void Update () 
	{	
		if(!enable) return;

		Vector3 axis = Vector3.forward;

		switch(mode)
		{
			case 1:
				transform.Rotate(axis, -Speed*Time.deltaTime);
				// eulerAngles.z stays within 0..360, so a small negative tilt reads as about 359;
				// with Angle 2, mode 1 ends once z falls below 358.
				if(transform.rotation.eulerAngles.z < 360 - Angle)
				{
					mode = 2;
				}
				break;
			case 2:
				transform.Rotate(axis, Speed*Time.deltaTime);
				if(transform.rotation.eulerAngles.z < 180)
				{
					if(transform.rotation.eulerAngles.z > Angle)
					{
						mode = 3;
					}
				}
				break;
			case 3:
				// Rotating past level wraps z to about 359, which fails the under-180 test and
				// ends the roll.
				if(transform.rotation.eulerAngles.z > 0 && transform.rotation.eulerAngles.z < 180)
				{
					transform.Rotate(axis, -Speed*Time.deltaTime);
				}
				else
				{
					mode = 4;
				}
				break;
			case 4:
				enable = false;
				break;
		}
			
	}

	public void Rotate()
	{
		enable = true;
		mode = 1;
		
		Handheld.Vibrate();
	}
}
