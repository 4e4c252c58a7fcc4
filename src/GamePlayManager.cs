/*
 * Holds the run state of one tower-stacking game and the records that outlast it. Start loads the
 * saved bests and chosen material from PlayerPrefs, has the pool spawn its objects, and lays out
 * materials and colours; on the first app load it also brings up the ad and tracking services.
 * Before each drop, PlacingPlatform calls StorePlatformData so that platformStruct names the
 * active, next, previous and offcut pieces, and the drop, LerpPlatformColour and GameOver all read
 * that struct. gameCounter is static, so it keeps counting across the scene reloads done by
 * RestartGame and decides which ad or pop-up each load shows.
 */
using UnityEngine;
using System.Collections;
using System.Collections.Generic;
using UnityEngine.UI;

public class GamePlayManager : MonoBehaviour {

	[SerializeField]
	private PoolObjects pooledObjects;
	[SerializeField]
	private CameraManager cameraManager;
	[SerializeField]
	private GameplayUIManager gameUIManager;
	[SerializeField]
	private MaterialSelector materialSelector;
	[SerializeField]
	private Collectable collectable;
	[SerializeField]
	private HouseAds houseAd;
	[SerializeField]
	private ShowNotification notifications;
	[SerializeField]
	private AchievementHelper achievementHelper;
	[SerializeField]
	private DecoBlockSpawner blockSpawner;
	[SerializeField]
	private GameObject fakeLoadingScreen;
	[SerializeField]
	private GameObject rateMePopUp;
	[SerializeField]
	private GameObject startButton;

	[HideInInspector]
	public bool hasGameBegan;
	[HideInInspector]
	public bool isGameLost;
	[HideInInspector]
	public bool isGamePaused;
	[HideInInspector]
	public int stackCombo;
	[HideInInspector]
	public int highestStackCombo;
	[HideInInspector]
	public int score;
	[HideInInspector]
	public int highestScore;
	public bool shouldChangePlatformColour;
	[HideInInspector]
	public float totalTowerHeight;
	[HideInInspector]
	public bool hasBeenAtHalfPlatformSizeThisGame;
	/// <summary>
	/// Rewritten by StorePlatformData before every drop; allStackEffects is set once in Start.
	/// </summary>
	[HideInInspector]
	public PlatformStruct platformStruct;

	[SerializeField]
	private float cameraZoomSpeed = 25.0f;
	
	/// <summary>
	/// Start and end of the colour gradient across platforms. Both stay white until
	/// SetUpBasePlatformColour or LerpPlatformColour replaces them.
	/// </summary>
	private Color startColour = Color.white;
	private Color targetColour = Color.white;

	[SerializeField]
	private float collactablePercentageGain = 10.0f;

	[SerializeField]
	private int gameToHouseAdvertFrequency = 4;
	[SerializeField]
	private int gameToRewardAdFrequency = 3;

	/// <summary>
	/// Static, so it survives scene reloads. Start adds one per load, after ShowCorrectAd has run.
	/// </summary>
	public static int gameCounter = 0;
	
	// ----------------------

	void Start() {
		// Runs only on the first load of the app session. It requests the house ad list,
		// touches the AdMob and Analytics singletons so they exist before any ad is requested,
		// and starts the house ad tracker.
		if(gameCounter == 0){
			AVHouseAdManager.Instance.GetXMLFromServer(true);
			AVAdMobManager admobInit = AVAdMobManager.Instance;
			GoogleAnalytics gogl = GoogleAnalytics.Instance;
			HouseAdsTrackingServerInterface.Instance.Init();
			HouseAdsTrackingServerInterface.Instance.StartPeriodicalDataSend();
			StartCoroutine(CheckHouseAdsDownlaoded());
		}
		AVNotificationsManager.Instance.CancelNotifications ();
		Application.targetFrameRate = 60;
		ShowCorrectAd();
		// ShowCorrectAd runs before this increment, so on the first load it sees 0, and its
		// gameCounter == 1 checks match the second load.
		gameCounter++;
		HouseAds.hasPlayedOnce = false;
		HouseAds.isShowing = false;
		startButton.SetActive(false);
		StartCoroutine(ActivateStartButtonDelayed());

		// GetInt returns 0 for a missing key, so a first run starts with bests of 0 and material
		// 0.
		highestScore = PlayerPrefs.GetInt("highestScore");
		highestStackCombo = PlayerPrefs.GetInt("highestStackCombo");
		pooledObjects.SpawnObjects();
		// Read only after SpawnObjects has filled the pool.
		platformStruct.allStackEffects = pooledObjects.allStackEffects.ToArray();
		SetNewMaterial(PlayerPrefs.GetInt("savedMaterialID"), true);
		SetUpBasePlatformColour();
	}

