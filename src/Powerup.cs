/*
 * Pooled pickup that, on any trigger contact, returns itself to SimplePool, plays the pickup sound
 * and asks GameManager to start the power matching powerupType.
 */
using UnityEngine;

public class Powerup : MonoBehaviour
{
	public POWERUP powerupType;

	private void Start()
	{
	}

	private void OnTriggerEnter(Collider other)
	{
		SimplePool.Despawn(base.gameObject);
		AudioManager.getInstance.PlayEffect(SOUNDEFFECT.POWERUPPICKUP);
		switch (powerupType)
		{
		case POWERUP.MAGNET:
			GameManager.getInstance.ActivateMagnetPower();
			break;
		case POWERUP.DOUBLECOINS:
			GameManager.getInstance.ActivateDoubleCoinsPower();
			break;
		case POWERUP.DOUBLESCORE:
			GameManager.getInstance.ActivateDoubleScorePower();
			break;
		}
	}
}
