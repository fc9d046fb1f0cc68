/*
 * Builds the extra objects a collection-1 level holds, chosen by level number, the way a scene
 * file would. Build's helpers create each object and set components' serialized fields by name
 * before Awake. Add dispatches to one builder per level, and each builder parents what it creates
 * under the given level object. Components that refer to one another are created in dependency
 * order, or wired with Set once both exist. Level 12 also creates the secret level and links it to
 * the boss level in both directions.
 */
using System.Linq;
using System.Reflection;
using UnityEngine;
using UnityEngine.Tilemaps;
using static Build;

/// <summary>
/// What each level of collection 1 holds beyond the plain parts, and the secret level.
/// </summary>
internal static class LevelPieces
{
    public static void Add(int number, GameObject level)
    {
        // Numbers outside 1 to 12 match no case, so those levels get nothing beyond their plain
        // parts.
        switch (number)
        {
            case 1:
                Dressing(level);
                break;
            case 2:
                // The last argument names a bool field of Hazard that Add sets to true, so it must
                // match a field exactly.
                Hazard(level, "Spike", 3, -0.5f, "isSpike");
                Hazard(level, "Pit", 5, -4, "isPit");
                Hazard(level, "OutOfBounds", 0, -10, "isThirdOption");
                break;
            case 3:
                KeyAndLock(level, "Laser");
                break;
            case 4:
                KeyAndLock(level, "Gate");
                break;
            case 5:
                Water(level, "Water", 2, 1);
                Gravity(level, "Gravity", 5, 1);
                break;
            case 6:
                JumpPad(level, 3, 0);
                break;
            case 7:
                Collectables(level);
                break;
            case 8:
                Basket(level);
                break;
            case 9:
                DemoWalls(level);
                break;
            case 10:
                Sips(level);
                break;
            case 11:
                Onions(level);
                break;
            case 12:
                Boss(level);
                break;
        }
    }

    /// <summary>
    /// Level 1's dressing: a stretching background sprite, a backdrop that resets its colour and
    /// follows the camera by half, a propeller with a sign held upright, bubbles sized by area, a
    /// waterfall heard by distance, a radio at music volume, a current and the tutorial fish.
    /// </summary>
    private static void Dressing(GameObject level)
    {
        GameObject bubble = Obj("Bubble", level, -6, 4);
        bubble.Renderer("Bubble");
        // Arguments are evaluated before the call, so the Animator is already on the object when
        // BackgroundSprite is added with it.
        bubble.Add<BackgroundSprite>("animator", bubble.Add<Animator>(), "spriteSize", SpriteSize.Small);

        GameObject backdrop = Obj("Backdrop", level, 0, 2);
        SpriteRenderer backdropSprite = backdrop.Renderer("Backdrop");
        // The sprite starts at a dark grey of 0.3, a different colour from the one ColorResetter
        // restores.
        backdropSprite.color = new Color(0.3f, 0.3f, 0.3f);
        backdrop.Add<ColorResetter>("tilemap", backdrop.Add<Tilemap>(), "spriteRenderer", backdropSprite, "colorToResetTo", new Color(0.8f, 0.9f, 1f));
        backdrop.Add<ParallaxLayer>("parallaxSpeed", new Vector2(0.5f, 0.5f));

        GameObject propeller = Obj("Propeller", level, 2, 3);
        propeller.Renderer("Propeller");
        propeller.Add<Rotator>("rotatingObject", propeller.transform);
        // The sign is a child of the propeller, so it inherits the Rotator's spin; ForceRotation
        // is what holds it at 15 degrees.
        GameObject sign = Obj("Sign", propeller, 0, 1);
        sign.Renderer("Sign");
        sign.Add<ForceRotation>("rotationEulers", new Vector3(0, 0, 15));

        GameObject bubbles = Obj("BubbleStream", level, -4, 0);
        // Set finds fields by reflection up to UnityEngine.Object and throws ArgumentException if
        // the type has no field of this name.
        bubbles.Add<ParticleSystem>("shapeScale", new Vector3(10, 1, 20));
        bubbles.Add<ParticleEmissionAdjuster>();

        GameObject waterfall = Obj("Waterfall", level, 10, 0);
        waterfall.Add<AudioSource>("clip", Clip("Waterfall"), "isPlaying", true);
        waterfall.Add<SoundRolloff>();

        GameObject radio = Obj("Radio", level, -8, 0);
        radio.Add<AudioSource>("clip", Clip("Radio"), "isPlaying", true);
        radio.Add<VolumeApplier>("music", true);

        GameObject current = Obj("Current", level, 4, 2);
        current.Renderer("Current");
        current.Add<ZoneAnimation>("animator", current.Add<Animator>(), "animationType", ZoneAnimationType.Horizontal);

        // The tutorial clip jumps at 0.2 s and lands at 1.2 s, through TutorialAnimation's events.
        GameObject tutorial = Obj("Tutorial", level, -3, 1);
        Animator clip = tutorial.Add<Animator>();
        clip.AddClipEvent("Entry", 0.2f, "Jump");
        clip.AddClipEvent("Entry", 1.2f, "OnFloorHit");
        GameObject fish = Obj("TutorialFish", tutorial);
        // Build caches sprites by name, so the renderer's starting sprite and fishFull are the
        // same Sprite object.
        TutorialFish tutorialFish = fish.Add<TutorialFish>("partSystem", fish.Add<ParticleSystem>(), "spriteRenderer", fish.Renderer("TutorialFull"),
            "animator", fish.Add<Animator>(), "fishFull", Sprite("TutorialFull"), "fishEmpty", Sprite("TutorialEmpty"));
        // TutorialAnimation sits on the same object as the Animator whose clip events call Jump
        // and OnFloorHit.
        tutorial.Add<TutorialAnimation>("fish", tutorialFish);
    }