	/// <summary>
	/// Keeps the loading screen up until the house ad list reports downloaded, then for 3 more
	/// seconds. The house ad shows only if gameCounter is still 1 by then, which rules out a
	/// restart during the wait.
	/// </summary>
	private IEnumerator CheckHouseAdsDownlaoded(){
		fakeLoadingScreen.SetActive(true);
		while(!AVHouseAdManager.Instance.adsDownloaded){
			yield return null;
		}
		yield return new WaitForSeconds(3f);
		if(gameCounter == 1){
			houseAd.ActivateAd();
		}
		fakeLoadingScreen.SetActive(false);
	}

	/// <summary>
	/// Picks this load's ad from gameCounter. Example with gameToHouseAdvertFrequency 4: counts 4,
	/// 8 and 12 request an AdMob interstitial, and 16 activates the house ad because only multiples
	/// of 16 take that branch. At count 3, the rate pop-up shows once if the player hasn't rated,
	/// and the RateMePopUpShown key records that it was shown.
	/// </summary>
	private void ShowCorrectAd(){
		if(!AVAdMobManager.Instance.IsAdvertShowing() && gameCounter == 1){
			AVAdMobManager.Instance.ShowBanner ();
		}
		if(gameCounter == 3 && !AVRatingsManager.Instance.HasRated() && !PlayerPrefs.HasKey("RateMePopUpShown")){
			rateMePopUp.SetActive(true);
			PlayerPrefs.SetString("RateMePopUpShown", "Yes");
		}
		if(gameCounter > 0 && gameCounter % gameToHouseAdvertFrequency == 0 && !HouseAds.hasPlayedOnce){
			if(gameCounter % 16 == 0){
				houseAd.ActivateAd();
			}else{
				AVAdMobManager.Instance.ShowAbMobIntersitial();
				Debug.Log("Inter");
			}
			HouseAds.hasPlayedOnce = true;
		}
	}

	void OnApplicationQuit(){
		// Schedules a reminder on quit; Start cancels pending notifications at the next launch.
		notifications.SetTimedNotification (24, "Pizza Stack", "The Pizza isn't going to stack itself.");
	}

	/// <summary>
	/// Counts scaled Time.deltaTime, so the button appears after about 0.1 s of unpaused time and
	/// never appears while Time.timeScale is 0.
	/// </summary>
	private IEnumerator ActivateStartButtonDelayed(){
		float timer = 0.0f;
		while(timer < 0.1f){
			timer += Time.deltaTime;
			yield return null;
		}
		startButton.SetActive(true);
	}

	/// <summary>
	/// Colours the base platform and copies its colour into startColour and onto every show piece.
	/// It then starts platform 1 lerping from that colour toward targetColour. Does nothing unless
	/// shouldChangePlatformColour is set.
	/// </summary>
	public void SetUpBasePlatformColour(){
		if(shouldChangePlatformColour){
			pooledObjects.allPlatforms[0].ChangeColour();
			startColour = pooledObjects.allRenderers[0].material.color;
			SetShowPlatformColours();
			pooledObjects.allPlatforms[1].ChangeColourLerp(startColour, targetColour);
		}
	}

	public void StartGame(){
		// Ignores the call if a game is already running or the game is paused, so a repeated start
		// can't reactivate the first platform.
		if(!hasGameBegan && !isGamePaused){
			hasBeenAtHalfPlatformSizeThisGame = false;
			pooledObjects.ActivateFirstPlatform();
			hasGameBegan = true;
		}
	}

	public void PauseGame(bool newPause){
		isGamePaused = newPause;
		// A timeScale of 0 freezes physics and anything driven by scaled deltaTime;
		// PlacingPlatform also checks isGamePaused before reading input.
		Time.timeScale = isGamePaused ? 0.0f : 1.0f;
	}

