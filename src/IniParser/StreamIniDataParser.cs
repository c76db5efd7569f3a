using System.Collections.Generic;
using System.IO;

namespace IniParser
{
    /// <summary>
    /// Reads INI data from a stream or a string into an <see cref="IniData"/> instance,
    /// and writes an <see cref="IniData"/> instance to a stream.
    /// </summary>
    public class StreamIniDataParser
    {
        /// <summary>
        /// Reads the INI data of a stream.
        /// </summary>
        /// <param name="reader">Reader of the stream.</param>
        /// <param name="relaxedIniRead">Skips bad lines, and merges repeated sections and keys,
        /// instead of throwing.</param>
        public IniData ReadData(StreamReader reader, bool relaxedIniRead)
        {
            return ReadData(reader.ReadToEnd(), relaxedIniRead);
        }

        /// <summary>
        /// Reads INI data from a string.
        /// </summary>
        /// <param name="iniString">The INI text.</param>
        /// <param name="relaxedIniRead">Skips bad lines, and merges repeated sections and keys,
        /// instead of throwing.</param>
        public IniData ReadData(string iniString, bool relaxedIniRead)
        {
            IniData data = new IniData();
            SectionData current = null;
            List<string> comments = new List<string>();
            string[] lines = iniString.Split('\n');

            for (int i = 0; i < lines.Length; i++)
            {
                string line = lines[i].Trim();
                string error = null;

                if (line.Length == 0)
                    continue;

                if (line.StartsWith(";"))
                {
                    // Kept for the section that follows.
                    comments.Add(line.Substring(1));
                }
                else if (line.StartsWith("[") && line.EndsWith("]"))
                {
                    string name = line.Substring(1, line.Length - 2).Trim();
                    SectionData section = data.GetSection(name);
                    if (name.Length == 0 || !Assert.StringHasNoBlankSpaces(name))
                        error = "bad section name";
                    else if (section != null && !relaxedIniRead)
                        error = "repeated section";
                    else
                    {
                        if (section == null)
                        {
                            section = new SectionData(name);
                            data.AddSection(section);
                        }
                        section.Comments.AddRange(comments);
                        comments.Clear();
                        current = section;
                    }
                }
                else if (line.Contains("="))
                {
                    string key = line.Substring(0, line.IndexOf('=')).Trim();
                    if (current == null)
                        error = "key outside any section";
                    else if (key.Length == 0 || !Assert.StringHasNoBlankSpaces(key))
                        error = "bad key name";
                    else if (current.Keys.ContainsKey(key) && !relaxedIniRead)
                        error = "repeated key";
                    else
                        current.Keys[key] = line.Substring(line.IndexOf('=') + 1).Trim();
                }
                else
                {
                    error = "not a section, a key or a comment";
                }

                if (error != null && !relaxedIniRead)
                    throw new ParsingException(string.Format("Line {0}, {1}: {2}", i + 1, error, line));
            }
            return data;
        }

        /// <summary>
        /// Writes each section's comments, its name and its keys, with a blank line between sections.
        /// </summary>
        /// <param name="writer">Writer of the stream.</param>
        /// <param name="iniData">The data to write.</param>
        public void WriteData(StreamWriter writer, IniData iniData)
        {
            bool first = true;
            foreach (SectionData section in iniData.Sections)
            {
                if (!first)
                    writer.WriteLine();
                first = false;

                foreach (string comment in section.Comments)
                    writer.WriteLine(";" + comment);
                writer.WriteLine("[" + section.SectionName + "]");
                foreach (string key in section.Keys)
                    writer.WriteLine(key + " = " + section.Keys[key]);
            }
        }
    }
}
