/*
 * On any collision, freezes the garage car and unlocks the garage's next and previous buttons.
 */
using System;

[System.Serializable]
public class GarageTarget1Controller_Script : UnityEngine.MonoBehaviour
{
	public virtual void OnCollisionEnter(UnityEngine.Collision other)
	{
		GarageCar_Script.freezeCar = true;
		GarageController_Script.isNotDisableFunction = true;
	}
}
