/*
 * Spawns a ring of ship fragment prefabs at the explosion's position, uses each prefab once in
 * random order, and gives each one an impulse. Start must run FillList before FragmentSpread,
 * because FillList builds the index pool and tags the prefabs from this object's tag before they
 * are cloned.
 */
using UnityEngine;
using System.Collections.Generic;

[System.Serializable]
public class Explosion : MonoBehaviour
{
	public float fragmentSpeed = 100;
	public GameObject[] shipFragments;
	
	
	private int numberOfFragments = 24;
	private int radius = 1;

	private int i;

	List<int> fragmentsList = new List<int>();
	public int newListLength = 24;
	public GameObject fragments;
	public System.Type pos = typeof(Vector3);
	
	
	
	public void Start ()
	{
		FillList();
		FragmentSpread();
	}
	
	//fragments explode
	public void FragmentSpread()
	{
		for(i = 0; i < numberOfFragments; i++)
		{
			float angle = i * Mathf.PI * 2 / numberOfFragments;
				Vector3 pos = new Vector3(Mathf.Cos(angle), Mathf.Sin(angle), 0) * radius; 
			// newListLength tracks the pool size, so the exclusive upper bound always lands on a
			// remaining index, and removing that index draws without repeats; shipFragments needs
			// at least 24 entries.
			int index = Random.Range(0, newListLength);
			int fragmentNumber = fragmentsList[index];
			GameObject ShipFragment = (GameObject)Instantiate(shipFragments[fragmentNumber], pos + transform.position, Quaternion.identity);
			fragmentsList.RemoveAt(index);
			newListLength --;
			
			float angleRot = Mathf.Rad2Deg * angle;
			Vector2 screenrand = Random.insideUnitCircle;
			ShipFragment.transform.forward = new Vector3 (0, 0, 1);
			// Turns the fragment about z by 90 degrees minus its ring angle, for example 90 for i
			// = 0 and 0 for i = 6, and the impulse along local x is fragmentSpeed plus a random
			// value between -1 and 1.
			ShipFragment.transform.Rotate(0, 0, -angleRot+90);
			ShipFragment.rigidbody.AddRelativeForce(fragmentSpeed + screenrand.x, 0,0, ForceMode.Impulse);
			
		}
	}
	
	public void FillList()
	{
		for (int i = 0; i < numberOfFragments; i++)
		{
			fragmentsList.Add(i);
			
			if(gameObject.tag == "ExplosionPlayer1")
			{
				shipFragments[i].gameObject.tag = "ShipFragment1";
			}
			
			if(gameObject.tag == "ExplosionPlayer2")
			{
				shipFragments[i].gameObject.tag = "ShipFragment2";
			}
		}
	}
}
