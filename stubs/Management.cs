// Stand-in for WMI (System.Management), which Mono does not implement. It describes one machine
// from wmi.txt in the program's folder, one instance a line: Class|Name=Value|Name=Value...
// IPAddress, DefaultIPGateway and DNSServerSearchOrder are comma-separated lists, Index is a
// UInt32, AdapterTypeID and NetConnectionStatus UInt16, IPEnabled Boolean, the rest strings; a
// property not on the line is null. It evaluates the WQL the agent sends:
// SELECT * FROM Class [WHERE ...] with AND, OR, parentheses, =, <>, IS [NOT] NULL.
using System;
using System.Collections.Generic;
using System.Globalization;
using System.IO;
using System.Text;

namespace System.Management
{
    public class SelectQuery
    {
        public string QueryString;

        public SelectQuery(string queryString)
        {
            QueryString = queryString;
        }
    }

    public class ManagementObject
    {
        internal string ClassName;
        private Dictionary<string, object> m_properties = new Dictionary<string, object>(StringComparer.OrdinalIgnoreCase);

        /// <summary>
        /// A property that the line does not carry gives null in this stub, whereas WMI throws a
        /// ManagementException for a name the class does not define.
        /// </summary>
        public object this[string propertyName]
        {
            get
            {
                object value;
                m_properties.TryGetValue(propertyName, out value);
                return value;
            }
        }

        internal static ManagementObject Parse(string line)
        {
            string[] fields = line.Split('|');
            ManagementObject obj = new ManagementObject();
            obj.ClassName = fields[0].Trim();
            for (int i = 1; i < fields.Length; i++)
            {
                int equals = fields[i].IndexOf('=');
                if (equals <= 0)
                {
                    continue;
                }
                string name = fields[i].Substring(0, equals).Trim();
                string text = fields[i].Substring(equals + 1).Trim();
                switch (name)
                {
                    case "IPAddress":
                    case "DefaultIPGateway":
                    case "DNSServerSearchOrder":
                        obj.m_properties[name] = text.Length == 0 ? new string[0] : text.Split(',');
                        break;
                    case "Index":
                        obj.m_properties[name] = UInt32.Parse(text, CultureInfo.InvariantCulture);
                        break;
                    case "AdapterTypeID":
                    case "NetConnectionStatus":
                        obj.m_properties[name] = UInt16.Parse(text, CultureInfo.InvariantCulture);
                        break;
                    case "IPEnabled":
                        obj.m_properties[name] = Boolean.Parse(text);
                        break;
                    default:
                        obj.m_properties[name] = text;
                        break;
                }
            }
            return obj;
        }
    }

    public class ManagementObjectSearcher
    {
        private string m_queryString;

        public ManagementObjectSearcher(string queryString)
        {
            m_queryString = queryString;
        }

        public ManagementObjectSearcher(SelectQuery query) : this(query.QueryString)
        {
        }

        /// <summary>
        /// Returns a List rather than a ManagementObjectCollection. A query it cannot parse throws
        /// a FormatException from here, whereas WMI throws a ManagementException.
        /// </summary>
        public List<ManagementObject> Get()
        {
            WqlQuery query = new WqlQuery(m_queryString);
            List<ManagementObject> found = new List<ManagementObject>();
            string file = Path.Combine(AppDomain.CurrentDomain.BaseDirectory, "wmi.txt");
            if (!File.Exists(file))
            {
                return found;
            }
            foreach (string line in File.ReadAllLines(file, Encoding.UTF8))
            {
                if (line.Trim().Length == 0)
                {
                    continue;
                }
                ManagementObject obj = ManagementObject.Parse(line);
                if (string.Compare(obj.ClassName, query.ClassName, StringComparison.OrdinalIgnoreCase) == 0 && query.Where(obj))
                {
                    found.Add(obj);
                }
            }
            return found;
        }
    }

    /// <summary>
    /// One parsed query. A query it cannot parse throws, as WMI does.
    /// </summary>
    internal class WqlQuery
    {
        public string ClassName;
        public Func<ManagementObject, bool> Where = obj => true;

        private List<string> m_tokens = new List<string>();
        private int m_next;

