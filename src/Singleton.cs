using UnityEngine;

/// <summary>
/// Instance finds the one object of T in the scene, or makes it, and keeps it across scene reloads.
/// </summary>
public class Singleton<T> : MonoBehaviour where T : MonoBehaviour {

	private static T instance;

	public static T Instance {
		get {
			if(instance == null){
				instance = FindObjectOfType<T>();
				if(instance == null){
					instance = new GameObject(typeof(T).Name).AddComponent<T>();
				}
				DontDestroyOnLoad(instance.gameObject);
			}
			return instance;
		}
	}
}
