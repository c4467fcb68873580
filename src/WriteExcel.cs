/*
 * Writes grouped data to a new workbook through Excel interop and saves it in the Open XML
 * workbook format. Under a header row, each dictionary entry takes one row from row 2 on, with the
 * key in column A and its values joined in column B.
 */
using System;
using System.Collections.Generic;
using System.Linq;
using System.Text;

namespace FormatExcel
{
    public class WriteExcel
    {
        public static void   Write(Dictionary<string,List<string>>  result,string fileName)
        {

            var excelApp = new Microsoft.Office.Interop.Excel.Application();

            excelApp.DefaultSaveFormat = Microsoft.Office.Interop.Excel.XlFileFormat.xlOpenXMLWorkbook;

            var workbook =  excelApp.Workbooks.Add(Microsoft.Office.Interop.Excel.XlSheetType.xlWorksheet);

            Microsoft.Office.Interop.Excel.Worksheet worksheet = (Microsoft.Office.Interop.Excel.Worksheet)excelApp.ActiveSheet;

            excelApp.Visible = false;

            worksheet.Cells[1, 1] = "Customer";
            worksheet.Cells[1, 2] = "VSTEL";

            int rowIndex = 2;

            foreach (var item in result)
            {
                worksheet.Cells[rowIndex, 1] = item.Key;
                
                var sb = new StringBuilder();

                // Each value is followed by a comma, so [1,3] becomes "1,3," and a null value
                // leaves only its comma.
                foreach (var point in item.Value)
                {
                    sb.Append(point);
                    sb.Append(",");
                }

                worksheet.Cells[rowIndex, 2] = sb.ToString();

                // rowIndex advances once per key, so the sheet holds one row per key plus the
                // header.
                rowIndex += 1;

            }

            workbook.SaveAs(fileName, Microsoft.Office.Interop.Excel.XlFileFormat.xlOpenXMLWorkbook, Type.Missing, Type.Missing, false, false, Microsoft.Office.Interop.Excel.XlSaveAsAccessMode.xlNoChange, Microsoft.Office.Interop.Excel.XlSaveConflictResolution.xlLocalSessionChanges, Type.Missing, Type.Missing, Type.Missing, Type.Missing);

            excelApp.Quit();

        }
    }
}
