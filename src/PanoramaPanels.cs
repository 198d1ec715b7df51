using System;
using UnityEngine;
using UnityEngine.UI;
using System.Collections;
using System.Collections.Generic;
using System.Linq;

/// <summary>
/// The concept is to have a set of panels containing stitched together images that joins up to make a panorama
/// </summary>
public class PanoramaPanels : MonoBehaviour
{
    /// <summary>
    /// this is the official value used by the artists
    /// </summary>
    private const float imageXbound = 19.3f;    //19.3 units of length is covered by the background image for the panoramic view

    /// <summary>
    /// This is the RectTransform of one panel of our panorama set. Only used as a template to be instantiated when we're building the set/
    /// NOTE: this is not a part of the scene
    /// </summary>
	public RectTransform PanoramaPanel;         //A panorama panel object (their sizes will differ depending on the Panorama slices image aspect ratio)

    /// <summary>
    /// just a template to be added to a duplicate panel for a panoramaPanel
    /// </summary>
	public RectTransform PanoramaLabel;         //A label to be set over the panorama panel.

    /// <summary>
    /// Specify the image textures here that will be stitched together for the panorama
    /// </summary>
	public Texture2D[] PanoPanelTextures;		//the texture2Ds of the images being used in the panorama(s)

    /// <summary>
    /// the set of panels that will be instatiate and stitched together onto the scene
    /// </summary>
	private List<RectTransform> panels = new List<RectTransform>();      //A group of panoramic panels

    /// <summary>
    /// The panels we get when we convert the PanoPanelTextures array to sprites
    /// </summary>
	private Sprite[] panoPanelSprites;		//the sprites created from the the texture2Ds above

    /// <summary>
    /// settings passed to the touch component in order to determine how touch is to be used
    /// </summary>
    TouchGesture.GestureSettings gestureSetting = new TouchGesture.GestureSettings();   //the settings for the horizontal touch gestures to be used on the panorama

    /// <summary>
    /// the size of a panoramaPanel. Set it once then use it for all other panels.
    /// Determined by the height and width of the screen
    /// </summary>
    private float panelWidth;

    /// <summary>
    /// data used by TouchGesture monitors how the touch is begin moved
    /// </summary>
    TouchGesture touch;					//A component to manage touch movement data.

    /// <summary>
    /// will determine how much spinning of the panorama there is after an initial touch drag gesture has taken place
    /// goes to zero as its applied repeatedly. lerps the value away
    /// </summary>
    float inertia = 0.0f;				//the amount of movement the panorama has to spin after an inital touch gesture has stopped

    
    /// <summary>
    /// the label overlays, one for each panel
    /// </summary>
    List<RectTransform> panelLabels = new List<RectTransform>();        //labels for panorama panels

    /// <summary>
    /// the amount by which neighbouring panels overlap
    /// </summary>
    int panelOverlap = 3;               //the overlap between two neighbouring panels



    /// <summary>
    /// Used to adjust the length of the conjoined panels.
    /// </summary>
	[Tooltip("This number is used to (attempt to) make the width of the TranformRect perfectly match the aspect ratio of the original image")]
	public int panelAspectModifier;


	// builds the panels and labels, positions them and then hooks up the touch gestures
	IEnumerator Start(){


        // The panels must exist before buildLabelOverlays clones them. The yields spread the work
        // over frames, so the objects are parented before they are sized.
        buildImagePanels();

        yield return null;

        buildLabelOverlays();

        yield return null;

        // The drag monitor starts only after the panels are built, so movePanelsBy never runs on
        // empty lists. The drag delta is multiplied by 30 to turn it into panel units.
        StartCoroutine("positionPanels");

        //tie gestures in after everything
        touch = new TouchGesture(gestureSetting);

        StartCoroutine (touch.MonitorHorizontalDrag (delta => movePanelsBy (delta *30f), null));


	}


	// Update is called once per frame
	void Update()
    {

        // Each frame moves the panels by the remaining inertia and then eases it toward 0 at a
        // rate of 5 per second. Because of the lerp it never gets exactly to 0 by itself.
        if (inertia != 0) { // if inertia is not zero use it to find how much movement there still should be
			movePanelsBy (inertia);
			inertia = Mathf.Lerp (inertia, 0, Time.deltaTime * 5.0f);


		}



	}


    

