/*
 * Builds the objects the scenes point at: a ghost prefab, one FishSkinData per fish type with its
 * own player prefab, and two ghost-type fish. It then calls Levels.Make. The order of steps
 * matters. GhostPrefab must exist before any Fish call, because every fish copies it into its
 * ghostPrefab field. Both secret ghosts must exist before Levels.Make, because Levels.Plain hands
 * them to each PlayerSpawner. Fish assembles a player from child objects and passes their
 * components into fields by name through Build.Add. Its projectile argument picks FishGhostWaterer
 * over plain Player.
 */
using System.Collections.Generic;
using System.Linq;
using UnityEngine;
using static Build;

/// <summary>
/// The assets the scenes name: skins, fish and ghost prefabs, and the level collections. Prefabs are
/// assets, not scene objects: they never wake and are never found.
/// </summary>
internal static class Assets
{
    /// <summary>
    /// One entry per rules row, in the same order, so skin i follows rule i; null until Make runs.
    /// MenuScene hands this list to FishSkins.
    /// </summary>
    public static List<FishSkinData> Skins { get; private set; }
    public static GameObject GhostPrefab { get; private set; }
    /// <summary>
    /// A ghost-type fish with no projectile; Levels.Plain gives it to every level's PlayerSpawner,
    /// next to SecretGhostWaterer.
    /// </summary>
    public static GameObject SecretGhost { get; private set; }
    public static GameObject SecretGhostWaterer { get; private set; }

    public static void Make()
    {
        using (Engine.Assets())
        {
            // Built first, since Fish reads GhostPrefab into each fish's ghostPrefab field and
            // would otherwise copy null.
            GhostPrefab = Obj("Ghost");
            GhostPrefab.Add<Rigidbody2D>();
            GhostPrefab.Add<Ghost>("spriteRenderer", GhostPrefab.Renderer("GhostFish"));

            // Skin i needs what FishSkins' rule i says.
            (FishType type, FishUnlockType unlock, int requirement)[] rules =
            {
                (FishType.Fly, FishUnlockType.Default, 0),
                (FishType.Puffin, FishUnlockType.Pearls, 8),
                (FishType.Willy, FishUnlockType.Secrets, 3),
                (FishType.Dr0n, FishUnlockType.Pearls, 32),
                (FishType.Scale, FishUnlockType.Secrets, 9),
                (FishType.Tenni, FishUnlockType.Pearls, 64),
                (FishType.Questi, FishUnlockType.Secrets, 18)
            };
            // Traced for (Puffin, Pearls, 8): asset "SkinPuffin", nameStringID "FishPuffin",
            // unlockStringID "UnlockPearls", sprite "PuffinFull", requirement 8. Build.Sprite
            // caches by name, so normalSprite is the same Sprite object as the fish's renderer and
            // canJump sprite.
            Skins = rules.Select(rule =>
            {
                FishSkinData skin = ScriptableObject.CreateInstance<FishSkinData>();
                skin.name = "Skin" + rule.type;
                skin.type = rule.type;
                // A null projectile gives each skin a plain Player rather than FishGhostWaterer.
                skin.fishPrefab = Fish(rule.type.ToString(), rule.type, null);
                skin.nameStringID = "Fish" + rule.type;
                skin.unlockStringID = "Unlock" + rule.unlock;
                skin.normalSprite = Sprite(rule.type + "Full");
                skin.unlockType = rule.unlock;
                skin.unlockRequirement = rule.requirement;
                return skin;
            }).ToList();

            SecretGhost = Fish("SecretGhost", FishType.Ghost, null);
            SecretGhostWaterer = Fish("SecretGhostWaterer", FishType.Ghost, WaterProjectile());
            // Runs last because Levels.Plain reads SecretGhost and SecretGhostWaterer.
            Levels.Make();
        }
    }

