using System.Reflection;
using StandIn;
using UnityEngine;
using Xunit;

// The engine stand-in is one process-wide scene, so the tests run one at a time.
[assembly: CollectionBehavior(DisableTestParallelization = true)]

/// <summary>
/// Starts the game afresh for a test, as a new launch of the app would: the host is reset and the
/// game's static state is cleared.
/// </summary>
public static class TestGame
{
    public static void Launch()
    {
        Host.Reset();
        GlobalData.cache.Clear();
        typeof(Singleton<AdsFyber>).GetField("instance", BindingFlags.Static | BindingFlags.NonPublic).SetValue(null, null);
        Scenes.Launch();
    }

    public static InGameManager Battle(GameMode mode = GameMode.NORMAL)
    {
        Launch();
        return Scenes.EnterBattle(mode);
    }
}
