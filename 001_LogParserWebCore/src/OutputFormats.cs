/*
 * String constants naming the output formats; as in InputFormats, each value equals its field
 * name, e.g. DATAGRID holds "DATAGRID".
 */
namespace LogParserWeb.Core
{
    public class OutputFormats
    {
        public const string NAT = "NAT";
        public const string CSV = "CSV";
        public const string TSV = "TSV";
        public const string XML = "XML";
        public const string W3C = "W3C";
        public const string TPL = "TPL";
        public const string IIS = "IIS";
        public const string SQL = "SQL";
        public const string SYSLOG = "SYSLOG";
        public const string DATAGRID = "DATAGRID";
        public const string CHART = "CHART";
    }
}
