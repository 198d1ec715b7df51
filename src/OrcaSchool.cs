/*
 * Makes this object follow a target transform, turning its facing toward the target and easing its
 * position toward a point behind it. Start schedules WaitForFish one second later, which picks the
 * target from fishParent's children; until then Update does nothing.
 */
using UnityEngine;
using System.Collections.Generic;

public class OrcaSchool : MonoBehaviour 
{
    public List<Transform> _fish = new List<Transform>();

    [SerializeField]
    private float updateTargetDelay = 3;
    [SerializeField]
    private float speed = 5;
    [SerializeField]
    private float stepSpeed = 8;

    public Transform fishParent;
    Transform _selectedTarget;
    int indx;

    float fetchTime;
    Vector3 newDir;
    Vector3 targetDir;
    Vector3 destPos;

    public int fishOffset = 1;
    private float delaySpeed;
    private Animation anim;
    private float variationSpeed;

    // Use this for initialization
    void Start () 
    {
        Invoke("WaitForFish", 1);
        anim = transform.GetChild(0).GetComponent<Animation>();
        string animName = anim.clip.name;
        anim[animName].speed = 1.8f;
    }

    private void WaitForFish()
    {
        // With fishOffset 1 this is the last child, and the object snaps to its pose.
        _fish.Add(fishParent.GetChild(fishParent.childCount- fishOffset));
        _selectedTarget = _fish[0];
        this.transform.position = _selectedTarget.position;
        this.transform.rotation = _selectedTarget.rotation;
    }

    // Update is called once per frame
    void Update () 
    {
        if (_selectedTarget != null)
        {
            #region rotation
            targetDir = _selectedTarget.position - transform.position;
            // Recomputed each frame: speed 5 at deltaTime 0.02 allows at most 0.1 radians of
            // turning.
            stepSpeed = speed * Time.deltaTime;
            newDir = Vector3.RotateTowards(transform.forward,targetDir, stepSpeed, 0.0f);
            transform.rotation = Quaternion.LookRotation(newDir);
            #endregion

            #region follow target onSpeed
            destPos = _selectedTarget.position - _selectedTarget.forward * variationSpeed;

            // fetchTime starts at zero and advances 1.5 per pass, so once it catches up with
            // Time.time new values come every 1.5 seconds; the integer Range overload yields 2 or
            // 3.
            if (fetchTime<Time.time)
            {
                fetchTime += 1.5f;
                variationSpeed = Random.Range(2, 4);
                delaySpeed = Random.Range(0.6f, 2.5f);
            }
            // At deltaTime 0.02 and delaySpeed 2, each frame closes 4% of the remaining gap.
            this.transform.position = Vector3.Lerp(this.transform.position, destPos, Time.deltaTime * delaySpeed);
            #endregion
        }

    }
}
