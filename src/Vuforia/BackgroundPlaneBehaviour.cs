/*
 * Empty concrete subclass so the abstract background plane behaviour can be attached.
 */
using UnityEngine;

namespace Vuforia
{
    public class BackgroundPlaneBehaviour : BackgroundPlaneAbstractBehaviour
    {
    }
}