	/// <summary>
	/// Applies theme ID. The base renderer takes the theme's first material. Each show piece and
	/// pooled platforms 1 to maxPlatforms-1 take a random theme material, with that entry's
	/// heightScale as their Y scale. ID must index materialData, and it is saved as the chosen
	/// material.
	/// </summary>
	public void SetNewMaterial(int ID, bool isInitialSetup = false){
		pooledObjects.allRenderers[0].material = materialSelector.materialData[ID].themeMaterials[0].material;
		// The stack starts at minus the base's half height and moves down. Each show piece steps
		// down its half height, is placed, then steps down again so neighbours meet. Example: base
		// extent 0.5 and piece extent 0.25 place the first piece at -0.75, and the next piece
		// starts from -1.0.
		float currentHeight = -pooledObjects.allRenderers[0].bounds.extents.y;
		for(int i = 0; i < pooledObjects.allShowRenderers.Count; i++){
			int materialID = Random.Range(0, materialSelector.materialData[ID].themeMaterials.Count);
			pooledObjects.allShowRenderers[i].material = materialSelector.materialData[ID].themeMaterials[materialID].material;
			Vector3 tempScale = pooledObjects.allShowRenderers[i].transform.localScale;
			pooledObjects.allShowRenderers[i].transform.localScale = new Vector3(tempScale.x, materialSelector.materialData[ID].themeMaterials[materialID].heightScale, tempScale. z);

			// On initial setup, each step is also multiplied by twice platformHalfSize.y.
			if(isInitialSetup){
				currentHeight -= pooledObjects.allShowRenderers[i].bounds.extents.y * pooledObjects.platformHalfSize.y * 2;
				pooledObjects.allShowRenderers[i].transform.position = new Vector3(0.0f, currentHeight, 0.0f);
				currentHeight -= pooledObjects.allShowRenderers[i].bounds.extents.y * pooledObjects.platformHalfSize.y * 2;
			}else{
				currentHeight -= pooledObjects.allShowRenderers[i].bounds.extents.y;
				pooledObjects.allShowRenderers[i].transform.position = new Vector3(0.0f, currentHeight, 0.0f);
				currentHeight -= pooledObjects.allShowRenderers[i].bounds.extents.y;
			}

		}

		// Starts at 1 because index 0 is the base platform, which keeps the theme's first
		// material.
		for(int j = 1; j < pooledObjects.maxPlatforms; j++){
			int materialID = Random.Range(0, materialSelector.materialData[ID].themeMaterials.Count);
			pooledObjects.allRenderers[j].material = materialSelector.materialData[ID].themeMaterials[materialID].material;
			Vector3 tempScale = pooledObjects.allRenderers[j].transform.localScale;
			pooledObjects.allRenderers[j].transform.localScale = new Vector3(tempScale.x, materialSelector.materialData[ID].themeMaterials[materialID].heightScale, tempScale.z);
		}
		SetUpBasePlatformColour();
		PlayerPrefs.SetInt("savedMaterialID", ID);
	}

	private void SetShowPlatformColours(){
		for(int i = 0; i < pooledObjects.allShowRenderers.Count; i++){
			// Each show piece gets its own material copy, tinted with startColour.
			Material mat = new Material(pooledObjects.allShowRenderers[i].material);
			mat.color = startColour;
			pooledObjects.allShowRenderers[i].material = mat;
		}	
	}

	public void LerpPlatformColour(){
		// Every tenth platform ID starts a new gradient: the previous platform's current colour
		// becomes the start, and each channel of the new target is random in 0.2–0.8. Other
		// platforms reuse the current pair.
		if(platformStruct.nextPlatform.ID % 10 == 0){
			startColour = platformStruct.previousPlatformRenderer.material.color;
			targetColour = new Color(Random.Range(0.2f, 0.8f), Random.Range(0.2f, 0.8f), Random.Range(0.2f, 0.8f));
		}
		platformStruct.nextPlatform.ChangeColourLerp(startColour, targetColour);
	}

	/// <summary>
	/// Stops deco spawning and adds a Rigidbody so the active platform falls under physics. It
	/// zooms the camera out by 0.82 of the tower height while lowering it, and shows the reset
	/// button once the zoom finishes. SetHighScore runs first, so a new best is saved before the
	/// text is chosen.
	/// </summary>
	public void GameOver(){
		blockSpawner.StopDropping();
		platformStruct.activePlatformTransform.gameObject.AddComponent<Rigidbody>();

		StartCoroutine(cameraManager.ChangeOrthographicSize(cameraManager.camera.orthographicSize + (totalTowerHeight * 0.82f), cameraZoomSpeed, delegate() {
					gameUIManager.ActivateResetButton();
				}));	
		StartCoroutine(cameraManager.LowerCameraSmooth(3.0f, 1.0f));
		if(SetHighScore()){
			gameUIManager.ShowGameOverText("NEW BEST");
		}else{
			gameUIManager.ShowGameOverText("BEST " + highestScore);
		}
		isGameLost = true;
	}

