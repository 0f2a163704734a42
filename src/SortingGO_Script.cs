/*
 * Sorts an array of objects in place, ascending by their names read as integers, and returns the
 * same array, so names 10, 9, 2 become 2, 9, 10 instead of text order.
 */
using System;

[System.Serializable]
public class SortingGO_Script : UnityEngine.MonoBehaviour
{
	public static UnityEngine.GameObject[] SortArray(UnityEngine.GameObject[] arrToSort)
	{
		UnityEngine.GameObject[] arr = arrToSort;
		for (int first = 0; first < arr.Length; first++)
		{
			for (int second = first + 1; second < arr.Length; second++)
				if (UnityScript.Lang.UnityBuiltins.parseInt(arr[first].name) > UnityScript.Lang.UnityBuiltins.parseInt(arr[second].name))
				{
					UnityEngine.GameObject a = arr[first];
					arr[first] = arr[second];
					arr[second] = a;
				}
		}
		return arr;
	}
}
