using System.Collections.Generic;

namespace LogParserWeb.Core.Entity
{
    /// <summary>
    /// One page of grid data, named as jqGrid's default JSON reader expects it.
    /// </summary>
    public class JQGrid
    {
        public string page { get; set; }
        public string total { get; set; }
        public string records { get; set; }
        public List<JQGridRow> rows { get; private set; }

        public JQGrid()
        {
            rows = new List<JQGridRow>();
        }

        /// <summary>
        /// Adds a row of cells; rows are numbered from 1 within the page.
        /// </summary>
        public void AddRow(List<string> cell)
        {
            rows.Add(new JQGridRow { id = (rows.Count + 1).ToString(), cell = cell });
        }
    }

    public class JQGridRow
    {
        public string id { get; set; }
        public List<string> cell { get; set; }
    }
}
