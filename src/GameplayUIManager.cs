using UnityEngine;
using UnityEngine.UI;

public class GameplayUIManager : MonoBehaviour {

	[SerializeField]
	private GameObject resetButton;
	[SerializeField]
	private Text gameOverText;

	// ----------------------

	public void ActivateResetButton(){
		resetButton.SetActive(true);
	}

	public void ShowGameOverText(string text){
		gameOverText.text = text;
		gameOverText.gameObject.SetActive(true);
	}
}
