/*
 * On any collision, raises a static flag that tells the garage controller to finish a car switch.
 */
using System;

[System.Serializable]
public class GarageTarget2Controller_Script1 : UnityEngine.MonoBehaviour
{
	[System.NonSerialized]
	public static bool setTriggerOFF;
	
	public virtual void OnCollisionEnter(UnityEngine.Collision other)
	{
		setTriggerOFF = true;
	}
}
