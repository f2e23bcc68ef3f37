/*
 * Runs the login and permission side of the settings panel, plus tab switching and the parameter
 * export. A login click checks the user and password inputs and tries the production and
 * first-level support checks in User_Password. It then calls Operation_Enable, which decides which
 * grids are visible, sets MainWindow.userType and raises Jurisdiction_CallBack. The flags
 * buf_Enable_First and buf_Enable_Second, together with admin_Enable, decide whether the base-info
 * block can be edited; that block is redrawn from device callbacks on the UI dispatcher. The rest
 * of the file switches between three scroll viewers through tab_SelectedName and writes the
 * selected module's info to a GB2312-encoded CSV file.
 */
#pragma warning disable 1591
namespace RalriNia.UserCtrl {
    using DradaVan = global::DradaVan.DradaVan;
    using System;
    using System.Data;
    using System.Drawing;
    using System.IO;
    using System.Runtime.CompilerServices;
    using System.Timers;
    using System.Windows;
    using System.Windows.Controls;
    using System.Windows.Input;
    using System.Windows.Media;
    using System.Windows.Media.Effects;
    using Microsoft.Win32;
    using RalriNia.MyClass;
    using RalriNia.Tool;
    using DradaVan;
    using Excel = NPOI.HSSF.UserModel;
    using PPTX = NPOI.XSSF.UserModel;
    
    
    /// <summary>
    /// MySetting.xaml 的交互逻辑
    /// </summary>
    public partial class MySetting : System.Windows.Controls.UserControl {
        /// <summary>
        /// Main login handler, also reached from the Enter key with null arguments. Checks run in
        /// order: no FiberLaser means nothing happens, an empty user gives a tip, then the password
        /// is read from tb_Password when "show password" is checked and from passwordBox1
        /// otherwise. Each failed check shows the tip and moves focus to the field that needs
        /// input, so only one message shows at a time. Border colour is reset first, so press
        /// feedback happens even if login is refused.
        /// </summary>
        private void image_COM_MouseDown(object sender, System.Windows.Input.MouseButtonEventArgs e) {
            this.border1.BorderBrush = this.color_Normal;
            if ((this.FiberLaser == null)) {
                return;
            }
            if ((this.tb_User.Text.Length == 0)) {
                if (RalriNia.MainWindow.isEnglish) {
                    this.lb_Login_Tip.Content = " Please input a user!";
                }
                else {
                    this.lb_Login_Tip.Content = "     请输入账户！";
                }
                if ((this.lb_Login_Tip.Visibility != System.Windows.Visibility.Visible)) {
                    this.lb_Login_Tip.Visibility = System.Windows.Visibility.Visible;
                }
                tb_User.Focus();
                return;
            }
            // IsChecked is a nullable bool; null and false both count as masked mode, so only
            // passwordBox1 is checked for emptiness here.
            if (((!this.check_ShowPassword.IsChecked.HasValue || (this.check_ShowPassword.IsChecked.Value != true)) 
                        && (this.passwordBox1.Password.Length == 0))) {
                if (RalriNia.MainWindow.isEnglish) {
                    this.lb_Login_Tip.Content = " Please input a password!";
                }
                else {
                    this.lb_Login_Tip.Content = "     请输入密码！";
                }
                if ((this.lb_Login_Tip.Visibility != System.Windows.Visibility.Visible)) {
                    this.lb_Login_Tip.Visibility = System.Windows.Visibility.Visible;
                }
                this.passwordBox1.Focus();
                return;
            }
            if (((this.check_ShowPassword.IsChecked.HasValue && (this.check_ShowPassword.IsChecked.Value == true)) 
                        && (this.tb_Password.Text.Length == 0))) {
                if (RalriNia.MainWindow.isEnglish) {
                    this.lb_Login_Tip.Content = " Please input a password!";
                }
                else {
                    this.lb_Login_Tip.Content = "     请输入密码！";
                }
                if ((this.lb_Login_Tip.Visibility != System.Windows.Visibility.Visible)) {
                    this.lb_Login_Tip.Visibility = System.Windows.Visibility.Visible;
                }
                this.tb_Password.Focus();
                return;
            }
            // Copies the plain text into passwordBox1, so the login calls and Save_UserInfo below
            // read the password from a single field whichever input mode was used.
            if ((this.check_ShowPassword.IsChecked.HasValue && (this.check_ShowPassword.IsChecked.Value == true))) {
                this.passwordBox1.Password = this.tb_Password.Text;
            }
            string info1;
            int days1;
            // Both checks always run. If both succeed, the production branch below wins because it
            // is tested first. The matching days value is passed on as remainDays.
            bool result1 = RalriNia.Tool.User_Password.Login_User_Produce(this.tb_User.Text, this.passwordBox1.Password, out info1, out days1);
            string info2;
            int days2;
            bool result2 = RalriNia.Tool.User_Password.Login_User_Rank1(this.tb_User.Text, this.passwordBox1.Password, out info2, out days2);
            if ((result1 || result2)) {
                // On success the tip is rewritten only when it was hidden, and then made visible;
                // an already visible tip keeps its text.
                if ((this.lb_Login_Tip.Visibility != System.Windows.Visibility.Visible)) {
                    if (RalriNia.MainWindow.isEnglish) {
                        this.lb_Login_Tip.Content = " Please input user and password!";
                    }
                    else {
                        this.lb_Login_Tip.Content = "     请输入账户和密码！";
                    }
                    this.lb_Login_Tip.Visibility = System.Windows.Visibility.Visible;
                }
                // Keeps the account name in a field, because the second-level password check in
                // myButton_Pwd_Click checks against this user, not the text box, which is cleared
                // a few lines below.
                this.user = this.tb_User.Text;
                if (result1) {
                    // 工程权限
                    this.Operation_Enable_Produce(this.user, true, days1);
                    // Only the production login stores the user and password through myConfig.
                    // Operation_Enable with both flags true does not clear that stored data, so it
                    // survives the call just above.
                    this.myConfig.Save_UserInfo(true, true, this.tb_User.Text, this.passwordBox1.Password);
                }
                else if (result2) {
                    // 售后权限
                    this.Operation_Enable_Support(this.user, true, false, days2);
                }

                // Clears all three inputs after a successful login, so the credentials do not stay
                // on screen.
                this.tb_User.Text = "";
                this.passwordBox1.Password = "";
                this.tb_Password.Text = "";
            }
            else {
                // Failure path: the error tip is always shown, even if it was already visible.
                if (RalriNia.MainWindow.isEnglish) {
                    this.lb_Login_Tip.Content = " User or password error!";
                }
                else {
                    this.lb_Login_Tip.Content = "     账户或密码错误！";
                }
                this.lb_Login_Tip.Visibility = System.Windows.Visibility.Visible;
            }
        }
        
