// Stand-in for Excel's automation library, which needs an installed Excel: only the members
// FormatExcel calls, reading and saving .xlsx files through ClosedXML.
using ClosedXML.Excel;
using System;
using System.Collections.Generic;
using System.Linq;

namespace Microsoft.Office.Interop.Excel
{
    public enum XlFileFormat { xlOpenXMLWorkbook }

    public enum XlSheetType { xlWorksheet }

    public enum XlSaveAsAccessMode { xlNoChange }

    public enum XlSaveConflictResolution { xlLocalSessionChanges }

    public class Application
    {
        public Application() { Workbooks = new Workbooks(this); }

        public Workbooks Workbooks { get; }

        public XlFileFormat DefaultSaveFormat { get; set; }

        public bool Visible { get; set; }

        public Worksheet ActiveSheet { get; internal set; }

        public void Quit() { }
    }

    public class Workbooks(Application application)
    {
        public Workbook Open(string fileName) => new Workbook(new XLWorkbook(fileName));

        public Workbook Add(XlSheetType template)
        {
            var book = new XLWorkbook();
            application.ActiveSheet = new Worksheet(book.AddWorksheet("Sheet1"));
            return new Workbook(book);
        }
    }

    public class Workbook(XLWorkbook book)
    {
        public Dictionary<string, Worksheet> Worksheets => book.Worksheets.ToDictionary(sheet => sheet.Name, sheet => new Worksheet(sheet), StringComparer.OrdinalIgnoreCase);

        // FormatExcel only closes without saving.
        public void Close(bool saveChanges) => book.Dispose();

        // Saves as .xlsx whatever the other arguments say.
        public void SaveAs(string fileName, XlFileFormat fileFormat, params object[] options) => book.SaveAs(fileName);
    }

    public class Worksheet(IXLWorksheet sheet)
    {
        // The whole sheet, as in Excel.
        public Range Cells { get; } = new Range(sheet.AsRange());

        public Range Range => Cells;
    }

    public class Range(IXLRange cells)
    {
        internal readonly IXLRange Cells = cells;

        // Reading gives one cell as a Range; assigning sets that cell's value.
        public object this[int row, int column]
        {
            get => new Range(Cells.Cell(row, column).AsRange());
            set => Cells.Cell(row, column).Value = XLCellValue.FromObject(value);
        }

        // The rectangle between two cells.
        public Range this[object cell1, object cell2] => new Range(Cells.Worksheet.Range(((Range)cell1).Cells.FirstCell(), ((Range)cell2).Cells.LastCell()));

        // As Excel gives it for several cells: indexes from 1, text as string, numbers as double, empty cells as null.
        public object[,] Value2
        {
            get
            {
                var values = (object[,])Array.CreateInstance(typeof(object), new[] { Cells.RowCount(), Cells.ColumnCount() }, new[] { 1, 1 });

                for (int i = 1; i <= Cells.RowCount(); i++)
                {
                    for (int j = 1; j <= Cells.ColumnCount(); j++)
                    {
                        var value = Cells.Cell(i, j).Value;
                        values[i, j] = value.IsBlank ? null : value.IsUnifiedNumber ? value.GetUnifiedNumber() : value.ToString();
                    }
                }

                return values;
            }
        }
    }
}
