/*
 * Plays child AudioSources on fixed frame-count intervals as ambient sound. Start looks up eight
 * named children once; Update then tests Time.frameCount against several divisors and calls Play
 * on the matching sources, so the timing depends on frame rate rather than elapsed seconds.
 */
using UnityEngine;

public class CRAudioManager : MonoBehaviour {
	
	AudioSource feng1;
	AudioSource feng2;
	AudioSource shuipao;
	AudioSource kunchong;
	AudioSource niaojiao1;
	AudioSource niaojiao2;
	AudioSource hailang1;
	AudioSource hailang2;
	
	float m_LastHallTime = 0.0f;
	
	void Start () 
	{
		feng1 = transform.Find("feng1").GetComponent<AudioSource>();
		feng2 = transform.Find("feng2").GetComponent<AudioSource>();
		shuipao = transform.Find("shuipao").GetComponent<AudioSource>();
		kunchong = transform.Find("kunchong").GetComponent<AudioSource>();
		niaojiao1 = transform.Find("niaojiao1").GetComponent<AudioSource>();
		niaojiao2 = transform.Find("niaojiao2").GetComponent<AudioSource>();
		hailang1 = transform.Find("hailang1").GetComponent<AudioSource>();
		hailang2 = transform.Find("hailang2").GetComponent<AudioSource>();
	}
	
	void Update () 
	{
		// Frames divisible by 2000 start feng1, feng2, hailang1 and hailang2 together; at 60
		// frames per second that is about every 33 seconds.
		if(Time.frameCount % 2000 == 0)
		{
			feng1.Play();
			feng2.Play();
		}
		if(Time.frameCount % 300 == 0)
		{
			kunchong.Play();
		}
		if(Time.frameCount % 2500 == 0)
		{
			niaojiao1.Play();
		}
		if(Time.frameCount % 2300 == 0)
		{
			niaojiao2.Play();
		}
		if(Time.frameCount % 2000 == 0)
		{
			hailang1.Play();
			hailang2.Play();
		}

	}
}
