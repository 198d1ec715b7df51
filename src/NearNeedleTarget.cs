/*
 * Fills a compass target from a location record. The base class gets a latitude/longitude/altitude
 * built from the record. When the location has slides, the first slide's description becomes the
 * teaser and the cached first-slide sprite becomes the thumbnail; otherwise both keep their
 * earlier values.
 */
using UnityEngine;
using UnityEngine.UI;

public class NearNeedleTarget : CompassTarget
{
    #region editor
    public Text Teaser;
    public Image Thumb;
    #endregion editor



    #region public methods
    public void BindTo(LocationData locationData)
    {
        base.BindTo(new LatitudeLongitudeAltitude(locationData));

        if (locationData.SlideshowSlides != null && locationData.SlideshowSlides.Count > 0)
        {
            Teaser.text = locationData.SlideshowSlides[0].Description;
        }

        if (locationData.SlideshowSlides != null && locationData.SlideshowSlides.Count > 0)
        {
            Thumb.sprite = Globals.Instance.Cache.FirstSlide(locationData);
        }
    }
    #endregion public methods
}
