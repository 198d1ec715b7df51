/// <summary>
/// Wraps an index into a collection's range: non-negative indexes use modulo, and negative ones add
/// the length until non-negative, e.g. -1 with length 5 gives 4.
/// </summary>
public static class IntExtentions
{
    public static int CircleIntoSize(this int index, int lengthOfCollection)
    {
        if (index < 0)
        {
            int result = lengthOfCollection + index;
            while(result < 0)
            {
                result = result.CircleIntoSize(lengthOfCollection);
            }
            return result;
        }
        else
        {
            return index % lengthOfCollection;
        }
    }
}
