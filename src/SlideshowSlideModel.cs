/*
 * One slide of a slideshow, with an image path, title, caption and credit. Two static tables keyed
 * by slideshow enum are built on first read: display names, and slide lists. Both are derived from
 * LocationData.AllLocations by casting each location's enum to the slideshow enum, and that cast
 * relies on the two enums sharing numeric values.
 */
using System.Collections.Generic;
using System.Linq;
using UnityEngine;

public class SlideshowSlideModel
{
    private static Dictionary<PageModel.SlideshowEnum, string> _displayText;
    private static Dictionary<PageModel.SlideshowEnum, List<SlideshowSlideModel>> _allSlides;

    #region Constructors
    public SlideshowSlideModel(string image, string title, string photoCredit, string text, bool isTitleDisplayed)
    {
        ImagePath = image;
        Title = title;
        Description = text;
        PhotoCredit = photoCredit;
        IsTitleDisplayed = isTitleDisplayed;
    }

    public SlideshowSlideModel(string image, string title, string photoCredit, string text)
        : this(image, title, photoCredit, text, true)
    {
    }

    /// <summary>
    /// Leaves Title null yet still marks the title as displayed.
    /// </summary>
    public SlideshowSlideModel(string image, string photoCredit, string text)
    {
        ImagePath = image;
        Description = text;
        PhotoCredit = photoCredit;
        IsTitleDisplayed = true;
    }
    #endregion Constructors


    #region properties
    public string ImagePath { get; set; }
    public string Title { get; set; }
    public string Description { get; set; }
    public string PhotoCredit { get; set; }
    public bool IsTitleDisplayed { get; set; }
    #endregion properties



    #region static dictionaries
    public static Dictionary<PageModel.SlideshowEnum, string> DisplayText
    {
        get
        {
            if(_displayText == null)
            {
                // ToDictionary throws ArgumentException if two included locations cast to the same
                // key; the table is built once and cached.
                _displayText = LocationData.AllLocations
                    .Where(loc => loc.InPage(LocationData.IsIn.NearNeedle | LocationData.IsIn.Panorama))
                    .ToDictionary(i => (PageModel.SlideshowEnum)i.Location, i => i.DisplayName);

                // When present, this entry's text is overwritten with a fixed label, so it no
                // longer matches the location's DisplayName.
                if (_displayText.ContainsKey(PageModel.SlideshowEnum.RenteTo))
                {
                    _displayText[PageModel.SlideshowEnum.RenteTo] = "Needle Facts";
                }
            }
            return _displayText;
        }
    }

    public static Dictionary<PageModel.SlideshowEnum, List<SlideshowSlideModel>> AllSlides
    {
        get
        {
            if (_allSlides == null)
            {
                // Each included location contributes the list returned by SetStaticSlideshowTitle
                // called with its own name; the table is built once and cached.
                _allSlides = LocationData.AllLocations
                    .Where(loc => loc.InPage(LocationData.IsIn.NearNeedle | LocationData.IsIn.Panorama | LocationData.IsIn.Compass | LocationData.IsIn.FindSpots))
                    .Select(loc => new { loc.Location, slides = loc.SetStaticSlideshowTitle(loc.DisplayName) })
                    .ToDictionary(i => (PageModel.SlideshowEnum)i.Location, i => i.slides);
            }
            return _allSlides;
        }
    }
    #endregion static dictionaries
}
