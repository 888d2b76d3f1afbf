/*
 * Acts as Player2's landing pad and tops up that ship's fuel, health, ammo and missiles while it
 * remains inside the trigger. On every physics step OnTriggerStay turns the refill flags on. When
 * the escape menu is closed, Update raises the ship's values and switches each flag off at its
 * maximum. OnTriggerExit resets everything and rounds the counts, and the ship's firstTimeLanded
 * and impact fields decide when the landing sound plays.
 */
using UnityEngine;

public class FuelTrigger2 : MonoBehaviour {

	public float timeCounter;
	public bool refueling;
	public bool healing;
	public bool ammoRefill;
	public bool missRefill;
	public float landingTime;
	public float fuelRefillRate = 1;
	public float healthRefillRate = 1;
	public float ammoRefillRate = 1;

	public ShipController shipTrigger;
	public EscapeMenu escapeMenu;
	public WeaponMenuPlayer2 weaponMenuPlayer2;

	public bool allowWeaponMenu = true;
	
	public void Start () {

		shipTrigger.firstTimeLanded = false;
			
		escapeMenu = (EscapeMenu)GameObject.FindWithTag ("GameManager").GetComponent ( typeof(EscapeMenu) );
		shipTrigger = (ShipController)GameObject.FindWithTag ("Player2").GetComponent ( typeof(ShipController) );
		ammoRefillRate = Time.deltaTime*15;
	}
	
	public void Update () {


		// A null reference, including a destroyed ship, makes Update look up the Player2 ship and
		// its weapon menu again.
		if(shipTrigger == null)
		{
			shipTrigger = (ShipController)GameObject.FindWithTag ("Player2").GetComponent ( typeof(ShipController) );
			weaponMenuPlayer2 = (WeaponMenuPlayer2)GameObject.FindWithTag ("Player2").GetComponent ( typeof(WeaponMenuPlayer2) );
		}

		if(escapeMenu.showMenu==false)
		{
			if(refueling)
			{
				landingTime = Time.time;

				shipTrigger.fuel = shipTrigger.fuel + fuelRefillRate * Time.deltaTime *30;
				weaponMenuPlayer2.WpMenuLeftRightFuel();

			}

			if(healing)
			{
				// Health, like fuel, gains 30 per second when the refill rate is 1.
				shipTrigger.health = shipTrigger.health + healthRefillRate  * Time.deltaTime *30;
			}

			if(shipTrigger.fuel >= shipTrigger.fuelMax)
			{
				shipTrigger.fuel = shipTrigger.fuelMax;
				refueling = false;

			}

			if(shipTrigger.health >= shipTrigger.healthMax)
			{
				shipTrigger.health = shipTrigger.healthMax;
				healing = false;
			}

			if(shipTrigger.ammoCount < shipTrigger.ammoMax && ammoRefill)
			{
				// Ammo grows by 54 per second (3 × 18) and missiles by 11 per second, leaving
				// fractions that are rounded when the ship exits.
				shipTrigger.ammoCount = shipTrigger.ammoCount + 3 * Time.deltaTime * 18;
				weaponMenuPlayer2.WpMenuLeftRightAmmo();
			}
			else
			{
				// This branch runs once ammo is full or refilling has stopped, and only
				// OnTriggerStay turns ammo refilling back on.
				ammoRefill = false;
			}
			
			if(shipTrigger.ammoCount >= shipTrigger.ammoMax)
			{
				shipTrigger.ammoCount = shipTrigger.ammoMax;
			}
			
			if(shipTrigger.missileCount < shipTrigger.missileMax && missRefill)
			{
				shipTrigger.missileCount = shipTrigger.missileCount + 1 * Time.deltaTime * 11;
				weaponMenuPlayer2.WpMenuLeftRightMissile();
			}
			else
			{
				missRefill = false;
			}
			
			if(shipTrigger.missileCount >= shipTrigger.missileMax)
			{
				shipTrigger.missileCount = shipTrigger.missileMax;
			}
		}
	}
	
	public void OnTriggerEnter(Collider fuelTrigger){
		// firstTimeLanded stays false from Start until the first exit, so earlier entries are
		// ignored here. The impact flag means the landing sound plays at most once per visit.
		if(fuelTrigger.gameObject.CompareTag("Player2") && shipTrigger.firstTimeLanded)
		{
			refueling = true;
			if(shipTrigger.impact == false)
			{
				shipTrigger.PlatformImpactSound();
				shipTrigger.impact = true;
			}
		}
	}
	
	public void OnTriggerStay(Collider fuelTrigger){
		if(fuelTrigger.gameObject.CompareTag("Player2"))
		{
			if(shipTrigger.fuel >= shipTrigger.fuelMax)
			{
				refueling = false;
			}
			else
			{
				refueling = true;
			}

			ammoRefill = true;
			missRefill = true;
			allowWeaponMenu = true;
			healing = true;
			shipTrigger.impact = true;
		}
	}
	
	public void OnTriggerExit(Collider fuelTrigger){
		allowWeaponMenu = false;
		refueling = false;
		healing = false;
		shipTrigger.firstTimeLanded = true;
		ammoRefill = false;
		missRefill = false;
		// Whole-number counts are restored here after the fractional refill; since the tag is not
		// checked, any collider leaving the trigger triggers this reset.
		shipTrigger.ammoCount = Mathf.RoundToInt (shipTrigger.ammoCount);
		shipTrigger.missileCount = Mathf.RoundToInt (shipTrigger.missileCount);
		shipTrigger.impact = false;
	}
}
