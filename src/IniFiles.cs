using System;
using System.Collections.Generic;
using System.IO;
using System.Text;

namespace Agent
{
    /// <summary>
    /// Reads and writes one INI file, UTF-8, on every call. Section and key names match in any
    /// case; a write changes or adds its one key and keeps every other line of the file.
    /// </summary>
    public class IniFiles
    {
        private string m_fileName;

        /// <summary>
        /// Creates an empty file when it is missing.
        /// </summary>
        public IniFiles(string fileName) : this(fileName, true)
        {
        }

        /// <summary>
        /// With create false a missing file stays missing: reads give their defaults and the
        /// first write creates it.
        /// </summary>
        public IniFiles(string fileName, bool create)
        {
            m_fileName = fileName;
            if (create && !File.Exists(m_fileName))
            {
                File.WriteAllText(m_fileName, "", new UTF8Encoding(false));
            }
        }

        public string ReadString(string section, string key, string defaultValue)
        {
            List<string> lines = ReadLines();
            int sectionEnd;
            int line = FindKey(lines, section, key, out sectionEnd);
            if (line < 0)
            {
                return defaultValue;
            }
            return lines[line].Substring(lines[line].IndexOf('=') + 1).Trim();
        }

        public void WriteString(string section, string key, string value)
        {
            List<string> lines = ReadLines();
            int sectionEnd;
            int line = FindKey(lines, section, key, out sectionEnd);
            if (line >= 0)
            {
                lines[line] = key + "=" + value;
            }
            else if (sectionEnd >= 0)
            {
                lines.Insert(sectionEnd, key + "=" + value);
            }
            else
            {
                lines.Add("[" + section + "]");
                lines.Add(key + "=" + value);
            }
            File.WriteAllLines(m_fileName, lines.ToArray(), new UTF8Encoding(false));
        }

        public int ReadInteger(string section, string key, int defaultValue)
        {
            int value;
            return int.TryParse(ReadString(section, key, ""), out value) ? value : defaultValue;
        }

        public void WriteInteger(string section, string key, int value)
        {
            WriteString(section, key, value.ToString());
        }

        public bool ReadBool(string section, string key, bool defaultValue)
        {
            bool value;
            return bool.TryParse(ReadString(section, key, ""), out value) ? value : defaultValue;
        }

        public void WriteBool(string section, string key, bool value)
        {
            WriteString(section, key, value.ToString());
        }

        private List<string> ReadLines()
        {
            if (!File.Exists(m_fileName))
            {
                return new List<string>();
            }
            return new List<string>(File.ReadAllLines(m_fileName, Encoding.UTF8));
        }

        /// <summary>
        /// Returns the line of the key in the section, or -1. sectionEnd is where a new key of the
        /// section goes (after its last non-blank line), or -1 when the section is missing.
        /// </summary>
        private static int FindKey(List<string> lines, string section, string key, out int sectionEnd)
        {
            sectionEnd = -1;
            bool inSection = false;
            for (int i = 0; i < lines.Count; i++)
            {
                string text = lines[i].Trim();
                if (text.StartsWith("[") && text.EndsWith("]"))
                {
                    if (inSection)
                    {
                        return -1;
                    }
                    inSection = string.Compare(text.Substring(1, text.Length - 2).Trim(), section, StringComparison.OrdinalIgnoreCase) == 0;
                    if (inSection)
                    {
                        sectionEnd = i + 1;
                    }
                    continue;
                }
                if (!inSection || text.Length == 0)
                {
                    continue;
                }
                sectionEnd = i + 1;
                int equals = text.IndexOf('=');
                if (equals > 0 && string.Compare(text.Substring(0, equals).Trim(), key, StringComparison.OrdinalIgnoreCase) == 0)
                {
                    return i;
                }
            }
            return -1;
        }
    }
}
