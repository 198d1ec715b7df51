/*
 * Serializable marker style, with size, color and label, shared by a group of locations; the size
 * name is lowercased into the request.
 */
using System;

[Serializable()]
public class GoogleMapMarker
{
    public enum GoogleMapMarkerSize
    {
        Tiny, Small, Mid
    }

    public GoogleMapMarkerSize size;
    public GoogleMapColor color;
    public string label;
    public GoogleMapLocation[] locations;
}
