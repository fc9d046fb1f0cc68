/*
 * Drives the player fish. Holding the Jump button launches the fish away from its blow point.
 * After that, jumps stay locked until a short cooldown has passed and a circle cast finds ground
 * at the probe point; in zero gravity they unlock only on touching a wall. Every change of that
 * jump state repaints the sprite, alpha, trails and particles through AllowJumps. The Ghost button
 * spawns a ghost that gets the same launch. A driver can take over through ControlledByDriver and
 * DriverJump, while zones, gravity switches, portals and death reach the fish through its public
 * methods.
 */
using UnityEngine;

public class Player : MonoBehaviour
{
    private readonly string jumpTrigger = "Jump";
    
    [Header("Skin Type")]
    [SerializeField] private FishType fishType;

    [Header("References")]
    [SerializeField] private Transform blowPoint;
    [SerializeField] private ParticleSystem blowParticles;
    [SerializeField] private SpriteRenderer spriteRenderer;
    [SerializeField] private Rigidbody2D rb;
    [SerializeField] private Animator animator;
    [SerializeField] private PlayerTrail playerTrail;
    [SerializeField] private PlayerTrail extraTrail;
    [SerializeField] private PlayerParticles playerParticles;

    [Header("Particles")]
    [SerializeField] private GameObject deathParticlesBlue;
    [SerializeField] private GameObject deathParticlesOrange;

    [Header("Sound Effects")]
    [SerializeField] private AudioClip sfxPlayerJump;
    [SerializeField] private AudioClip sfxPlayerDeath;
    [SerializeField] private AudioClip sfxPlayerHitWall;
    private SFXPlayer sfxPlayer;

    [Header("Ghost")]
    [SerializeField] private GameObject ghostPrefab;
    [SerializeField] private Sprite ghostSprite;
    private Ghost spawnedGhost;

    [Header("Settings")]
    [SerializeField] private bool canSpawnGhost = true;
    [SerializeField] private LayerMask wallLayer;
    [SerializeField] private float jumpForce = 20.25f;
    [SerializeField] private float jumpCooldownMax = 0.25f;
    [SerializeField] private Sprite canJump;
    [SerializeField] private Sprite cantJump;
    [SerializeField] private float canJumpAlpha = 1.0f;
    [SerializeField] private float cantJumpAlpha = 1.0f;
    [SerializeField] private bool controlledByDriver = false;
    /// <summary>
    /// Offset of the ground probe from the fish. resetDistance is the live offset, and
    /// OnGravitySwitched derives it from this base; with normal gravity the probe sits 0.4 below
    /// the centre.
    /// </summary>
    private Vector3 baseResetDistance = new Vector3(0, 0.4f, 0);
    private Vector3 resetDistance = new Vector3(0, -0.4f, 0);
    private float resetRadius = 0.25f;
    private string wallTag = "Wall";
    private float minWallHitVelocity = 16.0f;
    private float jumpCooldown = 0;
    private bool jumpsAllowed = true;
    /// <summary>
    /// Cached result of the last OnGround read; CalculateTimeInAir uses this cache rather than
    /// casting again.
    /// </summary>
    private bool onGround = true;
    private float baseGravityScale;
    private int jumpsInARow = 0;
    private float timeInAir;
    private bool zeroGravity;

    public bool ControlledByDriver
    {
        get
        {
            return controlledByDriver;
        }
        set
        {
            controlledByDriver = value;
        }
    }

    public bool Invincible { get; set; }
    public bool JumpsAllowed
    {
        get { return jumpsAllowed; }
    }

    public bool JumpedOnceOrMore { get; set; }

    public bool OnGround
    {
        get
        {
            // Casts a circle of radius 0.25 at the probe point against wallLayer only; any
            // collider hit counts as ground and is stored in onGround.
            RaycastHit2D hit = Physics2D.CircleCast(transform.position + resetDistance, resetRadius, Vector3.forward, 100.0f, wallLayer);
            onGround = hit.collider != null;
            return onGround;
        }
    }

    public FishType Type
    {
        get { return fishType; }
    }

    private void Start()
    {
        // Zeroes all input axes, so input still held when the fish spawns is not read straight
        // away.
        Input.ResetInputAxes();

        baseGravityScale = rb.gravityScale;
        sfxPlayer = SFXPlayer.instance;

        JumpCount jumpCount = JumpCount.instance;

        if (!controlledByDriver && jumpCount != null)
        {
            jumpCount.OnPlayerSpawned();
        }

        Cursor.visible = false;
        // jumpsAllowed already starts true, so AllowJumps returns at once here and the renderer
        // keeps the sprite it already has.
        AllowJumps(true);
    }

