using UnityEngine;

/// <summary>
/// Plays each sound on the next of a few channels, so sounds overlap.
/// </summary>
public class SoundManager : MonoBehaviour
{
	private const int NUM_CHANNELS = 8;

	private AudioSource[] channels;
	private int nextChannel;

	void Awake()
	{
		channels = new AudioSource[NUM_CHANNELS];
		for (int i = 0; i < NUM_CHANNELS; i++)
		{
			channels[i] = gameObject.AddComponent<AudioSource>();
		}
	}

	public void PlaySound(string name, float volume)
	{
		AudioSource channel = channels[nextChannel];
		nextChannel = (nextChannel + 1) % NUM_CHANNELS;

		channel.clip = (AudioClip)Resources.Load(name);
		channel.volume = volume;
		channel.Play();
	}

	public void StopAllChannels()
	{
		foreach (AudioSource channel in channels)
		{
			channel.Stop();
		}
	}
}
