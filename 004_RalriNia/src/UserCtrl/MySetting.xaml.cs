/*
 * A settings control that, when created, reads machine identity values from the registry into
 * fields, and turns off its report button if Report.dll is not beside the executable.
 */
using DradaVan;
using RalriNia.AppCtrl;
using RalriNia.MyClass;
using NPOI.SS.UserModel;
using NPOI.SS.Util;
using System.Data.SqlClient;
using System.Management;
using System.Net.NetworkInformation;
using System.Security.Cryptography;
using System.Windows;
using System.Windows.Controls;

namespace RalriNia.UserCtrl
{
    using DradaVan = global::DradaVan.DradaVan;
    /// <summary>
    /// MySetting.xaml 的交互逻辑
    /// </summary>
    public partial class MySetting : UserControl
    {
        //Fiber
        private DradaVan FiberLaser;
        private Window_Restart window_Restart;

        // Machine Base Information
        private string buf_ID = ReadRegistry.GetRegistry("ID");
        /// <summary>
        /// These registry reads, like buf_ID, run once as field initializers when the control is
        /// constructed, before the constructor body and InitializeComponent.
        /// </summary>
        private string buf_PN = ReadRegistry.GetRegistry("PN");
        private string buf_SN = ReadRegistry.GetRegistry("SN");
        private string buf_Type = ReadRegistry.GetRegistry("Product_Model");
        private string buf_Version = ReadRegistry.GetRegistry("HardWare_Version");
        private string buf_ProductionDate = ReadRegistry.GetRegistry("Production_Date");
        private string buf_MachineDate = ReadRegistry.GetRegistry("Machine_Date");
        private string buf_MachineTime = ReadRegistry.GetRegistry("Machine_Time");
        // 密码窗口
        private Window_Check_KB frm_KB;
        // 报告生成
        private MyReport myReport = new MyReport();

        public MySetting()
        {
            // This must run first, because it creates myEditButton_Report, which the check below
            // uses.
            InitializeComponent();

            // 判断报告文件接口文件是否存在
            if (!System.IO.File.Exists(Static_Param.strExePath + @"\Report.dll"))
            {
                // The check runs only here, at construction; nothing shown turns the button back
                // on if the file appears later.
                myEditButton_Report.Enable = false;
            }
        }
    }
}