    private void Update()
    {
        HandleJumpCooldown();

        if (controlledByDriver)
        {
            return;
        }

        if (Input.GetButton("Jump"))
        {
            Jump();
        }
        else
        {
            // Only releasing the button resets the streak. Holding Jump re-jumps each time the
            // lock lifts, and five such jumps in one hold unlock PogoJumper.
            jumpsInARow = 0;
        }

        if (Input.GetButtonDown("Ghost"))
        {
            SpawnGhost();
        }

        CalculateTimeInAir();
    }

    private void FixedUpdate()
    {
        CheckFloorCollision();
    }

    public void AddForce(Vector2 force)
    {
        rb.AddForce(force, ForceMode2D.Impulse);
    }

    private void CheckFloorCollision()
    {
        // Skips while the post-jump cooldown runs, so the ground under a fresh jump cannot unlock
        // it again at once. Also skips while jumps are already allowed.
        if (jumpCooldown > 0 || jumpsAllowed)
        {
            return;
        }

        // In zero gravity the ground never unlocks jumps; only wall contact in OnCollisionEnter2D
        // does.
        if (OnGround && !zeroGravity)
        {
            AllowJumps(true);
        }
    }

    private void OnCollisionEnter2D(Collision2D collision)
    {
        if (collision.collider.CompareTag(wallTag))
        {
            // This compares the squared relative speed, so 16 means only wall hits faster than 4
            // units per second play the sound.
            if (collision.relativeVelocity.sqrMagnitude > minWallHitVelocity)
            {
                sfxPlayer.PlaySFX(true, sfxPlayerHitWall);
            }

            if (zeroGravity)
            {
                AllowJumps(true);
            }

            timeInAir = 0;
        }
    }

    private void OnTriggerEnter2D(Collider2D collision)
    {
        if (collision.GetComponent<IZone>() is IZone zone)
        {
            zone.OnPlayerEnteredZone(this);
            return;
        }
    }

    private void OnTriggerExit2D(Collider2D collision)
    {
        if (collision.GetComponent<IZone>() is IZone zone)
        {
            zone.OnPlayerLeftZone(this);
            return;
        }
    }

    private void Jump()
    {
        if (jumpsAllowed)
        {
            // Locking first also starts the cooldown of jumpCooldownMax, 0.25 s by default.
            AllowJumps(false);
            ApplyJumpForce(rb);
            sfxPlayer.PlaySFX(true, sfxPlayerJump);
            animator.SetTrigger(jumpTrigger);
            SpawnBlowParticles();

            if (!controlledByDriver)
            {
                // Driver jumps never grow the streak, so PogoJumper only comes from held player
                // input.
                jumpsInARow++;
            }

            if (jumpsInARow >= 5)
            {
                AchievementManager.instance.SetAchievement(AchievementName.PogoJumper);
            }

            JumpedOnceOrMore = true;

            if (!controlledByDriver && JumpCount.instance != null)
            {
                JumpCount.instance.OnPlayerJumped();
            }
        }
    }

    protected virtual void SpawnBlowParticles()
    {
        blowParticles.Play();
    }

    private void SpawnGhost()
    {
        if (!canSpawnGhost)
        {
            return;
        }

        // Only one ghost lives at a time; the previous one fades before the new one is made.
        if (spawnedGhost != null)
        {
            spawnedGhost.SilentFade();
        }

        // Spawned at the fish's pose under the same parent. It copies the current gravity scale,
        // so after a gravity switch it falls the same way as the fish.
        spawnedGhost = Instantiate(ghostPrefab, transform.position, transform.rotation, transform.parent).GetComponent<Ghost>();
        Rigidbody2D ghostRb = spawnedGhost.GetComponent<Rigidbody2D>();
        ghostRb.gravityScale = rb.gravityScale;
        spawnedGhost.SetSprite(ghostSprite);
        // The ghost gets the launch velocity the fish would get, but the fish's own jump state is
        // left untouched.
        ApplyJumpForce(ghostRb);
    }

    private void AllowJumps(bool allowJumps)
    {
        // Repeated calls with the same state do nothing, so the cooldown only restarts on a real
        // change from allowed to locked.
        if (jumpsAllowed == allowJumps)
        {
            return;
        }

        jumpsAllowed = allowJumps;
        spriteRenderer.sprite = jumpsAllowed ? canJump : cantJump;
        Color color = spriteRenderer.color;
        color.a = allowJumps ? canJumpAlpha : cantJumpAlpha;
        spriteRenderer.color = color;

        if (!allowJumps)
        {
            jumpCooldown = jumpCooldownMax;
        }

        playerTrail.SetFishState(jumpsAllowed);
        playerParticles.SetFishState(jumpsAllowed);

        if (extraTrail != null)
        {
            extraTrail.SetFishState(jumpsAllowed);
        }
    }

