namespace IniParser
{
    /// <summary>
    /// Implements methods to load ini data from a string into
    /// an <see cref="IniData"/> instance.
    /// </summary>
    public class FileIniDataParser : StreamIniDataParser
    {
      public FileIniDataParser(){}

        public IniData LoadString(string fileContent) {
          // Passes false for the second flag, as non-relaxed StringIniParser.ParseString does.
          return this.ReadData(fileContent, false);

        }



    }
}
