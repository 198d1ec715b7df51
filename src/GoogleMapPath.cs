/*
 * Serializable path style and locations; fillColor is sent only when fill is true.
 */
using UnityEngine;
using System;

[Serializable()]
public class GoogleMapPath
{
    public int weight = 5;
    public GoogleMapColor color;
    public bool fill = false;
    public GoogleMapColor fillColor;
    public GoogleMapLocation[] locations;
}
