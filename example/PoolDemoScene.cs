using PathologicalGames;
using StandIn;

/// <summary>
/// The pool library's two demo scenes, outside the game's build: in one CreationExample makes a
/// pool in code, fills it and empties it; in the other DeleteAndCreateInSameFrame destroys and
/// recreates a pool, cycle after cycle.
/// </summary>
public static class PoolDemoScene
{
    public const int Creation = 2;
    public const int Recreate = 3;

    public static void Register()
    {
        Host.RegisterScene(Creation, BuildCreation);
        Host.RegisterScene(Recreate, BuildRecreate);
    }

    static void BuildCreation()
    {
        // The demo looks its pool and prefab up by two hidden pool names and a hidden prefab name:
        // the pool it makes and its prefab carry two of them, a second pool the third.
        CreationExample demo = Make.Add<CreationExample>("CreationExample");
        demo.poolName = Hidden.DemoPool;
        Make.Add<SpawnPool>("SpawnPool").poolName = Hidden.DemoSpawnPool;
        using (Host.Prefabs())
        {
            demo.testPrefab = Make.Sprite(Hidden.DemoPrefab, null, 1f, 1f).transform;
        }
    }

    static void BuildRecreate()
    {
        DeleteAndCreateInSameFrame demo = Make.Add<DeleteAndCreateInSameFrame>("DeleteAndCreateInSameFrame");
        using (Host.Prefabs())
        {
            demo.poolPrefab = Make.Add<SpawnPool>("DemoPool");
            demo.poolPrefab.poolName = "Demo";
        }
    }
}
