using UnityEngine;
using System.Collections;
using PathologicalGames;
using Obfuscator;

/// <summary>
/// Builds its pool in code at startup, fills it one instance at a time, then despawns every
/// instance.
/// </summary>
public class CreationExample : MonoBehaviour
{
    /// <summary>
    /// Test prefab.
    /// </summary>
    public Transform testPrefab;

    /// <summary>
    /// The pool this script controls.
    /// </summary>
    SpawnPool testPool;

    /// <summary>
    /// Name of the sinlge use pool to create.
    /// </summary>
    public string poolName = DecryptReferenceType.DecryptStringFromBytesReferenceMethod("88,16,220,76,235,95,228,84,16,20,173,114,136,137,212,224,166,14,87,155,110,179,47,31,221,93,83,25,24,161,10,111,52,154,12,183,222,152,137,73,176,145,11,7,156,235,232,252,158,224,73,13,103,132,32,128,249,78,165,82,124,146,248,147,197,71,122,244,45,236,86,74,169,194,175,18,36,241,247,94,198,0,49,13,194,208,248,192,140,95,49,64,177,115,213,69,32,32,101,109,249,236,216,137,151,163,141,191,193,14,153,90,121,120,163,98,206,254,135,115,221,189,159,26,140,37,29,38", true);

    /// <summary>
    /// The spawn amount.
    /// </summary>
    public int spawnAmount = 50;

    /// <summary>
    /// The spawn interval in seconds.
    /// </summary>
    public float spawnInterval = 0.25f;

    /// <summary>
    /// Creates a pool in code.
    /// </summary>
    void Start()
    {
        //Create a test SinglePool. You wouldo not normally use these, you would actually have them
        // in the hierarchy as children of the SpawnPool and access them that way, but for example
        // purposes we will make a single pool on the fly.
        testPool = PoolManager.Pools.Create(poolName);
        // Parenting the group under this object makes pooled instances follow it. The group sits
        // 1.5 units along local x.
        testPool.group.parent = transform;
        testPool.group.localPosition = new Vector3(1.5f, 0, 0);
        testPool.group.localRotation = Quaternion.identity;

        PrefabPool single = new PrefabPool(testPrefab);
        single.preloadAmount = 5;
        single.cullDespawned = true;
        single.cullAbove = 10;
        single.cullDelay = 1;
        // With the limit on and FIFO set, at most 5 instances are active at once, and a further
        // spawn reuses the oldest one.
        single.limitInstances = true;
        single.limitAmount = 5;
        single.limitFIFO = true;

        testPool.CreatePrefabPool(single);

        //NOTE: We could have also done a few other things here rather than create the pool completely
        // from scratch (via pre-made prefabs and SinglePoolDefiniton objects):
        // - Add a pre-made SinglePool prefab, on the spawn pool prefab, to this script and set
        //    pool.prefab = [your SinglePool script reference] then call pool.CreatePrefabPool();
        // - Simply call pool.CreatePrefabPool(new PoolManager.PoolDefinition()). All the settings
        //    are the same as those set in the defenition -> PoolManager.PoolDefinition()

        StartCoroutine( SpawnInstances() );

        //Spawn a test instance.
        Transform prefab = PoolManager.Pools[DecryptReferenceType.DecryptStringFromBytesReferenceMethod("5,84,207,227,101,106,86,43,65,154,187,119,10,234,109,41,182,149,94,67,254,79,234,193,149,228,71,86,72,28,22,71,109,123,53,243,108,239,110,153,166,19,221,104,165,131,226,143,135,134,17,205,87,110,5,24,251,150,249,117,24,40,16,170,191,188,189,99,229,199,203,80,85,125,160,12,209,243,8,144,245,40,247,14,167,38,241,69,172,198,244,176,18,23,111,132,122,77,18,123,147,7,197,40,57,85,228,40,181,73,68,19,29,166,39,134,149,1,74,45,61,47,240,146,151,233,101,178", true)].prefabs[DecryptReferenceType.DecryptStringFromBytesReferenceMethod("135,30,152,190,3,231,33,69,221,44,178,21,238,196,107,161,168,255,34,196,43,186,5,72,151,116,119,47,131,79,26,230,65,113,104,107,170,151,187,81,78,235,7,8,111,170,79,13,30,217,19,117,72,15,138,123,143,26,228,31,5,58,148,177,141,19,84,206,41,221,120,116,174,89,237,81,188,100,193,48,240,195,71,205,221,182,171,10,55,121,3,136,104,136,211,150,234,68,65,148,215,215,55,213,251,247,200,93,162,11,48,0,65,44,53,84,15,177,162,58,128,163,9,188,82,28,211,41", true)];
        Transform spawned = PoolManager.Pools[DecryptReferenceType.DecryptStringFromBytesReferenceMethod("106,189,100,84,202,135,238,130,249,23,121,137,123,9,49,226,128,22,25,182,242,30,65,240,108,43,99,118,127,31,252,113,35,130,188,1,62,208,66,36,225,82,142,24,49,33,1,79,57,137,237,250,92,176,67,245,124,5,154,255,109,200,189,228,54,36,14,111,105,22,247,191,103,76,132,114,0,203,163,59,46,83,0,166,224,90,56,113,70,245,139,149,135,137,78,159,237,157,110,86,85,124,8,106,157,125,242,250,11,125,105,121,145,13,101,38,188,216,46,39,113,241,46,17,133,82,239,145", true)].Spawn(prefab);

        spawned.name = DecryptReferenceType.DecryptStringFromBytesReferenceMethod("40,49,128,205,252,219,186,40,119,156,27,190,248,99,207,131,43,157,144,86,214,98,171,146,210,230,162,186,90,229,119,30,165,196,72,39,199,153,120,156,98,79,130,47,225,199,52,27,143,123,153,142,80,53,167,50,194,52,1,36,66,111,172,251,25,201,198,71,42,20,47,53,84,27,108,251,4,87,214,18,66,160,44,3,101,102,2,152,122,149,21,126,210,153,218,131,114,208,28,85,205,55,204,246,187,80,108,181,150,214,241,191,203,85,105,19,199,248,141,216,216,122,151,28,216,7,115,209", true);
    }

    /// <summary>
    /// Spawns a bunch of Instances.
    /// </summary>
    /// <returns>The pool.</returns>
    IEnumerator SpawnInstances()
    {
        // Counts down from spawnAmount, so each pass fills the next slot along x.
        int remaining = spawnAmount;
        while (remaining > 0)
        {
            Transform instance = testPool.Spawn(testPrefab, Vector3.zero, Quaternion.identity);

            // x = spawnAmount - remaining. With 50, the first instance sits at 0 and the last at 49,
            // one unit apart.
            instance.localPosition = new Vector3(spawnAmount - remaining, 0, 0);

            remaining--;
            // At the defaults, 50 spawns at 0.25 seconds take about 12.5 seconds before despawning
            // begins.
            yield return new WaitForSeconds(spawnInterval);
        }

        // Despawning starts only after every spawn has been issued.
        StartCoroutine( DeSpawnPool() );
    }

    /// <summary>
    /// Despawns the pool after spawning for a bit.
    /// </summary>
    /// <returns>The spawn pool.</returns>
    IEnumerator DeSpawnPool()
    {
        // Each despawn takes the instance off the active list, so Count shrinks and the loop ends
        // when none remain.
        while (testPool.Count > 0)
        {
            // Takes the most recently added active instance first.
            Transform instance = testPool[testPool.Count - 1];
            //Utilize a avaible despawn method:
            testPool.Despawn(instance);

            yield return new WaitForSeconds(spawnInterval);
        }
    }
}
