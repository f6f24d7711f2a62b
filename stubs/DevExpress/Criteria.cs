// Stand-in for the suite's object layer: a criteria of one comparison, "[Property] = 8L" or "Property like '%text%'".
using System;
using System.Globalization;
using System.Text.RegularExpressions;

namespace DevExpress.Data.Filtering
{
    public class CriteriaOperator
    {
        string property;
        bool like;
        string value;

        // The value is a number (optional L suffix) or a single-quoted string ('' for a quote).
        public static CriteriaOperator Parse(string text)
        {
            Match m = Regex.Match(text, @"^\s*\[?(?<prop>\w+)\]?\s*(?<op>=|like)\s*(?:'(?<text>(?:[^']|'')*)'|(?<number>-?\d+)L?)\s*$", RegexOptions.IgnoreCase);
            if (!m.Success)
                throw new FormatException($"Cannot parse the criteria \"{text}\".");
            return new CriteriaOperator
            {
                property = m.Groups["prop"].Value,
                like = m.Groups["op"].Value != "=",
                value = m.Groups["number"].Success ? m.Groups["number"].Value : m.Groups["text"].Value.Replace("''", "'")
            };
        }

        // Whether the object's property meets the comparison; values compare as text, an enum by its number.
        public bool Fit(object obj)
        {
            object current = obj.GetType().GetProperty(property).GetValue(obj);
            if (current == null) return false;
            string text = Convert.ToString(current is Enum ? Convert.ToInt64(current) : current, CultureInfo.InvariantCulture);
            if (!like) return text == value;
            return Regex.IsMatch(text, "^" + string.Join(".*", Array.ConvertAll(value.Split('%'), Regex.Escape)) + "$", RegexOptions.Singleline);
        }
    }
}
