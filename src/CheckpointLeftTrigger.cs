/*
 * Tracks the left half of a two-trigger finish line for each player through flags on
 * CheckPointStart. Entering sets the player's left flag. Leaving while both the left and right
 * flags are set clears them and reports a finished lap.
 */
using System;
using UnityEngine;

[Serializable]
public class CheckpointLeftTrigger : MonoBehaviour
{
    public CheckPointStart checkPointStart;
    
    public CheckpointLeftTrigger() 
    {
    }
    
    public virtual void  Awake() 
    {
        checkPointStart = ((CheckPointStart)(GameObject.FindWithTag("CheckPointStart").GetComponent(typeof(CheckPointStart))));
    }
    
    public virtual void  Start() 
    {
    }

    public virtual void  Update() 
    {
    }

    /// <summary>
    /// Only the ship that enters has its flags set.
    /// </summary>
    public virtual void  OnTriggerEnter(Collider other) 
    {
        // First contact when neither flag is set. Re-entering with only left set changes nothing.
        if (other.CompareTag("Player1") && !checkPointStart.player1LeftTrigger && !checkPointStart.player1RightTrigger)
        {
            checkPointStart.player1LeftTrigger = true;
        }
        // Right already set: left completes the pair, but only after the player has started. If
        // the player has not started, left stays false and the exit check below does nothing.
        if (other.CompareTag("Player1") && checkPointStart.player1RightTrigger && checkPointStart.player1Start)
        {
            checkPointStart.player1LeftTrigger = true;
        }
        if (other.CompareTag("Player2") && !checkPointStart.player2LeftTrigger && !checkPointStart.player2RightTrigger)
        {
            checkPointStart.player2LeftTrigger = true;
        }
        if (other.CompareTag("Player2") && checkPointStart.player2RightTrigger && checkPointStart.player2Start)
        {
            checkPointStart.player2LeftTrigger = true;
        }
    }
    
    public virtual void  OnTriggerExit(Collider other) 
    {
        // A lap is reported only on exit with both flags set. Clearing them first means the next
        // pass starts from a clean state.
        if (other.CompareTag("Player1") && checkPointStart.player1LeftTrigger && checkPointStart.player1RightTrigger)
        {
            checkPointStart.player1LeftTrigger = false;
            checkPointStart.player1RightTrigger = false;
            checkPointStart.LapFinishPlayer1();
        }
        if (other.CompareTag("Player2") && checkPointStart.player2LeftTrigger && checkPointStart.player2RightTrigger)
        {
            checkPointStart.player2LeftTrigger = false;
            checkPointStart.player2RightTrigger = false;
            checkPointStart.LapFinishPlayer2();
        }
    }
}
