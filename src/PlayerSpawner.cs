/*
 * Creates and replaces the player fish at this spawner. It picks a prefab from the saved skin, or
 * a ghost on secret levels, spawns it as a child, and respawns it on each level restart. Respawn,
 * ChangeFishSkin and OnLevelFinished all go through DestroySpawnedPlayer, and the first two then
 * spawn a fresh player. In the menu, the spawned fish is given a FishMenuDriver instead of player
 * control, and no restart listener is added.
 */
using UnityEngine;

public class PlayerSpawner : MonoBehaviour
{
	[Header("References")]
	[SerializeField] private SpriteRenderer spriteRenderer;
	[SerializeField] private Vector3 playerSpawnOffset;
	[SerializeField] private SpawnPointZone spawnPoint;
	
	[Header("Secret Skins")]
	[Tooltip("On secret levels the player will be a ghost by default")]
	[SerializeField] private bool levelIsSecret;
	
	[Tooltip("Gives Ghost a projectile which can interact with objects on a level")]
	[SerializeField] private bool ghostCanWater;
	[SerializeField] private GameObject ghost;
	[SerializeField] private GameObject ghostWaterer;
	
	[Header("Special Settings")]
	[SerializeField] private bool zeroGravity;
	[SerializeField] private bool placedInMenu;
	
	private bool invincibility;
	private Player player;
	private GameObject playerPrefab;
	
	private void Start()
	{
		if(!placedInMenu)
			GameManager.instance.OnLevelRestart.AddListener(OnLevelRestart);
		
		// Read only once at start, so a change to the immortality setting takes effect only when
		// this spawner starts again.
		invincibility = DataManager.GetData().settings.immortality;
		
		ApplyFishSkin();
		spriteRenderer.enabled = false;
		SpawnPlayer();
	}

	private void OnDestroy()
	{
		if(!placedInMenu)
			GameManager.instance.OnLevelRestart.RemoveListener(OnLevelRestart);
	}
	
	private void OnLevelRestart()
	{
		// Unity treats a destroyed object as equal to null, so the flash plays when no live player
		// remains at restart.
		if (player == null)
			Flash.instance.FlashScreen();
		Respawn();
	}

	private void ApplyFishSkin()
	{
		if (levelIsSecret)
		{
			playerPrefab = ghostCanWater ? ghostWaterer : ghost;
			return;
		}
		
		GameData data = DataManager.GetData();
		playerPrefab = FishSkins.instance.GetFishPrefab(data.settings.fishSkinChosen);
	}
	
	public void Respawn()
	{
		DestroySpawnedPlayer(false);
		SpawnPlayer();
	}

	public void OnLevelFinished()
	{
		DestroySpawnedPlayer(true);
	}

	public void DestroySpawnedPlayer(bool silentDestruction)
	{
		if (player != null)
		{
			player.DestroySelf(silentDestruction);
		}
	}

	private void SpawnPlayer()
	{
		player = Instantiate(playerPrefab, transform.position + playerSpawnOffset, transform.rotation, transform).GetComponent<Player>();

		if (placedInMenu)
		{
			player.ControlledByDriver = true;
			player.gameObject.GetComponent<Wheel>().ControlledByDriver = true;
			player.gameObject.GetComponent<CameraTarget>().enabled = false;
			player.gameObject.AddComponent<FishMenuDriver>();
		}

		// A missing spawn point returns early, which also skips zero gravity and invincibility for
		// this player.
		if (spawnPoint == null)
		{
			Debug.LogWarning("Attach SpawnPoint to PlayerSpawner!");
			return;
		}
		spawnPoint.ActivateSelf();
		
		if (zeroGravity)
			player.ActivateZeroGravity();

		if (invincibility)
			player.Invincible = true;
	}

	public void ChangeFishSkin(GameObject fishPrefab)
	{
		DestroySpawnedPlayer(false);
		playerPrefab = fishPrefab;
		SpawnPlayer();
	}
}
