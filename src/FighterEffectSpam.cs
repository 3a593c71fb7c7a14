using System.Collections.Generic;
using PathologicalGames;
using UnityEngine;

/// <summary>
/// Spawns a fighter's effects, skills and projectiles from the shared effect pool, and shows its
/// auras.
/// </summary>
public class FighterEffectSpam : MonoBehaviour
{
    public Transform blockFx;
    public Transform moveFx;
    public Transform smokeFx;
    public Transform jumpFx;
    public Transform groundSmashFx;
    public Transform superAuraFx;
    /// <summary>
    /// Seconds before a one-shot effect goes back to the pool.
    /// </summary>
    public float fxLifeTime = 1f;
    public SpriteRenderer aura;
    public SpriteRenderer auraTransform;
    public GameObject groundAura;
    private SpawnPool pool;
    private AudioHandle audioHandle;
    private Vector3 bodySize;

    public void Init()
    {
        pool = PoolManager.Pools[GameConfig.EFFECT_POOL_NAME];
        audioHandle = GetComponent<AudioHandle>();
        AddNewPrefab(blockFx, 1, 5);
        AddNewPrefab(moveFx, 1, 5);
        AddNewPrefab(smokeFx, 1, 5);
        AddNewPrefab(jumpFx, 1, 5);
        AddNewPrefab(groundSmashFx, 1, 5);
        AddNewPrefab(superAuraFx, 1, 5);
    }

    /// <summary>
    /// Both fighters share the pool, so a prefab the other one added is not added again.
    /// </summary>
    public void AddNewPrefab(Transform prefab, int preloadAmount, int limitAmount)
    {
        if (pool.prefabs.ContainsKey(prefab.name))
        {
            return;
        }
        PrefabPool prefabPool = new PrefabPool(prefab);
        prefabPool.preloadAmount = preloadAmount;
        prefabPool.limitInstances = true;
        prefabPool.limitAmount = limitAmount;
        prefabPool.limitFIFO = true;
        pool.CreatePrefabPool(prefabPool);
    }

    public void SetBodySize(Vector3 size)
    {
        bodySize = size;
    }

    /// <summary>
    /// A particle effect is a one-shot; projectiles, beams and auras are despawned by their states.
    /// </summary>
    public Transform SpawnPrefab(Transform prefab)
    {
        Transform instance = pool.Spawn(prefab);
        if (prefab.GetComponent<ParticleSystem>() != null)
        {
            pool.Despawn(instance, fxLifeTime);
        }
        return instance;
    }

    public void DespawnPrefab(Transform instance)
    {
        pool.Despawn(instance);
    }

    public void DespawnPrefabs(List<Transform> instances)
    {
        foreach (Transform instance in instances)
        {
            pool.Despawn(instance);
        }
    }

    public void SpawnBlockFX(Vector3 position)
    {
        SpawnFx(blockFx, position);
    }

    public void ShowAuraTranform(bool isShow, Color color)
    {
        auraTransform.gameObject.SetActive(isShow);
        auraTransform.color = color;
    }

    /// <summary>
    /// The charging aura, with dust under it on the ground and the charge loop sound while it
    /// shows.
    /// </summary>
    public void ShowAura(bool isShow, bool isGrounded, Color color)
    {
        aura.gameObject.SetActive(isShow);
        aura.color = color;
        groundAura.SetActive(isShow && isGrounded);
        if (isShow)
        {
            audioHandle.PlaySound(SoundIndex.KI_CHARGE_LOOP);
        }
        else
        {
            audioHandle.StopSound(SoundIndex.KI_CHARGE_LOOP);
        }
    }

    public void ActiveSuperAuraFX()
    {
        SpawnFx(superAuraFx, transform.position);
    }

    public void SpawnSmokeFX()
    {
        SpawnFx(smokeFx, GetFootPosition());
    }

    public void SpawnMoveFX(bool isFlip)
    {
        Transform fx = SpawnFx(moveFx, GetFootPosition());
        Vector3 scale = fx.localScale;
        scale.x = isFlip ? -Mathf.Abs(scale.x) : Mathf.Abs(scale.x);
        fx.localScale = scale;
    }

    public void SpawnJumpFX()
    {
        SpawnFx(jumpFx, GetFootPosition());
    }

    public void SpawnGroundSmashFX()
    {
        SpawnFx(groundSmashFx, GetFootPosition());
    }

    private Vector3 GetFootPosition()
    {
        return transform.position - new Vector3(0f, bodySize.y / 2f);
    }

    private Transform SpawnFx(Transform prefab, Vector3 position)
    {
        Transform fx = pool.Spawn(prefab);
        fx.position = position;
        pool.Despawn(fx, fxLifeTime);
        return fx;
    }
}
