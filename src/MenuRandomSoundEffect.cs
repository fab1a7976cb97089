/*
 * Plays one of three clips from mSoundEffects at random, checked every frame from Update but able
 * to fire only on every 32nd frame.
 */
using UnityEngine;


public class MenuRandomSoundEffect : MonoBehaviour
{
	
	public AudioClip[] mSoundEffects;

	private void SoundEffectPlay_1()
	{
		audio.PlayOneShot(mSoundEffects[0]);
	}

	private void SoundEffectPlay_2()
	{
		audio.PlayOneShot(mSoundEffects[1]);
	}

	private void SoundEffectPlay_3()
	{
		audio.PlayOneShot(mSoundEffects[2]);
	}

	private void RandomSoundEffectPlay()
	{
		// Random.Range(1,4) on ints returns 1 to 3, so only a 3 passes: a one-in-three chance on
		// each 32nd frame. mSoundEffects needs at least three clips.
		if (Time.frameCount % 32 != 0 || Random.Range(1,4) <= 2 )
		{
			return;
		}
		
		switch (Random.Range(1, 4))
		{
		case 1:
			SoundEffectPlay_1();
			break;
			
		case 2:
			SoundEffectPlay_2();
			break;
			
		case 3:
			SoundEffectPlay_3();
			break;
			
			
		}
	}

	private void Start()
	{
	}

	private void Update()
	{
		RandomSoundEffectPlay();
	}
}