        /// <summary>
        /// Paired with the mouse-down handler, which sets color_Normal; releasing the button puts
        /// the border back to color_Enter to give pressed feedback.
        /// </summary>
        private void image_COM_OK_MouseUp(object sender, System.Windows.Input.MouseButtonEventArgs e) {
            this.border1.BorderBrush = this.color_Enter;
        }
        
        /// <summary>
        /// Second-level support login, also reached from Enter in password_Admin. It checks the
        /// admin password against the account saved by the last successful main login. On success
        /// it asks for both permission levels, which Operation_Enable_Support can still refuse by
        /// account name. The admin password box is cleared at the end in every case except an empty
        /// input or a missing FiberLaser.
        /// </summary>
        private void myButton_Pwd_Click(object sender, System.EventArgs e) {
            if ((this.FiberLaser == null)) {
                return;
            }
            if ((this.password_Admin.Password.Length == 0)) {
                if (RalriNia.MainWindow.isEnglish) {
                    this.lb_Admin_Msg.Content = " Please input a password!";
                }
                else {
                    this.lb_Admin_Msg.Content = "     请输入密码！";
                }
                if ((this.lb_Admin_Msg.Visibility != System.Windows.Visibility.Visible)) {
                    this.lb_Admin_Msg.Visibility = System.Windows.Visibility.Visible;
                }
                return;
            }
            string info2;
            int days2;
            // this.user is whatever the last successful login in image_COM_MouseDown stored.
            bool result2 = RalriNia.Tool.User_Password.Login_User_Rank2(this.user, this.password_Admin.Password, out info2, out days2);
            if (result2) {
                if ((this.lb_Admin_Msg.Visibility != System.Windows.Visibility.Visible)) {
                    if (RalriNia.MainWindow.isEnglish) {
                        this.lb_Admin_Msg.Content = " Please input a password!";
                    }
                    else {
                        this.lb_Admin_Msg.Content = "     请输入密码！";
                    }
                    this.lb_Admin_Msg.Visibility = System.Windows.Visibility.Visible;
                }

                this.Operation_Enable_Support(this.user, true, true, days2);

                // Runs even when Operation_Enable_Support returned early after its account-name
                // check, so stored user info is dropped on any correct admin password.
                this.myConfig.Clear_UserInfo();
            }
            else {
                if (RalriNia.MainWindow.isEnglish) {
                    this.lb_Admin_Msg.Content = " Error password!";
                }
                else {
                    this.lb_Admin_Msg.Content = "     密码错误！";
                }
                this.lb_Admin_Msg.Visibility = System.Windows.Visibility.Visible;
            }
            // Reached on both success and wrong password, so the admin password never stays in the
            // box.
            this.password_Admin.Password = "";
        }
        
        /// <summary>
        /// Shows the placeholder tip while the user box is empty. Typing hides both the placeholder
        /// and any login error; clearing the box shows the placeholder again but does not bring
        /// back the error tip.
        /// </summary>
        private void tb_User_TextChanged(object sender, System.Windows.Controls.TextChangedEventArgs e) {
            if ((this.tb_User.Text.Length == 0)) {
                this.lb_User_Tip.Visibility = System.Windows.Visibility.Visible;
            }
            else {
                this.lb_User_Tip.Visibility = System.Windows.Visibility.Hidden;
                this.lb_Login_Tip.Visibility = System.Windows.Visibility.Hidden;
            }
        }
        
