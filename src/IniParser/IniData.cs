using System.Collections.Generic;

namespace IniParser
{
    /// <summary>
    /// Represents all the data from an INI file: its sections, in the order they were read.
    /// </summary>
    public class IniData
    {
        /// <summary>
        /// Field that holds the sections, in order.
        /// </summary>
        private List<SectionData> _sections = new List<SectionData>();

        /// <summary>
        /// Gets the sections, in the order they were read.
        /// </summary>
        public IEnumerable<SectionData> Sections
        {
            get { return _sections; }
        }

        /// <summary>
        /// Gets the keys of the named section, or null when there is no such section.
        /// </summary>
        public KeyDataCollection this[string sectionName]
        {
            get
            {
                SectionData section = GetSection(sectionName);
                return section == null ? null : section.Keys;
            }
        }

        internal SectionData GetSection(string sectionName)
        {
            return _sections.Find(s => s.SectionName == sectionName);
        }

        internal void AddSection(SectionData section)
        {
            _sections.Add(section);
        }
    }
}
