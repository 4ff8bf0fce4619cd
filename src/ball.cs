using UnityEngine;

/// <summary>
/// On the cue ball. A shot runs from when the ball starts moving until it comes to rest, and then
/// next is set for Controller.Update. The first ball touched is judged against the ball on.
/// </summary>
public class ball : MonoBehaviour {
	[System.NonSerialized]
	public static bool next;
	[System.NonSerialized]
	public static bool foul;

	bool moving;
	bool touched;

	public virtual void Update () {
		bool rolling = rigidbody.velocity.magnitude > 0.01f;
		if (rolling && !moving)
		{
			moving = true;
			touched = false;
		}
		else if (!rolling && moving)
		{
			moving = false;
			// Touching no ball is a foul.
			if (!touched) faul(0);
			next = true;
		}
	}

	public virtual void OnCollisionEnter (Collision collision) {
		int hit = value(collision.gameObject.name);
		// Only the first ball of a shot counts; danda and the cushions are no balls.
		if (!moving || touched || hit == 0) return;
		touched = true;
		if (Controller.red)
		{
			if (hit != 1) faul(hit);
		}
		else if (Controller.any)
		{
			// After a red the first colour touched is the nominated one.
			if (hit == 1) faul(hit);
			else if (hit == 2) Controller.tyel = true;
			else if (hit == 3) Controller.tgre = true;
			else if (hit == 4) Controller.tbro = true;
			else if (hit == 5) Controller.tblu = true;
			else if (hit == 6) Controller.tpin = true;
			else Controller.tbla = true;
		}
		else if (hit != on()) faul(hit);
	}

	// Red 1, yellow 2, green 3, brown 4, blue 5, pink 6, black 7, and 0 for what is no ball.
	int value (string naam) {
		if (naam.StartsWith("red")) return 1;
		if (naam == "yellow(Clone)") return 2;
		if (naam == "green(Clone)") return 3;
		if (naam == "brown(Clone)") return 4;
		if (naam == "blue(Clone)") return 5;
		if (naam == "pink(Clone)") return 6;
		if (naam == "black(Clone)") return 7;
		return 0;
	}

	// The value of the ball on: 1 while red or any is on.
	int on () {
		if (Controller.yel) return 2;
		if (Controller.gre) return 3;
		if (Controller.bro) return 4;
		if (Controller.blu) return 5;
		if (Controller.pin) return 6;
		if (Controller.bla) return 7;
		return 1;
	}

	// The foul costs the largest of 4, the ball on and the ball hit.
	void faul (int hit) {
		Controller.minus = Mathf.Max(4, on(), hit);
		foul = true;
	}
}
