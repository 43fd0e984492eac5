/*
 * Gives any collider touching this object the materials physic material during contact and sets
 * coin_materials on it when contact ends.
 */
using UnityEngine;

public class CSChangeMaterialOnCoin : MonoBehaviour 
{
	public PhysicMaterial materials;
	public PhysicMaterial coin_materials;
	
	void OnCollisionEnter(Collision collInfo)
	{
		collInfo.collider.material = materials;
	}
	
	void OnCollisionExit(Collision collInfo)
	{
		collInfo.collider.material = coin_materials;
	}
}