        /// <summary>
        /// Masked password box; it shares lb_Password_Tip with tb_Password, so both inputs drive
        /// the same placeholder.
        /// </summary>
        private void passwordBox1_PasswordChanged(object sender, System.Windows.RoutedEventArgs e) {
            if ((this.passwordBox1.Password.Length == 0)) {
                this.lb_Password_Tip.Visibility = System.Windows.Visibility.Visible;
            }
            else {
                this.lb_Password_Tip.Visibility = System.Windows.Visibility.Hidden;
                this.lb_Login_Tip.Visibility = System.Windows.Visibility.Hidden;
            }
        }

        /// <summary>
        /// Plain-text twin of passwordBox1_PasswordChanged, used while "show password" is checked.
        /// A TextChanged event can be handled here because its arguments derive from
        /// RoutedEventArgs.
        /// </summary>
        private void tb_Password_TextChanged(object sender, System.Windows.RoutedEventArgs e) {
            if ((this.tb_Password.Text.Length == 0)) {
                this.lb_Password_Tip.Visibility = System.Windows.Visibility.Visible;
            }
            else {
                this.lb_Password_Tip.Visibility = System.Windows.Visibility.Hidden;
                this.lb_Login_Tip.Visibility = System.Windows.Visibility.Hidden;
            }
        }

        /// <summary>
        /// Same placeholder logic for the admin password; typing also hides the last admin error
        /// message.
        /// </summary>
        private void password_Admin_PasswordChanged(object sender, System.Windows.RoutedEventArgs e) {
            if ((this.password_Admin.Password.Length == 0)) {
                this.lb_Admin_Tip.Visibility = System.Windows.Visibility.Visible;
            }
            else {
                this.lb_Admin_Tip.Visibility = System.Windows.Visibility.Hidden;
                this.lb_Admin_Msg.Visibility = System.Windows.Visibility.Hidden;
            }
        }

        /// <summary>
        /// Carries the two permission flags, the display text and the remaining days, exactly as
        /// Operation_Enable received them.
        /// </summary>
        public delegate void dTwoBool(bool enable_First, bool enable_Second, string userInfo, int remainDays);
        /// <summary>
        /// Raised at the end of Operation_Enable and Operation_Enable2, after the panel's own grids
        /// have been switched, so subscribers see the new MainWindow.userType.
        /// </summary>
        public event dTwoBool Jurisdiction_CallBack;

        /// <summary>
        /// Variant of Operation_Enable. When both flags are true it shows grid_BaseInfo directly
        /// instead of deriving its visibility from the device through Refresh_Enable_BaseInfo; the
        /// other branches match Operation_Enable.
        /// </summary>
        public void Operation_Enable2(bool enable_First, bool enable_Second = false, string userInfo = "", int remainDays = -1) {
            this.buf_Enable_First = enable_First;
            this.buf_Enable_Second = enable_Second;
            this.grid_Admin_Enable.Visibility = System.Windows.Visibility.Hidden;
            if (enable_First) {
                // 工厂权限
                this.grid_Pwd.Visibility = System.Windows.Visibility.Hidden;
                grid_Setting.Visibility = System.Windows.Visibility.Visible;

                MainWindow.userType = DradaVan.UserType.Manufacturer;
                if (enable_Second) {
                    grid_BaseInfo.Visibility = System.Windows.Visibility.Visible;
                    grid_Admin_Pwd.Visibility = System.Windows.Visibility.Hidden;
                    this.tab_Smart.Visibility = Visibility.Hidden;
                }
                else {
                    grid_BaseInfo.Visibility = System.Windows.Visibility.Hidden;
                    grid_Admin_Pwd.Visibility = System.Windows.Visibility.Visible;

                    this.tab_Smart.Visibility = Visibility.Hidden;
                    this.myConfig.Clear_UserInfo();
                }
            }
            else {
                // 售后权限
                this.grid_Pwd.Visibility = System.Windows.Visibility.Visible;
                this.grid_Setting.Visibility = System.Windows.Visibility.Hidden;

                MainWindow.userType = DradaVan.UserType.Agent;
                grid_BaseInfo.Visibility = System.Windows.Visibility.Hidden;
                grid_Admin_Pwd.Visibility = System.Windows.Visibility.Visible;

                this.tab_Smart.Visibility = Visibility.Hidden;
                this.myConfig.Clear_UserInfo();
            }

            if ((this.Jurisdiction_CallBack != null)) {
                this.Jurisdiction_CallBack(enable_First, enable_Second, userInfo, remainDays);
            }
        }

        /// <summary>
        /// Production login entry. enable=true maps to both flags true with an engineering-rights
        /// suffix on the user name. enable=false maps to both flags false and empty text, which
        /// drops the panel back to the login grid as an Agent.
        /// </summary>
        public void Operation_Enable_Produce(string user, bool enable, int remainDays) {
            string userInfo = "";
            bool enable_First = false;
            bool enable_Second = false;
            if (enable) {
                enable_First = true;
                enable_Second = true;

                userInfo = user + "（工程权限）";
            }
            this.Operation_Enable(enable_First, enable_Second, userInfo, remainDays);
        }

