/*
 * Builds the battle scene's objects in code and registers every prefab, sound and picture that the
 * battle and fighter data load from Resources. Build sets up the camera rig, two named spawn
 * pools, the in-game GUI with its two hubs, and InGameManager. RegisterAssets first makes the
 * shared effect sprites into a dictionary keyed by name. BuildFighter then wires those same
 * Transforms into the player and the AI, so both fighters point at one set of effect prefabs.
 * Layers are set on each root before its children are made, because Make.Object copies a parent's
 * layer down to each child.
 */
using System.Collections.Generic;
using PathologicalGames;
using StandIn;
using UnityEngine;

/// <summary>
/// The battle scene (build index SceneIndex.Battle) and the prefabs it loads, as the scene and
/// prefab files would hold them. The art is blank placeholders.
/// </summary>
public static class BattleScene
{
    /// <summary>
    /// These are the layers for the player's fighter, the AI's fighter and projectiles; children
    /// made under a root through Make.Object take the root's layer.
    /// </summary>
    public const int PlayerLayer = 8;
    public const int EnemyLayer = 9;
    public const int SkillLayer = 10;
    /// <summary>
    /// Each name gets an avatar registered under GameConfig.INGAME_AVATAR_PATH, so adding a fighter
    /// here adds its avatar too.
    /// </summary>
    public static readonly string[] Fighters = { "Blaze", "Frost" };

    public static void Build()
    {
        // The camera sits under the rig that carries CameraFxHandle, and the MainCamera tag is
        // what lets Camera.main, which Report reads, find it.
        CameraFxHandle cameraFx = Make.Add<CameraFxHandle>("CameraRig");
        GameObject camera = Make.Object("MainCamera", cameraFx.transform);
        camera.tag = "MainCamera";
        camera.AddComponent<Camera>().orthographicSize = 130f;
        camera.AddComponent<CameraShake>();

        // Report later looks these pools up in PoolManager.Pools by exactly these names.
        Make.Add<SpawnPool>("EffectPool").poolName = GameConfig.EFFECT_POOL_NAME;
        Make.Add<SpawnPool>("GhostPool").poolName = Hidden.GhostPool;

        InGameGUI gui = Make.Add<InGameGUI>("InGameGUI");
        gui.p1Hub = BuildHub("P1Hub", gui.transform);
        gui.p2Hub = BuildHub("P2Hub", gui.transform);
        // The push button and both end panels start inactive; Report prints them only while they
        // are active in the hierarchy.
        gui.pushBtn = Make.Object("PushButton", gui.transform, false);
        gui.winPanel = Make.Object("WinPanel", gui.transform, false);
        gui.losePanel = Make.Object("LosePanel", gui.transform, false);

        Make.Add<InGameManager>("InGameManager");
    }

    /// <summary>
    /// The prefabs and pictures that the battle and the fighter data load from Resources.
    /// </summary>
    public static void RegisterAssets()
    {
        using (Host.Prefabs())
        {
            var fx = new Dictionary<string, Transform>();
            // Each effect is a blank 16 by 16 sprite, kept by name so that BuildFighter hands the
            // same Transforms to both fighters.
            foreach (string name in new[] { "BlockFx", "MoveFx", "SmokeFx", "JumpFx", "GroundSmashFx", "SuperAuraFx", "HitFx", "CounterHitFx", "KiParticle", "CounterStrikeFx", "UltimatePrepareFx", "UltimateAuraFx", "Ghost" })
            {
                fx[name] = Make.Sprite(name, null, 16f, 16f).transform;
                Host.RegisterAsset("Prefabs/" + name, fx[name].gameObject);
            }
            // The dictionary holds the very objects just registered, so these four registered
            // prefabs carry a ParticleSystem while the others stay plain sprites.
            foreach (string name in new[] { "HitFx", "CounterHitFx", "KiParticle", "CounterStrikeFx" })
            {
                fx[name].gameObject.AddComponent<ParticleSystem>();
            }
            Host.RegisterAsset("Prefabs/KiBlast", BuildKiBlast());
            // Each fighter has its own beam, as the ultimate pools one of each.
            Host.RegisterAsset("Prefabs/FingerBeam", BuildFingerBeam("FingerBeam"));
            Host.RegisterAsset("Prefabs/FingerBeamFrost", BuildFingerBeam("FingerBeamFrost"));
            // The map path is a format string; its {0} slot is filled with the map name, here
            // Arena.
            Host.RegisterAsset(string.Format(GameConfig.MAP_PATH, "Arena"), BuildMap());
            // Player and AI come from one builder and differ only in control class and layer.
            Host.RegisterAsset(GameConfig.PLAYER_PREFAB_PATH, BuildFighter<PlayerControl>("Player", PlayerLayer, fx));
            Host.RegisterAsset(GameConfig.NPC_PREFAB_PATH, BuildFighter<NpcControl>("AI", EnemyLayer, fx));
        }
        Host.RegisterAsset("Sounds/Blank", Host.BlankClip(0.5f));
        foreach (string fighter in Fighters)
        {
            // With Blaze and Frost this registers two avatar paths, each a blank 64 by 64 sprite.
            Host.RegisterAsset(string.Format(GameConfig.INGAME_AVATAR_PATH, fighter), Host.BlankSprite(64f, 64f));
        }
    }

