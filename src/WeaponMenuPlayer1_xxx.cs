/*
 * A serializable component with only an empty constructor and no behavior.
 */
using System;
using UnityEngine;

[Serializable]
public class WeaponMenuPlayer1_xxx : MonoBehaviour
{
    public WeaponMenuPlayer1_xxx() 
    {
    }
}
