/*
 * A serializable component with only an empty constructor and no behavior.
 */
using System;
using UnityEngine;

[Serializable]
public class WeaponMenuPlayer2_xxx : MonoBehaviour
{
    public WeaponMenuPlayer2_xxx() 
    {
    }
}
