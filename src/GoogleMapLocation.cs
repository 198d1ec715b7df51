/*
 * Serializable map point given by address, or by latitude and longitude when the address is empty.
 */
using System;

[Serializable()]
public class GoogleMapLocation
{
    public string address;
    public float latitude;
    public float longitude;
}
