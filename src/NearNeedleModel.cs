using System.Collections.Generic;
using System.Linq;
using UnityEngine;

/// <summary>
/// Builds the near-needle and find-spots target lists lazily from the shared location data and
/// caches them for the life of the instance.
/// </summary>
public class NearNeedleModel
{
    private List<MapData> _allTargets;
    private List<LocationData> _findSpotsTarget;

    #region properties

    public List<MapData> AllTargets
    {
        get
        {
            // Built once; later changes to LocationData.AllLocations or MapData.LabelLocations are
            // not seen by this instance.
            if (_allTargets == null)
            {
                var contained       = LocationData.AllLocations.Where(loc => loc.InPage(LocationData.IsIn.NearNeedle));

                // Left outer join: a location with no label entry still appears, with a zero label
                // offset.
                var combinedWithMap = from loc in contained
                                      from map in MapData.LabelLocations.Where(m => m.Location == loc.Location).DefaultIfEmpty()
                                      select new MapData(loc.Location, loc.DisplayName, loc.Latitude, loc.Longitude, loc.IsInPage, (map == null ? Vector2.zero : map.LabelOffset), loc.SlideshowSlides);

                _allTargets = combinedWithMap.ToList();

                //ordered by distance if no GPS, put the ones farthest away last.
                moveToEnd(LocationEnum.EmeraldCityTrolley, _allTargets);
                // Each call appends, so the last one moved ends up last: trolley, then science
                // center, then RenteTo.
                moveToEnd(LocationEnum.PacificScienceCenter, _allTargets);
                moveToEnd(LocationEnum.RenteTo, _allTargets);
            }
            return _allTargets;
        }
    }

    public List<LocationData> FindSpotsTarget
    {
        get
        {
            if (_findSpotsTarget == null)
            {
                _findSpotsTarget = LocationData.AllLocations.Where(loc => loc.InPage(LocationData.IsIn.FindSpots)).ToList();
            }
            return _findSpotsTarget;
        }
    }
    #endregion properties



    #region methods

    /// <summary>
    /// Needed because scene remembers its data and some places only have int methods to set values.
    /// </summary>
    public LocationData Target(int locationEnumValue)
    {
        return Target((LocationEnum)locationEnumValue);
    }

    /// <summary>
    /// Throws if no target has this location, since First has no fallback.
    /// </summary>
    public LocationData Target(LocationEnum location)
    {
        return AllTargets.Where(t => t.Location == location).First();
    }

    private void moveToEnd(LocationEnum location, List<MapData> list)
    {
        // FindIndex returns -1 when the location is missing, and the indexer then throws; every
        // location moved must be in the near-needle list.
        var index           = list.FindIndex(i => i.Location == location);
        MapData target      = list[index];
        list.RemoveAt(index);
        list.Add(target);
    }
    #endregion methods
}
