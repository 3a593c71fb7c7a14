/*
 * Serializable spawn settings: prefab Transform, creation time, offset and auto-destroy flag.
 */
using System;
using UnityEngine;

[Serializable]
public class SpawnConfig
{
	public Transform prefab;

	public float timeCreate;

	public Vector3 offset;

	public bool isAutoDestroy;
}
