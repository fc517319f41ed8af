/*
 * Runs once in Awake: fits the camera viewport to a 16:9 portrait frame with bars on the spare
 * sides, fixes the orthographic size at 640, then removes this component.
 */
using UnityEngine;

public class Camera2 : MyBehaviour{
	public GameObject DialogName;
	void Awake(){
		// 指定したゲームオブジェクトのカメラコンポーネントを持ってくる
		Camera cam = this.gameObject.GetComponent<Camera>();
		
		// ターゲットとなる画面の縦横比 (16:9とか)
		float targetAspect = 16.0f / 9.0f;
		
		// 現在の画面の縦横比
		float windowAspect = (float)Screen.height / (float)Screen.width;


		// The ratios compare height over width, so a 1536x2048 screen gives windowAspect 1.333 and
		// fw 0.75, and the viewport spans x 0.125 to 0.875.
		float fw;

		// 縦横比が16:9に満たない場合は左右に黒帯を付ける
		if (targetAspect > windowAspect)
		{
			// どのくらい差分があるかを１以下の数値に変えて...
			fw = windowAspect / targetAspect;
			// カメラの描写エリアを指定
			// X,Y,W,Hの順で, これは 画面の左,上,横,縦 比を指定するためのもの
			cam.rect = new Rect((1.0f - fw) * 0.5f, 0.0f, fw, 1.0f);
		}
		else // 画面が縦に長いので上下に黒帯を表示してやる形になる
		{
			float fh = targetAspect / windowAspect;
			cam.rect = new Rect(0.0f, (1.0f - fh) * 0.5f, 1.0f, fh);
		}


		//調整がおかしいので固定 640→フルサイズ
		GetComponent<Camera>().orthographicSize = 640.0f;
		Destroy (this);
	}
}
