/*
 * Sets this object's EventSystem drag threshold to 25 pixels at start and prints it; the public
 * handler prints incoming pointer data.
 */
using UnityEngine;
using UnityEngine.EventSystems;

public class PointerclickTest : MonoBehaviour {
    EventSystem trig;

	// Use this for initialization
	void Start () {
        trig = GetComponent<EventSystem>();
        trig.IsPointerOverGameObject();
        trig.pixelDragThreshold = 25;
        print(trig.pixelDragThreshold);
        
	}
	
	// Update is called once per frame
	void Update () {
	
	}

    public void OnPointerClickWithBaseData(BaseEventData data)
    {
        // The explicit cast throws InvalidCastException if the event data is not pointer data.
        PointerEventData ped2 = (PointerEventData)data;
        print(ped2 + " data " + data);
    }

}
