/// <summary>
/// The colour names that the static-map request takes; GoogleMap writes a value's name into it.
/// </summary>
public enum GoogleMapColor
{
    black, brown, green, purple, yellow, blue, gray, orange, red, white
}
