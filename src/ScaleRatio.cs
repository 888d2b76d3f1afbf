/*
 * A serializable component with only an empty constructor and no behavior.
 */
using System;
using UnityEngine;

[Serializable]
public class ScaleRatio : MonoBehaviour
{
    public ScaleRatio() 
    {
    }
}
