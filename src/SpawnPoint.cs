/*
 * Serializable pairing of a prefab Transform with a Vector3 offset value.
 */
using System;
using UnityEngine;

[Serializable]
public class SpawnPoint
{
	public Transform prefab;

	public Vector3 offset;
}
