/*
 * Refills cannon ammo and missiles for the two ships while they sit on this platform's trigger.
 * Awake finds the escape menu and both ships by tag. OnTriggerEnter sets a ship's fill flags and
 * plays its impact sound. Update adds a per-frame amount, refreshes that ship's weapon menu, then
 * clamps to the maximum and clears the flag once it is reached. Leaving the trigger clears only
 * the ammo flag, so a missile refill keeps running until the missiles are full.
 */
using System;
using UnityEngine;

[Serializable]
public class AmmunitionPlatform : MonoBehaviour
{
    public ShipController ship1;
    public ShipController ship2;
    public EscapeMenu escapeMenu;
    public bool ammofill1;
    public bool ammofill2;
    public bool missfill1;
    public bool missfill2;
    public float refillRate;
    
    public AmmunitionPlatform() 
    {
        refillRate = 1f;
    }
    
    public virtual void  Awake() 
    {
        escapeMenu = ((EscapeMenu)(GameObject.FindWithTag("GameManager").GetComponent(typeof(EscapeMenu))));
        ship1 = ((ShipController)(GameObject.FindWithTag("Player1").GetComponent(typeof(ShipController))));
        ship2 = ((ShipController)(GameObject.FindWithTag("Player2").GetComponent(typeof(ShipController))));
        ammofill1 = false;
        ammofill2 = false;
        missfill1 = false;
        missfill2 = false;
    }
    
    public virtual void  Update() 
    {
        // While the escape menu is shown, neither refill nor clamping happens, so counts stay
        // frozen.
        if (!escapeMenu.showMenu)
        {
            if (ammofill1)
            {
                // Ammo grows by 3*18 = 54 per second; for example, a deltaTime of 0.02 adds 1.08
                // this frame.
                ship1.ammoCount += ((3 * Time.deltaTime) * 18);
                ((WeaponMenuPlayer1)ship1.GetComponent(typeof(WeaponMenuPlayer1))).WpMenuLeftRightAmmo();
            }
            // Runs every unpaused frame, even when not filling, so a count at or above max is
            // snapped to max and the flag cleared; a full ship that enters is stopped on the next
            // frame.
            if (!(ship1.ammoCount < ship1.ammoMax))
            {
                ship1.ammoCount = ship1.ammoMax;
                ammofill1 = false;
            }
            if (missfill1)
            {
                // Missiles grow by 11 per second, independent of the ammo rate.
                ship1.missileCount += ((1 * Time.deltaTime) * 11);
                ((WeaponMenuPlayer1)ship1.GetComponent(typeof(WeaponMenuPlayer1))).WpMenuLeftRightMissile();
            }
            if (!(ship1.missileCount < ship1.missileMax))
            {
                ship1.missileCount = ship1.missileMax;
                missfill1 = false;
            }
            if (ammofill2)
            {
                ship2.ammoCount += ((3 * Time.deltaTime) * 18);
                ((WeaponMenuPlayer2)ship2.GetComponent(typeof(WeaponMenuPlayer2))).WpMenuLeftRightAmmo();
            }
            if (!(ship2.ammoCount < ship2.ammoMax))
            {
                ship2.ammoCount = ship2.ammoMax;
                ammofill2 = false;
            }
            if (missfill2)
            {
                ship2.missileCount += ((1 * Time.deltaTime) * 11);
                ((WeaponMenuPlayer2)ship2.GetComponent(typeof(WeaponMenuPlayer2))).WpMenuLeftRightMissile();
            }
            if (!(ship2.missileCount < ship2.missileMax))
            {
                ship2.missileCount = ship2.missileMax;
                missfill2 = false;
            }
        }
    }
    
    public virtual void  OnTriggerEnter(Collider ammoTrigger) 
    {
        if (ammoTrigger.gameObject.CompareTag("Player1"))
        {
            ammofill1 = true;
            missfill1 = true;
            ship1.PlatformImpactSound();
        }
        if (ammoTrigger.gameObject.CompareTag("Player2"))
        {
            ammofill2 = true;
            missfill2 = true;
            ship2.PlatformImpactSound();
        }
    }
    
    /// <summary>
    /// Only the ammo flags are cleared here; missile flags stay set until Update finds the missiles
    /// full.
    /// </summary>
    public virtual void  OnTriggerExit(Collider ammoTrigger) 
    {
        if (ammoTrigger.gameObject.CompareTag("Player1"))
        {
            ammofill1 = false;
        }
        if (ammoTrigger.gameObject.CompareTag("Player2"))
        {
            ammofill2 = false;
        }
    }
}
