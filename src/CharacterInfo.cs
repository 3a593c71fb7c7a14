/*
 * Stores one fighter's data as a Unity asset with no behaviour of its own. It holds stats,
 * colours, move and state settings, and arrays of hit and sound entries.
 */
using UnityEngine;

/// <summary>
/// Deriving from ScriptableObject lets a fighter's values live in an asset file rather than on a
/// scene object.
/// </summary>
public class CharacterInfo : ScriptableObject {
	
	public string fighterName;
	
	public string animatorController;
	
	public int maxHP;

	public int def;

	public float maxKI;

	public Vector2 moveSpd;
	
	public Color kiColor;
	
	public Color ghostColor;

	public NormalMoveData normalMoveData;
	public UltimateMoveData ultimateMoveData;
	public SuperMoveData superMoveData;
	public ChargeEnergyData chargeEnergyData;

	public AtkStateData[] atkData;
	public CounterStateData counterStateData;

	public DashStateData dashStateData;

	public HitData[] hitDataList;

	public SoundData[] soundData;
}

/// <summary>
/// Serializable, so Unity stores each entry inline inside its owning asset, as in hitDataList.
/// </summary>
[System.Serializable]
public class HitData {
	public int dame;
	public Transform hitFx;
	public float pushForce;
	public float friction;
	public float stunTime;
	public float moveTime;
	public bool canCounter;
	public bool canBreakBlock;
	public HitType hitType;
	public HitDirection hitDirection;
	public SoundIndex hitSound;
}

[System.Serializable]
public class ParticleEffect {
	public Transform prefab;
	public float timeCreate;
	public Vector3 offset;
	public bool isAutoDestroy;
}

/// <summary>
/// Has the same fields as ParticleEffect but is a separate type.
/// </summary>
[System.Serializable]
public class Projectile {
	public Transform prefab;
	public float timeCreate;
	public Vector3 offset;
	public bool isAutoDestroy;
}
