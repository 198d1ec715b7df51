using UnityEngine;
using UnityEngine.UI;

/// <summary>
/// used to manage the minimap for the slideshow touch gestures. 
/// Needs references to a parent rect transform where the slideshow thumbnails will instatiate under
/// It also needs a reference to the template used for each slideshow
/// Finally it tracks the current element highlited on the minimap
/// 
/// It does not control whether it is showing or not
/// </summary>
public class SlideshowMinimap : MonoBehaviour
{


    /// <summary>
    /// this is what we instatiate each element under
    /// </summary>
    public RectTransform MinimapSlides;

    /// <summary>
    /// this is a blueprint for each slideshow thumbnail. The min map
    /// </summary>
    public RectTransform SlideshowMinimapSlide;

    /// <summary>
    /// reference to the item which we move to position our slides in.
    /// </summary>
    public RectTransform MinimapCurrent;

    /// <summary>
    /// local reference to the transform of this script as a RectTransform to avoid needing to cast it
    /// needed for calculations including size
    /// </summary>
    RectTransform minimap;

    /// <summary>
    /// the width of an element on the minimap
    /// done once when building the minimap so the other functions don't need to calculate the width every time its accessed
    /// </summary>
    float minimapElementWidth;

    /// <summary>
    /// the number of slides within a set. 
    /// </summary>
    int slideCount;
    void Awake()
    {
        minimap = this.transform as RectTransform;
    }

    // Update is called once per frame
    void Update()
    {
    }

    /// <summary>
    /// Builds the minimap for the given number of slides
    /// </summary>
    /// <param name="slidesCount"></param>
    public void BuildMinimap(int slidesCount)
    {
        //use the vertical anchors of the minimap to calculate the width of each thumbnail
        minimapElementWidth = ((minimap.anchorMax.y - minimap.anchorMin.y) * 66f ) * 20;

        //track the number of slides. We need it for other functins
        slideCount = slidesCount;

        //for each slide crate the mini map slide
        for (int i = 0; i < slideCount; ++i)
        {
            RectTransform minimapSlide = Instantiate(SlideshowMinimapSlide);
            // Thumbnails are laid out in build order under MinimapSlides. The index in the name
            // matches the index that SetMinimapPosition uses.
            minimapSlide.name = "Slide" + i;

            minimapSlide.SetParent(MinimapSlides); 
            // The scale is reset after parenting so the parent's scale is not taken into the
            // thumbnail.
            minimapSlide.localScale = new Vector3(1, 1, 1);

            //use a layout element to set the size of the object within a horizontal/vertical layout group
            var minimapLayoutItem = minimapSlide.GetComponent<LayoutElement>();
                
            //this lines up each thumbnail within the horizontal layout group
            minimapLayoutItem.preferredWidth = minimapElementWidth;
        }
    }


    /// <summary>
    /// sets the minimap preview option
    /// percent beyond for sliding previews
    /// index == the item that we are calculating a position for
    /// </summary>
    /// <param name="index"></param>
    /// <param name="percentBeyond"></param>
    public void SetMinimapPosition(int index, float percentBeyond = 0)
    {
        //position the menu highlighter according to percentage beyond current index of current minimap slide
        //set the new position
        var x = (index % slideCount) * minimapElementWidth; //set to the desired slide

        //shift for set to modulus centers
        x -= ((minimapElementWidth * slideCount) / 2);

        //shift for the slide animations. Should be 0 if no slide
        x += (minimapElementWidth * -percentBeyond);

        //set the current position
        MinimapCurrent.anchoredPosition = new Vector2(x, 0);
    }

}
