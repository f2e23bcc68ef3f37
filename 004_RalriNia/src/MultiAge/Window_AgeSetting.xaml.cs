/*
 * Window for editing a list of aging steps, each holding power, frequency, PW and a duration in
 * days, hours and minutes. Rows are MyAgeSettingItem entries in listView1. Each row created by
 * Add, Import or Init has its time-change event wired to a handler that recomputes the total shown
 * in totalTime, and Delete, Clear, Import and Init also call that handler directly. Rows can be
 * exported to or imported from comma-separated .Ag files. Apply converts the rows to AgeClass
 * objects, raises CallBack_ListAge with them and closes the window, while both Export and Apply
 * first reject any row whose duration is zero.
 */
using System;
using System.Collections.Generic;
using System.IO;
using System.Windows;
using System.Windows.Controls;

namespace RalriNia.MultiAge
{
    /// <summary>
    /// Window_AgeSetting.xaml 的交互逻辑
    /// </summary>
    public partial class Window_AgeSetting : Window
    {
        /// <summary>
        /// Raised by Apply with the finished list, before the window closes.
        /// </summary>
        public delegate void dListAge(List<AgeClass> list_Age);
        public event dListAge CallBack_ListAge;

        /// <summary>
        /// Both dialogs are kept as fields and configured once, in the constructor.
        /// </summary>
        Microsoft.Win32.OpenFileDialog openDialog = new Microsoft.Win32.OpenFileDialog();
        Microsoft.Win32.SaveFileDialog dlgSave = new Microsoft.Win32.SaveFileDialog();
        public Window_AgeSetting()
        {
            InitializeComponent();

            dlgSave.Filter = "Ag files (*.Ag)|*.Ag";
            dlgSave.RestoreDirectory = true;//控制对话框在关闭之前是否恢复当前目录

            openDialog.Filter = "Ag files (*.Ag)|*.Ag";
        }

        private void btn_Add_Click(object sender, RoutedEventArgs e)
        {
            MyAgeSettingItem item = new MyAgeSettingItem();

            // Row numbers are 1-based and equal the row's position plus one; Delete renumbers the
            // rows after a removal to keep this true.
            item.NO = listView1.Items.Count + 1;
            // This subscription makes time edits in this row update the total; a row added without
            // it would not trigger a recalculation.
            item.myAgeTime1.CallBack_TimeChange += myAgeTime1_CallBack_TimeChange;
            listView1.Items.Add(item);
        }

        /// <summary>
        /// Sums TotalMinute over all rows and splits the sum into days, hours and minutes. For
        /// example, 1565 minutes gives 1 day (1440 minutes), leaving 125, which gives 2 hours and 5
        /// minutes.
        /// </summary>
        void myAgeTime1_CallBack_TimeChange()
        {
            int giTotalMinute = 0;
            // With no rows, the displayed total is reset to zero.
            if ( listView1.Items.Count <= 0 )
            {
                totalTime.Day = 0;
                totalTime.Hour = 0;
                totalTime.Minute = 0;
                return;
            }
            for ( int i = 0; i < listView1.Items.Count; i++ )
            {
                MyAgeSettingItem item = listView1.Items[i] as MyAgeSettingItem;
                giTotalMinute += item.TotalMinute;
            }

            // A day is 1440 minutes; the remainder is then split into hours and minutes.
            totalTime.Day = giTotalMinute / 1440;
            giTotalMinute %= 1440;
            totalTime.Hour = giTotalMinute / 60;
            totalTime.Minute = giTotalMinute % 60;
        }

        private void btn_Delete_Click(object sender, RoutedEventArgs e)
        {
            // SelectedIndex is -1 when nothing is selected.
            int iIndex = listView1.SelectedIndex;
            if ( iIndex < 0 )
            {
                MessageBox.Show("请选择要删除的项！");
                return;
            }

            listView1.Items.RemoveAt(iIndex);

            // Only the rows after the removed one move up, so renumbering starts at the removed
            // index; deleting row 2 of 4 turns rows 3 and 4 into 2 and 3.
            for ( int i = iIndex; i < listView1.Items.Count; i++ )
            {
                MyAgeSettingItem item = listView1.Items[i] as MyAgeSettingItem;
                item.NO = i + 1;
            }

            // Called directly because removing a row raises no time-change event.
            myAgeTime1_CallBack_TimeChange();
        }

        private void btn_Clear_Click(object sender, RoutedEventArgs e)
        {
            listView1.Items.Clear();
            myAgeTime1_CallBack_TimeChange();
        }

        private void btn_Import_Click(object sender, RoutedEventArgs e)
        {
            // Display OpenFileDialog by calling ShowDialog method
            bool? result = openDialog.ShowDialog();

            if ( result != true )
            {
                return;
            }

            // The list is cleared only after a file has been chosen, so cancelling the dialog
            // leaves the current rows intact.
            listView1.Items.Clear();

            // Open document
            using ( StreamReader sr = new StreamReader(openDialog.FileName) )
            {
                // The first line is the header that Export writes, and it is skipped.
                if ( !sr.EndOfStream )
                {
                    sr.ReadLine();
                }
                while ( !sr.EndOfStream )
                {
                    string s = sr.ReadLine();
                    string[] ss = s.Split(',');
                    // Lines with fewer than seven fields are skipped; extra fields, such as the
                    // empty one after Export's trailing comma, are ignored.
                    if ( ss.Length < 7 )
                    {
                        continue;
                    }
                    try
                    {
                        // All seven fields must parse as integers, or the exception is caught and
                        // only that line is dropped. The first field, the saved row number, is
                        // parsed, but the row is renumbered from the current count.
                        int[] i = new int[7];
                        for ( int j = 0; j < 7; j++ )
                        {
                            i[j] = Convert.ToInt32(ss[j]);
                        }

                        MyAgeSettingItem item = new MyAgeSettingItem();
                        item.NO = listView1.Items.Count + 1;
                        item.Power = i[1];
                        item.Freq = i[2];
                        item.PW = i[3];
                        item.Day = i[4];
                        item.Hour = i[5];
                        item.Minute = i[6];
                        item.myAgeTime1.CallBack_TimeChange += myAgeTime1_CallBack_TimeChange;
                        listView1.Items.Add(item);
                    }
                    catch
                    {
                    }

                }
            }

            // The total is recomputed once, after all rows are loaded.
            myAgeTime1_CallBack_TimeChange();
        }

