using System.IO;
using System.Linq;

namespace renrovex
{
    /// <summary>
    /// Looks addresses up in Postcodes.txt, one address and its postcode a line.
    /// </summary>
    public class Search
    {
        public static readonly Search Instance = new Search();

        readonly string[] lines;

        Search()
        {
            using (var reader = new StreamReader(typeof(Search).Assembly.GetManifestResourceStream("Postcodes.txt")))
                lines = reader.ReadToEnd().Split('\n').Where(line => line.Trim() != "").ToArray();
        }

        /// <summary>
        /// One line "address postcode" for each address that contains the text; empty text gives "".
        /// </summary>
        public string GetAddressPostcode(string address)
        {
            if (string.IsNullOrEmpty(address))
                return "";
            return string.Join("\n", lines.Where(line => line.Substring(0, line.LastIndexOf(' ')).Contains(address)));
        }
    }
}