    /// <summary>
    /// A trigger with a renderer of its name.
    /// </summary>
    private static GameObject Zone(GameObject level, string name, float x, float y, float width = 1, float height = 1)
    {
        GameObject zone = Obj(name, level, x, y);
        // Box defaults to a trigger, so zones detect the player without blocking it.
        zone.Box(width, height);
        return zone;
    }

    private static void Hazard(GameObject level, string name, float x, float y, string kind)
    {
        // Every hazard is 1 wide and 0.5 tall.
        GameObject hazard = Zone(level, name, x, y, 1, 0.5f);
        hazard.Renderer(name);
        hazard.Add<Hazard>(kind, true);
        // Only spike hazards get a SpikeResizer; pits and out-of-bounds zones keep the fixed box.
        if (kind == "isSpike")
        {
            hazard.Add<SpikeResizer>();
        }
    }

    /// <summary>
    /// A LockedZone barrier on the wall layer, its key and a related key: either key opens it and
    /// dims the other.
    /// </summary>
    private static void KeyAndLock(GameObject level, string lockName)
    {
        GameObject barrier = Levels.Wall(level, lockName, 4, 1, 0.5f, 4);
        // The renderer and BoxCollider2D read here are expected to be on the object Levels.Wall
        // returns; the sprite is replaced by the lock's name.
        SpriteRenderer sprite = barrier.GetComponent<SpriteRenderer>();
        sprite.sprite = Sprite(lockName);
        LockedZone lockedZone = barrier.Add<LockedZone>("alphaChanger", barrier.Add<AlphaChanger>("spriteRenderers", new[] { sprite }),
            "boxCollider", barrier.GetComponent<BoxCollider2D>());
        // Each key must name the other, so neither can take its relatedKeys in Add; both are built
        // first and linked below.
        KeyZone key = Key(level, "Key", 2, 2, lockedZone);
        KeyZone relatedKey = Key(level, "RelatedKey", 2, 4, lockedZone);
        key.Set("relatedKeys", new[] { relatedKey });
        relatedKey.Set("relatedKeys", new[] { key });
    }

    private static KeyZone Key(GameObject level, string name, float x, float y, LockedObject lockedObject)
    {
        GameObject key = Zone(level, name, x, y);
        // Fader puts the renderer and the AlphaChanger on the key's own object, so the key fades
        // itself.
        return key.Add<KeyZone>("alphaChanger", key.Fader("Key"), "lockedObjects", new[] { lockedObject }, "sfxKey", Clip("Key"));
    }

    private static WaterZone Water(GameObject level, string name, float x, float y, params object[] fields)
    {
        GameObject water = Zone(level, name, x, y);
        // Caller pairs are appended after the defaults, and Add applies pairs in order, so a
        // caller pair naming the same field overrides a default.
        return water.Add<WaterZone>(new object[] { "alphaChanger", water.Fader("Water"), "sfxWater", Clip("Water") }.Concat(fields).ToArray());
    }

    private static void Gravity(GameObject level, string name, float x, float y)
    {
        GameObject gravity = Zone(level, name, x, y);
        gravity.Add<GravityZone>("alphaChanger", gravity.Fader("Gravity"), "sfxGravity", Clip("Gravity"));
    }

