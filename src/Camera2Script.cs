/*
 * Drives the Cam2-tagged camera the same way as Camera1Script. The camera is looked up by tag on
 * every LateUpdate rather than once.
 */
using System;
using UnityEngine;

[Serializable]
public class Camera2Script : MonoBehaviour
{
    public GameObject cam;
    public float zoomOut;
    public float zoomIn;
    public int normalView;
    
    public Camera2Script() 
    {
    }
    
    public virtual void  Awake() 
    {
    }
    
    public virtual void  LateUpdate() 
    {
        cam = GameObject.FindWithTag("Cam2");
        cam.transform.position = transform.position + new Vector3(0, 0, -10);
        // Speed in km/h; at 80 or below, the view is held at normalView.
        float speed = ((Vector3)rigidbody.velocity).magnitude * 3.6f;
        if (speed > 80)
        {
            // For example, 25 m/s is 90 km/h, giving normalView + 10*zoomOut.
            speed = normalView + ((speed - 80) * zoomOut);
            cam.camera.orthographicSize = Mathf.Lerp(speed, 0, 0);
            speed = zoomIn;
        }
        else
        {
            cam.camera.orthographicSize = normalView;
        }
    }
}
