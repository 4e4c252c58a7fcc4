/*
 * Sizes this quad to the largest 9:16 (portrait) or 16:9 (landscape) area that fits inside the
 * main orthographic camera's view, and places it one unit in front of the camera. It then pins the
 * close button to a bottom corner. Start picks the mode from advertLandscape, runs the matching
 * fit method, and passes anchors, offset and rotation to SetAnchorAndPosition. In landscape, the
 * quad and the button are both turned by -90 degrees.
 */
using UnityEngine;
#pragma warning disable 0168 // variable declared but not used.
#pragma warning disable 0219 // variable assigned but not used.
#pragma warning disable 0414 // private field assigned but not used.


// Put this on a quad that's in between the camera and the objects you want to cover the screen, so that set image appears as background.
public class FitQuadToScreen : MonoBehaviour
{
	[SerializeField] private RectTransform closeButton;
	[SerializeField] private bool advertLandscape = true;

	private void Start()
	{
		if(advertLandscape)
		{
			FitToScreenLandscape();
			SetAnchorAndPosition(
				new Vector2(1, 0),
				new Vector2(1, 0), 
				new Vector2(-closeButton.sizeDelta.x*0.5f, closeButton.sizeDelta.y*0.5f),
				-90);
		}
		else
		{
			FitToScreenPortrait();
			SetAnchorAndPosition
				(
					new Vector2(0, 0),
					new Vector2(0, 0),
					new Vector2(closeButton.sizeDelta.x*0.5f, closeButton.sizeDelta.y*0.5f),
					0
				);
		}
	}

	public void SetAnchorAndPosition(Vector2 newAnchorMin, Vector2 newAnchorMax, Vector2 newAnchoredPosition, float rotationAngle)
	{
		closeButton.anchorMin = newAnchorMin;
		closeButton.anchorMax = newAnchorMax;
		closeButton.anchoredPosition = newAnchoredPosition;
		// Rotate adds to the current rotation, so calling this again turns the button further.
		closeButton.Rotate(Vector3.forward, rotationAngle);
	}

	public void FitToScreenPortrait()
	{
		float cameraHeight = Camera.main.orthographicSize * 2;
		float cameraWidth = cameraHeight * Screen.width / Screen.height;

		// Example: orthographic size 5 on a 1080x1920 screen gives height 10 and width 5.625,
		// exactly 9:16, so neither branch changes the values.
		if (cameraWidth > cameraHeight * 0.5625f)
		{
			cameraWidth = cameraHeight * 0.5625f;
		}
		else if (cameraWidth < cameraHeight * 0.5625f)
		{
			cameraHeight = cameraWidth * 1.77777f;
		}

		transform.position = Camera.main.transform.position + Camera.main.transform.forward;
		transform.rotation = Camera.main.transform.rotation;
		transform.localScale = new Vector3(cameraWidth, cameraHeight, 1);

	}

	public void FitToScreenLandscape()
	{
		float cameraHeight = Camera.main.orthographicSize * 2;
		float cameraWidth = cameraHeight * Screen.width / Screen.height;

		if (cameraHeight > cameraWidth * 0.5625f)
		{
			cameraHeight = cameraWidth * 0.5625f;
		}
		else if (cameraHeight < cameraWidth * 0.5625f)
		{
			cameraWidth = cameraHeight * 1.77777f;
		}

		transform.position = Camera.main.transform.position + Camera.main.transform.forward;
		transform.rotation = Camera.main.transform.rotation;
		transform.Rotate(Vector3.forward, -90);

		// Width and height are swapped because the quad was turned -90 degrees.
		transform.localScale = new Vector3(cameraHeight, cameraWidth, 1);
	}
}
