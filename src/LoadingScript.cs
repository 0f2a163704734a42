/*
 * Shows an interstitial ad, then loads the race scene in the background, with the coroutine
 * waiting until loading ends.
 */
using System;

[System.Serializable]
public class LoadingScript : UnityEngine.MonoBehaviour
{
	public virtual System.Collections.IEnumerator Start()
	{
		AdsManager.Instance.ShowInterstitial();
		UnityEngine.AsyncOperation async = UnityEngine.Application.LoadLevelAsync("gamePlayScene");
		yield return async;
	}
}
