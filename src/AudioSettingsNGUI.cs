/*
 * Holds the global sound and music switches (1 on, 0 off), saves them to PlayerPrefs and applies
 * them to the scene. Sound mutes every AudioSource that has a clip and disables UIPlaySound
 * components. Music then mutes or unmutes only the sources on objects tagged "Music". Music is
 * always applied after sound, so the sound switch never decides the music state.
 */
using UnityEngine;
using NormerixUtilityNetwork;

public class AudioSettingsNGUI : MonoBehaviour 
{
	public static AudioSettingsNGUI instance;
	
	/// <summary>
	/// These are static so AudioManager and other scripts can read them without holding an
	/// instance.
	/// </summary>
	public static int soundStatus = 1;
	public static int musicStatus = 1;
	
	public UIToggle soundButton;
	public UILabel soundText;

	public UIToggle musicButton;
	public UILabel musicText;
	
	AudioSource[] musics;
	
	void Awake ()
	{
		instance = this;
	}
	
	// Use this for initialization
	void Start () 
	{
		soundStatus = PlayerPrefs.GetInt("Sound Status",soundStatus);
		musicStatus = PlayerPrefs.GetInt("Music Status",musicStatus);
		
		// Music sources are collected once in Start and muted until the saved state is applied, so
		// music objects added later are not affected by the switch.
		GameObject[] allMusics =  GameObject.FindGameObjectsWithTag("Music");
		musics = new AudioSource[allMusics.Length];
		for (int i = 0; i < allMusics.Length; i++) 
		{
			musics[i] = allMusics[i].GetComponent<AudioSource>();
			musics[i].mute = true;
		}
		SetInitialSoundSettings();
		// The NGUI toggles and labels are set 0.01 seconds after Start instead of immediately.
		Invoke("SetButtonStates",0.01f);
	}

	void SetButtonTexts ()
	{
		if (soundText != null) 
		{
			if(soundStatus == 0)
				soundText.text = "Sound Off";
			else
				soundText.text = "Sound On";
		}
		if (musicText != null) 
		{
			if(musicStatus == 0)
				musicText.text = "Music Off";
			else
				musicText.text = "Music On";
		}
	}
	
	void SetButtonStates ()
	{
		SetButtonTexts();
		if (soundButton != null) 
		{
			if(soundStatus == 0)
				soundButton.value = false;
			else
				soundButton.value = true;
		}
		if (musicButton != null) 
		{
			if(musicStatus == 0)
				musicButton.value = false;
			else
				musicButton.value = true;
		}
	}
	
	void SetInitialSoundSettings ()
	{
		// SetSoundSettings also changes the music sources, because they have clips, so the music
		// loop after it must run second to restore the music switch.
		SetSoundSettings();
		for (int i = 0; i < musics.Length; i++) 
		{
			if(musicStatus == 0)
			{
				musics[i].mute = true;
			}
			else
			{
				musics[i].mute = false;
			}
		}
	}
	
	public void MusicONOFFButtonClicked()
	{
		GoalsManager.GetManager().ReportGoalAction(GoalActionID.NoSound, 1);
		AudioManager.Play("buttons");
		if(musicStatus == 1)
		{
			musicStatus = 0;
		}
		else
		{
			musicStatus = 1;
		}
		
		for (int i = 0; i < musics.Length; i++) 
		{
			if(musicStatus == 0)
			{
				musics[i].mute = true;
			}
			else
			{
				musics[i].mute = false;
			}
		}
		
		SetButtonStates();
		PlayerPrefs.SetInt("Music Status",musicStatus);
	}
	
	public void SoundONOFFButtonClicked()
	{
		GoalsManager.GetManager().ReportGoalAction(GoalActionID.NoSound, 1);
		// Any value other than 1 turns sound on.
		if(soundStatus == 1)
		{
			soundStatus = 0;
		}
		else
		{
			AudioManager.Play("buttons");
			soundStatus = 1;
		}

		SetSoundSettings();
		// The music sources were just set to the sound state, so the music switch is applied again
		// to keep them independent of sound.
		for (int i = 0; i < musics.Length; i++) 
		{
			if(musicStatus == 0)
			{
				musics[i].mute = true;
			}
			else
			{
				musics[i].mute = false;
			}
		}
		
		PlayerPrefs.SetInt("Sound Status",soundStatus);
		SetButtonStates();
	}

	/// <summary>
	/// Flips both switches, so each one inverts on its own rather than both being set to the same
	/// value.
	/// </summary>
	void SoundButtonClicked ()
	{
		SoundONOFFButtonClicked();
		MusicONOFFButtonClicked();
	}
	
	/// <summary>
	/// Only objects present at call time are affected, so sources created later keep their own mute
	/// state until this runs again.
	/// </summary>
	public static void SetSoundSettings()
	{
		AudioSource[] allSounds = (AudioSource[])AudioSource.FindObjectsOfType(typeof(AudioSource));
		for (int i = 0; i < allSounds.Length; i++)
		{
			if(allSounds[i].clip == null)
			{
				continue;
			}
			if(soundStatus == 0)
			{
				allSounds[i].mute = true;
			}
			else
			{
				allSounds[i].mute = false;
			}
		}
		UIPlaySound[] allUIPlaySounds = (UIPlaySound[])UIPlaySound.FindObjectsOfType(typeof(UIPlaySound));
		for (int i = 0; i < allUIPlaySounds.Length; i++)
		{
			if(soundStatus == 0)
			{
				allUIPlaySounds[i].enabled = false;
			}
			else
			{
				allUIPlaySounds[i].enabled = true;
			}
		}
	}
}
