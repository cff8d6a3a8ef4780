// Stand-in for Microsoft.Office.Interop.Excel (the Excel host program through COM, which this
// machine lacks): the members the exporter calls. A worksheet keeps the cells it is given, and
// SaveAs writes them as a plain text file, one line per row, cells separated by tabs.
using System;
using System.Collections.Generic;
using System.IO;
using System.Text;

namespace Microsoft.Office.Interop.Excel
{
    public enum XlWBATemplate { xlWBATWorksheet = -4167 }

    public class Application
    {
        public Workbooks Workbooks { get; } = new Workbooks();
        public void Quit() { Workbooks.List.Clear(); }
    }

    public class ApplicationClass : Application { }

    public class Workbooks
    {
        internal List<Workbook> List = new List<Workbook>();
        public Workbook Add(object Template)
        {
            Workbook book = new Workbook();
            List.Add(book);
            return book;
        }
    }

    public class Workbook
    {
        public object ActiveSheet { get; } = new Worksheet();
    }

    public class Worksheet
    {
        internal Dictionary<int, Dictionary<int, string>> Cells = new Dictionary<int, Dictionary<int, string>>();

        public Range get_Range(object Cell1, object Cell2)
        {
            return new Range(this, Cell1.ToString(), Cell2 == null ? Cell1.ToString() : Cell2.ToString());
        }

        internal void Set(int row, int col, object value)
        {
            if (!Cells.ContainsKey(row)) Cells[row] = new Dictionary<int, string>();
            Cells[row][col] = value == null ? "" : value.ToString();
        }

        public void SaveAs(string Filename, object FileFormat, object Password, object WriteResPassword, object ReadOnlyRecommended,
            object CreateBackup, object AddToMru, object TextCodepage, object TextVisualLayout, object Local)
        {
            int rows = 0, cols = 0;
            foreach (KeyValuePair<int, Dictionary<int, string>> r in Cells)
            {
                rows = Math.Max(rows, r.Key);
                foreach (int c in r.Value.Keys) cols = Math.Max(cols, c);
            }
            StringBuilder sb = new StringBuilder();
            for (int r = 1; r <= rows; r++)
            {
                for (int c = 1; c <= cols; c++)
                {
                    string v;
                    if (c > 1) sb.Append('\t');
                    if (Cells.ContainsKey(r) && Cells[r].TryGetValue(c, out v)) sb.Append(v);
                }
                sb.Append("\r\n");
            }
            File.WriteAllText(Filename, sb.ToString());
        }
    }

    public class Range
    {
        readonly Worksheet sheet;
        readonly int top, left, bottom, right;

        internal Range(Worksheet sheet, string from, string to)
        {
            this.sheet = sheet;
            Parse(from, out top, out left);
            Parse(to, out bottom, out right);
        }

        // "B12" gives row 12, column 2.
        static void Parse(string address, out int row, out int col)
        {
            int i = 0;
            col = 0;
            while (i < address.Length && !char.IsDigit(address[i])) col = col * 26 + (char.ToUpper(address[i++]) - 'A' + 1);
            row = int.Parse(address.Substring(i));
        }

        // A two-dimensional array fills the cells from the top left corner; a single value fills
        // every cell of the range.
        public object Value2
        {
            set
            {
                Array a = value as Array;
                for (int r = top; r <= bottom; r++)
                    for (int c = left; c <= right; c++)
                    {
                        if (a == null) sheet.Set(r, c, value);
                        else if (a.Rank == 2 && r - top <= a.GetUpperBound(0) && c - left <= a.GetUpperBound(1))
                            sheet.Set(r, c, a.GetValue(r - top, c - left));
                    }
            }
        }
    }
}
