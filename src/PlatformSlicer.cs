using UnityEngine;

/// <summary>
/// Cuts the dropped platform down to the part that rests on the one below. The part that sticks out
/// falls away as an off-cut; a drop within the tolerance snaps into place and adds to the combo.
/// </summary>
public class PlatformSlicer : MonoBehaviour {

	[SerializeField]
	private GamePlayManager gameManager;
	[SerializeField]
	private VertexManipulator vertexManipulator;
	[SerializeField]
	private float perfectDropTolerance = 0.1f;

	// ----------------------

	public void SlicePlatform(){
		PlatformStruct platformData = gameManager.platformStruct;
		Vector3 direction = platformData.activePlatform.movementDirection;
		Bounds activeBounds = platformData.activePlatformRenderer.bounds;
		// Along the movement axis: positive when the platform sticks out on the + side.
		float offset = Utility.ZeroOutVector(activeBounds.center - platformData.previousPlatformRenderer.bounds.center, direction);
		float overlap = Utility.ZeroOutVector(activeBounds.size, direction) - Mathf.Abs(offset);

		if(overlap <= 0){
			gameManager.GameOver();
			return;
		}

		if(Mathf.Abs(offset) <= perfectDropTolerance){
			platformData.activePlatformTransform.position -= new Vector3(Mathf.Abs(direction.x), 0.0f, Mathf.Abs(direction.z)) * offset;
			gameManager.stackCombo++;
			gameManager.SetHighStackCombo();
			ShowStackEffects(platformData);
		}else{
			gameManager.stackCombo = 0;
			CutPlatform(platformData, direction, offset, overlap);
		}
		gameManager.score++;
		// The next platform comes in with the footprint that is left.
		platformData.nextPlatform.ApplyNewShape(platformData.activePlatformMesh.vertices, platformData.activePlatformMesh.uv);
	}

	private void CutPlatform(PlatformStruct platformData, Vector3 direction, float offset, float overlap){
		// The VertexManipulator works in mesh units. The right face is +x and the front face +z;
		// the off-cut is the same shape cut from the opposite face by the part that stays.
		float axisScale = Utility.ZeroOutVector(platformData.activePlatformTransform.localScale, direction);
		float cut = Mathf.Abs(offset) / axisScale;
		float kept = overlap / axisScale;
		Vector3[] vertices = platformData.activePlatformMesh.vertices;
		Vector2[] uvs = platformData.activePlatformMesh.uv;

		if(Mathf.Abs(direction.x) > 0.0f){
			if(offset > 0){
				ApplyCut(platformData, vertexManipulator.MoveRightFace(vertices, cut), vertexManipulator.MoveRightUVs(uvs, cut), vertexManipulator.MoveLeftFace(vertices, kept), vertexManipulator.MoveLeftUVs(uvs, kept));
			}else{
				ApplyCut(platformData, vertexManipulator.MoveLeftFace(vertices, cut), vertexManipulator.MoveLeftUVs(uvs, cut), vertexManipulator.MoveRightFace(vertices, kept), vertexManipulator.MoveRightUVs(uvs, kept));
			}
		}else if(offset > 0){
			ApplyCut(platformData, vertexManipulator.MoveFrontFace(vertices, cut), vertexManipulator.MoveFrontUVs(uvs, cut), vertexManipulator.MoveBackFace(vertices, kept), vertexManipulator.MoveBackUVs(uvs, kept));
		}else{
			ApplyCut(platformData, vertexManipulator.MoveBackFace(vertices, cut), vertexManipulator.MoveBackUVs(uvs, cut), vertexManipulator.MoveFrontFace(vertices, kept), vertexManipulator.MoveFrontUVs(uvs, kept));
		}
	}

	private void ApplyCut(PlatformStruct platformData, Vector3[] platformVertices, Vector2[] platformUVs, Vector3[] offCutVertices, Vector2[] offCutUVs){
		platformData.activePlatform.ApplyNewShape(platformVertices, platformUVs);
		platformData.activeDummyOffCut.Drop(platformData.activePlatformTransform, platformData.activePlatformRenderer.material, offCutVertices, offCutUVs);
	}

	private void ShowStackEffects(PlatformStruct platformData){
		// One effect, and one more for every ten in the combo.
		int effectCount = Mathf.Min(1 + gameManager.stackCombo / 10, platformData.allStackEffects.Length);
		for(int i = 0; i < effectCount; i++){
			platformData.allStackEffects[i].Show(platformData.activePlatformRenderer.bounds, i);
		}
	}
}
