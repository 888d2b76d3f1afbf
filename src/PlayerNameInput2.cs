/*
 * Declares a Unity component class with no members, so attaching it adds no behaviour.
 */
using UnityEngine;

public class PlayerNameInput2 : MonoBehaviour {
}
