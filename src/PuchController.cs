/*
 * Runs a four-function calculator on one display text. Digits build the current operand. The first
 * digit after an operator moves the display into the static beforeData, clears the display and
 * copies stateSt into nowSt. btn_click then evaluates with nowSt, and equal_click with stateSt.
 * Each digit, dot, clear, operator and equal press plays a sound picked by the slider's voice
 * kind.
 */
using System;
using UnityEngine;
using UnityEngine.SceneManagement;
using UnityEngine.UI;

public class PuchController : MonoBehaviour {

	public enum state
	{
		number,
		plus,
		minus,
		multi,
		div,
		equal
	}

	public Text DisplayText;
	private bool btnFlag = false;
	private string result;
	public static state stateSt;
	public static state nowSt;
	private decimal d;
	private bool numberFlag = true;
	private bool inputEnabled = true;
	public GameObject btnFade;
	private btn_fade fBtn;
	public sliderScript slscipt;
	public static string beforeData = string.Empty;

	void Awake(){
		fBtn = btnFade.GetComponent<btn_fade> ();
	}

	void OnGUI(){
		if (DisplayText.text.Length > 30) { 
			inputEnabled = false;
		}
	}
	/// <summary>
	/// Callers pass digits 0–9, clear 10, operators 11–14, dot 15 and equal 16. The effect kind
	/// plays SE 0 for every button, while fight and animal play the clip at that index.
	/// </summary>
	private void kindPlaySound(int btnNum){
		switch (sliderScript.voiceKind) {
		case sliderScript.langSound.effect:
			SoundManager.Instance.PlaySE (0);
			break;
		case sliderScript.langSound.fight:
			SoundManager.Instance.PlayFight (btnNum);
			break;
		case sliderScript.langSound.animal:
			SoundManager.Instance.PlayAnimal (btnNum);
			break;
		}
	}
	/// <summary>
	/// msg must parse as an integer, because it is converted for the sound before anything else
	/// runs.
	/// </summary>
	public void numberClick( string msg){
		//数字ボタンクリックSE
		kindPlaySound(System.Convert.ToInt16(msg));

		if (!inputEnabled) {
			return;
		}
		if (!numberFlag) {
			beforeData = DisplayText.text;
			DisplayText.text = string.Empty;
			numberFlag = true;
			btnFlag = true;
			nowSt = stateSt;
		}
		// result keeps the raw operand text: display "0" plus "5" gives "05", which disp reparses
		// and shows as "5".
		result = DisplayText.text + msg;
		disp (result);

	}

	//【.】ボタンのClick処理を受け取ったらDisplayText.Textの文末に【.】を追加表示
	public void dottClick( string msg ){
		//ドットボタンクリックSE
		kindPlaySound(15);

		if (!inputEnabled) {
			return;
		}
		if (DisplayText.text == string.Empty) {
		} else {
			// Adds the dot only when none is past the first character, so "0" becomes "0." and a
			// second press does nothing; result picks up the dot only with the next digit.
			if (DisplayText.text.IndexOf ('.') <= 0) {
				DisplayText.text += msg;
			}
		}
	}

