using System.Collections.Generic;
using UnityEngine;

/// <summary>
/// The path of the airplane through its nodes. Runs in edit mode so that nodes deleted in the
/// editor are taken off the list.
/// </summary>
[ExecuteInEditMode]
public class AirplanePath : MonoBehaviour {

	public List<AirplaneNode> nodes = new List<AirplaneNode>();

	/// <summary>
	/// Nothing else hands the path to its nodes, so a node can only report its destruction
	/// after this.
	/// </summary>
	void Awake () {
		foreach (AirplaneNode node in nodes)
			node.path = this;
	}

	public void OnDestroyedNode (AirplaneNode node) {
		nodes.Remove(node);
	}
}
