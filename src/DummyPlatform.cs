using UnityEngine;
using System.Collections;

/// <summary>
/// An off-cut: the piece sliced off a platform. It is alive while it falls and frees itself for
/// reuse after lifeTime seconds.
/// </summary>
public class DummyPlatform : MonoBehaviour {

	[SerializeField]
	private float lifeTime = 3.0f;

	[HideInInspector]
	public bool isAlive;

	// ----------------------

	public void Drop(Transform platform, Material material, Vector3[] vertices, Vector2[] uvs){
		StopAllCoroutines();
		Mesh mesh = GetComponent<MeshFilter>().mesh;
		mesh.vertices = vertices;
		mesh.uv = uvs;
		mesh.RecalculateBounds();
		GetComponent<Renderer>().material = material;
		transform.position = platform.position;
		transform.rotation = platform.rotation;
		transform.localScale = platform.localScale;
		GetComponent<Rigidbody>().velocity = Vector3.zero;
		isAlive = true;
		gameObject.SetActive(true);
		StartCoroutine(Free());
	}

	private IEnumerator Free(){
		yield return new WaitForSeconds(lifeTime);
		isAlive = false;
		gameObject.SetActive(false);
	}
}
