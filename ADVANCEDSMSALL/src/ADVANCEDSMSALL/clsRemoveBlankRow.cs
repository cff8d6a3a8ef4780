/*
 * Filters a table of contacts into a new two-column table of Name and MobileNo, keeping only rows
 * whose mobile text has an accepted length or a comma-separated form; the Importer passes its
 * OleDb result through Remove before copying rows into the grid.
 */
using System;
using System.Data;

namespace ADVANCEDSMSALL
{
   internal class clsRemoveBlankRow
    {
   
       DataTable dtFinal = new DataTable();
       public DataTable Remove(DataTable dt)
       {
           try
           {
               dtFinal = new DataTable();   // a table of its own for each call
               dtFinal.Columns.Add("Name");
               dtFinal.Columns.Add("MobileNo");

               // Columns are read by position, not by name: column 0 is the name and column 1 the
               // mobile text. A table with fewer than two columns makes the indexer throw, and the
               // catch then returns null.
               for (int i = 0; i < dt.Rows.Count; i++)
               {
                   string Mob = dt.Rows[i][1].ToString();
                   string Name = dt.Rows[i][0].ToString();
                   if (Mob.Trim() != "")
                   {

                       // Only values of exactly 10 or 13 characters are kept as given, e.g.
                       // 9876543210 or +919876543210; lengths 11 and 12, and anything under 10,
                       // are dropped. Length is measured on the untrimmed text.
                       if (Mob.Length == 10)
                       {
                           DataRow dr = dtFinal.NewRow();
                           dr["Name"] = Name;
                           dr["MobileNo"] = Mob;
                           dtFinal.Rows.Add(dr);
                       }
                       else if (Mob.Length > 10)
                       {
                           if (Mob.Length == 13)
                           {
                               DataRow dr = dtFinal.NewRow();
                               dr["Name"] = Name;
                               dr["MobileNo"] = Mob;
                               dtFinal.Rows.Add(dr);
                           }
                           else if (Mob.Length > 13)
                           {
                               // A longer value is kept only if it holds a comma, and then only
                               // its first part: "9876543210,9123456789" gives 9876543210, with no
                               // length check on that part.
                               if (Mob.Contains(","))
                               {
                                   string[] arr = Mob.Split(',');
                                   string firstNumber = arr[0];
                                   DataRow dr = dtFinal.NewRow();
                                   dr["Name"] = Name;
                                   dr["MobileNo"] = firstNumber;
                                   dtFinal.Rows.Add(dr);
                               }
                           }
                       }



                   }
               }
               return dtFinal;
           }
           catch {
               // Any exception yields null rather than a partly filled table.
               return null;
           }
       }
    }
}
