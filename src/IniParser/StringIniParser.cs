using System.IO;
using System.Text;

namespace IniParser
{
    /// <summary>
    /// This class encapsulates all needed to parse a string into 
    /// a <see cref="IniData"/> instance and write a <see cref="IniData"/> instance
    /// into a string.
    /// </summary>
    public class StringIniParser : StreamIniDataParser
    {
        /// <summary>
        /// Parses a string containing ini data into a <see cref="IniData"/>
        /// instance.
        /// </summary>
        /// <param name="dataStr">The string containing ini data.</param>
        public IniData ParseString(string dataStr)
        {
            // Uses strict, non-relaxed rules.
            return ParseString(dataStr, false);
        }

        /// <summary>
        /// Parses a string containing ini data into a <see cref="IniData"/>
        /// instance.
        /// </summary>
        /// <param name="dataStr">The string containing ini data</param>
        /// <param name="relaxedIniRead">Indicates if the parsing must be done using
        /// relaxed rules or not.</param>
        public IniData ParseString(string dataStr, bool relaxedIniRead)
        {
            // The string is encoded to UTF-8 bytes in a read-only stream, which StreamReader
            // decodes as UTF-8.
            using (MemoryStream ms = new MemoryStream(Encoding.UTF8.GetBytes(dataStr), false))
            {
                using (StreamReader sr = new StreamReader(ms))
                {
                    // Returning inside using still disposes the reader and stream after ReadData
                    // completes.
                    return ReadData(sr, relaxedIniRead);
                }
            }
        }

        /// <summary>
        /// Writes the ini data to a string.
        /// </summary>
        /// <param name="iniData"><see cref="IniData"/> instance to write to the string.</param>
        public string WriteString(IniData iniData)
        {
            using (MemoryStream ms = new MemoryStream())
            {
                using (StreamWriter sw = new StreamWriter(ms))
                {
                    WriteData(sw, iniData);
                    // Without Flush, text still buffered in the writer would be missing from the
                    // stream.
                    sw.Flush();

                    // StreamWriter writes UTF-8 by default, so decoding the whole buffer as UTF-8
                    // round-trips the text.
                    return Encoding.UTF8.GetString(ms.ToArray(), 0, (int)ms.Length);
                }
            }
        }
    }
}
