// Stand-in for the WQL query processing of WMI (System.Management): parses "SELECT * | p1, p2 FROM class
// [WHERE p op value [AND ...]]" (op: =, <>, !=, LIKE with % and _; string compares ignore case, as in WQL),
// takes the class's instances from Win32Classes, keeps the matching ones and only the selected properties.
using System.Collections.Generic;
using System.Text.RegularExpressions;

namespace System.Management
{
    internal class WqlQuery
    {
        private static readonly Regex Select = new Regex(@"^\s*select\s+(?<props>.+?)\s+from\s+(?<cls>\w+)(\s+where\s+(?<where>.+?))?\s*$", RegexOptions.IgnoreCase | RegexOptions.Singleline);
        /// <summary>
        /// Terms can be joined only by AND, so WQL's OR, NOT, &lt;, &gt;, &lt;=, &gt;= and
        /// parentheses, which WMI accepts, make the query fail here with InvalidQuery.
        /// </summary>
        private static readonly Regex Term = new Regex(@"\G\s*(?<prop>\w+)\s*(?<op>=|<>|!=|like)\s*(?:'(?<val>[^']*)'|""(?<val>[^""]*)""|(?<val>[^\s']+))\s*(?:and\b|$)", RegexOptions.IgnoreCase);

        private string className;
        private List<string> selected;
        private readonly List<string[]> conditions = new List<string[]>();

        public static WqlQuery Parse(string query)
        {
            Match match = Select.Match(query ?? "");
            if (!match.Success)
                throw new ManagementException(ManagementStatus.InvalidQuery, "Invalid query");
            WqlQuery wql = new WqlQuery();
            wql.className = match.Groups["cls"].Value;
            string props = match.Groups["props"].Value.Trim();
            if (props != "*")
            {
                wql.selected = new List<string>();
                foreach (string prop in props.Split(','))
                    wql.selected.Add(prop.Trim());
            }
            if (match.Groups["where"].Success)
            {
                string where = match.Groups["where"].Value;
                int at = 0;
                while (at < where.Length)
                {
                    Match term = Term.Match(where, at);
                    if (!term.Success || term.Length == 0)
                        throw new ManagementException(ManagementStatus.InvalidQuery, "Invalid query");
                    wql.conditions.Add(new[] { term.Groups["prop"].Value, term.Groups["op"].Value.ToLowerInvariant(), term.Groups["val"].Value });
                    at = term.Index + term.Length;
                }
            }
            return wql;
        }

        public List<ManagementBaseObject> Run()
        {
            List<ManagementBaseObject> result = new List<ManagementBaseObject>();
            foreach (ManagementBaseObject instance in Win32Classes.Instances(className))
            {
                if (!Matches(instance))
                    continue;
                if (selected == null)
                {
                    result.Add(instance);
                    continue;
                }
                List<PropertyData> properties = new List<PropertyData>();
                foreach (string name in selected)
                    properties.Add(new PropertyData(Property(instance, name).Name, instance[name]));
                result.Add(new ManagementObject(className, properties));
            }
            return result;
        }

        private bool Matches(ManagementBaseObject instance)
        {
            foreach (string[] condition in conditions)
            {
                object value = Property(instance, condition[0]).Value;
                string text = value == null ? null : Convert.ToString(value, Globalization.CultureInfo.InvariantCulture);
                bool match;
                if (condition[1] == "like")
                {
                    // Only % and _ act as wildcards here; WQL's [ ] character sets are escaped, so
                    // they must match literally.
                    string pattern = "^" + Regex.Escape(condition[2]).Replace("%", ".*").Replace("_", ".") + "$";
                    match = text != null && Regex.IsMatch(text, pattern, RegexOptions.IgnoreCase | RegexOptions.Singleline);
                }
                else
                {
                    match = string.Equals(text, condition[2], StringComparison.OrdinalIgnoreCase);
                    if (condition[1] != "=")
                        match = !match;
                }
                if (!match)
                    return false;
            }
            return true;
        }

        /// <summary>A property the class does not have makes the query invalid, as in WMI.</summary>
        private static PropertyData Property(ManagementBaseObject instance, string name)
        {
            try
            {
                return instance.Properties[name];
            }
            catch (ManagementException)
            {
                throw new ManagementException(ManagementStatus.InvalidQuery, "Invalid query");
            }
        }
    }
}
