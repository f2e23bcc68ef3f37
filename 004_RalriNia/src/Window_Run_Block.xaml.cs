/*
 * Tabbed status window. The header control raises Block_Click, and the handler reads the header's
 * selectedBlock name to show the matching panel in grid_Blocks while hiding the rest. The names
 * Events, Log, Setting, Decryption and PS have no panel and leave the view unchanged. The window
 * can be dragged with the left mouse button except while the wait cursor is shown.
 */
using DradaVan;
using RalriNia.Layer;
using System;
using System.Windows;
using System.Windows.Input;

namespace RalriNia
{
    /// <summary>
    /// Window_Run_Block.xaml 的交互逻辑
    /// </summary>
    public partial class Window_Run_Block : Window
    {
        public Window_Run_Block()
        {
            InitializeComponent();
            // The subscription has to follow InitializeComponent, because the header control only
            // exists after the markup loads.
            myHeader_Block1.Block_Click += MyHeader_Block1_Block_Click;
        }

        private void MyHeader_Block1_Block_Click(object sender, EventArgs e)
        {
            // selectedBlock is matched against header button names; any string not listed here
            // falls through and changes nothing.
            switch (myHeader_Block1.selectedBlock)
            {
                case "myHeaderButton_Status":
                    ChangeTab(myStatus);
                    break;
                case "myHeaderButton_Alarm":
                    ChangeTab(myAlarms_MOPA);
                    break;
                case "myHeaderButton_Warning":
                    ChangeTab(myWarnings);
                    break;
                case "myHeaderButton_Control":
                    ChangeTab(myControls);
                    break;
                case "myHeaderButton_Events":
                    break;
                case "myHeaderButton_Log":
                    break;
                case "myHeaderButton_Setting":
                    break;
                case "myHeaderButton_Decryption":
                    break;
                case "myHeaderButton_BaseInfo":
                    ChangeTab(myBaseInfo);
                    break;
                case "myHeaderButton_PS":
                    break;
                case "myHeaderButton_Air":
                    ChangeTab(myAir_Conditioning);
                    break;
                case "myHeaderButton_Chiller":
                    ChangeTab(myChiller);
                    break;
                case "myHeaderButton_Hardwing":
                    ChangeTab(myHardwiring);
                    break;
                case "myHeaderButton_Modules":
                    ChangeTab(myModules);
                    break;
                case "myHeaderButton_Pumps":
                    ChangeTab(myPump24);
                    break;
                case "myHeaderButton_Samping":
                    ChangeTab(mySampling);
                    break;
            }
        }

        /// <summary>
        /// Children are matched by runtime type, not by instance, so every child whose type equals
        /// the target's is shown, and every other child, including non-panel elements, is
        /// collapsed.
        /// </summary>
        private void ChangeTab(System.Windows.Controls.Control control)
        {
            foreach(UIElement ui in grid_Blocks.Children)
            {
                if (ui.GetType() != control.GetType())
                {
                    ui.Visibility = Visibility.Collapsed;
                }
                else
                {
                    ui.Visibility = Visibility.Visible;
                }
            }
        }

        private void Window_MouseLeftButtonDown(object sender, MouseButtonEventArgs e)
        {
            try
            {
                // Dragging is ignored while the wait cursor is shown. DragMove throws when the
                // left button is no longer pressed, and the catch absorbs that.
                if (Cursor== Cursors.Wait)
                {
                    return;
                }
                this.DragMove();
            }
            catch { }
        }
    }
}
