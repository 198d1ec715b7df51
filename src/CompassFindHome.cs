using UnityEngine;
using UnityEngine.UI;
using UnityEngine.EventSystems;

public class CompassFindHome : MonoBehaviour
{
    public Text InputField;
    /// <summary>
    /// Set in the inspector; FindHome needs both assigned.
    /// </summary>
    public PageCompass pageCompass;

    // Use this for initialization
    void Start()
    {

    }

    // Update is called once per frame
    void Update()
    {

    }

    public void FindHome()
    {
        // The typed text goes through as-is, even when empty, and this panel hides only once the
        // compass has been handed it.
        pageCompass.FindHome(InputField.text);
        gameObject.SetActive(false);
    }
}
