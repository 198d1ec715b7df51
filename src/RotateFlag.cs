/*
 * Each frame turns the object to face the main camera on the horizontal plane, then yaws it 90
 * degrees, so its side faces the camera.
 */
using UnityEngine;

public class RotateFlag : MonoBehaviour {
    Transform _cam;
    Vector3 eul;
    Quaternion _rot;

    void Start()
    {
        _cam = Camera.main.transform;
        _rot = transform.rotation;
        eul = transform.localEulerAngles;
    }

    void Update()
    {
        Vector3 difference = Camera.main.transform.position - transform.position;
        // Dropping the height difference keeps the object upright.
        difference.y = 0;

        Quaternion toRotation = Quaternion.LookRotation(difference);

        transform.rotation = toRotation;
        transform.Rotate(Vector3.up * 90f);

    }
}