    /// <summary>
    /// takes textures and generates spirites for each
    /// The instantiates the spirte generated textures into image panels
    /// </summary>
	void buildImagePanels(){
		//converts the textures into sprites
		panoPanelSprites = new Sprite[PanoPanelTextures.Length];
		// Sprites use 100 pixels per unit, so sprite.bounds.size.x is the texture width / 100.
		// positionPanels compares that figure with imageXbound.
		for (int i = 0; i < PanoPanelTextures.Length ; i ++ ) {
			panoPanelSprites [i] = Sprite.Create (
				PanoPanelTextures [i],                      //generates a new sprite using the appropriate texture for the Sprite type
				new Rect (0, 0, PanoPanelTextures [i].width, PanoPanelTextures [i].height),     //the whole texture
				new Vector2 (0.5f, 0.5f),       //pivot in the center of the image
				100                             //pixels per unit
			);

            //object name the same as the texture
            panoPanelSprites[i].name = PanoPanelTextures[i].name;
            
		}


        foreach (var pano in panoPanelSprites) {
            
            GameObject obj = Instantiate (PanoramaPanel.gameObject);

            obj.name = pano.name;
            //when instantiaing the panel from an existing clone of the prefab assign the correct image from the set
            obj.GetComponent<Image>().sprite = pano;

            //does not preserve the aspect ratio
            obj.GetComponent<Image>().preserveAspect = false;

            RectTransform panel = obj.transform as RectTransform;
            panel.SetParent(this.transform);

            //add it to the list of gameobjects
            panels.Add (panel);
        }
    }

    /// <summary>
    /// builds on top of the panels that building the image panel already instantiated for the topographic image
    /// </summary>
    void buildLabelOverlays()
    {
        for (int i = 0; i < panels.Count; i++) { 
            // The copy is made from the already built panel, so it takes on its name, rect and
            // parent layout. The image is then removed so that only a label container is left.
            RectTransform overlay = Instantiate(panels[i]);       //just grabbing the rect transform for use in duplication

            // Only the name is changed here; the instance keeps its "(Clone)" origin in the rest
            // of the name.
            overlay.name = overlay.name.Replace("(Clone)", "Labels");

            //remove the image portion of it. The overlay remains
            Destroy(overlay.GetComponent<Image>());

            overlay.SetParent(this.transform);

            //grabs all the labels that exist for the specified panel.
            var panelModels = PanoramaLabelModel.AllLabels.Where ( l => l.PanelIndex == i);

            // The labels are matched to panels by PanelIndex. A panel with no matching labels
            // still gets an empty overlay, which keeps the two lists aligned.
            foreach (PanoramaLabelModel l in panelModels) {   

                GameObject labelObj = Instantiate(PanoramaLabel.gameObject);        
                labelObj.name = l.DisplayName;


                labelObj.transform.SetParent(overlay);

                //set label up to points within it
                labelObj.GetComponent<PanoramaLabel>().Initialize(l);
            }

            panelLabels.Add (overlay);
        }
    }



    /// <summary>
    /// positions the first set of panels then repeats what is done to the first panel for all following panels
    /// </summary>
    void positionPanels()
    {
        calculatePanelWidth();        
        float scaleWidth; // the width of each panorama panel
        float master = 0;       //The differece to shift

        //position the first panel		
        for (int i = 0; i < panels.Count; i ++){
            scaleWidth = panelWidth * (panels [i].GetComponent<Image> ().sprite.bounds.size.x / imageXbound);     //calculate the width of the image by the ratio of the sprite width to the image bound

            // The first panel is centred at half its width so that its left edge sits at x = 0.
            // Every later centre moves right by its own width minus the overlap of 3. A master of
            // 0 is the marker for "first panel".
            if (master == 0)
                master = scaleWidth / 2;
            else
                master += (scaleWidth - panelOverlap);

            // Each label overlay shares position, size and scale with its panel. This relies on
            // panels and panelLabels having the same length and order.
            panels [i].anchoredPosition = panelLabels [i].anchoredPosition = new Vector2 (master, 0);   //adds the difference to the shift
            panels [i].sizeDelta = panelLabels [i].sizeDelta = new Vector2 (scaleWidth, 0f);      //sets the size of the image to be equal the scaleWidth as calculated above for the image demensions
            panels [i].localScale = panelLabels [i].localScale = new Vector3 (1f, 1f, 1f);        //reset the scale

            //Move pan to where it last was
            // A position saved by OnDestroy under the same per-index key overrides the computed x.
            // The y is left unchanged, so the panorama reopens where it was left.
            PlayerPref.ActionIfExists( PlayerPref.KeyPanoramaPosition + i, (key, xValue) => { panels[i].anchoredPosition = panelLabels[i].anchoredPosition = new Vector2(xValue, panels[i].anchoredPosition.y); });
		}

    }

