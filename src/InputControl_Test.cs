/*
 * A serializable component with only an empty constructor and no behavior.
 */
using System;
using UnityEngine;

[Serializable]
public class InputControl_Test : MonoBehaviour
{
    public InputControl_Test() 
    {
    }
}
