/*
 * String constants naming the input formats. Each value equals its field name; for example, CSV
 * holds "CSV", so callers can pass these names wherever a format is expected as text. CSV, TSV,
 * XML, W3C and IIS also appear in OutputFormats with the same spelling.
 */
namespace LogParserWeb.Core
{
    public class InputFormats
    {
        public const string IISW3C = "IISW3C";
        public const string IIS = "IIS";
        public const string BIN = "BIN";
        public const string IISODBC = "IISODBC";
        public const string HTTPERR = "HTTPERR";
        public const string URLSCAN = "URLSCAN";
        public const string CSV = "CSV";
        public const string TSV = "TSV";
        public const string XML = "XML";
        public const string W3C = "W3C";
        public const string NCSA = "NCSA";
        public const string TEXTLINE = "TEXTLINE";
        public const string TEXTWORD = "TEXTWORD";
        public const string EVT = "EVT";
        public const string FS = "FS";
        public const string REG = "REG";
        public const string ADS = "ADS";
        public const string NETMON = "NETMON";
        public const string ETW = "ETW";
        public const string COM = "COM";
    }
}
