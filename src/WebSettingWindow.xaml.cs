using System.Windows;

namespace SmartMouseController
{
	/// <summary>
	/// Edits a web home page. Cancel leaves WebHome as it was given.
	/// </summary>
	public partial class WebSettingWindow : Window
	{
		public string WebHome { get; set; }

		public WebSettingWindow(string strWebHome)
		{
			InitializeComponent();
			InitControlEvent();
			WebHome = strWebHome;
			webBox.Text = WebHome;
		}

		public void InitControlEvent()
		{
			OK.Click += new RoutedEventHandler(OK_Click);
			Cancel.Click += new RoutedEventHandler(Cancel_Click);
		}

		private void Cancel_Click(object sender, RoutedEventArgs e)
		{
			Close();
		}

		private void OK_Click(object sender, RoutedEventArgs e)
		{
			WebHome = webBox.Text;
			Close();
		}
	}
}
