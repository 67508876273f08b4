/*
 * Draws a background and, only while currentValue is within 0..1, a texture turned about
 * mainRect's centre plus rotateOffset, like a gauge needle.
 */
using UnityEngine;

[ExecuteInEditMode()]
public class Rotate : MonoBehaviour {
	
	public float currentValue;
	public float minAngle;
	public float maxAngle;
	public Rect mainRect;
	public Rect backgroundRect;
	public Texture rotatingObjectTexture;
	public Texture2D backgroundTexture;
	public Vector2 rotateOffset;

	private Vector3 centerRotateOfGUI;
	
	void OnGUI()
	{
		centerRotateOfGUI = new Vector2(mainRect.x + mainRect.width/2 + rotateOffset.x, mainRect.y + mainRect.height/2 + rotateOffset.y);
		
		GUI.DrawTexture(backgroundRect, backgroundTexture);
		
		if(currentValue >= 0 && currentValue <= 1)
		{
			Matrix4x4 currentMatrix = GUI.matrix;
			// Linear map, e.g. min -90, max 90, value 0.25 gives -45 degrees.
			float angle = (maxAngle-minAngle)*currentValue + minAngle;
			GUIUtility.RotateAroundPivot(angle, centerRotateOfGUI); 
			GUI.DrawTexture(mainRect, rotatingObjectTexture);
			// Restoring the saved matrix keeps later GUI drawing unrotated.
			GUI.matrix = currentMatrix;
		}
	}
}
