/*
 * Implements a two-state edit/apply toggle button made of an image and a label. The current mode
 * is read from which of the two per-instance images image1 shows. A left click or Edit() switches
 * to the apply image and raises Edit_CallBack. A further click or Apply() switches back and raises
 * Apply_CallBack, while IsGeneralBtn turns clicks into plain Click_CallBack calls. Each mode
 * change rebuilds the label from customTxt, MainWindow.isEnglish and English. The edit and apply
 * brushes are static, so the color setters replace brushes shared by every instance.
 */
using System;
using System.ComponentModel;
using System.Windows;
using System.Windows.Controls;
using System.Windows.Input;
using System.Windows.Media;

namespace RalriNia.UserCtrl
{
    /// <summary>
    /// MyEditButton.xaml 的交互逻辑
    /// </summary>
    public partial class MyEditButton : UserControl
    {
        public delegate void Handler(object sender);
        public event Handler Click_CallBack; // 常规响应按钮事件
        public event Handler Edit_CallBack; // 弹出编辑框事件
        /// <summary>
        /// isOK is true when the user clicked in apply mode and false when Apply() was called from
        /// code.
        /// </summary>
        public delegate void Handler_bool(object sender, bool isOK);
        public event Handler_bool Apply_CallBack; // 应用编辑框数据事件

        static SolidColorBrush brush_Disable = new SolidColorBrush(Color.FromArgb(128, 0, 0, 0));
        /// <summary>
        /// These brushes are shared by all instances, and Color_Edit and Color_Apply replace them.
        /// Every button then uses the new brush the next time it switches mode.
        /// </summary>
        static SolidColorBrush brush_Edit = new SolidColorBrush(Colors.Black);
        static SolidColorBrush brush_Apply = new SolidColorBrush(Colors.White);
        /// <summary>
        /// These fields back the designer properties below, whose setters push the values into
        /// label1.
        /// </summary>
        double textFontSize = 14;
        Color color_Edit = Colors.Black;
        Color color_Apply = Colors.White;
        bool enable = true;
        bool english = false;
        string customTxt = null;
        /// <summary>
        /// Each instance converts its own pair of images, and the mode checks compare image1.Source
        /// against these exact references. If image1 holds any other source, Editable returns null
        /// and clicks do nothing.
        /// </summary>
        ImageSource img_Edit = Algorithm.BitmapToImageSource(Properties.Resources.Edit);
        ImageSource img_Apply = Algorithm.BitmapToImageSource(Properties.Resources.Apply);

        public MyEditButton()
        {
            InitializeComponent();
            this.image1.Source = img_Edit;
            // The caption follows customTxt if set, otherwise English when either
            // MainWindow.isEnglish or English is true.
            if (customTxt == null)
            {
                if (MainWindow.isEnglish || English)
                {
                    this.label1.Content = "Edit";
                }
                else
                {
                    this.label1.Content = "编辑";
                }
            }
            else
            {
                this.label1.Content = customTxt;
            }
        }

        [Description("字体大小"), DefaultValue(typeof(double), "14")]
        public double TextFontSize
        {
            get { return textFontSize; }
            set
            {
                textFontSize = value;
                this.label1.FontSize = textFontSize;
            }
        }

        [Description("编辑字色"), DefaultValue(typeof(System.Windows.Media.Color), "Colors.Black")]
        public Color Color_Edit
        {
            get { return color_Edit; }
            set
            {
                color_Edit = value;
                // A new brush is built instead of changing the shared one, and it is applied to
                // label1 at once whatever the current mode.
                brush_Edit = new SolidColorBrush(color_Edit);
                label1.Foreground = brush_Edit;
            }
        }

        [Description("应用字色"), DefaultValue(typeof(System.Windows.Media.Color), "Colors.White")]
        public Color Color_Apply
        {
            get { return color_Apply; }
            set
            {
                color_Apply = value;
                // The brush is only stored; label1 picks it up the next time the button enters
                // apply mode.
                brush_Apply = new SolidColorBrush(color_Apply);
            }
        }

        [Description("是否可用"), DefaultValue(typeof(bool), "true")]
        public bool Enable
        {
            get { return enable; }
            set 
            {
                // Setting the same value returns early, so the image and caption are not reset.
                if (value == enable)
                {
                    return;
                }
                else
                {
                    enable = value;
                    // Any real change puts the button back into edit mode without raising
                    // Apply_CallBack.
                    this.image1.Source = img_Edit;
                    if (customTxt == null)
                    {
                        if (MainWindow.isEnglish || English)
                        {
                            this.label1.Content = "Edit";
                        }
                        else
                        {
                            this.label1.Content = "编辑";
                        }
                    }
                    else
                    {
                        this.label1.Content = customTxt;
                    }
                    // Half opacity marks the disabled state, and the mouse handlers, Edit() and
                    // Apply() do nothing while Enable is false.
                    if (enable)
                    {
                        this.Opacity = 1;
                    }
                    else
                    {
                        this.Opacity = 0.5;
                    }
                }
            }
        }

        [Description("是否显示英文"), DefaultValue(typeof(bool), "false")]
        public bool English
        {
            get { return english; }
            set 
            {
                english = value;
                if (customTxt == null)
                {
                    // Only the four default captions are translated, and Text or custom content is
                    // left as is. For example, "应用" with English set to true becomes "Apply".
                    if (english)
                    {
                        if (label1.Content.ToString() == "编辑")
                        {
                            label1.Content = "Edit";
                        }
                        else if (label1.Content.ToString() == "应用")
                        {
                            label1.Content = "Apply";
                        }
                    }
                    else
                    {
                        if (label1.Content.ToString() == "Edit")
                        {
                            label1.Content = "编辑";
                        }
                        else if (label1.Content.ToString() == "Apply")
                        {
                            label1.Content = "应用";
                        }
                    }
                }
            }
        }

