/*
 * Stand-in for the Adfurikun ad SDK: it prints each ad request and shows and grants nothing.
 */
using UnityEngine;

public class AdfurikunManager : MonoBehaviour
{
	public void ShowAdfurikunIntersAd(int appKeyIndex, string customValue) => Debug.Log("Ad: interstitial " + appKeyIndex + " requested");
}

public class AdfurikunMovieManager : MonoBehaviour
{
	public void PlayAdfurikunMovieReward(int appKeyIndex) => Debug.Log("Ad: reward movie " + appKeyIndex + " requested");
}