        /// <summary>
        /// Maps support levels to display text. (true,false) is level one. (true,true) is level
        /// two, allowed only for a fixed list of three account names. Any call with enable_First
        /// false reaches Operation_Enable with empty text and lands in the Agent branch.
        /// </summary>
        public void Operation_Enable_Support(string user, bool enable_First, bool enable_Second, int remainDays) {
            string userInfo = "";
            if ((enable_First && !enable_Second)) {
                userInfo = user + "（售后一级权限）";
            }
            else if ((enable_First && enable_Second)) {
                // Level two is refused for other accounts: a message box is shown and the method
                // returns before Operation_Enable, so buffered flags, grids and userType keep
                // their previous values.
                if (user == "lisi" || user == "lisi2" || user == "zhangsan") {
                    userInfo = user + "（售后二级权限）";
                }
                else {
                    MessageBox.Show("按公司规定，售后二级权限，仅限“张三”使用！");
                    return;
                }
            }

            this.Operation_Enable(enable_First, enable_Second, userInfo, remainDays);
        }

        /// <summary>
        /// Central permission switch. The flags are buffered first, because Refresh_Enable_BaseInfo
        /// and the device callbacks below read buf_Enable_First and buf_Enable_Second.
        /// grid_Admin_Enable is always hidden here and shown again only by the base-info refresh
        /// logic. Outcomes: both true gives full production access; first only gives settings plus
        /// the admin password prompt; neither returns to the login grid.
        /// </summary>
        public void Operation_Enable(bool enable_First, bool enable_Second = false, string userInfo = "", int remainDays = -1) {
            this.buf_Enable_First = enable_First;
            this.buf_Enable_Second = enable_Second;
            this.grid_Admin_Enable.Visibility = System.Windows.Visibility.Hidden;
            if (enable_First) {
                // 工厂权限
                this.grid_Pwd.Visibility = System.Windows.Visibility.Hidden;
                grid_Setting.Visibility = System.Windows.Visibility.Visible;

                MainWindow.userType = DradaVan.UserType.Manufacturer;
                // Full access: grid_BaseInfo visibility is left to Refresh_Enable_BaseInfo, and
                // first=true forces a redraw even if admin_Enable already equals the device value.
                if (enable_Second) {
                    grid_Admin_Pwd.Visibility = System.Windows.Visibility.Hidden;

                    this.tab_Smart.Visibility = Visibility.Hidden;

                    this.Refresh_Enable_BaseInfo(true);
                }
                else {
                    // First level only: base info stays hidden, and the admin password grid is
                    // shown so myButton_Pwd_Click can raise the level.
                    grid_BaseInfo.Visibility = System.Windows.Visibility.Hidden;
                    grid_Admin_Pwd.Visibility = System.Windows.Visibility.Visible;

                    this.tab_Smart.Visibility = Visibility.Hidden;

                    this.myConfig.Clear_UserInfo();
                }
            }
            else {
                // 售后权限
                this.grid_Pwd.Visibility = System.Windows.Visibility.Visible;
                this.grid_Setting.Visibility = System.Windows.Visibility.Hidden;

                MainWindow.userType = DradaVan.UserType.Agent;
                grid_BaseInfo.Visibility = System.Windows.Visibility.Hidden;
                grid_Admin_Pwd.Visibility = System.Windows.Visibility.Visible;

                this.tab_Smart.Visibility = Visibility.Hidden;

                this.myConfig.Clear_UserInfo();
            }

            // Raised only after every visibility change above, with the same values this method
            // received.
            if ((this.Jurisdiction_CallBack != null)) {
                this.Jurisdiction_CallBack(enable_First, enable_Second, userInfo, remainDays);
            }
        }

        #region 基本参数设置
        /// <summary>
        /// Device callback variant that reacts only to the selected module. selectedMod is
        /// nullable, so while nothing is selected the lifted comparison is true and the call
        /// returns.
        /// </summary>
        private void FiberLaser_CallBack_Enable_BaseInfo1(DradaVan.ModuleEnum mod, bool enable) {
            if (mod != FiberLaser.selectedMod) {
                return;
            }

            if (this.buf_Enable_First && this.buf_Enable_Second) {
                // Dispatcher.Invoke runs the UI changes on the control's dispatcher thread and
                // waits for them, and runs only while both permission flags are buffered.
                this.Dispatcher.Invoke(new Action(() => {
                    if (this.grid_Admin_Enable.Visibility != System.Windows.Visibility.Visible) {
                        this.grid_Admin_Enable.Visibility = System.Windows.Visibility.Visible;
                    }
                    // The enable grid is shown before this check, but labels and grid_BaseInfo are
                    // redrawn only when the reported value differs from admin_Enable. A null
                    // admin_Enable always counts as different.
                    if ((this.admin_Enable.HasValue && (this.admin_Enable.Value == enable))) {
                        return;
                    }
                    this.admin_Enable = enable;
                    if ((this.admin_Enable.HasValue && (this.admin_Enable.Value == true))) {
                        this.lb_Admin_Enable.Visibility = System.Windows.Visibility.Visible;
                        this.lb_Admin_Disable.Visibility = System.Windows.Visibility.Hidden;
                        this.grid_BaseInfo.Visibility = System.Windows.Visibility.Visible;
                    }
                    else if ((this.admin_Enable.HasValue && (this.admin_Enable.Value == false))) {
                        this.lb_Admin_Enable.Visibility = System.Windows.Visibility.Hidden;
                        this.lb_Admin_Disable.Visibility = System.Windows.Visibility.Visible;
                        this.grid_BaseInfo.Visibility = System.Windows.Visibility.Hidden;
                    }
                    else {
                        this.lb_Admin_Enable.Visibility = System.Windows.Visibility.Hidden;
                        this.lb_Admin_Disable.Visibility = System.Windows.Visibility.Visible;
                        this.grid_BaseInfo.Visibility = System.Windows.Visibility.Visible;
                    }
                }));
            }
        }

