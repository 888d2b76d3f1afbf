/*
 * Keeps the Cam1-tagged camera 10 units behind this object on z. It widens the orthographic size
 * with speed. The camera is looked up once in Start, so it must already exist when Start runs.
 */
using System;
using UnityEngine;

[Serializable]
public class Camera1Script : MonoBehaviour
{
    public GameObject cam;
    public float zoomOut;
    public float zoomIn;
    public int normalView;
    
    public Camera1Script() 
    {
    }
    
    public virtual void  Awake() 
    {
    }
    
    public virtual void  Start() 
    {
        cam = GameObject.FindWithTag("Cam1");
    }
    
    public virtual void  LateUpdate() 
    {
        cam.transform.position = transform.position + new Vector3(0, 0, -10);
        // Velocity magnitude times 3.6 converts metres per second to kilometres per hour.
        float speed = ((Vector3)rigidbody.velocity).magnitude * 3.6f;
        if (speed > 80)
        {
            // Size grows linearly above 80; for example, 30 m/s gives 108, so the size is
            // normalView + 28*zoomOut. Lerp with t = 0 returns this value unchanged.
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
