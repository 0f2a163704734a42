using System;

[System.Serializable]
public class SortingGO_Script : UnityEngine.MonoBehaviour
{
	/// <summary>
	/// Sorts in place by object name read as an integer, for example "2" before "10". The array
	/// given is changed and also returned.
	/// </summary>
	public static UnityEngine.GameObject[] SortArray(UnityEngine.GameObject[] arrToSort)
	{
		for (int first = 0; first < arrToSort.Length; first++)
		{
			// Swap sort with n*(n-1)/2 comparisons; objects with the same number keep no set
			// order.
			for (int second = first + 1; second < arrToSort.Length; second++)
				if (UnityScript.Lang.UnityBuiltins.parseInt(arrToSort[first].name) > UnityScript.Lang.UnityBuiltins.parseInt(arrToSort[second].name))
				{
					UnityEngine.GameObject a = arrToSort[first];
					arrToSort[first] = arrToSort[second];
					arrToSort[second] = a;
				}
		}
		return arrToSort;
	}
}
