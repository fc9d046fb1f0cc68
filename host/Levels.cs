/*
 * Builds the level prefabs. Make creates the aquarium collection from AquariumIDs and a depths
 * collection of six sewers and six hell levels. It stores both in Collections, then hands each
 * aquarium level and its 1-based number to LevelPieces.Add. Plain builds the parts every level
 * shares, with Wall and Exit as helpers. Plain reads Assets.SecretGhost and
 * Assets.SecretGhostWaterer, so Assets.Make must set both before calling Make.
 */
using System.Linq;
using UnityEngine;
using static Build;

/// <summary>
/// The level prefabs: two collections of twelve (SelectionPage's 4 x 3 grid) and the secret level
/// behind level 12's portal. LevelPieces adds what each level of collection 1 holds beyond the plain
/// parts.
/// </summary>
internal static class Levels
{
    /// <summary>
    /// Array order is level order: index 0 is level 1, and index 10, "ZeroGravity", is built
    /// without a floor.
    /// </summary>
    public static readonly string[] AquariumIDs =
    {
        "BelieveInYourself", "FloorIsLava", "LaserAlarm", "TrialOfCunning", "UpsideDown", "LaunchPad",
        "Treasures", "Fishball", "Demolition", "OneSipAtATime", "ZeroGravity", "AquariumBoss"
    };

    public static LevelCollection[] Collections { get; private set; }

    public static void Make()
    {
        // Only i == 10 passes floor false; that level also gets a zeroGravity spawner. Aquarium
        // levels need 3 jumps, depths levels 2.
        LevelCollection aquarium = Collection("Aquarium", AquariumIDs.Select((id, i) => Plain(id, LevelType.Aquarium, 3, i != 10)));
        // Zero-padded names: i = 3 gives "Sewers03", i = 7 gives "Hell01", i = 12 gives "Hell06".
        LevelCollection depths = Collection("Depths", Enumerable.Range(1, 12).Select(i =>
            i <= 6 ? Plain($"Sewers{i:00}", LevelType.Sewers, 2) : Plain($"Hell{i - 6:00}", LevelType.Hell, 2)));
        Collections = new[] { aquarium, depths };

        for (int i = 0; i < aquarium.LevelCount; i++)
        {
            // LevelPieces.Add gets numbers 1 to 12, matching the button labels.
            LevelPieces.Add(i + 1, aquarium.levels[i]);
        }
    }

    private static LevelCollection Collection(string name, System.Collections.Generic.IEnumerable<GameObject> levels)
    {
        LevelCollection collection = ScriptableObject.CreateInstance<LevelCollection>();
        collection.name = name;
        // ToList runs the lazy Select here, so each level object is built exactly once.
        collection.levels = levels.ToList();
        return collection;
    }

    /// <summary>
    /// Level, a spawner with its spawn point, a floor under it on the wall layer, an Exit with a
    /// PearlHolder and a LevelStateDisplay.
    /// </summary>
    public static GameObject Plain(string id, LevelType type, int jumpsRequired, bool floor = true)
    {
        GameObject level = Obj(id);
        level.Add<Level>("levelType", type, "levelID", id, "jumpsRequired", jumpsRequired);

        GameObject spawnPoint = Obj("SpawnPoint", level);
        spawnPoint.Add<SpawnPointZone>("alphaChanger", spawnPoint.Fader("SpawnPoint"), "coll", spawnPoint.Box(1, 1));
        GameObject spawner = Obj("PlayerSpawner", level);
        // zeroGravity is the inverse of floor, so a level without a floor spawns its fish that
        // way.
        spawner.Add<PlayerSpawner>("spriteRenderer", spawner.Renderer("Spawner"), "spawnPoint", spawnPoint.GetComponent<SpawnPointZone>(),
            "ghost", Assets.SecretGhost, "ghostWaterer", Assets.SecretGhostWaterer, "zeroGravity", !floor);

        if (floor)
        {
            // 20 wide and 1 tall, centred one unit below the level's origin; solid, because Wall
            // passes trigger false.
            Wall(level, "Floor", 0, -1, 20, 1);
        }
        // A Secret-type level gets no Exit.
        if (type != LevelType.Secret)
        {
            Exit(level, 8, 0);
        }

        GameObject display = Obj("LevelState", level, -3, 3);
        // The renderer starts with no sprite. Each level type gets three sprites, listed from
        // unfinished (or unfound) to perfect (or finished).
        display.Add<LevelStateDisplay>("spriteRenderer", display.Renderer(null),
            "sprAquarium", Sprites("AquariumUnfinished", "AquariumFinished", "AquariumPerfect"),
            "sprSewers", Sprites("SewersUnfinished", "SewersFinished", "SewersPerfect"),
            "sprHell", Sprites("HellUnfinished", "HellFinished", "HellPerfect"),
            "sprSecret", Sprites("SecretUnfound", "SecretFound", "SecretFinished"));
        return level;
    }

    /// <summary>
    /// A solid wall: on the wall layer, tagged Wall.
    /// </summary>
    public static GameObject Wall(GameObject level, string name, float x, float y, float width, float height)
    {
        GameObject wall = Obj(name, level, x, y);
        wall.layer = WallLayer;
        wall.tag = "Wall";
        // Passes false, unlike Box's trigger default, so the fish collides with walls.
        wall.Box(width, height, false);
        wall.Renderer("Wall");
        return wall;
    }

    private static void Exit(GameObject level, float x, float y)
    {
        GameObject exit = Obj("Exit", level, x, y);
        // A 1 by 2 trigger, using Box's default of true.
        exit.Box(1, 2);
        GameObject pearl = Obj("Pearl", exit, 0, 1.5f);
        pearl.Renderer("Pearl");
        PearlHolder pearlHolder = pearl.Add<PearlHolder>("animator", pearl.Add<Animator>(), "pearlFlushSFX", Clip("PearlFlush"));
        GameObject toiletFish = Obj("ToiletFish", exit);
        SpriteRenderer fishDisplay = toiletFish.Renderer(null);
        // Starts disabled with no sprite; Exit gets one toilet sprite per fish type to choose
        // from.
        fishDisplay.enabled = false;

        exit.Add<Exit>("fishDisplay", fishDisplay, "pearlHolder", pearlHolder,
            "winParticles", Obj("WinParticles", exit).Add<ParticleSystem>(), "winPearls", Obj("WinPearls", exit).Add<ParticleSystem>(),
            "sfxLevelComplete", Clip("LevelComplete"), "sfxLevelPearl", Clip("LevelPearl"),
            "fly", Sprite("ToiletFly"), "puffin", Sprite("ToiletPuffin"), "ghost", Sprite("ToiletGhost"), "willy", Sprite("ToiletWilly"),
            "dr0n", Sprite("ToiletDr0n"), "scale", Sprite("ToiletScale"), "tenni", Sprite("ToiletTenni"), "questi", Sprite("ToiletQuesti"));
    }
}