	public void RestartGame(){
		// Reloads scene 0; static fields such as gameCounter carry over, while Start rebuilds this
		// instance's state.
		Application.LoadLevel(0);
	}

	public bool SetHighScore(){
		// Saves and returns true only for a strictly higher score; a tie returns false.
		if(score > highestScore){
			highestScore = score;
			PlayerPrefs.SetInt("highestScore", highestScore);
			return true;
		}
		return false;
	}

	public void SetHighStackCombo(){
		if(stackCombo > highestStackCombo){
			highestStackCombo = stackCombo;
			PlayerPrefs.SetInt("highestStackCombo", highestStackCombo);
		}
	}

	/// <summary>
	/// Fills platformStruct for the platform at pool index. The next index wraps past maxPlatforms
	/// to 1, skipping base slot 0: with maxPlatforms 10, index 9 gives next 1.
	/// </summary>
	public void StorePlatformData(int index){
		platformStruct.activePlatformTransform = pooledObjects.allPlatformObjects[index].transform;
		platformStruct.nextPlatformTransform = pooledObjects.allPlatformObjects[((index + 1) % pooledObjects.maxPlatforms) == 0 ? 1 : (index + 1) % pooledObjects.maxPlatforms].transform;

		platformStruct.activePlatform = pooledObjects.allPlatforms[index];
		platformStruct.nextPlatform = pooledObjects.allPlatforms[((index + 1) % pooledObjects.maxPlatforms) == 0 ? 1 : (index + 1) % pooledObjects.maxPlatforms];
		platformStruct.activePlatformRenderer = pooledObjects.allRenderers[index];
		platformStruct.nextPlatformRenderer = pooledObjects.allRenderers[((index + 1) % pooledObjects.maxPlatforms) == 0 ? 1 : (index + 1) % pooledObjects.maxPlatforms];
		platformStruct.activePlatformMesh = pooledObjects.allMeshes[index];
		platformStruct.nextPlatformMesh = pooledObjects.allMeshes[((index + 1) % pooledObjects.maxPlatforms) == 0 ? 1 : (index + 1) % pooledObjects.maxPlatforms];

		// Scans every offcut and keeps the last one that isn't alive; if none is free, the earlier
		// choice stays.
		for(int i = 0; i < pooledObjects.maxOffcuts; i++){
			if(!pooledObjects.allOffCuts[i].GetComponent<DummyPlatform>().isAlive){
				platformStruct.availableOffCut = pooledObjects.allOffCuts[i].transform;
				platformStruct.activeDummyOffCut = pooledObjects.allOffCuts[i].GetComponent<DummyPlatform>();
			}
		}

		// An ID above 1 normally takes the previous pool slot. At index 1 the pool has wrapped, so
		// the slot holding ID-1 is searched for. IDs of 0 or 1 use the base platform.
		int platformID = pooledObjects.allPlatforms[index].ID;
		if(platformID > 1){
			if(index > 1){
				platformStruct.previousPlatformTransform = pooledObjects.allPlatformObjects[index - 1].transform;
				platformStruct.previousPlatform = pooledObjects.allPlatforms[index - 1];
				platformStruct.previousPlatformRenderer = pooledObjects.allRenderers[index - 1];
				platformStruct.previousPlatformMesh = pooledObjects.allMeshes[index - 1];
			}else{
				for(int i = 0; i < pooledObjects.maxPlatforms; i++){
					if(pooledObjects.allPlatforms[i].ID == platformID - 1){
						platformStruct.previousPlatformTransform = pooledObjects.allPlatformObjects[i].transform;
						platformStruct.previousPlatform = pooledObjects.allPlatforms[i];
						platformStruct.previousPlatformRenderer = pooledObjects.allRenderers[i];
						platformStruct.previousPlatformMesh = pooledObjects.allMeshes[i];
					}
				}
			}
		}else{
			platformStruct.previousPlatformTransform = pooledObjects.allPlatformObjects[0].transform;
			platformStruct.previousPlatform = pooledObjects.allPlatforms[0];
			platformStruct.previousPlatformRenderer = pooledObjects.allRenderers[0];
			platformStruct.previousPlatformMesh = pooledObjects.allMeshes[0];
		}
		
	}
}
