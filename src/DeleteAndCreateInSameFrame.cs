using UnityEngine;
using System.Collections;
using PathologicalGames;
public class DeleteAndCreateInSameFrame : MonoBehaviour {
	public SpawnPool poolPrefab;
	//The implementation in the 2nd demo scene causes an error because deleting and creating in the same frame is illegal.
	
	IEnumerator DeSpawnPool() {
		while (true) {
			// Each cycle creates a pool, waits 2 seconds, destroys it by name and recreates it in
			// the same frame, then waits 2 seconds and destroys all.
			SpawnPool pool = Instantiate(poolPrefab);

			yield return new WaitForSeconds(2);
			
			PoolManager.Pools.Destroy(pool.poolName);
			pool = Instantiate(poolPrefab);
			yield return new WaitForSeconds(2);
			PoolManager.Pools.DestroyAll();
		}
	}
	// Use this for initialization
	void Start () {
		StartCoroutine(DeSpawnPool());
	}
}
