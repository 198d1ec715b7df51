/*
 * Pairs each location with a screen offset for its map label, reusing the location fields
 * inherited from LocationData. A fixed table of seven offset-only entries is built on the first
 * read of LabelLocations and then shared by every caller. The full constructor lets other code
 * merge these offsets with complete location records.
 */
using System.Collections.Generic;
using UnityEngine;

public class MapData : LocationData
{
    private static List<MapData> _labelLocations;

    #region Constructors
    /// <summary>
    /// Offset-only entry: the name is empty and latitude and longitude are zero, so it supplies
    /// LabelOffset alone and is matched to other records by Location.
    /// </summary>
    public MapData(LocationEnum location, Vector2 mapLabel) : base(location, string.Empty, 0, 0, LocationData.IsIn.None)
    {
        LabelOffset = mapLabel;
    }

    public MapData(LocationEnum location, string name, float latitude, float longitude, LocationData.IsIn inPages, Vector2 mapLabel, List<SlideshowSlideModel> slideshow = null) :
        base(location, name, latitude, longitude, inPages, slideshow)
    {
        LabelOffset = mapLabel;
    }
    #endregion Constructors


    #region Properties
    public Vector2 LabelOffset { get; set; }

    #endregion Properties


    public static List<MapData> LabelLocations
    {
        get
        {
            // Built once and cached in the static field, so later reads return the same list and a
            // change made by one caller is seen by all.
            if (_labelLocations == null)
            {
                List<MapData> rtnList = new List<MapData>()
                {
                    new MapData(LocationEnum.RenteTo, new Vector2(50, -80)),
                    new MapData(LocationEnum.ChihulyGardenAndGlass, new Vector2(-280, -50)),
                    new MapData(LocationEnum.EmpMuseum, new Vector2(150, 20)),
                    new MapData(LocationEnum.PacificScienceCenter, new Vector2(0, -140)),
                    new MapData(LocationEnum.SeattleCenterArmory, new Vector2(-200,-20)),
                    new MapData(LocationEnum.The5PointCafe, new Vector2(0, -140)),
                    new MapData(LocationEnum.TheMonorail, new Vector2(160, -50))
                };
                _labelLocations = rtnList;
            }
            return _labelLocations;
        }
    }
}
