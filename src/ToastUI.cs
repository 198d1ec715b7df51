/*
 * Shows a fading message panel. ShowToast chooses the text and starts Toast, which shows the
 * panel, fades it in, holds for 3.5 seconds, then switches to fading out. Update moves both alphas
 * by Time.deltaTime each frame; once both reach zero it hides the panel. Awake finds the panel
 * parts by name and makes them fully transparent, and Start clears and hides them.
 */
using System.Collections;
using System.Collections.Generic;
using UnityEngine.UI;
using UnityEngine;

public class ToastUI : MonoBehaviour
{
	public static ToastUI instance;

	private UnityEngine.UI.Text _text;
	
	private UnityEngine.UI.Image _panel;
	private GameObject _toastObj;
	private bool activateToast;
	private Color _bgColor;
	private Color _textColor;
	private float amt;
	
	private string msg = string.Empty;
	private string connFailMsg = "Unable to Connect. \nPlease try again later.";

	private enum FadeState {idle, fadeIn, fadeOut};
	private FadeState _fadeState = FadeState.fadeOut;
	
	void Awake(){
		// Only the first instance to wake sets instance and finds the panel; later instances keep
		// their fields unset.
		if(instance == null){
			instance = this;
			
			_toastObj = GameObject.Find("ToastUI");
			
			_text = _toastObj.transform.FindChild("toastMsg").GetComponent<UnityEngine.UI.Text>();
			_textColor = _text.color;
			
			_panel = _toastObj.transform.FindChild("bg").GetComponent<UnityEngine.UI.Image>();
			_bgColor = _panel.color;
			
			_textColor.a = 0.0f;
			_bgColor.a = 0.0f;
			
			_text.color = _textColor;
			_panel.color = _bgColor;
		}
	}

	void Start(){
		_text.text = string.Empty;
		_toastObj.SetActive(false);
	}
	
	void Update(){
		if(activateToast && _toastObj.activeSelf){
			// Alpha moves by deltaTime per frame, so a full fade takes about one second; at 60
			// fps, each frame changes alpha by about 0.017.
			amt = Time.deltaTime;
			
			if(_fadeState == FadeState.idle)
				return;
			
			else if(_fadeState == FadeState.fadeIn){
				_textColor = _text.color;
				_bgColor = _panel.color;
				
				// Clamping at 1 lets the idle check below compare exactly.
				if(_textColor.a + amt < 1.0f)
					_textColor.a += amt;
				else
					_textColor.a = 1.0f;
				
				if(_bgColor.a + amt < 1.0f)
					_bgColor.a += amt;
				else
					_bgColor.a = 1.0f;
				
				_text.color = _textColor;
				_panel.color = _bgColor;
				
				if(_bgColor.a == 0 && _textColor.a == 0){
					
					activateToast = false;
					StopToast();
				}
				
				// Once both are opaque, idle stops all work until Toast switches to fadeOut.
				if(_bgColor.a == 1 && _textColor.a == 1)
					_fadeState = FadeState.idle;
			}
			else if(_fadeState == FadeState.fadeOut){
				_textColor = _text.color;
				_bgColor = _panel.color;
				
				if(_textColor.a - amt > 0.0f)
					_textColor.a -= amt;
				else
					_textColor.a = 0.0f;
				
				if(_bgColor.a - amt > 0.0f)
					_bgColor.a -= amt;
				else
					_bgColor.a = 0.0f;
				
				_text.color = _textColor;
				_panel.color = _bgColor;
				
				// When both reach exactly 0, the panel is hidden and activateToast is cleared, so
				// Update does nothing until the next ShowToast.
				if(_bgColor.a == 0 && _textColor.a == 0){
					
					activateToast = false;
					StopToast();
				}
			}
		}
	}
	
	public void ShowToast(string message){
		// An empty message falls back to the connection-failure text; a null message is kept as
		// null.
		if(message == string.Empty)
			msg = connFailMsg;
		else
			msg = message;
		
		StartCoroutine("Toast");
	}
	
	//used for 'toast'like popups when data cannot be refreshed 
	public IEnumerator Toast(){
	
		activateToast = true;
		_fadeState = FadeState.fadeIn;
		
		// Text is set only when the panel is hidden, so a call made while a toast is visible keeps
		// the old text but restarts the fade-in.
		if(!_toastObj.activeSelf){
			_toastObj.SetActive(true);
			_text.text = msg;
		}
		
		// Each overlapping call sets fadeOut after its own delay.
		yield return new WaitForSeconds(3.5f);
		
		_fadeState = FadeState.fadeOut;
	}
	
	private void StopToast(){
		_toastObj.SetActive(false);
	}
}