        /// <summary>
        /// Variant that reads Enable_BaseInfo from the selected module's dic_Module entry rather
        /// than a group-dependent module.
        /// </summary>
        private void Refresh_Enable_BaseInfo1(bool first) {
            if ((!this.FiberLaser.selectedMod.HasValue)) {
                return;
            }
            if ((this.buf_Enable_First && this.buf_Enable_Second)) {
                bool? now_Enable = this.FiberLaser.dic_Module[this.FiberLaser.selectedMod.Value].Enable_BaseInfo;
                // Nullable comparison: null equals null, so an unchanged value, including still
                // unknown, returns early unless first is true.
                if ((this.admin_Enable == now_Enable)) {
                    if (!first) {
                        return;
                    }
                }
                this.admin_Enable = now_Enable;
                this.Dispatcher.Invoke(new Action(() => {
                    if (!this.admin_Enable.HasValue) {
                        this.grid_Admin_Enable.Visibility = System.Windows.Visibility.Hidden;
                        this.lb_Admin_Enable.Visibility = System.Windows.Visibility.Hidden;
                        this.lb_Admin_Disable.Visibility = System.Windows.Visibility.Visible;
                        this.grid_BaseInfo.Visibility = System.Windows.Visibility.Visible;
                    }
                    else {
                        this.grid_Admin_Enable.Visibility = System.Windows.Visibility.Visible;
                        if ((this.admin_Enable.Value == true)) {
                            this.lb_Admin_Enable.Visibility = System.Windows.Visibility.Visible;
                            this.lb_Admin_Disable.Visibility = System.Windows.Visibility.Hidden;
                            this.grid_BaseInfo.Visibility = System.Windows.Visibility.Visible;
                        }
                        else if ((this.admin_Enable.Value == false)) {
                            this.lb_Admin_Enable.Visibility = System.Windows.Visibility.Hidden;
                            this.lb_Admin_Disable.Visibility = System.Windows.Visibility.Visible;
                            this.grid_BaseInfo.Visibility = System.Windows.Visibility.Hidden;
                        }
                    }
                }));
            }
        }

        /// <summary>
        /// Variant that writes the enable request to the selected module, using the _MB writer for
        /// the main control board and the generic writer otherwise, then logs the action.
        /// </summary>
        private void myButton_Admin_Enable_Click1(object sender, EventArgs e) {
            if ((!this.FiberLaser.selectedMod.HasValue)) {
                return;
            }
            if ((this.FiberLaser.selectedMod.Value == DradaVan.ModuleEnum.MainCtrlBoard)) {
                this.FiberLaser.Write_Enable_BaseInfo_MB(this.FiberLaser.selectedMod.Value);
            }
            else {
                this.FiberLaser.Write_Enable_BaseInfo(this.FiberLaser.selectedMod.Value);
            }

            this.SaveRecord("基本信息设置权限", "ON");
        }

