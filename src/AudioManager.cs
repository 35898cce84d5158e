using UnityEngine;

public class AudioManager : MonoBehaviour
{
	public AudioSource audioSource;

	/// <summary>
	/// One clip per SOUNDEFFECT, in the enum's order.
	/// </summary>
	public AudioClip[] soundEffects;

	private static AudioManager _instance = null;

	public static AudioManager getInstance
	{
		get
		{
			if (_instance == null)
			{
				_instance = UnityEngine.Object.FindObjectOfType<AudioManager>();
			}
			return _instance;
		}
	}

	private void Awake()
	{
		_instance = this;
	}

	public void PlayEffect(SOUNDEFFECT effect)
	{
		audioSource.PlayOneShot(soundEffects[(int)effect]);
	}
}
