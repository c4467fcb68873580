/*
 * Pulls a two-column block from a named worksheet through Excel interop and groups it by its first
 * column. Read copies rows 2 to lastRow of columns A and B into a string array and pairs it with a
 * flag that is always true. Generate takes that array and maps each column-A value to its column-B
 * values.
 */
using Microsoft.Office.Interop.Excel;
using System;
using System.Collections.Generic;

namespace FormatExcel
{
    public class ReadExcel
    {

        /// <summary>
        /// Reads rows 2 through lastRow of columns A and B;
        /// row 1 is treated as a header.
        /// </summary>
        public static Tuple<bool,string[,]> Read(string fileName, int lastRow, string sheetName)
        {
            var excelApp = new Microsoft.Office.Interop.Excel.Application();

            var book = excelApp.Workbooks.Open(fileName);

            Worksheet sheet = book.Worksheets[sheetName];

            var range = sheet.Range[sheet.Cells[2, 1], sheet.Cells[lastRow, 2]];

            // Sized lastRow rows although the range holds lastRow-1, so the last row stays null and
            // is later skipped.
            string[,] rows = new string[lastRow, 2];

            // Value2 is a 1-based array, hence the minus one below; empty cells come back null and
            // stay null.
            object[,] values = range.Value2;


            for (int i = 1; i <= values.GetLength(0); i++)
            {
                for (int j = 1; j <= values.GetLength(1); j++)
                {
                    rows[i-1, j - 1] = values[i, j]?.ToString();
                }
            }

            book.Close(false);

            excelApp.Quit();

            return new Tuple<bool, string[,]>(true, rows);
        }
    }

    public class GenerateExcel
    {
        public static Dictionary<string,List<string>>  Generate(string[,] rows)
        {
            var dictRes = new Dictionary<string, List<string>>();

            for (var i = 0; i < rows.GetLength(0); i++)
            {
                // Rows with no key are dropped, but repeated values are kept, so (X,1),(Y,2),(X,3)
                // gives X:[1,3] and Y:[2].
                if (rows[i, 0] == null)
                {
                    continue;
                }

                if (!dictRes.ContainsKey(rows[i, 0]))
                {
                    dictRes.Add(rows[i, 0], new List<string>());
                }

                dictRes[rows[i, 0]].Add(rows[i, 1]);
                
            }

            return dictRes;
        }
    }
}
