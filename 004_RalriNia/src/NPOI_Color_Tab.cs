/*
 * Builds an .xls colour chart. Reflection lists HSSFColor's public nested colour types, and each
 * row shows a solid fill swatch, sample text in that font colour, the type name and its palette
 * index. The workbook is serialized to memory, copied to test.xls in the working directory, and a
 * message box reports completion.
 */
using NPOI.HSSF.UserModel;
using NPOI.SS.UserModel;
using System;
using System.IO;
using System.Linq;
using System.Windows;

namespace RalriNia
{
    internal class NPOI_Color_Tab
    {
        public NPOI_Color_Tab()
        {
            HSSFWorkbook hssfworkbook = new HSSFWorkbook();
            MemoryStream file = new MemoryStream();
            ISheet sheet = hssfworkbook.CreateSheet();

            var type = typeof(NPOI.HSSF.Util.HSSFColor);
            var types = type.GetNestedTypes(System.Reflection.BindingFlags.Public);
            int row = 0;
            foreach (var t in types)
            {
                // Index is read as a static field, so the target is null; the unboxing casts below
                // need it to be stored as a short.
                var index = t.GetField("Index").GetValue(null);
                IRow fir = sheet.CreateRow(row);
                var fontStyle = hssfworkbook.CreateCellStyle();
                var f = hssfworkbook.CreateFont();
                f.Color = (short)index;
                fontStyle.SetFont(f);

                var style = hssfworkbook.CreateCellStyle();
                style.FillForegroundColor = (short)index;
                style.FillPattern = FillPattern.SolidForeground;

                // Column 0 takes the fill style and column 1 the font style, so each row needs two
                // separate style objects.
                fir.CreateCell(0).CellStyle = style;
                var cell = fir.CreateCell(1);
                cell.CellStyle = fontStyle;
                cell.SetCellValue("Test 颜色");
                fir.CreateCell(2).SetCellValue(t.Name);
                fir.CreateCell(3).SetCellValue(index.ToString());


                row++;
            }


            hssfworkbook.Write(file);

            var fs = File.Open("test.xls", FileMode.OpenOrCreate);
            fs.Write(file.ToArray(), 0, (int)file.Length);
            hssfworkbook = null;
            file.Close();
            file.Dispose();
            fs.Close();
            fs.Dispose();
            MessageBox.Show("OK");
        }
    }
}