        private void btn_Export_Click(object sender, RoutedEventArgs e)
        {
            // Export stops if any row has no duration set.
            if ( !Setting_Over() )
            {
                return;
            }

            // Display SaveFileDialog by calling ShowDialog method
            bool? result = dlgSave.ShowDialog();
            if ( result != true )
            {
                return;
            }

            using ( StreamWriter sw = new StreamWriter(dlgSave.FileName, false) )
            {
                // Header line, which Import skips. Each data line below it holds seven values
                // (number, power, frequency, PW, day, hour, minute) followed by a trailing comma.
                sw.WriteLine("序号,功率（%）,频率（Hz）,占空比（%）,预设老化时间,");

                for ( int i = 0; i < listView1.Items.Count; i++ )
                {
                    MyAgeSettingItem item = listView1.Items[i] as MyAgeSettingItem;
                    sw.WriteLine(string.Format("{0},{1},{2},{3},{4},{5},{6},", item.NO, item.Power, item.Freq, item.PW, item.Day, item.Hour, item.Minute));
                }
            }
            MessageBox.Show("保存成功！");
        }

        private void btn_Apply_Click(object sender, RoutedEventArgs e)
        {
            if ( !Setting_Over() )
            {
                return;
            }

            // Each row becomes an AgeClass built from its total minutes, which AgeClass stores as
            // seconds.
            List<AgeClass> list_Age = new List<AgeClass>();
            for ( int i = 0; i < listView1.Items.Count; i++ )
            {
                MyAgeSettingItem item = listView1.Items[i] as MyAgeSettingItem;

                AgeClass age = new AgeClass(item.Power, item.Freq, item.PW, item.TotalMinute);
                list_Age.Add(age);
            }

            // The event is null when nothing has subscribed, and then the list is simply
            // discarded.
            if ( CallBack_ListAge != null )
            {
                CallBack_ListAge(list_Age);
            }

            Close();
        }

        /// <summary>
        /// Shows a message naming the first row whose total is zero or less and returns false; an
        /// empty list passes.
        /// </summary>
        bool Setting_Over()
        {
            for ( int i = 0; i < listView1.Items.Count; i++ )
            {
                MyAgeSettingItem item = listView1.Items[i] as MyAgeSettingItem;
                if ( item.TotalMinute <= 0 )
                {
                    MessageBox.Show("第" + item.NO + "条未预设老化时间！");
                    return false;
                }
            }

            return true;
        }

        /// <summary>
        /// Replaces the current rows with rows built from the given AgeClass objects; a null list
        /// leaves the window empty.
        /// </summary>
        public void Init(List<AgeClass> list)
        {
            listView1.Items.Clear();
            if ( list != null )
            {
                for ( int i = 0; i < list.Count; i++ )
                {
                    MyAgeSettingItem item = new MyAgeSettingItem();
                    item.NO = listView1.Items.Count + 1;
                    item.Power = list[i].Power;
                    item.Freq = list[i].Freq;
                    item.PW = list[i].PW;
                    // The cast applies to TotalSecond before the integer division, so leftover
                    // seconds under a minute are dropped. For example, 93900 seconds gives 1565
                    // minutes, which becomes 1 day, 2 hours and 5 minutes.
                    int irMinuteTotal = (int)list[i].TotalSecond / 60;
                    item.Day = irMinuteTotal / 1440;
                    item.Hour = irMinuteTotal % 1440 / 60;
                    item.Minute = irMinuteTotal % 60;

                    item.myAgeTime1.CallBack_TimeChange += myAgeTime1_CallBack_TimeChange;
                    listView1.Items.Add(item);

                }
            }
            // Recomputes the total for the loaded rows, or resets it to zero when there are none.
            myAgeTime1_CallBack_TimeChange();
        }
    }

    /// <summary>
    /// One aging step handed to the caller: power, frequency, PW and a duration stored in seconds.
    /// </summary>
    public class AgeClass
    {
        public int Power
        {
            get;
            set;
        }
        public int Freq
        {
            get;
            set;
        }
        public int PW
        {
            get;
            set;
        }
        public double TotalSecond
        {
            get;
            set;
        }

        /// <summary>
        /// The duration is given in minutes and stored in seconds, so 90 minutes becomes 5400.
        /// </summary>
        public AgeClass(int power, int freq, int pw, int totalMinute)
        {
            Power = power;
            Freq = freq;
            PW = pw;
            TotalSecond = totalMinute * 60;
        }

        /// <summary>
        /// Returns a new instance with the same values; the duration passes through whole minutes,
        /// so any fraction of a minute is lost.
        /// </summary>
        public AgeClass Copy()
        {
            AgeClass age = new AgeClass(this.Power, this.Freq, this.PW, (int)( this.TotalSecond / 60 ));
            return age;
        }
    }
}
