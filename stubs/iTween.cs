// Stand-in for iTween, the third-party tween library, which can't be had here: MoveTo, RotateTo and
// Stop only. A tween is a script on its object that moves or turns it evenly to the target over the
// given seconds as frames pass.
using System.Collections.Generic;
using UnityEngine;

public class iTween : MonoBehaviour
{
	static List<iTween> tweens = new List<iTween>();
	bool turn;
	Vector3 from;
	Vector3 to;
	float time;
	float elapsed;

	public static void MoveTo(GameObject target, Vector3 position, float time)
	{
		start(target, false, target.transform.position, position, time);
	}

	public static void RotateTo(GameObject target, Vector3 rotation, float time)
	{
		Vector3 from = target.transform.eulerAngles;
		// The short way round on each axis.
		Vector3 to = from + new Vector3(shortest(rotation.x - from.x), shortest(rotation.y - from.y), shortest(rotation.z - from.z));
		start(target, true, from, to, time);
	}

	// Ends every tween at once.
	public static void Stop()
	{
		foreach (iTween t in tweens)
		{
			t.enabled = false;
			Destroy(t);
		}
		tweens.Clear();
	}

	static void start(GameObject target, bool turn, Vector3 from, Vector3 to, float time)
	{
		iTween t = target.AddComponent<iTween>();
		t.turn = turn;
		t.from = from;
		t.to = to;
		t.time = time;
		tweens.Add(t);
	}

	static float shortest(float angle)
	{
		angle %= 360;
		return angle > 180 ? angle - 360 : angle < -180 ? angle + 360 : angle;
	}

	void Update()
	{
		elapsed += Time.deltaTime;
		Vector3 now = from + (to - from) * Mathf.Clamp(elapsed / time, 0, 1);
		if (turn) transform.eulerAngles = now;
		else transform.position = now;
		if (elapsed < time) return;
		tweens.Remove(this);
		Destroy(this);
	}
}
