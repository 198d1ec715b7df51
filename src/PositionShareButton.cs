/*
 * Component whose Start does nothing; it holds only an unassigned RectTransform field.
 */
using UnityEngine;

public class PositionShareButton : MonoBehaviour 
{
    RectTransform _tran;

    void Start()
    {
    }
}
