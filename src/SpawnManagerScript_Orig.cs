/*
 * A serializable component with only an empty constructor and no behavior.
 */
using System;
using UnityEngine;

[Serializable]
public class SpawnManagerScript_Orig : MonoBehaviour
{
    public SpawnManagerScript_Orig() 
    {
    }
}
