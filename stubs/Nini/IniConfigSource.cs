// Stand-in for the Nini configuration library (Nini.Config.IniConfigSource and its configs), which is not
// served as a package: only the members ImportTool's Settings and Program call. Reading and writing the
// INI text is handed on to the ini-parser-netstandard package.
using System.Globalization;
using System.IO;
using IniParser.Model;
using IniParser.Model.Configuration;
using IniParser.Parser;

namespace Nini.Config
{
    /// <summary>
    /// INI configuration source: the sections of an INI document as configs.
    /// </summary>
    public class IniConfigSource
    {
        #region fields

        private readonly IniData data;

        #endregion

        #region constructors

        /// <summary>
        /// Reads the INI text of the reader.
        /// </summary>
        /// <param name="reader">reader of the INI text</param>
        public IniConfigSource(TextReader reader)
        {
            var configuration = new IniParserConfiguration
            {
                AllowDuplicateKeys = true,
                OverrideDuplicateKeys = true,
                AllowDuplicateSections = true
            };
            data = new IniDataParser(configuration).Parse(reader.ReadToEnd());
            Configs = new ConfigCollection(data);
        }

        #endregion

        #region properties

        /// <summary>
        /// Gets the configs (sections) of this source
        /// </summary>
        public ConfigCollection Configs { get; }

        #endregion

        #region methods

        /// <summary>
        /// Replaces the references ${key} (same section) and ${section|key} in every value by the value they name.
        /// A reference to a missing section or key stays as it is.
        /// </summary>
        public void ExpandKeyValues()
        {
            foreach (SectionData section in data.Sections)
            {
                foreach (KeyData key in section.Keys)
                {
                    string value = key.Value ?? "";
                    int start = 0, open;
                    while ((open = value.IndexOf("${", start)) >= 0)
                    {
                        int close = value.IndexOf('}', open + 2);
                        if (close < 0)
                            break;
                        string[] name = value.Substring(open + 2, close - open - 2).Split('|');
                        KeyDataCollection keys = name.Length > 1 ? data.Sections[name[0]] : section.Keys;
                        string found = keys == null ? null : keys[name[name.Length - 1]];
                        if (found == null)
                        {
                            start = close + 1;
                            continue;
                        }
                        value = value.Substring(0, open) + found + value.Substring(close + 1);
                        start = open + found.Length;
                    }
                    key.Value = value;
                }
            }
        }

        /// <summary>
        /// Writes the configs as INI text to the file.
        /// </summary>
        /// <param name="path">path of the INI file</param>
        public void Save(string path)
        {
            System.IO.File.WriteAllText(path, data.ToString());
        }

        #endregion
    }

    /// <summary>
    /// The configs of a source by name.
    /// </summary>
    public class ConfigCollection
    {
        private readonly IniData data;

        internal ConfigCollection(IniData data)
        {
            this.data = data;
        }

        /// <summary>
        /// Gets the config of the section; a section the file lacks is added empty, so its
        /// values fall back to their defaults and values set in it are saved.
        /// </summary>
        /// <param name="name">section name</param>
        public IniConfig this[string name]
        {
            get
            {
                if (!data.Sections.ContainsSection(name))
                    data.Sections.AddSection(name);
                return new IniConfig(data.Sections.GetSectionData(name));
            }
        }
    }

    /// <summary>
    /// One section of an INI source.
    /// </summary>
    public class IniConfig
    {
        private readonly SectionData section;

        internal IniConfig(SectionData section)
        {
            this.section = section;
        }

        /// <summary>
        /// Gets the value of the key, or the default when the key is missing.
        /// </summary>
        public string Get(string key, string defaultValue)
        {
            return section.Keys[key] ?? defaultValue;
        }

        /// <summary>
        /// Gets the value of the key as an integer, or the default when the key is missing.
        /// </summary>
        public int GetInt(string key, int defaultValue)
        {
            string text = section.Keys[key];
            return text == null ? defaultValue : int.Parse(text, CultureInfo.InvariantCulture);
        }

        /// <summary>
        /// Gets the value of the key (true or false) as a boolean, or the default when the key is missing.
        /// </summary>
        public bool GetBoolean(string key, bool defaultValue)
        {
            string text = section.Keys[key];
            return text == null ? defaultValue : bool.Parse(text);
        }

        /// <summary>
        /// Sets the value of the key, adding the key when it is missing.
        /// </summary>
        public void Set(string key, object value)
        {
            if (!section.Keys.ContainsKey(key))
                section.Keys.AddKey(key);
            section.Keys[key] = value.ToString();
        }
    }
}
