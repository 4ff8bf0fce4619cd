/*
 * Plays bg on loop at start when the music preference is 0.
 */
using UnityEngine;

public class muyic : MonoBehaviour {

	public AudioClip bg;

	public virtual void Start () {
		if(PlayerPrefs.GetInt("music") == 0)
		{
			audio.loop = true;
			audio.clip = bg;
			audio.Play();
		}
	}
	
	public virtual void Update () {
	
	}
}
