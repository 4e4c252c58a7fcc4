/*
 * Turns a tap or click into a drop of the moving platform while a game is running, not lost and
 * not paused. It finds the first active pooled platform after the base, and
 * GamePlayManager.StorePlatformData fills the shared platformStruct for it. DropPlatform then
 * places and slices that platform and refits its colliders before raising the camera and
 * activating the next platform.
 */
using UnityEngine;
using System.Collections;

public class PlacingPlatform : MonoBehaviour {

	[SerializeField]
	private PoolObjects pooledObjects;
	[SerializeField]
	private PlatformSlicer platformSlicer;
	[SerializeField]
	private CameraManager cameraManager;
	[SerializeField]
	private GamePlayManager gameManager;
	[SerializeField]
	private DecoBlockSpawner blockSpawner;
	
	[SerializeField]
	private float cameraRiseSpeed = 0.2f;
	
	// ----------------------

	void Update () {
		if(!gameManager.isGameLost && gameManager.hasGameBegan && !gameManager.isGamePaused){
			DetectDrop();
		}
	}
	
	private void DetectDrop(){
		if(Input.GetMouseButtonDown(0)){
			// Starts at 1 to skip the base platform; only the first active platform found is
			// dropped.
			for(int i = 1; i < pooledObjects.allPlatforms.Count; i++){
				if(pooledObjects.allPlatforms[i].isActive){
					gameManager.StorePlatformData(i);
					StartCoroutine(DropPlatform());
					break;
				}
			}
		}
	}
	
	private IEnumerator DropPlatform(){
		PlatformStruct platformData = gameManager.platformStruct;
		platformData.activePlatform.PositionPlatform(platformData.previousPlatform);
		gameManager.totalTowerHeight += platformData.activePlatformRenderer.bounds.size.y;
		
		 // Yield a frame to ensure values are updated before slicing and rising.
		yield return null;
		
		platformSlicer.SlicePlatform();
		
		// Resizes both the kept piece's and the offcut's colliders to the mesh bounds the slicer
		// left.
		platformData.activePlatformTransform.gameObject.GetComponent<BoxCollider>().center = platformData.activePlatformMesh.bounds.center;
		platformData.activePlatformTransform.gameObject.GetComponent<BoxCollider>().size = platformData.activePlatformMesh.bounds.size;
		
		platformData.availableOffCut.gameObject.GetComponent<BoxCollider>().center = platformData.availableOffCut.GetComponent<MeshFilter>().mesh.bounds.center;
		platformData.availableOffCut.gameObject.GetComponent<BoxCollider>().size = platformData.availableOffCut.GetComponent<MeshFilter>().mesh.bounds.size;
		
		if(!gameManager.isGameLost){
			// Rise speed is the magnitude of the movement speed, times cameraRiseSpeed, times the
			// Y scale. Example: speed -4, factor 0.2 and scale 0.5 give 0.4.
			StartCoroutine(cameraManager.RaiseCameraSmooth(platformData.activePlatform.platformHeight, Mathf.Abs(platformData.activePlatform.movementSpeed) * cameraRiseSpeed * platformData.activePlatformTransform.localScale.y));
			blockSpawner.RaiseSpawnPosition(platformData.activePlatform.platformHeight);
			
			platformData.nextPlatform.ActivatePlatform(platformData.activePlatform);
			
			if(gameManager.shouldChangePlatformColour){
				gameManager.LerpPlatformColour();
			}
		}else{
			// If the game was lost during this drop, every coroutine running on this component
			// stops.
			StopAllCoroutines();
		}
	}
}