	public void claerClick(){
		//消去ボタンクリックSE
		kindPlaySound(10);

		// Only this lifts the lock set by a display past 30 characters or by a zero divisor.
		inputEnabled = true;
		DisplayText.text = "0";
		numberFlag = true;
		btnFlag = false;
		beforeData = string.Empty;
		result = string.Empty;
		stateSt = state.number;
		nowSt = state.number;
		fBtn.none_numAlpha ();

	}
	/// <summary>
	/// Evaluates the operation pending since the current operand began, through double then
	/// decimal, only if a digit was typed since then (btnFlag). After 2, +, 3 this shows 5.
	/// numberFlag false then makes the next digit start a new operand with 5 as beforeData.
	/// </summary>
	public void btn_click(){
		//状態遷移

		switch (nowSt) {
		case state.plus:
			if (btnFlag) {
				d = System.Convert.ToDecimal (Convert.ToDouble(beforeData) + Convert.ToDouble(result));
				disp (d);
				btnFlag = false;
			}
			break;
		case state.minus:
			if (btnFlag) {
				d = System.Convert.ToDecimal (Convert.ToDouble(beforeData) - Convert.ToDouble(result));
				disp (d);
				btnFlag = false;
			}
			break;
		case state.multi:
			if (btnFlag) {
				d = System.Convert.ToDecimal (Convert.ToDouble(beforeData) * Convert.ToDouble(result));
				disp (d);
				btnFlag = false;
			}
			break;
		case state.div:
			// A zero divisor has no result: the display stays and input waits for C.
			if (btnFlag && Convert.ToDouble(result) == 0) {
				inputEnabled = false;
				btnFlag = false;
			}
			if (btnFlag) {
				d = System.Convert.ToDecimal (Convert.ToDouble(beforeData) / Convert.ToDouble(result));
				disp (d);
				btnFlag = false;
			}
			break;
		}
		numberFlag = false;

	}
	//【=】ボタンのClick処理を受け取ったら計算処理を行いDisplayText.Textに表示
	public void equal_click(){
		// Unlike btn_click, this switches on stateSt and uses decimal arithmetic except for
		// division. numberFlag is set true first, so digits typed after = append to the shown
		// result.
		fBtn.none_numAlpha ();
		numberFlag = true;
		//イコールクリックSE
		kindPlaySound(16);
		if (!btnFlag) {
			return;
		}
		switch (stateSt) {
		case state.plus:
			d = Convert.ToDecimal (beforeData) + Convert.ToDecimal (result);
			disp (d);
			btnFlag = false;
			break;
		case state.minus:
			d = Convert.ToDecimal (beforeData) - Convert.ToDecimal (result);
			disp (d);
			btnFlag = false;
			break;
		case state.multi:
			d = Convert.ToDecimal (beforeData) * Convert.ToDecimal (result);
			disp (d);
			btnFlag = false;

			break;
		case state.div:
			// A zero divisor has no result: the display stays and input waits for C.
			if (Convert.ToDouble(result) == 0) {
				inputEnabled = false;
				break;
			}
			d = Convert.ToDecimal (Convert.ToDouble(beforeData) / Convert.ToDouble(result));
			disp (d);
			btnFlag = false;
			break;
		}
		btnFlag = false;
	}
 

	/// <summary>
	/// Only records the operator and lights its icon; btn_click and equal_click do the evaluating.
	/// </summary>
	public void plus_click( string msg ){
		kindPlaySound(11);
		stateSt = state.plus;
		fBtn.changealpha ();
	}
	public void minus_click( string msg ){
		kindPlaySound(12);
		stateSt = state.minus;
		fBtn.changealpha ();
	}
	public void multi_click( string msg ){
		kindPlaySound(13);
		stateSt = state.multi;
		fBtn.changealpha ();
	}
	public void div_click( string msg ){
		kindPlaySound(14);
		stateSt = state.div;
		fBtn.changealpha ();
	}
	/// <summary>
	/// Keeps as many decimals as the value's own string has while adding group separators: 1234.50
	/// gives u = 3, pattern "#,0.00", and display "1,234.50".
	/// </summary>
	public void disp( decimal disp_d){
		if (Convert.ToString (disp_d).IndexOf ('.') > 0) {
			int u = Convert.ToString (disp_d).Length - Convert.ToString (disp_d).IndexOf ('.');
			if (u > 1) {
				string disp_u = ".";
				for (int i = 0; i < (u - 1); i++) {
					disp_u = disp_u + "0";
				}
				DisplayText.text = disp_d.ToString ("#,0"+disp_u);
			} 
		} else {
			DisplayText.text = disp_d.ToString ("#,0");
		}
	}
	public void disp( string disp_d){
		// Tests the current display, not the new text. Without a dot the text is reparsed and
		// regrouped, so "999" plus "9" shows "9,999"; once a dot is shown, the text stays as
		// typed.
		if (DisplayText.text.IndexOf ('.') <= 0) {
			DisplayText.text = System.Convert.ToDecimal (disp_d).ToString ("#,0");
		} else {
			DisplayText.text = disp_d;
		}
	}
}
