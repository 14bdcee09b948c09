/*
 * Provides a single audio toggle that shows on/off sprites, mutes the theme music and sets the
 * global AudioListener volume, and keeps its state in PlayerPrefs under "Audio Status".
 */
using UnityEngine;

public class AudioOnOffScript : MonoBehaviour
{
	public static int audioStatus = 1;

	public GameObject audioOnSprite;
	public GameObject audioOffSprite;
	public AudioSource themeMusic;

	/// <summary>
	/// Everything starts silent until Start reads the saved state. A saved value other than 0 or 1
	/// leaves it silent, because SetAudio handles only those two.
	/// </summary>
	void Awake () 
	{
		themeMusic.mute = true;
		AudioListener.volume = 0f;
	}

	void Start () 
	{	
		audioStatus = PlayerPrefs.GetInt("Audio Status",audioStatus);
		SetAudio();
	}

	void SetAudio()
	{
		if(audioStatus==1)
		{
			if(audioOnSprite){
				audioOnSprite.SetActive(true);
			}
			if(audioOffSprite){
				audioOffSprite.SetActive(false);
			}
			themeMusic.mute = false;
			AudioListener.volume = 1f;

		}else if(audioStatus==0)
		{
			if(audioOnSprite){
				audioOnSprite.SetActive(false);
			}
			if(audioOffSprite){
				audioOffSprite.SetActive(true);
			}
			themeMusic.mute = true;
			AudioListener.volume = 0f;
		}
	}

	public void OnAudioButtonClicked()
	{
		if(audioStatus==1)
		{
			audioStatus = 0;
		}else{
			audioStatus = 1;
		}
		SetAudio();
		PlayerPrefs.SetInt("Audio Status", audioStatus);
		
		// This turns "Main Menu Music" back on when audio is enabled; when audio is disabled, the
		// AudioListener volume of 0 already silences it.
		AudioSource music = GameObject.Find("Main Menu Music").GetComponent<AudioSource>();
		if(PlayerPrefs.GetInt("Audio Status")==1)
		{
			music.mute = false;
			music.volume = 1f;
		}
	}
}
