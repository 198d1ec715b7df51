using UnityEngine;
using UnityEngine.EventSystems;
using UnityEngine.UI;

//https://forum.unity.com/threads/list-all-of-the-event-handlers-name-with-a-fix.430095/
//
// https://docs.unity3d.com/Manual/script-Behaviour.html
// https://docs.unity3d.com/Manual/ExecutionOrder.html
//
//    Edit Mode
// -----------------
// Behaviours do not receive any callback while script code is updating because
//   of OnValidate or an Editor script modifying the properties of 
//   a Behaviour in any way. However, when script code is recompiled the message
//   called OnDidReloadScripts is sent and then OnValidate is run.
//
//   Note
//   OnValidate gets called every time anything is loaded, including when the 
//     editor app is first opened.
//
// Reference:
// https://docs.unity3d.com/Manual/ExecutionOrder.html
//
//  UIBehaviour Inbetweens
//
// OnLevelWasLoaded: Callback for setting up objects when a new level is loaded.
//   This message is sent to each object in a new level immediately after it has
//   been loaded. This message is the first one called in an inbetween.
//
// OnDisable: Called when the MonoBehaviour will be destroyed.
//
// OnDestroy: Destroying the attached Behaviour will result in the following 
//   functions being called: OnDisable and OnDestroy. when quitting the 
//   application or immediately after destroying the Behaviour's GameObject in 
//   the editor. This occurs before the scene changes.
//
// IMPORTANT
// OnTriggerExit (Collider): Sent when another object leaves a trigger 
// collider attached to this object (2D physics only). This happens in the 
// inbetweens, so it must be checked when it is called by Destroy().
//
// OnApplicationQuit: This function is called on all game objects before the 
//   application is quit. This is done in the editor as well as in builds.
//   This does not occur until after the scene changes.
//

[ExecuteInEditMode]
public class UiEvent: UIBehaviour {
}
