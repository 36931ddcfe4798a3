using UnityEngine;

public class SoundEffect : MonoBehaviour {
	/// <summary>
	/// Plays the clip of that name, on an AudioSource of its own named after it.
	/// </summary>
	public static void PlayEffect(string name, float volume, float pitch, ulong delay = 0) {
		GameObject obj = GameObject.Find(name) ?? new GameObject(name, typeof(AudioSource));
		AudioSource source = obj.GetComponent<AudioSource>();
		source.clip = Resources.Load<AudioClip>(name);
		source.volume = volume;
		source.pitch = pitch;
		source.Play(delay);
	}
}
