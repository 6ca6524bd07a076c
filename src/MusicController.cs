/*
 * Plays or stops this object's AudioSource according to the integer "Music" preference, playing
 * only when it equals 1 (an unset key reads as 0). On Start, stage-1 audio is decided at once and
 * other audio after a 5.85-second wait; musiccc_on applies the same check without waiting, and
 * music_off can only stop playback.
 */
using UnityEngine;
using System.Collections;

[System.Serializable]
public class MusicController : MonoBehaviour {
	public bool is_stage_1_sound = true;

	public void Start()
	{
		audio.Stop();
		StartCoroutine(music_on());
	}
	
	public IEnumerator music_on(){
		if(is_stage_1_sound)
		{
			if(PlayerPrefs.GetInt("Music")==1)
			{
				audio.Play();
			}
			else
			{
				audio.Stop();
			}	
		}
		else
		{
			yield return new WaitForSeconds(5.85f);
			if(PlayerPrefs.GetInt("Music")==1)
			{
				audio.Play();
			}
			else
			{
				audio.Stop();
			}
		}
		
	}
	
	
	public void musiccc_on(){
		if(is_stage_1_sound)
		{
			if(PlayerPrefs.GetInt("Music")==1)
			{
				audio.Play();
			}
			else
			{
				audio.Stop();
			}	
		}
		else
		{
			if(PlayerPrefs.GetInt("Music")==1)
			{
				audio.Play();
			}
			else
			{
				audio.Stop();
			}
		}
	}
	
	public void music_off(){
		if(PlayerPrefs.GetInt("Music")==0)
		{
			audio.Stop();
		}
		
	}	

	
}
