/*
 * Dialog that picks how a macro ends, as an index into three localized labels. The caller passes
 * the current index, shows the window, then reads MacroEndIndex: OK replaces it with the combo's
 * index, Cancel leaves it unchanged.
 */
using System.Collections.Generic;
using System.Windows;
using System.Windows.Media;

namespace SmartMouseController
{
	/// <summary>
	/// Chooses how a macro ends. Cancel leaves MacroEndIndex as it was given.
	/// </summary>
	public partial class MacroSettingWindow : Window
	{
		public int MacroEndIndex { get; set; }

		public MacroSettingWindow(int iMacroEndIndex)
		{
			InitializeComponent();
			InitControlEvent();
			MacroEndIndex = iMacroEndIndex;

			// The order of these entries is the stored MacroEndIndex.
			List<string> endModes = new List<string>();
			// FindResource throws if a label key is missing, so the language dictionary must
			// already be merged.
			endModes.Add((string)FindResource("label_macro_end1"));
			endModes.Add((string)FindResource("label_macro_end2"));
			endModes.Add((string)FindResource("label_macro_end3"));
			comboBox.ItemsSource = endModes;
			// An index outside 0–2 leaves the combo empty, and OK would then store -1.
			comboBox.SelectedIndex = MacroEndIndex;
		}

		public void InitControlEvent()
		{
			OK.Click += new RoutedEventHandler(OK_Click);
			Cancel.Click += new RoutedEventHandler(Cancel_Click);
		}

		public void SetAllControlFontFamily(string strLanguage)
		{
			string strFontName = "Microsoft YaHei";
			// Any language label other than the two checked keeps the default font.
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

		private void OK_Click(object sender, RoutedEventArgs e)
		{
			MacroEndIndex = comboBox.SelectedIndex;
			Close();
		}
	}
}
