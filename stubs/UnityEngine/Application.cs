// Stand-in for the Unity engine's application, time, saved settings, sound and log (the engine is not
// rebuilt), with only the members that the game's scripts call. Sound is not played: AudioSource
// prints what it plays or stops.
using System;
using System.Collections.Generic;

namespace UnityEngine
{
	public static class Application
	{
		public static string loadedLevelName;

		// The scene is cleared and the level built at the end of the frame.
		public static void LoadLevel(string name) { Engine.level_to_load = name; }

		public static void Quit() { Engine.quit = true; }
	}

	public static class Time
	{
		public static float timeScale = 1;

		public static float deltaTime { get; internal set; }
	}

	// Kept for the run.
	public static class PlayerPrefs
	{
		static Dictionary<string, object> prefs = new Dictionary<string, object>();

		public static int GetInt(string key) { return prefs.ContainsKey(key) ? (int)prefs[key] : 0; }

		public static void SetInt(string key, int value) { prefs[key] = value; }

		public static string GetString(string key, string defaultValue) { return prefs.ContainsKey(key) ? (string)prefs[key] : defaultValue; }

		public static void SetString(string key, string value) { prefs[key] = value; }
	}

	public class AudioClip : Object
	{
	}

	public class AudioSource : Component
	{
		public bool loop;
		public AudioClip clip;

		public void Play() { Console.WriteLine("play " + clip.name + (loop ? " (loop)" : "")); }

		public void Stop() { Console.WriteLine("stop " + (clip != null ? clip.name : "")); }

		public void PlayOneShot(AudioClip clip) { Console.WriteLine("play once " + clip.name); }
	}

	public static class Debug
	{
		public static void Log(object message) { Console.WriteLine(message); }
	}

	public static class Handheld
	{
		public static void StopActivityIndicator() { }
	}
}
