using System.Data;
using System.Linq;
using ADVANCEDSMSALL;
using Xunit;

namespace Tests.ImportExport
{
    /// <summary>
    /// clsRemoveBlankRow, which the Excel/Access import runs on the rows it reads.
    /// </summary>
    public class RemoveBlankRowTests
    {
        [Fact]
        public void Keeps_10_and_13_characters_cuts_longer_values_at_a_comma_and_drops_the_rest()
        {
            DataTable dt = new DataTable();
            dt.Columns.Add("Name");
            dt.Columns.Add("Mobile");
            foreach (string mobile in new[] { "9876543210", "+919876543210", "9876543210,9123456789", "", "   ",
                "98765432101", "9876543210 ", "98765432109876", " 987654321" })
                dt.Rows.Add("N" + dt.Rows.Count, mobile);

            DataTable kept = new clsRemoveBlankRow().Remove(dt);

            Assert.Equal(new[] { "N0 9876543210", "N1 +919876543210", "N2 9876543210", "N8  987654321" },
                kept.Rows.Cast<DataRow>().Select(r => r["Name"] + " " + r["MobileNo"]));
        }

        [Fact]
        public void Gives_null_for_a_table_without_a_mobile_column()
        {
            DataTable dt = new DataTable();
            dt.Columns.Add("Name");
            dt.Rows.Add("Asha");
            Assert.Null(new clsRemoveBlankRow().Remove(dt));
        }
    }
}
