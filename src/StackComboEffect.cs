using UnityEngine;
using System.Collections;

/// <summary>
/// A ring around a platform placed within the tolerance. Each further effect in a combo is a little
/// wider. It hides after showTime seconds.
/// </summary>
public class StackComboEffect : MonoBehaviour {

	[SerializeField]
	private float showTime = 0.5f;
	[SerializeField]
	private float spacing = 0.2f;

	// ----------------------

	public void Show(Bounds platformBounds, int order){
		StopAllCoroutines();
		float margin = spacing * (order + 1);
		transform.position = new Vector3(platformBounds.center.x, platformBounds.min.y, platformBounds.center.z);
		transform.localScale = new Vector3(platformBounds.size.x + margin, transform.localScale.y, platformBounds.size.z + margin);
		gameObject.SetActive(true);
		StartCoroutine(Hide());
	}

	private IEnumerator Hide(){
		yield return new WaitForSeconds(showTime);
		gameObject.SetActive(false);
	}
}
