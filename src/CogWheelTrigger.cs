/*
 * Spins two cog wheels around z in opposite directions. Each bullet or missile that hits reverses
 * both wheels and destroys the projectile.
 */
using System;
using UnityEngine;

[Serializable]
public class CogWheelTrigger : MonoBehaviour
{
    public GameObject cogWheelLeft;
    public GameObject cogWheelRight;
    public bool cogWheelTrigger;
    public float rotationSpeed;
    
    public CogWheelTrigger() 
    {
        cogWheelTrigger = true;
        // At the default of 1, a 60 fps frame turns each wheel by about 0.0167 degrees.
        rotationSpeed = 1;
    }
    
    public virtual void  Start() 
    {
        // rotationSpeed is in degrees per second; Update scales it by each frame's time.
    }
    
    public virtual void  Update() 
    {
        if (cogWheelTrigger)
        {
            cogWheelLeft.transform.Rotate(0, 0, rotationSpeed * Time.deltaTime);
            cogWheelRight.transform.Rotate(0, 0, -rotationSpeed * Time.deltaTime);
        }
        // This test is the opposite of the one above, so exactly one rotation pair runs each
        // frame.
        if (!cogWheelTrigger)
        {
            cogWheelLeft.transform.Rotate(0, 0, -rotationSpeed * Time.deltaTime);
            cogWheelRight.transform.Rotate(0, 0, rotationSpeed * Time.deltaTime);
        }
    }
    
    public virtual void  OnCollisionEnter(Collision go) 
    {
        // Collisions with objects under other tags leave the direction unchanged.
        if (go.gameObject.CompareTag("Bullet") || go.gameObject.CompareTag("Missile"))
        {
            // Each hit toggles the flag, so two hits restore the original direction. The
            // projectile is destroyed in either branch.
            if (cogWheelTrigger)
            {
                cogWheelTrigger = false;
                UnityEngine.Object.Destroy(go.gameObject);
            }
            else
            {
                if (!cogWheelTrigger)
                {
                    cogWheelTrigger = true;
                    UnityEngine.Object.Destroy(go.gameObject);
                }
            }
        }
    }
}
