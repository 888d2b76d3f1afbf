/*
 * A serializable component with only an empty constructor and no behavior.
 */
using System;
using UnityEngine;

[Serializable]
public class GameManagerScript_OLD : MonoBehaviour
{
    public GameManagerScript_OLD() 
    {
    }
}
