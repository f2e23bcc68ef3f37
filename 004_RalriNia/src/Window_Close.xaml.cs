/*
 * Exit-confirmation dialog whose labels switch between English and Chinese through EnglishVer. The
 * constructor never sets EnglishVer, so the markup texts show until the owner assigns it. Cancel
 * and the close button hide the dialog and raise Cancel_CallBack, while Exit is only raised and
 * leaves shutdown to the subscriber.
 */
using System;
using System.Windows;
using System.Windows.Controls;
using System.Windows.Input;
using System.Windows.Threading;
using System.ComponentModel;

namespace RalriNia {
	/// <summary>
	/// Window_Close.xaml 的交互逻辑
	/// </summary>
	public partial class Window_Close : Window {
		public delegate void dAck();
		public event dAck Cancel_CallBack;
		private bool englishVer = false;
		[Description("是否是英文版")]
		[System.ComponentModel.DefaultValue(typeof(bool), "false")]
		public bool EnglishVer {
			get {
				return englishVer;
			}
			set {
				englishVer = value;
				if (englishVer) {
					myButton_Exit.Text = "Exit";
					myButton_Cancel.Text = "Cancel";
					txt_Msg.Text = "Exit the application?";
					lb_Title.Content = "Exit";
				} else {
					myButton_Exit.Text = "退出";
					myButton_Cancel.Text = "取消";
					txt_Msg.Text = "确定退出程序吗";
					lb_Title.Content = "退出";
				}
			}
		}
		public Window_Close() {
			InitializeComponent();
			// For every logo type except the one compared here, the icon and title are replaced.
			if (MainWindow.logoType != global::DradaVan.DradaVan.LogoType.TeldeDor) {
				this.Icon = Algorithm.BitmapToImageSource(Properties.Resources.G3_48_48);
				this.Title = "G3-Series";
			}
		}
		private void Window_MouseLeftButtonDown(object sender, MouseButtonEventArgs e)
		{
			this.DragMove();
		}

		private void mySystemBtn_Close_Close_CallBack()
		{
			Hide();
			if (Cancel_CallBack != null) {
				Cancel_CallBack();
			}
		}

		private void myButton_Cancel_Click(object sender, EventArgs e)
		{
			Hide();
			if (Cancel_CallBack != null) {
				Cancel_CallBack();
			}
		}
		public delegate void dExit();
		public event dExit Exit;
		private void myButton_Exit_Click(object sender, EventArgs e)
		{
			if (Exit != null) // don't forget to check!!
            {
				Exit();
			}
		}
		public void DoEvent() {
			// Pushes a nested dispatcher frame that runs until ExitFrame, queued at Background
			// priority, clears Continue. Work queued at higher priority, such as rendering and
			// input, is processed before this call returns.
			DispatcherFrame f = new DispatcherFrame();
			Dispatcher.CurrentDispatcher.BeginInvoke(DispatcherPriority.Background, new DispatcherOperationCallback(ExitFrame), f);
			Dispatcher.PushFrame(f);
		}

		public object ExitFrame(object f) {
			((DispatcherFrame)f).Continue = false;

			return null;
		}
	}
}
