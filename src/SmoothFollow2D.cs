using UnityEngine;

public class SmoothFollow2D : MonoBehaviour {
    //dampeners allow you to customise the horizontal and vertical look ahead
    //of the camera, keeping the centre of the screen in the distance
    public Transform target;
    public float damperX;
    public float damperY;
     
    /// <summary>
    /// These hold SmoothDamp's velocity between calls, so they must persist across frames.
    /// </summary>
    private float curVelX;
    private float curVelY;
 
    // Use this for initialization
    void Start () {}
     
    /// <summary>
    /// Target must be assigned. Inside FixedUpdate, SmoothDamp's deltaTime is the fixed step.
    /// </summary>
    void FixedUpdate () {
       

        // Only x and y follow the target. z stays unchanged.
        transform.position = new Vector3(Mathf.SmoothDamp(transform.position.x, target.position.x, ref curVelX, damperX), Mathf.SmoothDamp(transform.position.y, target.position.y, ref curVelY, damperY), transform.position.z);
    }
}
