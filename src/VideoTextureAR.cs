/*
 * Declares an empty component that can be attached but adds no behaviour.
 */
using Vuforia;

using UnityEngine;
using UnityEngine.UI;

public class VideoTextureAR : MonoBehaviour 
{
}
