/*
 * Holds the title and teaser shown for each app page, keyed by values from several different enum
 * types. The static dictionary is shared by every PagesInfo instance, so writing through one
 * indexer changes what all instances read. One indexer looks up a page by its enum key, and the
 * other finds the enum key whose title matches the given text.
 */
using System;
using System.Collections.Generic;
using System.Linq;

public class PageInfo
{
    /// <summary>
    /// Null or empty arguments are not stored, so the property stays null; the Home entry therefore
    /// has null DisplayText and Teaser rather than empty strings.
    /// </summary>
    public PageInfo(string displayText, string teaser)
    {
        if (!string.IsNullOrEmpty(displayText))
        {
            DisplayText = displayText;
        }
        if (!string.IsNullOrEmpty(teaser))
        {
            Teaser = teaser;
        }
    }


    #region Properties
    public string DisplayText { get; set; }
    public string Teaser { get; set; }
    #endregion Properties
}

public class PagesInfo
{
    #region fields
    /// <summary>
    /// Keys are typed as System.Enum so values from different enums can share the table. Boxed enum
    /// keys compare by both type and value, so equal underlying numbers from different enums do not
    /// collide.
    /// </summary>
    private static Dictionary<Enum, PageInfo> pageData = new Dictionary<Enum, PageInfo>()
    {
        #region At the Needle
        {PageModel.PageSceneEnum.SpaceSpotsViewer,      new PageInfo("SPACE VIEWER",                  "Bring our amazing SpaceSpots to life") },
        {PageModel.PageSceneEnum.Directions,            new PageInfo("GETTING TO THE NEEDLE",         "Directions and parking information") },
        {PageModel.PageSceneEnum.Hours,                 new PageInfo("HOURS & RESERVATIONS",          "Observation Deck and SkyCity Restaurant") },
        {PageModel.PageSceneEnum.Panorama,              new PageInfo("ENHANCED PANORAMA",             "Get a 360° view of the Seattle landscape") },
        {PageModel.PageSceneEnum.Compass,               new PageInfo("LANDMARK COMPASS",              "Bring our amazing SpaceSpots to life") },
        {PageModel.PageSceneEnum.TutorialViewer,        new PageInfo("SPACE VIEWER TUTORIAL",         "Bring our amazing SpaceSpots to life") },
        {PageModel.PageSceneEnum.Gallery,               new PageInfo("IMAGE GALLERY",                 "Bring our amazing SpaceSpots to life") },

        {PageModel.OutOfAppEnum.Tickets,                new PageInfo("BUY TICKETS",                   "Reserve your RenteTo experience") },
        {PageModel.OutOfAppEnum.ReservationsElvotia,    new PageInfo("SKYCITY RESERVATIONS",          "Dine with us in the clouds") },
        {PageModel.OutOfAppEnum.VirtualReality,         new PageInfo("VIRTUAL REALITY",               "Install the RenteTo 360° app") },

        {PageModel.MenuEnum.Home,                       new PageInfo(string.Empty,                    string.Empty) },
        {PageModel.MenuEnum.AtTheNeedle,                new PageInfo("AT THE NEEDLE",                 "Things to see and do during your visit") },
        {PageModel.MenuEnum.TicketsInformation,         new PageInfo("TICKETS & INFORMATION",         "Hours, directions, and SkyCity reservations") },
        {PageModel.NearTheNeedleEnum.NearNeedle,        new PageInfo("NEAR THE NEEDLE",               "Things to do around Seattle Center") },
        {PageModel.NearTheNeedleEnum.FindSpots,         new PageInfo("FIND SPOTS",                    "Things to see and do during your visit") },
        {PageModel.SlideshowEnum.RenteTo,           new PageInfo("NEEDLE FACTS",                  "Learn more about Seattle's iconic landmark") },
        #endregion At the Needle
    };
    #endregion fields

    #region properties
    public PageInfo this[Enum keyName]
    {
        get
        {
            // Only slideshow keys have a fallback: a missing one yields a fresh PageInfo whose
            // properties are null, while any other missing key makes the dictionary throw
            // KeyNotFoundException.
            if (!pageData.ContainsKey(keyName) && (keyName is PageModel.SlideshowEnum))
            {
                return new PageInfo(string.Empty, string.Empty);
            }
            return pageData[keyName];
        }
        set { pageData[keyName] = value; }
    }

    public Enum this[string displayName]
    {
        get
        {
            // Returns null when no title matches; if several pages share a title, the first in
            // dictionary enumeration order wins. Example: "AT THE NEEDLE" gives
            // MenuEnum.AtTheNeedle. A null argument matches Home, whose DisplayText is null, while
            // an empty string matches nothing and returns null.
            if (!pageData.Any(p => p.Value.DisplayText == displayName))
            {
                return null;
            }
            return pageData.Where(d => d.Value.DisplayText == displayName).FirstOrDefault().Key;
        }
        set { throw new NotSupportedException("The enum key of a page can't be changed dynamically. Instead change the source code in PageInfo.cs"); }
    }
    #endregion properties
}
