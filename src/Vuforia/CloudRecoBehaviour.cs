/*
 * Empty concrete subclass letting the abstract cloud recognition behaviour be attached.
 */
using UnityEngine;

namespace Vuforia
{
    public class CloudRecoBehaviour : CloudRecoAbstractBehaviour
    {
    }
}
