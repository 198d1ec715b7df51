/*
 * Animates a projector by cycling its material's _ShadowTex through the textures list, moving to
 * the next texture every 0.11 seconds of game time and wrapping to the first.
 */
using UnityEngine;
using System.Collections.Generic;

public class caustics : MonoBehaviour
{
    private Projector _proj;
    public Material _mat;
    public List<Texture2D> textures = new List<Texture2D>();
    private int indx;
    private float delay;
    
	void Start ()
	{
        _proj = GetComponent<Projector>();
        // An empty list throws here.
        _mat.mainTexture = textures[indx];
    }
	
	void FixedUpdate () 
	{
	    if(delay < Time.time)
        {
            delay += 0.11f;
            indx++;
            if (indx >= textures.Count)
                indx = 0;
            _mat.SetTexture("_ShadowTex", textures[indx]);
            _proj.material = _mat;
        }
	}
}
