/*
 * Reads the named sheet up to the given last row, groups its rows with GenerateExcel and writes
 * the grouping to the output workbook.
 */
using System;
using System.IO;

namespace FormatExcel
{
    public class Program
    {
        public static void Main(string[] args)
        {
            // Any argument count other than four prints usage and nothing else.
            if (args.Length != 4)
            {
                Console.WriteLine("Usage: FormatExcel <input.xlsx> <last row> <sheet name> <output.xlsx>");
                return;
            }

            // Excel resolves relative paths against its own folder.
            var read = ReadExcel.Read(Path.GetFullPath(args[0]), int.Parse(args[1]), args[2]);

            WriteExcel.Write(GenerateExcel.Generate(read.Item2), Path.GetFullPath(args[3]));
        }
    }
}
