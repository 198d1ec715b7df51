/*
 * Holds page entries set in the inspector, each with a name, menu page, hero sprite and hero
 * anchors. The indexer looks entries up by menu page through a dictionary built on first access.
 */
using UnityEngine;
using System.Collections.Generic;

public class ImageMap : MonoBehaviour 
{
    public MapPageParent this[PageModel.MenuEnum menuName]
    {
        get
        {
            // Built lazily once; two entries with the same Page make Add throw, and a page with no
            // entry throws KeyNotFoundException.
            if (parentPages == null)
            {
                parentPages = new Dictionary<PageModel.MenuEnum, ImageMap.MapPageParent>();
                foreach (var item in ParentPages)
                    parentPages.Add(item.Page, item);
            }
            return parentPages[menuName];
        }
    }
    Dictionary<PageModel.MenuEnum, MapPageParent> parentPages;

    [SerializeField]
	MapPageParent[] ParentPages;

    [System.Serializable]
    public class MapPageParent
    {
        public string           Name;
        public PageModel.MenuEnum       Page;
        public Sprite           Hero;
        public Vector2          HeroAnchorsMin, HeroAnchorsMax;
    }


	void Awake () 
    {

	}

	// Update is called once per frame
	void Update () 
    {
	
	}
}
