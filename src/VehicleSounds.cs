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
		PlaySource(soundIdle);
	}

	void Revving()
	{
		PlaySource(soundRevving);
	}

	void Idle()
	{
		PlaySource(soundIdle);
	}

	void Jump()
	{
		PlaySource(soundJumping);
	}

	void Crash()
	{
		PlaySource(soundCrashing);
	}

	void PlaySource(AudioClip source)
	{
		AudioSource.PlayClipAtPoint(source, transform.position);
	}

	void StopSource(AudioSource source)
	{
		if(source!=null && source.isPlaying)
		{
			source.Stop();
		}
	}
}