        /// <summary>
        /// Device callback for base-info enable state. The module that carries the flag depends on
        /// the laser group: Mid_Power only accepts ALL, High_Power only accepts MainCtrlBoard, and
        /// any other group ignores every callback.
        /// </summary>
        private void FiberLaser_CallBack_Enable_BaseInfo(DradaVan.ModuleEnum mod, bool enable) {
            #region
            if (this.FiberLaser.myGroup == DradaVan.GroupEnum.Mid_Power_中功率) {
                if ((mod != DradaVan.ModuleEnum.ALL)) {
                    return;
                }
            }
            else if (this.FiberLaser.myGroup == DradaVan.GroupEnum.High_Power_高功率) {
                if ((mod != DradaVan.ModuleEnum.MainCtrlBoard)) {
                    return;
                }
            }
            else {
                return;
            }
            #endregion

            // Only the full-access state, where both flags are true, mirrors the device state;
            // other permission levels keep base info hidden.
            if (this.buf_Enable_First && this.buf_Enable_Second) {
                this.Dispatcher.Invoke(new Action(() => {
                    if (this.grid_Admin_Enable.Visibility != System.Windows.Visibility.Visible) {
                        this.grid_Admin_Enable.Visibility = System.Windows.Visibility.Visible;
                    }
                    // No redraw when the device repeats the value already shown; this also stops
                    // repeated callbacks from touching the labels.
                    if ((this.admin_Enable.HasValue && (this.admin_Enable.Value == enable))) {
                        return;
                    }
                    this.admin_Enable = enable;
                    if ((this.admin_Enable.HasValue && (this.admin_Enable.Value == true))) {
                        this.lb_Admin_Enable.Visibility = System.Windows.Visibility.Visible;
                        this.lb_Admin_Disable.Visibility = System.Windows.Visibility.Hidden;
                        this.grid_BaseInfo.Visibility = System.Windows.Visibility.Visible;
                    }
                    else if ((this.admin_Enable.HasValue && (this.admin_Enable.Value == false))) {
                        this.lb_Admin_Enable.Visibility = System.Windows.Visibility.Hidden;
                        this.lb_Admin_Disable.Visibility = System.Windows.Visibility.Visible;
                        this.grid_BaseInfo.Visibility = System.Windows.Visibility.Hidden;
                    }
                    else {
                        this.lb_Admin_Enable.Visibility = System.Windows.Visibility.Hidden;
                        this.lb_Admin_Disable.Visibility = System.Windows.Visibility.Visible;
                        this.grid_BaseInfo.Visibility = System.Windows.Visibility.Visible;
                    }
                }));
            }
        }

        /// <summary>
        /// Pulls the base-info enable flag from the device model instead of waiting for a callback.
        /// first=true is used right after login so the grids are drawn even if admin_Enable already
        /// matches. A selected module is required even though the value read here depends only on
        /// the group.
        /// </summary>
        private void Refresh_Enable_BaseInfo(bool first) {
            if ((!this.FiberLaser.selectedMod.HasValue)) {
                return;
            }
            if ((this.buf_Enable_First && this.buf_Enable_Second)) {
                // Stays null for groups other than Mid_Power and High_Power, and null takes the
                // branch below that hides the enable grid but leaves base info visible.
                bool? now_Enable = null;
                if (this.FiberLaser.myGroup == DradaVan.GroupEnum.Mid_Power_中功率) {
                    now_Enable = this.FiberLaser.dic_Module[DradaVan.ModuleEnum.ALL].Enable_BaseInfo;
                }
                else if (this.FiberLaser.myGroup == DradaVan.GroupEnum.High_Power_高功率) {
                    now_Enable = this.FiberLaser.dic_Module[DradaVan.ModuleEnum.MainCtrlBoard].Enable_BaseInfo;
                }

                // Example: Mid_Power, ALL reports true and admin_Enable is null. The values
                // differ, so admin_Enable becomes true and the enable label and base info are
                // shown. Had both been true with first false, nothing would change.
                if ((this.admin_Enable == now_Enable)) {
                    if (!first) {
                        return;
                    }
                }
                this.admin_Enable = now_Enable;
                this.Dispatcher.Invoke(new Action(() => {
                    // Unknown state: the enable indicator grid is hidden, the Disable label is
                    // set, and base info stays visible.
                    if (!this.admin_Enable.HasValue) {
                        this.grid_Admin_Enable.Visibility = System.Windows.Visibility.Hidden;
                        this.lb_Admin_Enable.Visibility = System.Windows.Visibility.Hidden;
                        this.lb_Admin_Disable.Visibility = System.Windows.Visibility.Visible;
                        this.grid_BaseInfo.Visibility = System.Windows.Visibility.Visible;
                    }
                    else {
                        this.grid_Admin_Enable.Visibility = System.Windows.Visibility.Visible;
                        if ((this.admin_Enable.Value == true)) {
                            this.lb_Admin_Enable.Visibility = System.Windows.Visibility.Visible;
                            this.lb_Admin_Disable.Visibility = System.Windows.Visibility.Hidden;
                            this.grid_BaseInfo.Visibility = System.Windows.Visibility.Visible;
                        }
                        else if ((this.admin_Enable.Value == false)) {
                            this.lb_Admin_Enable.Visibility = System.Windows.Visibility.Hidden;
                            this.lb_Admin_Disable.Visibility = System.Windows.Visibility.Visible;
                            this.grid_BaseInfo.Visibility = System.Windows.Visibility.Hidden;
                        }
                    }
                }));
            }
        }

        /// <summary>
        /// Sends the enable request to the group's carrier module, the same module the callback
        /// filter accepts. The UI does not change here; it waits for
        /// FiberLaser_CallBack_Enable_BaseInfo. A record is saved only for the two known groups.
        /// </summary>
        private void myButton_Admin_Enable_Click(object sender, EventArgs e) {
            #region
            if (this.FiberLaser.myGroup == DradaVan.GroupEnum.Mid_Power_中功率) {
                this.FiberLaser.Write_Enable_BaseInfo(DradaVan.ModuleEnum.ALL);
                this.SaveRecord("基本信息设置权限", "ON");
            }
            else if (this.FiberLaser.myGroup == DradaVan.GroupEnum.High_Power_高功率) {
                this.FiberLaser.Write_Enable_BaseInfo_MB(DradaVan.ModuleEnum.MainCtrlBoard);
                this.SaveRecord("基本信息设置权限", "ON");
            }
            #endregion
        }

