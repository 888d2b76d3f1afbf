/*
 * A serializable component whose Start and Update are empty.
 */
using System;
using UnityEngine;

[Serializable]
public class Bubbles : MonoBehaviour
{
    public Bubbles() 
    {
    }
    
    public virtual void  Start() 
    {
    }

    public virtual void  Update() 
    {
    }
}