    private void HandleJumpCooldown()
    {
        if (jumpCooldown > 0)
        {
            jumpCooldown -= Time.deltaTime;
        }
    }

    private void ApplyJumpForce(Rigidbody2D rb)
    {
        // Velocity is replaced rather than added to, so every launch has speed jumpForce along the
        // jump direction however the body was moving. The parameter shadows the field so ghosts
        // can use this too.
        rb.angularVelocity = 0;
        rb.velocity = Vector2.zero;
        rb.velocity = GetJumpDirection() * jumpForce;
    }

    public Vector2 GetJumpDirection()
    {
        // Points from the blow point through the centre, so the fish moves away from where it
        // blows; GetWaterDirection is the exact opposite.
        return (transform.position - blowPoint.position).normalized;
    }

    public Vector2 GetWaterDirection()
    {
        return (blowPoint.position - transform.position).normalized;
    }

    public void ResetJumps()
    {
        jumpCooldown = 0;
        AllowJumps(true);
    }

    public void OnGravitySwitched()
    {
        // Worked through: a base scale of 3 becomes -3 on both base and body, the sign is -1, and
        // resetDistance becomes (0, 0.4, 0), moving the probe above the fish. A second switch
        // restores 3 and (0, -0.4, 0). Velocity keeps 60 percent of its value.
        rb.gravityScale = baseGravityScale *= -1;
        rb.velocity *= 0.6f;
        float sign = Mathf.Sign(rb.gravityScale);
        resetDistance = baseResetDistance * sign * -1;
    }

    public void DestroySelf(bool silentDestruction)
    {
        if (!silentDestruction)
        {
            sfxPlayer.PlaySFX(true, sfxPlayerDeath);

            // Blue is used when the fish could jump at death and orange when it was locked. Both
            // take the orange prefab's rotation and are removed after 5 s.
            GameObject deathParticles = Instantiate(jumpsAllowed ? deathParticlesBlue : deathParticlesOrange, transform.position, deathParticlesOrange.transform.rotation, null);
            deathParticles.transform.parent = transform.parent;
            Destroy(deathParticles, 5.0f);

            CameraController cameraController = CameraController.instance;

            if (cameraController != null)
            {
                cameraController.Screenshake(2, 0.4f);
            }
        }

        // The blow particles are moved out from under the fish so they keep playing after it is
        // destroyed, then cleaned up 5 s later.
        blowParticles.transform.parent = transform.parent;
        Destroy(blowParticles.gameObject, 5.0f);

        Destroy(gameObject);
    }

    private void OnDrawGizmos()
    {
        Gizmos.color = Color.red;
        Gizmos.DrawSphere(transform.position + resetDistance, resetRadius);
    }

    public void ActivateZeroGravity()
    {
        zeroGravity = true;
        // baseGravityScale is left as it was, so a later OnGravitySwitched restores a non-zero
        // scale while zeroGravity stays true.
        rb.gravityScale = 0;
    }

    public void DriverJump()
    {
        Jump();
    }

    public void AssignSecretGhostSkins(Sprite canJump, Sprite cantJump)
    {
        this.canJump = canJump;
        this.cantJump = cantJump;
        // Shows the new pair at once, chosen by the current jump state; later changes go through
        // AllowJumps.
        spriteRenderer.sprite = jumpsAllowed ? canJump : cantJump;
    }

    public void OnSecretPortalTouched()
    {
        Invincible = true;
    }

    private void CalculateTimeInAir()
    {
        // Counts only while the cached ground flag is false and the player is in control. Ten
        // seconds without a reset unlocks BornToFly and starts the count again.
        if (!onGround && !controlledByDriver)
        {
            timeInAir += Time.deltaTime;

            if (timeInAir > 10)
            {
                timeInAir = 0;
                AchievementManager.instance.SetAchievement(AchievementName.BornToFly);
            }
        }
        else
        {
            timeInAir = 0;
        }
    }
}

/// <summary>
/// The kind of fish a player is, one per skin, plus the ghost of the secret levels.
/// </summary>
public enum FishType
{
    Fly,
    Puffin,
    Ghost,
    Willy,
    Dr0n,
    Scale,
    Tenni,
    Questi
}