    /// <summary>
    /// The pad's Launch clip plays its sound and ends in OnLaunchFinished; the zone pushes toward a
    /// point 2.5 above it, 75 at the default multiplier. The resizer is validated once its fields
    /// are set, as the editor does.
    /// </summary>
    private static void JumpPad(GameObject level, float x, float y)
    {
        GameObject pad = Obj("JumpPad", level, x, y);
        Animator animator = pad.Add<Animator>();
        animator.AddClipEvent("Launch", 0.05f, "PlaySFX");
        animator.AddClipEvent("Launch", 0.5f, "OnLaunchFinished");

        GameObject zone = Obj("PadZone", pad);
        JumpPadZone padZone = zone.Add<JumpPadZone>("forward", Obj("Forward", zone, 0, 2.5f).transform);
        JumpPad jumpPad = pad.Add<JumpPad>("animator", animator, "jumpPadZone", padZone, "sfxJumpPad", Clip("JumpPad"));
        GameObject detector = Obj("PadDetector", pad);
        detector.Add<JumpPadDetectorZone>("jumpPad", jumpPad);

        // The pad zone's and detector's colliders are created here, after their components, and
        // handed to the resizer along with the holes and poles renderers.
        JumpPadResizer resizer = pad.Add<JumpPadResizer>("padZone", zone.Box(1, 1), "padSprite", pad.Renderer("JumpPad"),
            "detector", detector.Box(1, 1), "holes", Obj("Holes", pad).Renderer("Holes"), "poles", Obj("Poles", pad).Renderer("Poles"),
            "height", 2.6f);
        // Runs only after every field is set, so OnValidate sees the complete resizer.
        Validate(resizer);
    }

    /// <summary>
    /// Sends OnValidate, which the editor sends once a component's fields are set.
    /// </summary>
    private static void Validate(MonoBehaviour component)
    {
        // A type without OnValidate returns null from GetMethod, and the null-conditional call
        // then does nothing.
        component.GetType().GetMethod("OnValidate", BindingFlags.Instance | BindingFlags.Public | BindingFlags.NonPublic)?.Invoke(component, null);
    }

    private static void Collectables(GameObject level)
    {
        GameObject holder = Obj("Collectables", level);
        CollectableManager manager = holder.Add<CollectableManager>("pickUp", Clip("PickUp"));
        // Coins are placed at x 2, 4 and 6, at height 2, and all share one manager.
        for (int i = 1; i <= 3; i++)
        {
            GameObject coin = Obj("Coin" + i, holder, 2 * i, 2);
            coin.Add<Collectable>("manager", manager, "spriteRenderer", coin.Renderer("Coin"), "coll", coin.Box(1, 1), "particles", coin.Add<ParticleSystem>());
        }
    }

    /// <summary>
    /// The basket, a trigger that counts the player's passes, with zones that open it, close it,
    /// and reset the score and close it.
    /// </summary>
    private static void Basket(GameObject level)
    {
        GameObject basket = Zone(level, "Basket", 4, 4);
        basket.Renderer("Basket");
        Animator animator = basket.Add<Animator>();
        animator.AddClipEvent("Open", 0.1f, "PlayBasketOpenSFX");
        animator.AddClipEvent("Open=false", 0.1f, "PlayBasketCloseSFX");
        FishballBasket fishball = basket.Add<FishballBasket>("animator", animator, "scoreDisplay", Text(basket, "Score", "0"),
            "scoreDisplayMax", Text(basket, "ScoreMax"), "particles", basket.Add<ParticleSystem>(),
            "basketOpen", Clip("BasketOpen"), "basketClose", Clip("BasketClose"), "playerScored", Clip("Scored"), "scoreReset", Clip("ScoreReset"));

        Zone(level, "OpenZone", 2, 1).Add<FishballZone>("basket", fishball, "openBasket", true);
        Zone(level, "CloseZone", 6, 1).Add<FishballZone>("basket", fishball, "closeBasket", true);
        // The reset zone sets both flags, so one pass resets the score and closes the basket.
        Zone(level, "ResetZone", -4, 1).Add<FishballZone>("basket", fishball, "resetScore", true, "closeBasket", true);
    }

    private static void DemoWalls(GameObject level)
    {
        // The index gives the names: x 3 becomes DemoWall1 and x 5 becomes DemoWall2.
        DemoWall[] walls = new[] { 3f, 5f }.Select((x, i) =>
        {
            GameObject wall = Obj("DemoWall" + (i + 1), level, x, 1);
            wall.layer = WallLayer;
            wall.tag = "Wall";
            wall.Add<Tilemap>();
            // Unlike zones, the wall's 1 by 3 box is not a trigger, so it blocks the player until
            // it is destroyed.
            return wall.Add<DemoWall>("coll", wall.Box(1, 3, false), "tilemapRenderer", wall.Add<TilemapRenderer>(),
                "particles", wall.Add<ParticleSystem>(), "destructionSFX", Clip("Crumble"));
        }).ToArray();
        Obj("DemoWalls", level).Add<DemoWallManager>("demoWalls", walls);
    }

