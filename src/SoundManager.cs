using UnityEngine;

/// <summary>
/// Plays the BGM and sound effects through two AudioSources. OffSE and OffBGM mute them for
/// good, so nothing plays after them.
/// </summary>
public class SoundManager : MonoBehaviour
{
	public enum BGM { MAIN }
	public enum SE { BUTTON_SELECT, BUTTON_OK, BUTTON_LOCK, UN_LOCK, BUILD_SMOKE, DELETE_SHEEP, SHEEP_A, SHEEP_B, SHEEP_C }

	public AudioClip[] bgmClip = new AudioClip[1];	// BGMの順に
	public AudioClip[] seClip = new AudioClip[9];	// SEの順に

	private AudioSource bgmSource;
	private AudioSource seSource;

	// gameManager.Loadから呼ばれるのでAwakeで用意
	void Awake()
	{
		bgmSource = gameObject.AddComponent<AudioSource>();
		seSource = gameObject.AddComponent<AudioSource>();
	}

	public void PlayBGM(BGM bgm, bool loop)
	{
		bgmSource.clip = bgmClip[(int)bgm];
		bgmSource.loop = loop;
		bgmSource.Play();
	}

	public void PlaySE(SE se)
	{
		seSource.PlayOneShot(seClip[(int)se]);
	}

	public void OffSE()
	{
		seSource.mute = true;
	}

	public void OffBGM()
	{
		bgmSource.mute = true;
		bgmSource.Stop();
	}
}
