/*
 * Advances a player's checkpoint index and lap count when that player's ship enters this trigger.
 * It only counts when this transform is the checkpoint that player is due to hit next. The
 * counters are static fields on ShipCheckPoint, so every CheckPoint instance shares them. Nothing
 * counts until CheckPointStart marks the player as started. Start finds both ships and
 * CheckPointStart by tag.
 */
using System;
using UnityEngine;

[Serializable]
public class CheckPoint : MonoBehaviour
{
    public Transform player1;
    public Transform player2;
    internal CheckPointStart checkPointStart1;
    internal CheckPointStart checkPointStart2;
    
    public CheckPoint() 
    {
    }
    
    public virtual void  Start() 
    {
        player1 = GameObject.FindWithTag("Player1").transform;
        player2 = GameObject.FindWithTag("Player2").transform;
        checkPointStart1 = ((CheckPointStart)(GameObject.FindWithTag("CheckPointStart").GetComponent(typeof(CheckPointStart))));
        // Both fields come from the same tag lookup, so they hold the same component.
        checkPointStart2 = ((CheckPointStart)(GameObject.FindWithTag("CheckPointStart").GetComponent(typeof(CheckPointStart))));
    }
    
    public virtual void  OnTriggerEnter(Collider other) 
    {
        // A checkpoint entered out of order fails the transform comparison and is ignored.
        if (other.CompareTag("Player1") && checkPointStart1.player1Start && transform == ((ShipCheckPoint)player1.GetComponent(typeof(ShipCheckPoint))).checkPointArray[ShipCheckPoint.currentCheckpointPlayer1])
        {
            // With an array of length 3, the index goes 0→1 (lap +1), then 1→2, then at 2 the test
            // 3 < 3 fails and it wraps to 0.
            if ((ShipCheckPoint.currentCheckpointPlayer1 + 1) < ((ShipCheckPoint)player1.GetComponent(typeof(ShipCheckPoint))).checkPointArray.Length)
            {
                // The lap is counted on leaving index 0, not on the wrap back to 0.
                if (ShipCheckPoint.currentCheckpointPlayer1 == 0)
                {
                    ShipCheckPoint.currentLapPlayer1++;
                }
                ShipCheckPoint.currentCheckpointPlayer1++;
            }
            else
            {
                ShipCheckPoint.currentCheckpointPlayer1 = 0;
            }
        }
        // Same logic for player 2, using its own static index and lap fields.
        if (other.CompareTag("Player2") && checkPointStart2.player2Start && transform == ((ShipCheckPoint)player2.GetComponent(typeof(ShipCheckPoint))).checkPointArray[ShipCheckPoint.currentCheckpointPlayer2])
        {
            if ((ShipCheckPoint.currentCheckpointPlayer2 + 1) < ((ShipCheckPoint)player2.GetComponent(typeof(ShipCheckPoint))).checkPointArray.Length)
            {
                if (ShipCheckPoint.currentCheckpointPlayer2 == 0)
                {
                    ShipCheckPoint.currentLapPlayer2++;
                }
                ShipCheckPoint.currentCheckpointPlayer2++;
            }
            else
            {
                ShipCheckPoint.currentCheckpointPlayer2 = 0;
            }
        }
    }
    
    public virtual void  Update() 
    {
    }
}
