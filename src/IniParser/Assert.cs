using System;

namespace IniParser
{
    internal static class Assert
    {
        /// <summary>
        /// Asserts the string has no blank spaces
        /// </summary>
        /// <param name="s"></param>
        /// <returns>true if the string has no spaces, false otherwise</returns>
        internal static bool StringHasNoBlankSpaces(string s)
        {
            // Only the space character counts; tabs and other whitespace pass. A null string
            // throws.
            return ! s.Contains(" ");
            
        }
    }

}
