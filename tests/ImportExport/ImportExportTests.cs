using System;
using System.Data;
using System.IO;
using System.Linq;
using System.Runtime.ExceptionServices;
using System.Threading;
using System.Windows.Forms;
using ImporterAndExporter;
using Xunit;

namespace Tests.ImportExport
{
    /// <summary>
    /// The import wizard's text and XML steps (the Importer calls TextFileImporter and frmSelection
    /// make) and the export as ImportExport hands it to the Exporter, on grids like frmMain's.
    /// </summary>
    public class ImportExportTests
    {
        // On a thread of its own, as frmMain's test does, with the grid on a form (for its bindings).
        static void OnGrid(Action<DataGridView> body)
        {
            Exception failure = null;
            Thread thread = new Thread(() =>
            {
                try
                {
                    using (Form form = new Form())
                    {
                        DataGridView grid = new DataGridView();
                        form.Controls.Add(grid);
                        grid.Columns.Add("PersonName", "Name");
                        grid.Columns.Add("MobileNo", "Mobile No");
                        body(grid);
                    }
                }
                catch (Exception e) { failure = e; }
            });
            thread.SetApartmentState(ApartmentState.STA);
            thread.Start();
            thread.Join();
            if (failure != null) ExceptionDispatchInfo.Capture(failure).Throw();
        }

        static string File(string name, string text)
        {
            string path = Path.Combine(Path.GetTempPath(), Guid.NewGuid().ToString("N") + name);
            if (text != null) System.IO.File.WriteAllText(path, text);
            return path;
        }

        static string[][] Rows(DataGridView grid)
        {
            return grid.Rows.Cast<DataGridViewRow>().Where(r => !r.IsNewRow)
                .Select(r => r.Cells.Cast<DataGridViewCell>().Select(c => (string)c.Value).ToArray()).ToArray();
        }

        [Fact]
        public void Text_import_splits_lines_and_commas_and_takes_a_line_without_comma_as_a_number()
        {
            // What TextFileImporter passes for ENTER and ",", name column 1, mobile column 2.
            string path = File(".txt", "Asha,9876543210\r\n\r\n9988776655\r\n");
            OnGrid(grid =>
            {
                new Importer().ImportTextFile(grid, path, Environment.NewLine, ",", 1, 2);
                Assert.Equal(new[] { "PersonName", "MobileNo" }, grid.Columns.Cast<DataGridViewColumn>().Select(c => c.Name));
                Assert.Equal(new[] { new[] { "Asha", "9876543210" }, new[] { "", "9988776655" } }, Rows(grid));
            });
        }

        [Fact]
        public void Text_import_keeps_empty_fields_in_place_and_leaves_a_missing_mobile_column_empty()
        {
            string path = File(".txt", "Ann,,9876543210\nBob,9123456789\n");
            OnGrid(grid =>
            {
                new Importer().ImportTextFile(grid, path, "\n", ",", 1, 3);
                Assert.Equal(new[] { new[] { "Ann", "9876543210" }, new[] { "Bob", null } }, Rows(grid));
            });
        }

        [Fact]
        public void Text_import_without_a_row_separator_throws_and_leaves_the_grid_as_it_was()
        {
            string path = File(".txt", "Asha,9876543210\n");
            OnGrid(grid =>
            {
                grid.Rows.Add("Ravi", "9123456789");
                Assert.Throws<ArgumentNullException>(() => new Importer().ImportTextFile(grid, path, "", ",", 1, 2));
                Assert.Equal(new[] { new[] { "Ravi", "9123456789" } }, Rows(grid));
            });
        }

        [Fact]
        public void Xml_import_shows_the_table_written_with_its_schema()
        {
            DataTable table = new DataTable("Contacts");
            table.Columns.Add("PersonName");
            table.Columns.Add("MobileNo");
            table.Rows.Add("Meena", "9876500001");
            string path = File(".xml", null);
            table.WriteXml(path, XmlWriteMode.WriteSchema);
            OnGrid(grid =>
            {
                new Importer().ImportXML(path, grid);
                Assert.Equal("Contacts", ((DataTable)grid.DataSource).TableName);
                Assert.Equal(new[] { new[] { "Meena", "9876500001" } }, Rows(grid));
            });
        }

        [Fact]
        public void Text_export_writes_a_line_per_row_and_skips_the_new_row()
        {
            string path = File(".txt", null);
            OnGrid(grid =>
            {
                grid.Rows.Add("Asha", "9876543210");
                grid.Rows.Add("Ravi", null);
                grid.Rows.Add(null, "9988776655");
                new ImporterAndExporter.ImportExport().Export(grid, path);
            });
            Assert.Equal("Asha,9876543210\r\nRavi,\r\n,9988776655\r\n", System.IO.File.ReadAllText(path));
        }

        [Fact]
        public void Excel_export_hands_the_headers_and_cells_to_Excel()
        {
            string path = File(".xls", null);
            OnGrid(grid =>
            {
                grid.AllowUserToAddRows = false;
                grid.Rows.Add("Asha", "9876543210");
                new ImporterAndExporter.ImportExport().Export(grid, path);
            });
            // The Excel stand-in saves the cells as tab-separated text.
            Assert.Equal("Name\tMobile No\r\nAsha\t9876543210\r\n", System.IO.File.ReadAllText(path));
        }

        [Fact]
        public void Excel_import_stops_at_OleDb_on_Mono_and_leaves_the_grid_as_it_was()
        {
            string path = File(".xls", "");
            OnGrid(grid =>
            {
                grid.Rows.Add("Ravi", "9123456789");
                Assert.Throws<NotSupportedException>(() => new Importer().ImportMe(grid, path, "[Sheet1]", "[Name]", "[Mobile No]"));
                Assert.Equal(new[] { new[] { "Ravi", "9123456789" } }, Rows(grid));
                // An .xlsx goes to the ACE provider with its own path.
                string xlsx = File(".xlsx", "");
                Assert.Contains("Data Source=" + xlsx + ";", Assert.Throws<NotSupportedException>(() => new Importer().ImportMe(grid, xlsx, "[Sheet1]", "[Name]", "[Mobile No]")).Message);
            });
            // No half-made OleDb object is left whose finalizer would end the process.
            GC.Collect();
            GC.WaitForPendingFinalizers();
        }

        [Fact]
        public void Access_export_creates_the_database_then_stops_at_OleDb_on_Mono()
        {
            string path = File(".mdb", null);
            OnGrid(grid => Assert.Throws<NotSupportedException>(() => new ImporterAndExporter.ImportExport().Export(grid, path)));
            Assert.True(System.IO.File.Exists(path));
            GC.Collect();
            GC.WaitForPendingFinalizers();
        }
    }
}
