// Stand-in for the ad service's script on the object tagged "ads", which is not rebuilt: it only says
// what it was asked.
using UnityEngine;

public class AdmobController : MonoBehaviour
{
	public void request_admob_interstitial() { Debug.Log("ads: interstitial requested"); }

	public void show_admob_interstitial() { Debug.Log("ads: interstitial shown"); }
}
