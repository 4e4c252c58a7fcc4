using UnityEngine;
using System.Collections;

/// <summary>
/// Moves the camera, or changes its orthographic size, at a given speed per second. Moves add up,
/// so a rise that starts while another runs still ends at the sum of both.
/// </summary>
public class CameraManager : MonoBehaviour {

	public Camera camera;

	// ----------------------

	public IEnumerator RaiseCameraSmooth(float height, float speed){
		return MoveCamera(height, speed);
	}

	public IEnumerator LowerCameraSmooth(float distance, float speed){
		return MoveCamera(-distance, speed);
	}

	private IEnumerator MoveCamera(float distance, float speed){
		float moved = 0.0f;
		while(moved < Mathf.Abs(distance)){
			float step = Mathf.Min(speed * Time.deltaTime, Mathf.Abs(distance) - moved);
			camera.transform.position += Vector3.up * (distance > 0 ? step : -step);
			moved += step;
			yield return null;
		}
	}

	public IEnumerator ChangeOrthographicSize(float targetSize, float speed, System.Action onFinished){
		while(camera.orthographicSize != targetSize){
			camera.orthographicSize = Mathf.MoveTowards(camera.orthographicSize, targetSize, speed * Time.deltaTime);
			yield return null;
		}
		onFinished();
	}
}
