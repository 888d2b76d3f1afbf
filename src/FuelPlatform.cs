/*
 * Refills the fuel of whichever player ship sits in this trigger. Awake finds both ships and the
 * escape menu by tag, and trigger enter and exit switch the per-player fuel1 and fuel2 flags.
 * Update adds fuel while a flag is set and the escape menu is hidden.
 */
using UnityEngine;

public class FuelPlatform : MonoBehaviour {

	public ShipController ship1;
	public ShipController ship2;
	public bool fuel1;
	public bool fuel2;
	public EscapeMenu escapeMenu;

	public float fuelRefillRate = 1;

	public void Awake () {
		escapeMenu = (EscapeMenu)GameObject.FindWithTag ("GameManager").GetComponent ( typeof(EscapeMenu) );
		ship1 = (ShipController)GameObject.FindWithTag ("Player1").GetComponent ( typeof(ShipController) );	
		ship2 = (ShipController)GameObject.FindWithTag ("Player2").GetComponent ( typeof(ShipController) );	
		fuel1 = false;
		fuel2 = false;
	}
	
	public void Update () {

		if(escapeMenu.showMenu==false)
		{
			if(fuel1)
			{	
				// At a fuelRefillRate of 1 this adds 30 fuel per second whatever the frame rate,
				// and the weapon menu is then told to refresh its fuel display.
				ship1.fuel = ship1.fuel + fuelRefillRate * Time.deltaTime * 30;
				WeaponMenuPlayer1 weaponMenuPlayer1 = (WeaponMenuPlayer1)ship1.GetComponent ( typeof(WeaponMenuPlayer1) );
				weaponMenuPlayer1.WpMenuLeftRightFuel();
			}
			
			
			// This check runs on every unpaused frame, even when the ship is not refueling, and it
			// caps fuel at fuelMax and ends the refill once the tank is full.
			if(ship1.fuel >= ship1.fuelMax)
			{
				ship1.fuel = ship1.fuelMax;
				fuel1 = false;
				
			}
			
			if(fuel2)
			{
				ship2.fuel = ship2.fuel + fuelRefillRate * Time.deltaTime * 30;
				WeaponMenuPlayer2 weaponMenuPlayer2 = (WeaponMenuPlayer2)ship2.GetComponent ( typeof(WeaponMenuPlayer2) );
				weaponMenuPlayer2.WpMenuLeftRightFuel();
			}
			
			if(ship2.fuel >= ship2.fuelMax)
			{
				ship2.fuel = ship2.fuelMax;
				fuel2 = false;
				
			}
		}

	}
	
	public void OnTriggerEnter(Collider fuelTrigger){

		if(fuelTrigger.gameObject.CompareTag("Player1"))
		{
			fuel1 = true;
			ship1.PlatformImpactSound();
		}

		if(fuelTrigger.gameObject.CompareTag("Player2"))
		{
			fuel2 = true;			
			ship2.PlatformImpactSound();
		}

		

		
	}
	
	public void OnTriggerExit(Collider fuelTrigger){
		if(fuelTrigger.gameObject.CompareTag("Player1"))
		{
			fuel1 = false;
		}
		if(fuelTrigger.gameObject.CompareTag("Player2"))
		{
			fuel2 = false;
		}

	}
}
