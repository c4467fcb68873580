/*
 * Checks reading, grouping and writing one by one and then through Main, on temp workbooks that
 * SavedRows flattens into "A|B" strings.
 */
using ClosedXML.Excel;
using System;
using System.Collections.Generic;
using System.IO;
using System.Linq;
using Xunit;

namespace FormatExcel.Tests
{
    public class FormatExcelTests
    {
        /// <summary>
        /// A new GUID per call gives each test its own file.
        /// </summary>
        private static string TempFile() => Path.Combine(Path.GetTempPath(), Guid.NewGuid() + ".xlsx");

        private static string MakeOrders()
        {
            var fileName = TempFile();
            using var book = new XLWorkbook();
            // Notes comes first, so Read must pick the sheet by name.
            book.AddWorksheet("Notes").Cell(2, 1).Value = "x";
            // Data rows 2 to 5 include a numeric customer and an empty one.
            book.AddWorksheet("Orders").Cell(1, 1).InsertData(new[] { new object[] { "Customer" }, new object[] { "C1", "P1" }, new object[] { 1001, "P2" }, new object[] { null, "P3" }, new object[] { "C1", "P4" } });
            book.SaveAs(fileName);
            return fileName;
        }

        private static string[] SavedRows(string fileName)
        {
            using var book = new XLWorkbook(fileName);
            return book.Worksheet(1).RangeUsed().Rows().Select(row => row.Cell(1).GetString() + "|" + row.Cell(2).GetString()).ToArray();
        }

        [Fact]
        public void ReadTakesColumnsAAndBOfTheNamedSheetUnderTheHeader()
        {
            var rows = ReadExcel.Read(MakeOrders(), 5, "Orders").Item2;

            // Last row 5 gives five rows, the fifth blank and so null; the number 1001 comes back
            // as text.
            Assert.Equal(new string[,] { { "C1", "P1" }, { "1001", "P2" }, { null, "P3" }, { "C1", "P4" }, { null, null } }, rows);
        }

        [Fact]
        public void GenerateGroupsPointsByCustomerAndDropsRowsWithoutOne()
        {
            var result = GenerateExcel.Generate(new string[,] { { "C2", "P1" }, { null, "P2" }, { "C1", null }, { "C2", "P3" } });

            // Keys keep first-appearance order, the null customer row is dropped, and a null point
            // stays in its list.
            Assert.Equal(new[] { "C2", "C1" }, result.Keys);
            Assert.Equal(new[] { "P1", "P3" }, result["C2"]);
            Assert.Equal(new string[] { null }, result["C1"]);
        }

        [Fact]
        public void WriteSavesOneRowPerCustomerUnderTheHeader()
        {
            var fileName = TempFile();

            WriteExcel.Write(new Dictionary<string, List<string>> { ["C1"] = new() { "P1", "P2" }, ["C2"] = new() { "P3" } }, fileName);

            // Each point is followed by a comma, so P1 and P2 become "P1,P2,".
            Assert.Equal(new[] { "Customer|VSTEL", "C1|P1,P2,", "C2|P3," }, SavedRows(fileName));
        }

        [Fact]
        public void MainReadsGroupsAndWritesTheWorkbook()
        {
            var fileName = TempFile();

            Program.Main(new[] { MakeOrders(), "5", "Orders", fileName });

            // Through Main, the empty-customer and blank rows drop out and C1 gathers P1 and P4.
            Assert.Equal(new[] { "Customer|VSTEL", "C1|P1,P4,", "1001|P2," }, SavedRows(fileName));
        }

        [Fact]
        public void MainWithOtherArgumentsPrintsUsage()
        {
            var output = new StringWriter();
            Console.SetOut(output);

            Program.Main(new string[0]);

            Assert.StartsWith("Usage:", output.ToString());
        }
    }
}
