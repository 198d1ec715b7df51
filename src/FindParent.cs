/*
 * Moves seven named children of this object under seven scene objects found by name, once at
 * start. The two lists are filled in matching order, so each child goes to the parent at the same
 * index. A missing child or scene object yields null, and the property access on it throws, which
 * ends Start before any reparenting.
 */
using UnityEngine;
using System.Collections.Generic;

public class FindParent : MonoBehaviour 
{
    List<GameObject> _content = new List<GameObject>();
    List<Transform> _parents = new List<Transform>();

    void Start()
    {
        _content.Add(transform.FindChild("clam").gameObject);
        _content.Add(transform.FindChild("puget").gameObject);
        _content.Add(transform.FindChild("orbit").gameObject);
        _content.Add(transform.FindChild("classic").gameObject);
        _content.Add(transform.FindChild("clouds").gameObject);
        _content.Add(transform.FindChild("fireworks").gameObject);
        _content.Add(transform.FindChild("jets").gameObject);

        _parents.Add(GameObject.Find("NTT Clams").transform);
        _parents.Add(GameObject.Find("NTT Puget").transform);
        _parents.Add(GameObject.Find("NTT Orbiter Pass").transform);
        _parents.Add(GameObject.Find("NTT5 Classic").transform);
        _parents.Add(GameObject.Find("NTT6 Clouds").transform);
        _parents.Add(GameObject.Find("NTT7 Fireworks").transform);
        _parents.Add(GameObject.Find("Jetsons").transform);

        // The loop count comes from _content, so _parents must hold at least as many entries;
        // reordering either group of Adds pairs the wrong objects.
        for (int i = 0, l = _content.Count; i < l; i++)
        {
            _content[i].transform.parent = _parents[i];
        }
    }
}