        #endregion

        /// <summary>
        /// On Tab, selects any existing text in the password box so the next keystrokes replace it.
        /// </summary>
        private void tb_User_KeyDown(object sender, System.Windows.Input.KeyEventArgs e) {
            if ((e.Key == System.Windows.Input.Key.Tab)) {
                this.passwordBox1.SelectAll();
            }
        }

        /// <summary>
        /// Enter in the password box runs the login handler directly; its arguments are unused, so
        /// nulls are passed.
        /// </summary>
        private void passwordBox1_KeyDown(object sender, System.Windows.Input.KeyEventArgs e) {
            if ((e.Key == System.Windows.Input.Key.Return)) {
                this.image_COM_MouseDown(null, null);
            }
        }

        /// <summary>
        /// Enter in the admin password box submits the second-level check the same way.
        /// </summary>
        private void password_Admin_KeyDown(object sender, System.Windows.Input.KeyEventArgs e) {
            if ((e.Key == System.Windows.Input.Key.Return)) {
                this.myButton_Pwd_Click(null, null);
            }
        }

        /// <summary>
        /// Hover highlight for tab grids. The grid name without its "tab_" prefix is compared with
        /// tab_SelectedName, so the selected tab keeps its highlight. The brush is a grey at alpha
        /// 175 of 255, the same one used for selection.
        /// </summary>
        private void tab_MouseEnter(object sender, MouseEventArgs e) {
            Grid grid = (sender as Grid);
            if (grid.Name.Replace("tab_", "") == this.tab_SelectedName) {
                return;
            }
            grid.Background = new SolidColorBrush(System.Windows.Media.Color.FromArgb(175, 96, 96, 96));
        }

        /// <summary>
        /// Removes the hover highlight unless this grid is the selected tab, which must keep its
        /// background.
        /// </summary>
        private void tab_MouseLeave(object sender, MouseEventArgs e) {
            Grid grid = (sender as Grid);
            if (grid.Name.Replace("tab_", "") == this.tab_SelectedName) {
                return;
            }
            grid.Background = null;
        }

        /// <summary>
        /// Selection state and backgrounds change only when the Ref viewer was not already visible,
        /// so clicking the active tab just makes sure the other two viewers are hidden.
        /// </summary>
        private void tab_Ref_MouseDown(object sender, MouseButtonEventArgs e) {
            if ((this.scrollViewer_Ref.Visibility != System.Windows.Visibility.Visible)) {
                this.scrollViewer_Ref.Visibility = System.Windows.Visibility.Visible;
                this.tab_SelectedName = "Ref";

                this.tab_Ref.Background = new SolidColorBrush(System.Windows.Media.Color.FromArgb(175, 96, 96, 96));
                this.tab_Thr.Background = null;
                this.tab_Smart.Background = null;
            }

            if (this.scrollViewer_Thr.Visibility != System.Windows.Visibility.Hidden) {
                this.scrollViewer_Thr.Visibility = System.Windows.Visibility.Hidden;
            }
            if (this.scrollViewer_Smart.Visibility != System.Windows.Visibility.Hidden) {
                this.scrollViewer_Smart.Visibility = System.Windows.Visibility.Hidden;
            }
        }

        /// <summary>
        /// Same pattern for the Thr tab: hide Ref, show Thr and record it as selected, hide Smart.
        /// </summary>
        private void tab_Thr_MouseDown(object sender, MouseButtonEventArgs e) {
            if (this.scrollViewer_Ref.Visibility != System.Windows.Visibility.Hidden) {
                this.scrollViewer_Ref.Visibility = System.Windows.Visibility.Hidden;
            }
            if ((this.scrollViewer_Thr.Visibility != System.Windows.Visibility.Visible)) {
                this.scrollViewer_Thr.Visibility = System.Windows.Visibility.Visible;
                this.tab_SelectedName = "Thr";

                this.tab_Ref.Background = null;
                this.tab_Thr.Background = new SolidColorBrush(System.Windows.Media.Color.FromArgb(175, 96, 96, 96));
                this.tab_Smart.Background = null;
            }

            if (this.scrollViewer_Smart.Visibility != System.Windows.Visibility.Hidden) {
                this.scrollViewer_Smart.Visibility = System.Windows.Visibility.Hidden;
            }
        }

        /// <summary>
        /// Same pattern for the Smart tab; the Smart tab grid itself is hidden by every
        /// Operation_Enable branch.
        /// </summary>
        private void tab_Smart_MouseDown(object sender, MouseButtonEventArgs e) {
            if (this.scrollViewer_Ref.Visibility != System.Windows.Visibility.Hidden) {
                this.scrollViewer_Ref.Visibility = System.Windows.Visibility.Hidden;
            }
            if (this.scrollViewer_Thr.Visibility != System.Windows.Visibility.Hidden) {
                this.scrollViewer_Thr.Visibility = System.Windows.Visibility.Hidden;
            }
            if ((this.scrollViewer_Smart.Visibility != System.Windows.Visibility.Visible)) {
                this.scrollViewer_Smart.Visibility = System.Windows.Visibility.Visible;
                this.tab_SelectedName = "Smart";

                this.tab_Ref.Background = null;
                this.tab_Thr.Background = null;
                this.tab_Smart.Background = new SolidColorBrush(System.Windows.Media.Color.FromArgb(175, 96, 96, 96));
            }
        }

