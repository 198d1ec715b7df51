/*
 * Adds string helpers: lenient enum parsing, splitting CamelCase into words, and centering text
 * with padding.
 */
using System;
using System.Linq;
using System.Text.RegularExpressions;


public static class StringExtentions
{ 
    public static TEnum ToEnum<TEnum>(this string value, bool ignoreCase = true, TEnum defaultValue = default(TEnum)) where TEnum : struct, IComparable, IFormattable, IConvertible
    {
        if (!typeof(TEnum).IsEnum) throw new ArgumentException("TEnum must be an enumerated type");

        if (string.IsNullOrEmpty(value)) return defaultValue;

        // Whitespace is stripped first, so "Not Found" parses as NotFound.
        value = new string(value.ToCharArray().Where(c => !char.IsWhiteSpace(c)).ToArray());

        try 
        {
            return (TEnum)Enum.Parse(typeof(TEnum), value, ignoreCase);
        } 
        catch (Exception)
        {
            // Any parse failure, such as an unknown name, returns defaultValue instead of
            // throwing.
            return defaultValue;
        }
    }      

    public static string CamelToFriendly(this string value)
    {
        // Inserts a space before each inner word or capital run, e.g. "MyHTMLPage" becomes "My
        // HTML Page".
        string output = Regex.Replace(
            value.ToString(),
            "(?<a>(?<!^)((?:[A-Z][a-z])|(?:(?<!^[A-Z]+)[A-Z0-9]+(?:(?=[A-Z][a-z])|$))|(?:[0-9]+)))",
            " ${a}"
        );
        return output;
    }

    //http://stackoverflow.com/questions/5925174/how-to-add-padding-around-padleft-and-padright
    public static string PadBoth(this string str, int length)
    {      
        // E.g. "ab" with length 6: 4 spaces, so PadLeft(4) adds two ordinary spaces and PadRight
        // fills two non-breaking spaces.
        int spaces = length - str.Length;
        int padLeft = spaces / 2 + str.Length;
        return str.PadLeft(padLeft).PadRight(length, '\u00A0');
    }//non-breaking insert
}