    /// <summary>
    /// Three water zones that take turns and the counter that needs three sips before it is touched.
    /// </summary>
    private static void Sips(GameObject level)
    {
        GameObject counter = Obj("SipCount", level, 6, 1);
        counter.Box(1, 1, false);
        // Three sips are required before the solid counter counts as touched.
        WaterDrankCount count = counter.Add<WaterDrankCount>("display", Text(counter, "SipDisplay"), "waterRequired", 3);
        WaterOneAtATime manager = Obj("Sips", level).Add<WaterOneAtATime>("waterDrankCount", count);
        // Select is lazy, so Set's conversion enumerates it and creates Sip1, Sip2 and Sip3 at x
        // -2, 1 and 4 only then. The manager already exists, so each zone can reference it, and
        // the sequence is copied into the field's array or List type.
        manager.Set("waterZones", new[] { -2f, 1f, 4f }.Select((x, i) => Water(level, "Sip" + (i + 1), x, 2, "oneAtATime", true, "waterManager", manager)));
    }

    private static void Onions(GameObject level)
    {
        GameObject onion = Obj("Onion", level, 0, 3);
        // Layers OnionLayer1 to OnionLayer3 get sprites Onion1 to Onion3 and are passed to
        // OnionManager in that order.
        GameObject[] layers = Enumerable.Range(1, 3).Select(i =>
        {
            GameObject layer = Obj("OnionLayer" + i, onion);
            layer.Renderer("Onion" + i);
            return layer;
        }).ToArray();
        onion.Add<OnionManager>("onionLayers", layers, "onionClick", Clip("OnionClick"));
    }

    /// <summary>
    /// The boss: a spike and the portal to the secret level.
    /// </summary>
    private static void Boss(GameObject level)
    {
        // Going through Hazard gives the boss spike a SpikeResizer as well.
        Hazard(level, "BossSpike", 5, -0.5f, "isSpike");
        GameObject portal = Zone(level, "SecretPortal", 3, 4);
        // The whole secret level is built while these arguments are evaluated, before
        // SecretPortalZone is added. The boss level must already carry a Level component.
        SecretPortalZone zone = portal.Add<SecretPortalZone>("spriteRenderer", portal.Renderer("Portal"), "touchedParticles", portal.Add<ParticleSystem>(),
            "loopSound", portal.Add<AudioSource>("clip", Clip("PortalHum"), "isPlaying", true), "secret", Secret(level.GetComponent<Level>()),
            "touchedSFX", Clip("PortalTouched"));
        // The boss level keeps a reference to its portal, while the secret level keeps
        // portalHolder pointing back at the boss level.
        level.GetComponent<Level>().Set("secretPortal", zone);
    }

    /// <summary>
    /// The secret level: a ghost waterer spawner, two water targets, and a room whose camera takes
    /// over while the player is inside; no Exit.
    /// </summary>
    private static GameObject Secret(Level portalHolder)
    {
        GameObject secret = Levels.Plain("SecretGarden", LevelType.Secret, 3);
        secret.GetComponent<Level>().Set("portalHolder", portalHolder);
        // Takes the first PlayerSpawner under the secret level and throws if there is none; Set
        // returns its target, so the two flags chain.
        secret.GetComponentsInChildren<PlayerSpawner>()[0].Set("levelIsSecret", true).Set("ghostCanWater", true);

        GameObject targets = Obj("Targets", secret);
        targets.Add<WaterTargetManager>("targetDestroyed", Clip("TargetDestroyed"));
        for (int i = 1; i <= 2; i++)
        {
            GameObject target = Obj("Target" + i, targets, 3 * i, 4);
            // Unity only accepts tag names that are defined in the project's tag list.
            target.tag = "Water Target";
            target.Add<WaterTarget>("particles", target.Add<ParticleSystem>(), "spriteRenderer", target.Renderer("WaterTarget"), "coll", target.Box(1, 1, false));
        }

        GameObject room = Zone(secret, "SecretRoom", -6, 2, 4, 4);
        // Set looks up a field named Priority on whatever VirtualCamera returns and fails if there
        // is none.
        room.Add<SecretZone>("cam", GameScene.VirtualCamera(room, "SecretRoomCamera").Set("Priority", 20));
        // The caller stores the returned object in the portal's secret field; it is not parented
        // under the boss level.
        return secret;
    }
}
