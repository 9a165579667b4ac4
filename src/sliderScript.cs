/*
 * Turns a slider into a three-stop selector for the button voice kind, published in the static
 * voiceKind that the calculator and icons read.
 */
using UnityEngine;
using UnityEngine.UI;

public class sliderScript : MonoBehaviour {
	public enum langSound
	{
		effect,
		fight,
		animal
	};

	public GameObject btnFade;
	private btn_fade btnf;
	private Slider slider;
	private bool snapped = false;
	public static langSound voiceKind;

	float num = 0.33f;

	// Use this for initialization
	void Start () {
		slider = GetComponent<Slider> ();
		btnf = btnFade.GetComponent<btn_fade> ();
	}
	
	// Update is called once per frame
	void Update () {
		// Eases toward the nearest stop (0, 0.5 or 1) by 10% of the gap each frame: from 0.3 the
		// target is 0.5, so the value moves to 0.32.
		float val = slider.value;

		if (val < 0.25) {
			moveSlider (0.0f);
		}
		if (0.25 <= val && val < 0.75) {
			moveSlider (1.0f / 2);
		}
		if (0.75 <= val) {
			moveSlider (1.0f);
		}


	}
	private void moveSlider(float target){
		slider.value += (target - slider.value) * 0.1f;
		// Within 0.05 of a stop the value snaps and the kind is set; this repeats every frame
		// while the slider rests there.
		if (slider.value < 0.05f) {
			slider.value = 0;
			//効果音

			clickSound(langSound.effect);
			voiceKind = langSound.effect;
			btnf.soundalpha();
		}
		if (0.45 < slider.value && slider.value < 0.55f) { 
			slider.value = 0.5f;
			//効果音
			clickSound(langSound.fight);
			voiceKind = langSound.fight;
			btnf.soundalpha();
		}
		if (0.95f < slider.value) {
			slider.value = 1f;
			//効果音
			clickSound(langSound.animal);
			voiceKind = langSound.animal;
			btnf.soundalpha();
		}
	}

	private void clickSound(langSound kind){
		// Runs before voiceKind changes, so the click sounds only on a real change and never on
		// the first snap at start.
		if (kind != voiceKind && snapped) {
			//効果音

			SoundManager.Instance.PlaySE (0);
		}
		snapped = true;
	}
}
