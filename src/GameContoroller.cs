/*
 * Scales the number-button grid to the screen's aspect ratio at start, and shows an ad about every
 * 60 seconds while the scene runs.
 */
using UnityEngine;
using UnityEngine.SceneManagement;
using UnityEngine.UI;
using UnityEngine.Advertisements;

public class GameContoroller : MonoBehaviour {
	
	//計算機の大きさ
	private const float baseAspectRatio = 0.563f;
	//計算機のボタンのサイズ
	private const float baseCellWidth = 203f;
	//計算機全体の大きさ
	private const float scSize = 496f;
	//スライドの基準点
	private const float sliderX = 212f;



	//広告要
	private float timeleft = 60f;
	private float timeDistance = 60f;

	public void ShowAd() {
		if(Advertisement.IsReady ()) {
			Advertisement.Show ();
		}
	}


	// Use this for initialization
	void Start () {
		RectTransform inputRect = GameObject.FindGameObjectWithTag ("inputArea").GetComponent<RectTransform> ();
		GridLayoutGroup numberButtons = GameObject.FindGameObjectWithTag ("numberBtn").GetComponent<GridLayoutGroup>();

		//ボタンの大きさ
		float aspectRatio = (float)Screen.width / (float)Screen.height;
		// Only the cell width scales, as width = aspect / 0.563 × 203: a 1080×1920 screen (0.5625)
		// gets about 203, a 1536×2048 screen (0.75) about 270, and the height is kept.
		numberButtons.cellSize = new Vector2 ((aspectRatio / baseAspectRatio) * baseCellWidth, numberButtons.cellSize.y);
	}
	
	// Update is called once per frame
	void Update () {
		//広告時間
		timeleft -= Time.deltaTime;
		// If no ad is ready, the timer stays at or below zero, so the ad shows on the first frame
		// one is ready and the countdown then restarts.
		if (timeleft <= 0.0 && Advertisement.IsReady ()) {
			timeleft = timeDistance;
			Advertisement.Show ();
		}
	}
}
