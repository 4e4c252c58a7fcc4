using UnityEngine;

// The scene sets it on GamePlayManager; nothing calls it yet.
public class AchievementHelper : MonoBehaviour {
}