        [Description("自定义文本，未给定时，默认显示“应用”"), DefaultValue(typeof(string), null)]
        public string CustomTxt
        {
            get { return customTxt; }
            set 
            { 
                customTxt = value;
                // The label is refreshed only in edit mode; in apply mode the new caption appears
                // on the next return to edit.
                if (image1.Source == img_Edit)
                {
                    if (customTxt == null)
                    {
                        if (MainWindow.isEnglish || English)
                        {
                            this.label1.Content = "Edit";
                        }
                        else
                        {
                            this.label1.Content = "编辑";
                        }
                    }
                    else
                    {
                        this.label1.Content = customTxt;
                    }
                }
            }
        }
        
        public bool? Editable
        {
            get
            {
                // false means edit mode, true means apply mode, and null means image1 holds
                // neither image.
                if (image1.Source == img_Edit)
                {
                    return false;
                }
                else if (image1.Source == img_Apply)
                {
                    return true;
                }
                return null;
            }
        }

        bool isGeneralBtn = false;
        [Description("是否是一般的按钮（无编辑、应用）"), DefaultValue(typeof(bool), "false")]
        public bool IsGeneralBtn
        {
            get { return isGeneralBtn; }
            // Read only by the click handler, where true skips the edit/apply toggle entirely.
            set { isGeneralBtn = value; }
        }

        string text = "编辑";
        [Description("显示文字"), DefaultValue(typeof(String), "编辑")]
        public string Text
        {
            get { return text; }
            // Sets the label directly, but the next mode switch overwrites it with the default or
            // custom caption.
            set { text = value; label1.Content = text; }
        }

        private void UserControl_MouseEnter(object sender, MouseEventArgs e) // 鼠标移入
        {
            if (Enable)
            {
                // Hovering shifts grid_Btn one pixel toward the bottom-right through its margin,
                // and leaving restores it.
                this.grid_Btn.Margin = new Thickness(1, 1, 0, 0);
            }
        }

        private void UserControl_MouseLeave(object sender, MouseEventArgs e) // 鼠标移出
        {
            if (Enable)
            {
                this.grid_Btn.Margin = new Thickness(0, 0, 1, 1);
            }
        }

        /// <summary>
        /// The arguments are never read, which lets Click() call this handler with nulls.
        /// </summary>
        private void UserControl_MouseLeftButtonDown(object sender, MouseButtonEventArgs e) // 鼠标左键单击
        {
            if (Enable)
            {
                if (IsGeneralBtn) // 是一般的按钮
                {
                    if (Click_CallBack != null)
                    {
                        Click_CallBack(this);
                    }
                }
                else // 不是一般的按钮
                {
                    // Edit mode moves to apply mode, and the caption is always the default
                    // "Apply"/"应用", never customTxt.
                    if (image1.Source == img_Edit)
                    {
                        image1.Source = img_Apply;
                        if (MainWindow.isEnglish || English)
                        {
                            label1.Content = "Apply";
                        }
                        else
                        {
                            label1.Content = "应用";
                        }
                        label1.Foreground = brush_Apply;

                        if (Edit_CallBack != null)
                        {
                            Edit_CallBack(this);
                        }
                    }
                    else if (image1.Source == img_Apply)
                    {
                        // Apply mode returns to edit mode and restores the custom or default edit
                        // caption.
                        image1.Source = img_Edit;
                        if (customTxt == null)
                        {
                            if (MainWindow.isEnglish || English)
                            {
                                label1.Content = "Edit";
                            }
                            else
                            {
                                label1.Content = "编辑";
                            }
                        }
                        else
                        {
                            label1.Content = customTxt;
                        }
                        label1.Foreground = brush_Edit;
                        // Focus moves to tb_Focus before Apply_CallBack, so the handler runs after
                        // the previously focused control has lost focus.
                        this.tb_Focus.Focus();

                        if (Apply_CallBack != null)
                        {
                            Apply_CallBack(this, true);
                        }
                    }
                }
            }
        }

        /// <summary>
        /// Switches to edit mode from code and reports isOK as false. Unlike a click, it runs even
        /// when already in edit mode and does not move focus.
        /// </summary>
        public void Apply() // 外部接口：应用
        {
            if (Enable)
            {
                image1.Source = img_Edit;
                if (customTxt == null)
                {
                    if (MainWindow.isEnglish || English)
                    {
                        label1.Content = "Edit";
                    }
                    else
                    {
                        label1.Content = "编辑";
                    }
                }
                else
                {
                    label1.Content = customTxt;
                }
                label1.Foreground = brush_Edit;
                if (Apply_CallBack != null)
                {
                    Apply_CallBack(this, false);
                }
            }
        }

        /// <summary>
        /// Does the same as the click's edit branch without checking the current mode, so two calls
        /// raise Edit_CallBack twice.
        /// </summary>
        public void Edit() // 外部接口：编辑
        {
            if (Enable)
            {
                image1.Source = img_Apply;
                if (MainWindow.isEnglish || English)
                {
                    label1.Content = "Apply";
                }
                else
                {
                    label1.Content = "应用";
                }
                label1.Foreground = brush_Apply;
                if (Edit_CallBack != null)
                {
                    Edit_CallBack(this);
                }
            }
        }

        public void Click() // 外部接口：点击
        {
            // Simulates a left click, so IsGeneralBtn, Enable and the current mode apply as they
            // would for the mouse.
            UserControl_MouseLeftButtonDown(null, null);
        }
    }
}
