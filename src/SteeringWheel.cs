/*
 * Draws a wheel texture rotated by the static Angle, so other scripts can read the steering
 * amount. Finger drags inside the wheel area turn it, and it eases back toward 0 while no finger
 * touches the screen. Direction is reset to zero every frame.
 */
using UnityEngine;

public class SteeringWheel : MonoBehaviour {
	
	public static Vector2 Direction;
	private static float _angle;
	public Texture2D texture;
	public Rect position;
	
	public static float Angle
	{
		get { return _angle;}
		// A value at or beyond ±720 is dropped, not clamped, so the angle keeps its last value.
		set { if(value < 720 && value > - 720) _angle = value;}
	}
	
	// Use this for initialization
	void Start () {

		position = new Rect(Screen.width/2 - Interface.defaultButtonSizeX*1.5f,Screen.height - Interface.bannerSizeY - Interface.defaultButtonSizeY*3 - Interface.defaultButtonSizeY/4, Interface.defaultButtonSizeX*3, Interface.defaultButtonSizeY*3);

		Input.multiTouchEnabled = true;
	}
	
	// Update is called once per frame
	void Update () {
		if( Input.touches.Length > 0)
		{
			foreach(Touch touch in Input.touches)
			{
				if(touch.position.x > position.x && touch.position.x < position.x + position.width && touch.position.y > Interface.bannerSizeY && touch.position.y < Interface.bannerSizeY + position.y && touch.deltaPosition != Vector2.zero)
				{
					// Drags above the wheel's midline add horizontal motion and drags below
					// subtract it. Drags left of centre add vertical motion and drags right of
					// centre subtract it, so a circular drag turns one way throughout.
					if(touch.position.y > position.y + position.height/2 - Interface.bannerSizeY) Angle += touch.deltaPosition.x; else Angle -= touch.deltaPosition.x;
					if(touch.position.x < position.x + position.width/2) Angle += touch.deltaPosition.y; else Angle -= touch.deltaPosition.y;
				}
			}
		}
		else
		{
			// Eases by smoothDeltaTime: at 0.02 s per frame, an angle of 100 becomes 98.
			Angle = Mathf.Lerp(Angle, 0, Time.smoothDeltaTime);
		}
		
		Direction = Vector2.zero;
	}
	
	void OnGUI()
	{
		Matrix4x4 currentMatrix = GUI.matrix;
		GUIUtility.RotateAroundPivot(Angle, position.center);
		GUI.DrawTexture(position, texture);
		GUI.matrix = currentMatrix;
	}
}