        #region 导出参数报告
        /// <summary>
        /// Sets file filters: dlgSave writes parameter CSV files, dlgSave_Report offers xlsx then
        /// xls, and openDialog accepts several CSV files at once.
        /// </summary>
        private void InitFileDialog() {
            this.dlgSave.Filter = "CSV files (*.csv)|*.csv";
            this.dlgSave.RestoreDirectory = true;

            this.dlgSave_Report.Filter = "xlsx files (2007)|*.xlsx|xls files (2003)|*.xls";
            this.dlgSave_Report.RestoreDirectory = true;

            this.openDialog.Filter = "CSV文件|*.csv";
            this.openDialog.Multiselect = true;
        }

        private void myEditButton_Export_Click_CallBack(object sender) {
            this.Param_Export();
        }

        /// <summary>
        /// Export is skipped silently without a FiberLaser or a selected module. The suggested file
        /// name is "Param_" plus the module SN, and FileMode.Create overwrites an existing file.
        /// Text is encoded as GB2312 for the Chinese labels, and any exception is shown in a
        /// message box instead of being thrown.
        /// </summary>
        private void Param_Export() {
            try {
                if ((this.FiberLaser != null)) {
                    if ((this.FiberLaser.selectedMod.HasValue)) {
                        DradaVan.ModuleEnum mod = this.FiberLaser.selectedMod.Value;
                        this.dlgSave.FileName = "Param_" + this.FiberLaser.dic_Module[mod].SN + ".csv";
                        if ((this.dlgSave.ShowDialog() == true)) {
                            using (FileStream fstream = new FileStream(dlgSave.FileName, FileMode.Create, FileAccess.Write)) {
                                string str = this.Get_Export();
                                byte[] resBuffer = System.Text.Encoding.GetEncoding("GB2312").GetBytes(str);
                                fstream.Write(resBuffer, 0, resBuffer.Length);
                            }
                            MessageBox.Show("保存成功！");
                        }
                    }
                }
            }
            catch (Exception ex) {
                MessageBox.Show(ex.Message);
            }
        }

        /// <summary>
        /// Builds the CSV text: an export-time row, then the base-info, Ref and Thr sections. The
        /// date format contains a comma, so the date and the time fall into separate CSV cells.
        /// </summary>
        private string Get_Export() {
            string str = "\n\n导出时间,";
            str = str + DateTime.Now.ToString("yyyy/MM/dd,HH:mm:ss,");
            str = str + "\n\n";

            str = str + this.Get_Export_BaseInfo();

            str = str + this.Get_Export_Ref();
            str = str + this.Get_Export_Thr();
            return str;
        }

        /// <summary>
        /// Writes one row per item through GetItemStr. Without a selected module only the section
        /// header is returned.
        /// </summary>
        private string Get_Export_BaseInfo() {
            string str = "\n\n基本信息,\n\n";
            if (this.FiberLaser.selectedMod.HasValue) {
                DradaVan.ModuleEnum mod = this.FiberLaser.selectedMod.Value;

                string ver = Window_Running.VersionInfo;
                str += GetItemStr(-1, "上位机版本", ver);

                // Index 2 holds the MCU version and index 1 the FPGA version. The string table is
                // preferred, and the numeric dic_Version value is used when that entry is null.
                if ((this.FiberLaser.dic_VersionStr[mod][2] != null)) {
                    str += GetItemStr(-1, "MCU版本", this.FiberLaser.dic_VersionStr[mod][2].ToString());
                }
                else {
                    str += GetItemStr(-1, "MCU版本", this.FiberLaser.dic_Version[mod][2].ToString());
                }
                if ((this.FiberLaser.dic_VersionStr[mod][1] != null)) {
                    str += GetItemStr(-1, "FPGA版本", this.FiberLaser.dic_VersionStr[mod][1].ToString());
                }
                else {
                    str += GetItemStr(-1, "FPGA版本", this.FiberLaser.dic_Version[mod][1].ToString());
                }

                str += GetItemStr(-1, "SN", this.FiberLaser.dic_Module[mod].SN);
                str += GetItemStr(-1, "PN", this.FiberLaser.dic_Module[mod].PN);

                str += GetItemStr(-1, "机型", this.FiberLaser.dic_MachineType[mod].ToString());
                // The main control board has a fixed label for its module ID; every other module
                // prints its numeric Module_ID.
                if ((mod == DradaVan.ModuleEnum.MainCtrlBoard)) {
                    str += GetItemStr(-1, "模块ID", "主控板");
                }
                else {
                    str += GetItemStr(-1, "模块ID", this.FiberLaser.dic_Module[mod].Module_ID.ToString());
                }
            }
            return str;
        }
        #endregion
    }
}

#pragma warning restore 1591
