using UnityEngine;

/// <summary>
/// Plays effects and music at the saved volumes. fxClips and musicClips are indexed by the FX and
/// Music values.
/// </summary>
public class SoundManager : MonoBehaviour 
{
	public enum FX {ButtonClick, Coin, Death, equipped};
	public enum Music {MainMenu};
	public enum MusicState {Play};

	public static SoundManager Instance;
	public AudioSource musicSource;
	public AudioSource fxSource;
	public AudioClip[] fxClips;
	public AudioClip[] musicClips;

	void Awake()
	{
		Instance = this;
		musicSource.volume = MusicVolume;
		fxSource.volume = SoundVolume;
	}

	public float MusicVolume
	{
		get { return PlayerPrefs.GetFloat(GameConstants.musicValue, 1); }
		set
		{
			PlayerPrefs.SetFloat(GameConstants.musicValue, value);
			musicSource.volume = value;
		}
	}

	public float SoundVolume
	{
		get { return PlayerPrefs.GetFloat(GameConstants.fxValue, 1); }
		set
		{
			PlayerPrefs.SetFloat(GameConstants.fxValue, value);
			fxSource.volume = value;
		}
	}

	/// <summary>
	/// Without a SoundManager in the scene nothing plays.
	/// </summary>
	public static void PlayFX(FX fx)
	{
		if(Instance == null)
			return;
		Instance.fxSource.clip = Instance.fxClips[(int)fx];
		Instance.fxSource.Play();
	}

	public static void SetMusic(Music music, MusicState state)
	{
		if(Instance == null)
			return;
		Instance.musicSource.clip = Instance.musicClips[(int)music];
		if(state == MusicState.Play)
			Instance.musicSource.Play();
	}
}
