/*
 * Turns plain strings into regular expression text: ToOrPattern wraps a list of patterns in one
 * parenthesized alternation group, and GetTransferedPattern backslash-escapes characters so
 * literal text can sit inside such a pattern.
 */
using System.Collections.Generic;
using System.Text;

public static class RegexExtension
{
    public static string ToOrPattern(this List<string> patterns)
    {
        // Separators go only between items: ["a","b"] gives "(a|b)", one item gives "(a)", and an
        // empty list gives "()".
        var returnValue = new StringBuilder();
        returnValue.Append("(");
        for (var i = 0; i < patterns.Count; i++)
        {
            returnValue.Append(patterns[i]);
            if (i < patterns.Count - 1)
            {
                returnValue.Append("|");
            }
        }

        returnValue.Append(")");

        return returnValue.ToString();
    }

    public static string GetTransferedPattern(this string pattern)
    {
        pattern = pattern.Replace("(", "\\(");
        pattern = pattern.Replace(")", "\\)");
        pattern = pattern.Replace("^", "\\^");
        pattern = pattern.Replace("+", "\\+");
        pattern = pattern.Replace("*", "\\*");
        pattern = pattern.Replace(".", "\\.");
        pattern = pattern.Replace("[", "\\[");
        pattern = pattern.Replace("]", "\\]");
        pattern = pattern.Replace("{", "\\{");
        pattern = pattern.Replace("}", "\\}");

        return pattern;
    }
}
