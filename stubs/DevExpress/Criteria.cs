// Stand-in for the suite's object layer: a criteria of one comparison, "Property = value" or "Property like 'pattern'".
using System;
using System.Globalization;
using System.Reflection;
using System.Text.RegularExpressions;

namespace DevExpress.Data.Filtering
{
    public class CriteriaOperator
    {
        static readonly Regex Syntax = new Regex(
            @"^\s*(\[(?<prop>[A-Za-z_][\w.]*)\]|(?<prop>[A-Za-z_][\w.]*))\s*(?<op>=|like(?=[\s'?]))\s*(?<value>.*?)\s*$",
            RegexOptions.IgnoreCase | RegexOptions.Singleline);

        readonly string[] path;
        readonly bool like;
        readonly object value;

        CriteriaOperator(string property, bool like, object value)
        {
            path = property.Split('.');
            this.like = like;
            this.value = value;
        }

        // The value is a number (optional L suffix), a single-quoted string ('' for a quote) or ? for the next parameter.
        public static CriteriaOperator Parse(string text, params object[] parameters)
        {
            Match m = Syntax.Match(text ?? "");
            if (!m.Success)
                throw new FormatException($"Cannot parse the criteria \"{text}\".");
            string v = m.Groups["value"].Value;
            object value;
            if (v == "?")
            {
                if (parameters == null || parameters.Length != 1)
                    throw new FormatException($"The criteria \"{text}\" needs exactly one parameter.");
                value = parameters[0] is string ? parameters[0] : Convert.ToInt64(parameters[0], CultureInfo.InvariantCulture);
            }
            else if (Regex.IsMatch(v, @"^'([^']|'')*'$"))
                value = v.Substring(1, v.Length - 2).Replace("''", "'");
            else if (Regex.IsMatch(v, @"^-?\d+[Ll]?$"))
                value = long.Parse(v.TrimEnd('L', 'l'), CultureInfo.InvariantCulture);
            else
                throw new FormatException($"Cannot parse the value in the criteria \"{text}\".");
            return new CriteriaOperator(m.Groups["prop"].Value, m.Groups["op"].Value != "=", value);
        }

        // Whether the object's property meets the comparison; an enum compares by its number (or by its name with a string).
        public bool Fit(object obj)
        {
            object current = obj;
            foreach (string name in path)
            {
                if (current == null) return false;
                PropertyInfo p = current.GetType().GetProperty(name, BindingFlags.Public | BindingFlags.Instance);
                if (p == null)
                    throw new InvalidOperationException($"{obj.GetType().FullName} has no property {string.Join(".", path)}.");
                current = p.GetValue(current);
            }
            if (current == null) return false;
            if (like)
            {
                string pattern = "^" + string.Join(".*", Array.ConvertAll(Convert.ToString(value, CultureInfo.InvariantCulture).Split('%'), Regex.Escape)) + "$";
                return Regex.IsMatch(Convert.ToString(current, CultureInfo.InvariantCulture), pattern, RegexOptions.Singleline);
            }
            if (value is string s)
                return s == Convert.ToString(current, CultureInfo.InvariantCulture);
            if (current is string || !(current is IConvertible))
                return false;
            try
            {
                return Convert.ToDecimal(current, CultureInfo.InvariantCulture) == (long)value;
            }
            catch (Exception e) when (e is FormatException || e is InvalidCastException || e is OverflowException)
            {
                return false;
            }
        }

        public override string ToString() => $"[{string.Join(".", path)}] {(like ? "like" : "=")} {(value is string s ? "'" + s.Replace("'", "''") + "'" : value + "L")}";
    }
}