    /// <summary>
    /// A fish: Player of that type (FishGhostWaterer with a projectile), Wheel, CameraTarget, trail
    /// and particles; the secret ghosts also get GhostSkinAssigner.
    /// </summary>
    private static GameObject Fish(string name, FishType type, GameObject projectile)
    {
        GameObject fish = Obj(name);
        fish.tag = "Player";
        fish.layer = PlayerLayer;
        Rigidbody2D rb = fish.Add<Rigidbody2D>("gravityScale", 3f);
        fish.Add<CircleCollider2D>();
        SpriteRenderer renderer = fish.Renderer(type + "Full");
        Animator animator = fish.Add<Animator>();

        // Half a unit under the fish; the waterer variant also uses this transform as its
        // shootingPoint.
        GameObject blowPoint = Obj("BlowPoint", fish, 0, -0.5f);
        ParticleSystem blowParticles = Obj("BlowParticles", fish, 0, -0.5f).Add<ParticleSystem>();
        GameObject trail = Obj("Trail", fish);
        trail.Add<TrailRenderer>();
        PlayerTrail playerTrail = trail.Add<PlayerTrail>(
            "trailRenderer", trail.GetComponent<TrailRenderer>(),
            "gradientFull", Gradient(new Color(0, 0.6f, 1)),
            "gradientEmpty", Gradient(new Color(1, 0.5f, 0)));
        GameObject particles = Obj("Particles", fish);
        PlayerParticles playerParticles = particles.Add<PlayerParticles>("particles", particles.Add<ParticleSystem>(),
            "minColorFull", new Color(0, 0.5f, 1), "maxColorFull", new Color(0, 0.8f, 1),
            "minColorEmpty", new Color(1, 0.4f, 0), "maxColorEmpty", new Color(1, 0.6f, 0));

        // A flat name, value list: Build.Add pairs item 2k with item 2k+1, and Build.Set throws
        // ArgumentException if the component has no field of that name.
        object[] fields =
        {
            "fishType", type, "blowPoint", blowPoint.transform, "blowParticles", blowParticles,
            "spriteRenderer", renderer, "rb", rb, "animator", animator, "playerTrail", playerTrail,
            "playerParticles", playerParticles,
            "deathParticlesBlue", Particles("DeathParticlesBlue"), "deathParticlesOrange", Particles("DeathParticlesOrange"),
            "sfxPlayerJump", Clip("Jump"), "sfxPlayerDeath", Clip("Death"), "sfxPlayerHitWall", Clip("HitWall"),
            "ghostPrefab", GhostPrefab, "ghostSprite", Sprite(type + "Ghost"),
            "wallLayer", (LayerMask)(1 << WallLayer), "canJump", Sprite(type + "Full"), "cantJump", Sprite(type + "Empty"),
            "cantJumpAlpha", 0.6f
        };
        // The waterer gets every Player field plus shootingPoint and projectilePrefab appended at
        // the end.
        Player player = projectile == null
            ? fish.Add<Player>(fields)
            : fish.Add<FishGhostWaterer>(fields.Concat(new object[] { "shootingPoint", blowPoint.transform, "projectilePrefab", projectile }).ToArray());

        fish.Add<Wheel>("rb", rb, "player", player);
        fish.Add<CameraTarget>();
        // Only the two secret ghosts take this branch; no skin rule uses FishType.Ghost.
        if (type == FishType.Ghost)
        {
            GameObject questiTrail = Obj("QuestiTrail", fish);
            questiTrail.SetActive(false);
            List<object> sprites = new List<object> { "trailNormal", trail, "trailQuesti", questiTrail };
            // Each name adds two pairs; for "fly" these are flyFull set to sprite "flyGhostFull"
            // and flyEmpty set to "flyGhostEmpty". The names must match GhostSkinAssigner's
            // fields, or Set throws.
            foreach (string skin in new[] { "fly", "puffin", "willy", "dr0n", "scale", "tenni", "questi" })
            {
                sprites.AddRange(new object[] { skin + "Full", Sprite(skin + "GhostFull"), skin + "Empty", Sprite(skin + "GhostEmpty") });
            }
            fish.Add<GhostSkinAssigner>(sprites.ToArray());
        }
        return fish;
    }

    private static Gradient Gradient(Color color)
    {
        // A single colour key at time 0, so the colour stays the same along the whole trail.
        return new Gradient { colorKeys = new[] { new GradientColorKey(color, 0) } };
    }

    public static GameObject Particles(string name)
    {
        GameObject particles = Obj(name);
        particles.Add<ParticleSystem>();
        return particles;
    }

    /// <summary>
    /// A projectile prefab: a 0.2-radius circle collider, a Rigidbody2D, a splash clip and its own
    /// splash particle object.
    /// </summary>
    private static GameObject WaterProjectile()
    {
        GameObject water = Obj("WaterProjectile");
        water.Add<CircleCollider2D>("radius", 0.2f);
        water.Add<WaterProjectile>("rb", water.Add<Rigidbody2D>(), "deathClip", Clip("Splash"), "deathParticles", Particles("SplashParticles"));
        return water;
    }
}
