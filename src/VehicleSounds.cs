/*
 * Plays idle, revving, jump and crash clips as one-shot sounds at the object's position, starting
 * with idle.
 */
using UnityEngine;

public class VehicleSounds : MonoBehaviour 
{
	public AudioClip soundIdle;
	public AudioClip soundRevving;
	public AudioClip soundJumping;
	public AudioClip soundCrashing;

	// Use this for initialization
	void Start () 
	{
		InitSounds();
	}
	
	// Update is called once per frame
	void Update () 
	{

	}

	void InitSounds()
	{
		PlayClip(soundIdle);
	}

	void Revving()
	{
		PlayClip(soundRevving);
	}

	void Idle()
	{
		PlayClip(soundIdle);
	}

	void Jump()
	{
		PlayClip(soundJumping);
	}

	void Crash()
	{
		PlayClip(soundCrashing);
	}

	void PlayClip(AudioClip clip)
	{
		// Each call plays through a temporary source left at the current position, so the sound
		// does not follow the moving vehicle.
		AudioSource.PlayClipAtPoint(clip, transform.position);
	}

	void StopSource(AudioSource source)
	{
		if(source!=null && source.isPlaying)
		{
			source.Stop();
		}
	}
}
