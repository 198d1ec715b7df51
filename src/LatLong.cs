/*
 * Serializable latitude and longitude pair in double precision, used for grid bounds and cell
 * sizes.
 */
using UnityEngine;
using System;

[Serializable]
public struct LatLong
{
    public double Lat;
    public double Long;
    public LatLong(double Lat, double Long)
    {
        this.Lat = Lat;
        this.Long = Long;
    }
}
