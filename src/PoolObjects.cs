using UnityEngine;
using System.Collections.Generic;

/// <summary>
/// Makes every platform, off-cut, show block and stack effect once from the scene's prefabs, so
/// nothing is created during play. Platform slot 0 is the base; the others are reused in turn.
/// </summary>
public class PoolObjects : MonoBehaviour {

	public Vector3 platformHalfSize = new Vector3(2.5f, 0.25f, 2.5f);
	public int maxPlatforms = 8;
	public int maxOffcuts = 4;
	[SerializeField]
	private int maxShowBlocks = 3;
	[SerializeField]
	private int maxStackEffects = 4;

	[SerializeField]
	private GameObject basePlatformPrefab;
	[SerializeField]
	private GameObject platformPrefab;
	[SerializeField]
	private GameObject offCutPrefab;
	[SerializeField]
	private GameObject showBlockPrefab;
	[SerializeField]
	private GameObject stackEffectPrefab;

	[HideInInspector]
	public List<GameObject> allPlatformObjects = new List<GameObject>();
	[HideInInspector]
	public List<Platform> allPlatforms = new List<Platform>();
	[HideInInspector]
	public List<MeshRenderer> allRenderers = new List<MeshRenderer>();
	[HideInInspector]
	public List<Mesh> allMeshes = new List<Mesh>();
	[HideInInspector]
	public List<GameObject> allOffCuts = new List<GameObject>();
	[HideInInspector]
	public List<MeshRenderer> allShowRenderers = new List<MeshRenderer>();
	[HideInInspector]
	public List<StackComboEffect> allStackEffects = new List<StackComboEffect>();

	// ----------------------

	public void SpawnObjects(){
		// The base stays active at the origin; the moving platforms wait inactive.
		for(int i = 0; i < maxPlatforms; i++){
			GameObject platform = Instantiate(i == 0 ? basePlatformPrefab : platformPrefab);
			platform.name = "Platform " + i;
			platform.SetActive(i == 0);
			allPlatformObjects.Add(platform);
			allPlatforms.Add(platform.GetComponent<Platform>());
			allRenderers.Add(platform.GetComponent<MeshRenderer>());
			allMeshes.Add(platform.GetComponent<MeshFilter>().mesh);
		}
		for(int i = 0; i < maxOffcuts; i++){
			GameObject offCut = Instantiate(offCutPrefab);
			offCut.SetActive(false);
			allOffCuts.Add(offCut);
		}
		// GamePlayManager.SetNewMaterial stacks these under the base.
		for(int i = 0; i < maxShowBlocks; i++){
			allShowRenderers.Add(Instantiate(showBlockPrefab).GetComponent<MeshRenderer>());
		}
		for(int i = 0; i < maxStackEffects; i++){
			GameObject effect = Instantiate(stackEffectPrefab);
			effect.SetActive(false);
			allStackEffects.Add(effect.GetComponent<StackComboEffect>());
		}
	}

	public void ActivateFirstPlatform(){
		// Only the base carries SetupCubeShape: its Start would run at a pooled platform's first
		// activation, mid-game, and undo the slicer's shape. So the first platform copies the base.
		allPlatforms[1].ApplyNewShape(allMeshes[0].vertices, allMeshes[0].uv);
		allPlatforms[1].ActivatePlatform(allPlatforms[0]);
	}
}
