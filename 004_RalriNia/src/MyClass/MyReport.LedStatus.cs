/*
 * Adds report rows whose result comes from a status LED colour, turning the colour into the PASS,
 * FAIL, WARN or no-data result of MyReport.
 */
using RalriNia.UserCtrl;

namespace RalriNia.MyClass
{
    using DradaVan = global::DradaVan.DradaVan;

    /// <summary>
    /// 报告中由状态灯 (MyLED) 给出结果的行: 绿为 PASS, 红为 FAIL (isFatal 为 false 时 WARN),
    /// 橙为 WARN, 其他 (灭, 灰, 蓝) 为没有数据
    /// </summary>
    public partial class MyReport
    {
        private void WriteResult(DradaVan.ModuleEnum mod, NPOI.SS.UserModel.IRow row, MyLED.LED_Status status, bool isFatal)
        {
            if (status == MyLED.LED_Status.Green)
            {
                WriteResult(mod, row, true, isFatal);
            }
            else if (status == MyLED.LED_Status.Red)
            {
                WriteResult(mod, row, false, isFatal);
            }
            else if (status == MyLED.LED_Status.Orange)
            {
                // Orange is always written as WARN and counted as non-fatal, even when isFatal is
                // true.
                WriteResult(mod, row, false, false);
            }
            else
            {
                // Any other status writes "-" and counts nothing.
                WriteResult(mod, row, null, isFatal);
            }
        }

        public void Add_Row(DradaVan.ModuleEnum mod, string item, MyLED.LED_Status status, bool isFatal)
        {
            NPOI.SS.UserModel.IRow row = WriteRow(mod, null, item);
            WriteResult(mod, row, status, isFatal);
        }

        public void Add_Row(DradaVan.ModuleEnum mod, string item, string unit, double? value, MyLED.LED_Status status)
        {
            NPOI.SS.UserModel.IRow row = WriteRow(mod, null, item, unit, value);
            // A numeric row with an LED always uses fatal handling, so a red LED here counts as
            // FAIL.
            WriteResult(mod, row, status, true);
        }

        public void Add_Row_Status(DradaVan.ModuleEnum mod, MyLED led)
        {
            // Writes the LED text and the status enum name in columns A and B, with no result cell
            // and no count.
            WriteRow(mod, null, led.Text, led.Status.ToString());
        }
    }
}
