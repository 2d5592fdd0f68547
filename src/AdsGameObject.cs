using UnityEngine;

public class AdsGameObject : MonoBehaviour {

	private static AdsGameObject instance;
	private bool interstitalRequested = false;

	/// <summary>
	/// Only the first instance survives scene loads; later copies destroy themselves.
	/// </summary>
	void Awake() {
		if(instance) {
			Destroy(gameObject);
		}else{
			instance = this;
			DontDestroyOnLoad(gameObject);
		}
	}

	public void ShowInterstital() {
	}

	public void RequestInterstital() {
	}
}
