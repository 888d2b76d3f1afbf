/*
 * Spins the object about its Z axis at rotationSpeed degrees per second.
 */
using UnityEngine;

[System.Serializable]
public class Rotate : MonoBehaviour {

  public float rotationSpeed = 1;
  
  public void Start () {
  
  }

  public void Update () {
   transform.Rotate(0, 0, rotationSpeed * Time.deltaTime);
   }
}
