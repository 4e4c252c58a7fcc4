using UnityEngine;
using System.Collections;
using System.Collections.Generic;

/// <summary>
/// Drops decorative blocks around its spawn point, which rises with the tower. Once maxBlocks exist
/// they are reused in turn.
/// </summary>
public class DecoBlockSpawner : MonoBehaviour {

	[SerializeField]
	private GameObject decoBlockPrefab;
	[SerializeField]
	private Transform spawnPoint;
	[SerializeField]
	private float dropInterval = 1.5f;
	[SerializeField]
	private float spawnSpread = 4.0f;
	[SerializeField]
	private int maxBlocks = 6;

	private List<GameObject> blocks = new List<GameObject>();
	private int nextBlock;

	// ----------------------

	void Start(){
		StartCoroutine(DropBlocks());
	}

	private IEnumerator DropBlocks(){
		while(true){
			yield return new WaitForSeconds(dropInterval);
			if(blocks.Count < maxBlocks){
				blocks.Add(Instantiate(decoBlockPrefab));
			}
			GameObject block = blocks[nextBlock];
			nextBlock = (nextBlock + 1) % maxBlocks;
			block.transform.position = spawnPoint.position + new Vector3(Random.Range(-spawnSpread, spawnSpread), 0.0f, Random.Range(-spawnSpread, spawnSpread));
			block.GetComponent<Rigidbody>().velocity = Vector3.zero;
		}
	}

	public void RaiseSpawnPosition(float height){
		spawnPoint.position += Vector3.up * height;
	}

	public void StopDropping(){
		StopAllCoroutines();
	}
}
