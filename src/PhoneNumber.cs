using UnityEngine;
using UnityEngine.UI;

public class PhoneNumber : MonoBehaviour
{
    public Text PhoneText;
	

	// Use this for initialization
	void Start () {
	    
	}
	
	// Update is called once per frame
	void Update () {
	
	}

    public void RunPhoneNumber()
    {
        // The displayed text is passed on exactly as it stands, so it should be a number that can
        // be dialled.
        Android.RunPhoneNumber(PhoneText.text);
    }

}