        public WqlQuery(string text)
        {
            Tokenize(text);
            Expect("SELECT");
            Expect("*");
            Expect("FROM");
            ClassName = Identifier();
            if (Accept("WHERE"))
            {
                Where = Or();
            }
            if (m_next < m_tokens.Count)
            {
                throw Invalid();
            }
        }

        private Func<ManagementObject, bool> Or()
        {
            Func<ManagementObject, bool> left = And();
            while (Accept("OR"))
            {
                Func<ManagementObject, bool> first = left, second = And();
                left = obj => first(obj) || second(obj);
            }
            return left;
        }

        private Func<ManagementObject, bool> And()
        {
            Func<ManagementObject, bool> left = Condition();
            while (Accept("AND"))
            {
                Func<ManagementObject, bool> first = left, second = Condition();
                left = obj => first(obj) && second(obj);
            }
            return left;
        }

        private Func<ManagementObject, bool> Condition()
        {
            if (Accept("("))
            {
                Func<ManagementObject, bool> inner = Or();
                Expect(")");
                return inner;
            }
            string name = Identifier();
            if (Accept("IS"))
            {
                bool not = Accept("NOT");
                Expect("NULL");
                return obj => (obj[name] == null) != not;
            }
            // Only = and <> are handled; other WQL operators such as <, >, != and LIKE make this
            // stub throw, though WMI accepts them.
            bool equal = Accept("=");
            if (!equal)
            {
                Expect("<>");
            }
            string literal = Literal();
            return obj => obj[name] != null &&
                (string.Compare(Convert.ToString(obj[name], CultureInfo.InvariantCulture), literal, StringComparison.OrdinalIgnoreCase) == 0) == equal;
        }

        private string Literal()
        {
            string token = Take();
            // Only single-quoted strings are read, with no escapes; Tokenize refuses a
            // double-quoted string, which WQL also accepts.
            if (token.StartsWith("'"))
            {
                return token.Substring(1, token.Length - 2);
            }
            if (string.Compare(token, "TRUE", StringComparison.OrdinalIgnoreCase) == 0 || string.Compare(token, "FALSE", StringComparison.OrdinalIgnoreCase) == 0)
            {
                return token;
            }
            double number;
            if (!double.TryParse(token, NumberStyles.Float, CultureInfo.InvariantCulture, out number))
            {
                throw Invalid();
            }
            return token;
        }

        private string Identifier()
        {
            string token = Take();
            if (!(char.IsLetter(token[0]) || token[0] == '_'))
            {
                throw Invalid();
            }
            return token;
        }

        private bool Accept(string token)
        {
            if (m_next < m_tokens.Count && string.Compare(m_tokens[m_next], token, StringComparison.OrdinalIgnoreCase) == 0)
            {
                m_next++;
                return true;
            }
            return false;
        }

        private void Expect(string token)
        {
            if (!Accept(token))
            {
                throw Invalid();
            }
        }

        private string Take()
        {
            if (m_next >= m_tokens.Count)
            {
                throw Invalid();
            }
            return m_tokens[m_next++];
        }

        private void Tokenize(string text)
        {
            int i = 0;
            while (i < text.Length)
            {
                char c = text[i];
                int start = i;
                if (char.IsWhiteSpace(c))
                {
                    i++;
                    continue;
                }
                if (c == '\'')
                {
                    i = text.IndexOf('\'', i + 1);
                    if (i < 0)
                    {
                        throw Invalid();
                    }
                    i++;
                }
                else if (c == '<' && i + 1 < text.Length && text[i + 1] == '>')
                {
                    i += 2;
                }
                else if ("=()*".IndexOf(c) >= 0)
                {
                    i++;
                }
                else if (char.IsLetterOrDigit(c) || c == '_' || c == '-' || c == '.')
                {
                    while (i < text.Length && (char.IsLetterOrDigit(text[i]) || text[i] == '_' || text[i] == '-' || text[i] == '.'))
                    {
                        i++;
                    }
                }
                else
                {
                    throw Invalid();
                }
                m_tokens.Add(text.Substring(start, i - start));
            }
        }

        private Exception Invalid()
        {
            return new FormatException("Invalid query");
        }
    }
}
