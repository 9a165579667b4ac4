/*
 * Shows selection on the calculator's icons by alpha: unselected icons sit at 0.3 and the chosen
 * one at 1.0. image holds the sound on/off icons at 0–1 and the voice-kind icons at 2–4. num_image
 * holds the operator icons 0–3 for plus, minus, multi and div. Start dims everything, then applies
 * the sound toggle's state.
 */
using UnityEngine;
using UnityEngine.UI;
using UnityEngine.SceneManagement;

public class btn_fade : MonoBehaviour {
	
	[Header("SOUND ICON")]
	[SerializeField] public Image[] image;
	[Header("BTN ICON")]
	[SerializeField] public Image[] num_image;

	public const float alp = 0.3f;
	private bool mainSnd = false;
	// Use this for initialization
	void Start () {
		none_soundAlpha ();
		none_numAlpha();
		GameObject sndObj = GameObject.FindGameObjectWithTag ("MainSoundBtn");

		mainSoundbtn (sndObj);
	}

	public void changealpha(){
		GameObject disp = GameObject.FindGameObjectWithTag ("display");
		// Nothing lights while the calculator is fresh, with no saved operand and "0" shown.
		if (PuchController.beforeData == string.Empty && disp.GetComponent<Text> ().text == "0") {

		} else {
			none_numAlpha ();
			int s = 0;
			switch (PuchController.stateSt) {
			case PuchController.state.plus:
				s = 0;
				break;
			case PuchController.state.minus:
				s = 1;
				break;
			case PuchController.state.multi:
				s = 2;
				break;
			case PuchController.state.div:
				s = 3;
				break;
			}

			Color picColor = num_image [s].color;

			picColor.a = 1.0f;

			num_image [s].color = picColor;
			
		}
	}
	public void soundalpha(){
		int sx = 2;
		switch (sliderScript.voiceKind) {
		case sliderScript.langSound.effect:
			sx = 2;
			break;
		case sliderScript.langSound.fight:
			sx = 3;
			break;
		case sliderScript.langSound.animal:
			sx = 4;
			break;
		}
		// Resets only the three voice-kind icons, then lights the one for the slider's kind:
		// effect 2, fight 3, animal 4.
		for (int i = 2; i <= 4; i++) {
			Color picColor = image [i].color;
			picColor.a = alp;
			image [i].color = picColor;
		}
		Color pic = image [sx].color;
		pic.a = 1.0f;

		image [sx].color = pic;
	}
	public void none_soundAlpha(){
		foreach (var imag in image) {
			Color picColor = imag.color;

			picColor.a = alp;

			imag.color = picColor;
		}
	}
	public void none_numAlpha(){
		foreach (var num in num_image) {
			Color picColor = num.color;

			picColor.a = alp;

			num.color = picColor;
		}
	}
	public void mainSoundbtn(GameObject obj){
		bool soundOn = obj.GetComponent<Toggle> ().isOn;
		Color c1 = image [0].color;
		Color c2 = image [1].color;
		// Mute follows the toggle: on lights icon 0 and dims 1, off does the reverse; this needs a
		// SoundManager in the scene.
		SoundManager.Instance.volume.Mute = !soundOn;
		if (!soundOn) {
			c1.a = alp;
			c2.a = 1.0f;
			image [0].color = c1;
			image [1].color = c2;
		} else {
			c1.a = 1.0f;
			c2.a = alp;
			image [0].color = c1;
			image [1].color = c2;
		}
	}
	// Update is called once per frame
	void Update () {
		
	}
}
