/*
 * Copies the visible label-and-text-box pairs of the base-information grid into the report, under
 * the selected module. The grid is read as column groups of three: for group g, column g*3 holds
 * the label and column g*3+1 holds the text box. A group counts only while its first column has a
 * nonzero actual width, and a row counts only while its actual height is nonzero. Group 0 is read
 * for rows 0 to 2, then groups 1 and up for rows 0 and 1, then row 2 of groups 1 and up, so the
 * report follows that order rather than the grid layout. Nothing is written when there is no
 * report or no selected module.
 */
using DradaVan;
using RalriNia.MyClass;
using System.Linq;
using System.Windows.Threading;

namespace RalriNia.AppCtrl
{
    using DradaVan = global::DradaVan.DradaVan;

    public partial class MyMonitor
    {
        /// <summary>
        /// Reads ActualWidth and ActualHeight of WPF row and column definitions, so it must run on
        /// the UI thread after layout; before layout those sizes are zero and every cell would be
        /// skipped.
        /// </summary>
        private void Write_Report_BaseInfo()
        {
            if (myReport != null)
            {
                if (FiberLaser.selectedMod != null)
                {
                    // selectedMod is cast to the module enum, which keys every row added below;
                    // the group box heading is passed with the module before any rows are added.
                    DradaVan.ModuleEnum myModule = (DradaVan.ModuleEnum)FiberLaser.selectedMod;
                    myReport.Add_Sort_noResult(myModule, myGroupBox_BaseInfo.Text);

                    // Used only as the row index of the second loop.
                    int int_c;
                    //DeviceStatus_one
                    for (int grid_R = 0; grid_R < 1; grid_R++)
                    {
                        // grid_R is always 0 here, so this checks column 0, the label column of
                        // the first group.
                        if (grid_BaseInfo.ColumnDefinitions.ElementAt(grid_R * 3).ActualWidth > 0)
                        {
                            for (int int_r = 0; int_r < 3; int_r++)
                            {
                                if (grid_BaseInfo.RowDefinitions.ElementAt(int_r).ActualHeight > 0)
                                {
                                    // A row is added only when both lookups return true, a label
                                    // at column g*3 and a text box at g*3+1 in the same row;
                                    // otherwise the pair is skipped without notice.
                                    if (FindUI.ExistUI_Label(grid_BaseInfo, int_r, grid_R * 3 + 0, out string str_Label))
                                    {
                                        if (FindUI.ExistUI_TextBox(grid_BaseInfo, int_r, grid_R * 3 + 1, out string str_Content))
                                        {
                                            myReport.Add_Row_Status(myModule, str_Label, str_Content);
                                        }
                                    }
                                }
                            }
                        }
                    }

                    //DeviceStatus
                    for (int grid_R = 1; grid_R < grid_BaseInfo.ColumnDefinitions.Count / 3 + 1; grid_R++)
                    {
                        // Groups run from 1 to ColumnDefinitions.Count / 3 inclusive; with 14
                        // columns, 14 / 3 = 4, so groups 1 to 4 use label columns 3, 6, 9 and 12.
                        if (grid_BaseInfo.ColumnDefinitions.ElementAt(grid_R * 3).ActualWidth > 0)
                        {
                            // Only rows 0 and 1 are read here; row 2 of these groups is read by
                            // the last loop.
                            for (int_c = 0; int_c < 2; int_c++)
                            {
                                //Show DeviceStatus
                                if (grid_BaseInfo.RowDefinitions.ElementAt(int_c).ActualHeight > 0)
                                {
                                    // On a multi-module laser, row 1 of column group 2 (ID) is
                                    // always left out of the report, whatever the module.
                                    if (FiberLaser.myGroup == DradaVan.GroupEnum.High_Power_高功率)
                                        if (int_c == 1 && grid_R == 2)
                                            continue;
                                    //IO板卡 且 不uvleduv則不顯示UV
                                    if ((FiberLaser.myGroup == DradaVan.GroupEnum.High_Power_高功率) && myModule != DradaVan.ModuleEnum.MainCtrlBoard)
                                    {
                                        // On a multi-module laser with any module other than the
                                        // main board, three more cells (expiry date, machine date
                                        // and time) are left out: row 0 of group 4, and row 1 of
                                        // groups 3 and 4.
                                        if (((int_c == 0 && grid_R == 4) ||
                                            (int_c == 1 && grid_R == 3) ||
                                            (int_c == 1 && grid_R == 4)))
                                            continue;
                                    }
                                    // Same label-then-text-box pairing as the first loop, with
                                    // int_c as the row.
                                    if (FindUI.ExistUI_Label(grid_BaseInfo, int_c, grid_R * 3 + 0, out string str_Label))
                                    {
                                        if (FindUI.ExistUI_TextBox(grid_BaseInfo, int_c, grid_R * 3 + 1, out string str_Content))
                                        {
                                            myReport.Add_Row_Status(myModule, str_Label, str_Content);
                                        }
                                    }
                                }
                            }
                        }
                    }

                    //抓取Port_3d
                    int intRow = 2;
                    // Row 2 of groups 1 and up is written after all rows 0 and 1, so those
                    // readings come last in the report. The High_Power_高功率 and module skips are not applied
                    // here.
                    if (grid_BaseInfo.RowDefinitions.ElementAt(intRow).ActualHeight > 0)
                    {
                        // Same group range as the loop above, but the height of row 2 is checked
                        // once before the loop rather than per group.
                        for (int grid_R = 1; grid_R < grid_BaseInfo.ColumnDefinitions.Count / 3 + 1; grid_R++)
                        {
                            if (grid_BaseInfo.ColumnDefinitions.ElementAt(grid_R * 3).ActualWidth > 0)
                            {
                                if (FindUI.ExistUI_Label(grid_BaseInfo, intRow, grid_R * 3 + 0, out string str_Label))
                                {
                                    if (FindUI.ExistUI_TextBox(grid_BaseInfo, intRow, grid_R * 3 + 1, out string str_Content))
                                    {
                                        myReport.Add_Row_Status(myModule, str_Label, str_Content);
                                    }
                                }
                            }
                        }
                    }
                }
            }
        }
    }
}
