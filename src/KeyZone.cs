/*
 * Acts as a one-use key: when the player enters while it is active, it unlocks each linked
 * LockedObject, plays its sound and fades itself and its related keys to transparent. A level
 * restart makes it active and opaque again.
 */
using UnityEngine;
using UnityEngine.Events;

public class KeyZone : MonoBehaviour, IZone
{
	private bool active = true;

	[SerializeField] private AlphaChanger alphaChanger;
	[SerializeField] private LockedObject[] lockedObjects;
	[SerializeField] private KeyZone[] relatedKeys;
	[SerializeField] private AudioClip sfxKey;

    private void Start()
	{
		active = true;

		alphaChanger.SetTargetAlpha(alphaChanger.Opaque);

		// Paired with the removal in OnDestroy, so a destroyed key is not called on later
		// restarts.
		GameManager.instance.OnLevelRestart.AddListener(OnLevelRestart);
	}

	private void OnDestroy()
	{
		GameManager.instance.OnLevelRestart.RemoveListener(OnLevelRestart);
	}

	public void OnPlayerEnteredZone(Player player)
	{
		CancelInvoke();

		if (active == true)
		{
			int objectsCount = lockedObjects.Length;

			for (int i = 0; i < objectsCount; i++)
			{
				lockedObjects[i].OnUnlocked();
			}

			SFXPlayer.instance.PlaySFX(true, sfxKey);
			// Once the key is inactive, further entries do nothing until ActivateKey runs on
			// restart.
			DisableKey();
			DisableRelatedKeys();
		}
	}

	public void OnLevelRestart()
	{
		ActivateKey();
	}

	public void OnPlayerLeftZone(Player player)
	{
	}

	public void ActivateKey()
	{
		if (active == true)
		{
			return;
		}

		active = true;

		alphaChanger.SetTargetAlpha(alphaChanger.Opaque);
	}

	public void DisableKey()
	{
		if (active == false)
		{
			return;
		}

		active = false;

		alphaChanger.SetTargetAlpha(alphaChanger.Transparent);
	}

	private void DisableRelatedKeys()
	{
		int relatedKeysCount = relatedKeys.Length;

		if (relatedKeysCount > 0)
		{
			for (int i = 0; i < relatedKeysCount; i++)
			{
				// A related key that is already inactive returns early, so its alpha is left
				// alone.
				relatedKeys[i].DisableKey();
			}
		}
	}
}
