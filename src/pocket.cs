using UnityEngine;

/// <summary>
/// On each pocket's trigger. Controller.Update scores the ball named naam while pot is set.
/// </summary>
public class pocket : MonoBehaviour {
	[System.NonSerialized]
	public static bool pot;
	[System.NonSerialized]
	public static string naam;
	/// <summary>
	/// A foul pot that Controller.Update charges without raising the foul banner itself: a colour
	/// that is neither on nor nominated, or a red while a colour is nominated.
	/// </summary>
	[System.NonSerialized]
	public static bool fal;

	public virtual void OnTriggerEnter (Collider other) {
		naam = other.gameObject.name;
		pot = true;
		if (naam.StartsWith("red") && (Controller.tyel || Controller.tgre || Controller.tbro || Controller.tblu || Controller.tpin || Controller.tbla)) fal = true;
		if (naam == "yellow(Clone)" && !Controller.yel && !Controller.tyel) fal = true;
		if (naam == "green(Clone)" && !Controller.gre && !Controller.tgre) fal = true;
		if (naam == "brown(Clone)" && !Controller.bro && !Controller.tbro) fal = true;
		if (naam == "blue(Clone)" && !Controller.blu && !Controller.tblu) fal = true;
		if (naam == "pink(Clone)" && !Controller.pin && !Controller.tpin) fal = true;
		if (naam == "black(Clone)" && !Controller.bla && !Controller.tbla) fal = true;
		Destroy(other.gameObject);
	}
}
