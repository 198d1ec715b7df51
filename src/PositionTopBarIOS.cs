/*
 * Component whose Start does nothing; its two fields are never assigned.
 */
using UnityEngine;

public class PositionTopBarIOS : MonoBehaviour
{
    bool _isPhone;
    RectTransform _tran;
    void Start()
    {
    }
}
