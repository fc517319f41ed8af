using UnityEngine;

public class GameConfig : MonoBehaviour {

	// Use this for initialization
	void Awake () {
		Time.maximumDeltaTime = 1/30f;
		Application.targetFrameRate = 30;
	}
}