    /// <summary>
    /// Report reads the fill amounts of IMG_HP and IMG_DELAYHP and the text of TXT_KI from these
    /// objects.
    /// </summary>
    static Hub BuildHub(string name, Transform parent)
    {
        Hub hub = Make.Add<Hub>(name, parent);
        hub.IMG_AVATAR = Make.Image("Avatar", hub.transform);
        hub.IMG_HP = Make.Image("Hp", hub.transform);
        hub.IMG_DELAYHP = Make.Image("DelayHp", hub.transform);
        hub.TXT_KI = Make.Text("Ki", hub.transform);
        return hub;
    }

    /// <summary>
    /// Two objects carry the map's edges, because AIControl and CameraFxHandle look the map up by
    /// two different hidden tags.
    /// </summary>
    static GameObject BuildMap()
    {
        GameObject map = Make.Object("Arena");
        map.tag = Hidden.AiMapTag;
        // SetEdges gives both MapInfo copies the same edges, so the AI and the camera see one play
        // area.
        MapInfo info = SetEdges(map.AddComponent<MapInfo>());
        GameObject cameraEdges = Make.Object("CameraEdges", map.transform);
        cameraEdges.tag = Hidden.CameraMapTag;
        SetEdges(cameraEdges.AddComponent<MapInfo>());
        // Only the tagged root's MapInfo gets a sun position; the camera's copy leaves SunPos
        // unset.
        info.SunPos = Make.Object("Sun", map.transform).transform;
        info.SunPos.localPosition = new Vector3(250f, 180f, 0f);
        Make.Sprite("Sky", map.transform, 800f, 300f).gameObject.AddComponent<Parallax>();
        Make.Sprite("Clouds", map.transform, 800f, 100f).gameObject.AddComponent<ScrollTexture>();
        return map;
    }

    /// <summary>
    /// The play area runs x from -400 to 400, which is 800 wide like the sky and clouds, and y from
    /// -100 to 200.
    /// </summary>
    static MapInfo SetEdges(MapInfo info)
    {
        info.ground = -100f;
        info.sky = 200f;
        info.left = -400f;
        info.right = 400f;
        return info;
    }

    /// <summary>
    /// AIControl is added only when T is NpcControl, so the player's root never carries it.
    /// </summary>
    static GameObject BuildFighter<T>(string name, int layer, Dictionary<string, Transform> fx) where T : BaseCharacter
    {
        GameObject root = Make.Object(name);
        // The layer is set before any child is made, since Make.Object copies it; body sprites and
        // the hitbox therefore end up on the same layer.
        root.layer = layer;
        root.AddComponent<Animator>();
        root.AddComponent<AudioHandle>();
        FighterEffectSpam effects = root.AddComponent<FighterEffectSpam>();
        root.AddComponent<FighterMoveController2D>();
        if (typeof(T) == typeof(NpcControl))
        {
            root.AddComponent<AIControl>();
        }
        T fighter = root.AddComponent<T>();

        Transform body = Make.Object(ModelDefine.BODY, root.transform).transform;
        SpriteRenderer spine = Make.Sprite(ModelDefine.BIP_SPINE, body, 20f, 40f);
        // Both aura sprites and the ground aura start inactive.
        effects.aura = Make.Sprite(ModelDefine.AURA, body, 80f, 80f, false);
        effects.auraTransform = Make.Sprite("AURA_TRANSFORM", body, 80f, 80f, false);
        effects.groundAura = Make.Object("GROUND_AURA", body, false);
        Make.Sprite(ModelDefine.BACKGROUND, body, 20f, 6f).gameObject.AddComponent<ShadowFX>();
        // The ghost trail is given the Ghost prefab and the spine's renderer.
        GhostEffect ghost = Make.Add<GhostEffect>("Ghost", body);
        ghost.ghostPrefabs = fx["Ghost"];
        ghost.spriteRenderer = spine;

        // The hitbox is a 40 by 80 box collider, tied back to its fighter through parent.
        HitboxArea hitbox = Make.Add<HitboxArea>("Hitbox", root.transform);
        hitbox.parent = fighter;
        hitbox.gameObject.AddComponent<BoxCollider2D>().size = new Vector2(40f, 80f);

        effects.blockFx = fx["BlockFx"];
        effects.moveFx = fx["MoveFx"];
        effects.smokeFx = fx["SmokeFx"];
        effects.jumpFx = fx["JumpFx"];
        effects.groundSmashFx = fx["GroundSmashFx"];
        effects.superAuraFx = fx["SuperAuraFx"];
        return root;
    }

    /// <summary>
    /// A ki blast sits on the skill layer, with CounterKi and a 10 by 10 ball sprite.
    /// </summary>
    static GameObject BuildKiBlast()
    {
        GameObject blast = Make.Object("KiBlast");
        blast.layer = SkillLayer;
        blast.AddComponent<CounterKi>();
        Make.Sprite("Ball", blast.transform, 10f, 10f);
        return blast;
    }

    /// <summary>
    /// A beam is tagged Hidden.SkillTag on the skill layer, moves at 200, and is made of start, mid
    /// and end sprites over a box collider.
    /// </summary>
    static GameObject BuildFingerBeam(string name)
    {
        GameObject go = Make.Object(name);
        go.layer = SkillLayer;
        go.tag = Hidden.SkillTag;
        go.AddComponent<BoxCollider2D>();
        FingerBeam beam = go.AddComponent<FingerBeam>();
        beam.moveSpeed = 200f;
        beam.startPoint = Make.Sprite("Start", go.transform, 8f, 16f).transform;
        beam.midPoint = Make.Sprite("Mid", go.transform, 16f, 16f).transform;
        beam.endPoint = Make.Sprite("End", go.transform, 8f, 16f).transform;
        return go;
    }
}
