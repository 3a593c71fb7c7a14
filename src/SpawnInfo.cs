/*
 * Declares the same four serializable fields as SpawnConfig, under another type name.
 */
using System;
using UnityEngine;

[Serializable]
public class SpawnInfo
{
	public Transform prefab;

	public float timeCreate;

	public Vector3 offset;

	public bool isAutoDestroy;
}