    private void calculatePanelWidth() {
        float width = Screen.width;
        float height = Screen.height;

        //when input.device is in landscape = true and Screen.heigh > screen width we need to switch them!
        bool landscape = (Input.deviceOrientation == DeviceOrientation.LandscapeLeft || Input.deviceOrientation == DeviceOrientation.LandscapeRight);

        // On some devices Screen still reports portrait dimensions while the device is held in
        // landscape. Swapping width and height keeps the aspect ratio in landscape terms.
        if (landscape &&
            height > width)
        {
            float temp = height;
            height = width;
            width = temp;
        }

        // The inspector modifier is scaled by height/width. For example, a modifier of 100 on a
        // 1920x1080 screen gives 100 * 0.5625 = 56.25.
        panelWidth = panelAspectModifier * (height / width);		//The length of each panel (based on the aspect ratio of the screen)

    }


    /// <summary>
    /// Pass in the previous panel to use its length to find new panels or adjustement thereof.
    /// </summary>
    /// <returns>The center.</returns>
    /// <param name="previousPanel">Previous panel.</param>
    /// <param name="sprite">Sprite.</param>
    /// <param name="direction">Direction.</param>
    float getCenter(RectTransform previousPanel, Sprite sprite, int direction){
		//simply calculate the width of the panel and if not the first panel, shift the panel right or left using padding determined size.
		float w = panelWidth * (sprite.bounds.size.x / imageXbound); 
 
		//Add the width of the panel w to the position of the previous panel.
	return (previousPanel.anchoredPosition.x + (direction * (w - panelOverlap)));
    }



    /// <summary>
    /// moves all panels by the given factor, wrapping panels that leave the visible range around to the other end
    /// </summary>
    /// <param name="factor"></param>
	void movePanelsBy(float factor){
		// Each move is stored as the new inertia. Update then keeps sliding at this speed after
		// the drag and decays it.
		inertia = factor;     //inertia is the movement of the panels from the gesture. inertia gradually approaches 0.0f
		Vector2 newPosition;

		for (int i=0; i< panels.Count; i++) { 
			//We want to wrap the panels around so that the size of the set is infinite.
			if (panels [i].anchoredPosition.x < -panelWidth) {
				// A panel past -panelWidth on the left wraps to the right of the panel before it
				// in list order. Panel 0 wraps onto the last one.
				RectTransform last = panels [(i + (panels.Count - 1)) % panels.Count];					//the panel before this one
				float center = getCenter (last, panels [i].GetComponent<Image> ().sprite, 1);
				// Panel 0 is moved after the last panel in this loop, so it takes away this
				// frame's factor by itself. Other panels are placed next to a neighbour that has
				// already moved.
				if (i == 0)
					newPosition = new Vector2 (center - factor, 0);
				else
					newPosition = new Vector2 (center, 0);

                
			} else if (panels [i].anchoredPosition.x > (3 * panelWidth)) {				//sets the width to the right in a group of 3
				RectTransform next = panels [(i + 1) % panels.Count];

				float center = getCenter (next, panels [i].GetComponent<Image> ().sprite, -1);		//set the position according to the next panel
               
				// The last panel's neighbour, panel 0, has already moved this frame, so the factor
				// is not taken away again.
				if (i == (panels.Count - 1))
					newPosition = new Vector2 (center, 0);
				else
					newPosition = new Vector2 (center - factor, 0);
			} else{
				newPosition = new Vector2 (panels [i].anchoredPosition.x - factor, 0);
			}



            //set the new position
            panels[i].anchoredPosition = newPosition;
            // The label overlay follows its panel so the labels stay in place over the image.
            panelLabels[i].anchoredPosition = newPosition; //just replacing the panels place
        }
    }


	void OnDestroy(){

		for (int i = 0; i < panels.Count; i++) {
			// The keys are written to Unity PlayerPrefs per panel index, and positionPanels reads
			// them back on the next Start.
			PlayerPrefs.SetFloat (PlayerPref.KeyPanoramaPosition + i, panels [i].anchoredPosition.x);
		}
	}

}
