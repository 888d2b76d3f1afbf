/*
 * A serializable component with only an empty constructor and no behavior.
 */
using System;
using UnityEngine;

[Serializable]
public class MissileHandler4_1 : MonoBehaviour
{
    public MissileHandler4_1() 
    {
    }
}
