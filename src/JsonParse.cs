using System.Text.RegularExpressions;

// quick and dirty parsing of JSON. No validation so lots o' assumptions
public class JsonParse {

    // get the string value of the first occurrence of a key
    public static string StringFirstValue(string json, string key) {
        if (string.IsNullOrEmpty(json))
            return null;

        var kv = keyToStringValue(json, key);

        // Gives null when the json is null or empty or when the key has no quoted string value.
        return kv.Success ? multiline(kv.Value) : null;
    }

    private static Match keyToStringValue(string json, string key)
    {
        // '.' stops at a line end, and the greedy match runs to the last quote on that line.
        Regex kv = new Regex("(?<=\"" + key + "\"+ *: *\"+).*(?=\")");
        return kv.Match(json);
    }

    private static string multiline(string match)
    {
        // Turns the two-character escape \n into a real newline.
        return match.Replace(@"\n", System.Environment.NewLine);
    }
}
