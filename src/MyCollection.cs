/*
 * Holds shared static lists of collected items, their names and distances; GetNames returns the
 * live names list itself rather than a copy.
 */
using System.Collections.Generic;

public static class MyCollection
{
    public static List<string> CollectedItems = new List<string>();
    public static List<string> CollectedItemNames = new List<string>();
    public static List<float> locDistances = new List<float>();

    public static List<string> GetNames()
    {
        return CollectedItemNames;
    }
}
