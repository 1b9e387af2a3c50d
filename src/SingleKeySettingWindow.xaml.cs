using System.Windows;
using System.Windows.Controls;
using System.Windows.Input;
using System.Windows.Media;

namespace SmartMouseController
{
	/// <summary>
	/// Takes one key. The caller stores SingleKeyVal only when bCommitOK is true.
	/// </summary>
	public partial class SingleKeySettingWindow : Window
	{
		public bool bCommitOK { get; set; }
		public Key SingleKeyVal { get; set; }

		public SingleKeySettingWindow(Key key)
		{
			InitializeComponent();
			InitControlEvent();
			bCommitOK = false;
			SingleKeyVal = key;
			if (SingleKeyVal != Key.None)
			{
				keyBox.Text = MainWindow.GetKeyString(SingleKeyVal);
			}
		}

		public void InitControlEvent()
		{
			OK.Click += new RoutedEventHandler(OK_Click);
			Cancel.Click += new RoutedEventHandler(Cancel_Click);
			keyBox.PreviewKeyDown += new KeyEventHandler(keyBox_PreviewKeyDown);
		}

		public void SetAllControlFontFamily(string strLanguage)
		{
			string strFontName = "Microsoft YaHei";
			if (strLanguage == "简体中文")
				strFontName = "FZLanTingHei-R-GBK";
			else if (strLanguage == "English")
				strFontName = "Centrale Sans Regular";
			else
				strFontName = "Microsoft YaHei";
			this.FontFamily = new FontFamily(strFontName);
		}

		private void Cancel_Click(object sender, RoutedEventArgs e)
		{
			Close();
		}

		/// <summary>
		/// As in CombinationKeySettingWindow, the box is cleared first, so it holds only the text
		/// typed for the most recent key.
		/// </summary>
		private void keyBox_PreviewKeyDown(object sender, KeyEventArgs e)
		{
			TextBox box_key = (TextBox)sender;
			box_key.Text = "";
			SingleKeyVal = e.Key;
		}

		private void OK_Click(object sender, RoutedEventArgs e)
		{
			bCommitOK = true;
			Close();
		}
	}
}
