/*
 * Draws a fading afterimage trail behind a sprite. While running, Update spawns a pooled copy of
 * the sprite every third unpaused frame, and each copy is despawned by its own coroutine after
 * about fifteen frames. Live copies are kept in ghostParts, oldest first, and every frame Update
 * recolours them so that opacity falls from the newest copy to the oldest. RunGhostFx and
 * StopGhostFx only switch spawning and recolouring on and off; copies already spawned still expire
 * on schedule.
 */
using System.Collections;
using System.Collections.Generic;
using PathologicalGames;
using UnityEngine;

public class GhostEffect : MonoBehaviour
{
	public Transform ghostPrefabs;

	private SpawnPool pool;

	public SpriteRenderer spriteRenderer;

	private bool isItTimeForGhost;

	private Transform Tr;

	private Color ghostColor = new Color(255f, 255f, 255f, 100f);

	private List<SpriteRenderer> ghostParts = new List<SpriteRenderer>();

	private float ghostFade;

	private int ghostSpawnTimer;

	private int ghostDelay = 15;

	public void RunGhostFx(Color _color)
	{
		isItTimeForGhost = true;
		ghostColor = _color;
		ghostFade = ghostColor.a;
	}

	public void StopGhostFx()
	{
		isItTimeForGhost = false;
	}

	private void Update()
	{
		if (Time.timeScale == 0f)
		{
			return;
		}
		if (isItTimeForGhost)
		{
			if (ghostSpawnTimer <= 0)
			{
				MakeGhost();
				// Reset to 2 so that the countdown 2, 1, 0 gives one ghost every three unpaused
				// frames.
				ghostSpawnTimer = 2;
			}
			else
			{
				ghostSpawnTimer--;
			}
			float alpha = ghostFade;
			// Example: a fade of 1 with four ghosts gives a step of 0.25, so walking from newest
			// to oldest the alphas are 0.75, 0.5, 0.25 and 0.
			float alphaStep = ghostFade / ghostParts.Count;
			for (int i = ghostParts.Count - 1; i >= 0; i--)
			{
				alpha -= alphaStep;
				ghostColor.a = alpha;
				ghostParts[i].color = ghostColor;
			}
		}
	}

	private void MakeGhost()
	{
		Transform ghost = pool.Spawn(ghostPrefabs);
		ghost.position = spriteRenderer.transform.position;
		// Component-wise product of this object's local scale and the renderer's local scale.
		ghost.localScale = Vector3.Scale(transform.localScale, spriteRenderer.transform.localScale);
		ghost.rotation = spriteRenderer.transform.rotation;
		SpriteRenderer ghostRenderer = ghost.GetComponent<SpriteRenderer>();
		ghostRenderer.sprite = spriteRenderer.sprite;
		ghostRenderer.sortingOrder = spriteRenderer.sortingOrder;
		ghostParts.Add(ghostRenderer);
		StartCoroutine(delGhost(ghostRenderer));
	}

	public void SetSprSortingOrder(int order)
	{
		spriteRenderer.sortingOrder = order;
	}

	private void Start()
	{
		Tr = transform;
		pool = PoolManager.Pools[Obfuscator.DecryptReferenceType.DecryptStringFromBytesReferenceMethod("153,111,106,178,140,234,254,220,158,99,202,135,35,220,198,197,91,43,210,193,146,225,86,162,92,161,75,96,170,41,92,210,172,213,255,78,101,83,136,2,88,131,136,35,6,66,156,81,170,87,59,3,179,69,24,114,16,89,209,252,68,51,201,10,61,171,54,80,153,207,111,131,227,34,231,92,152,73,162,248,214,133,235,234,93,13,103,66,98,213,191,23,62,158,136,23,123,163,174,17,130,123,21,22,190,187,144,198,116,230,128,32,11,30,57,25,52,88,6,17,180,203,90,69,210,181,191,62", true)];
		ghostFade = ghostColor.a;
	}

	private IEnumerator delGhost(SpriteRenderer trailPartRenderer)
	{
		// Counts frames, not seconds, and keeps counting even while Update is skipped for a zero
		// time scale.
		int framesLeft = ghostDelay;
		while (true)
		{
			if (framesLeft <= 0)
			{
				ghostParts.Remove(trailPartRenderer);
				pool.Despawn(trailPartRenderer.transform);
				break;
			}
			framesLeft--;
			yield return null;
		}
	}
}
