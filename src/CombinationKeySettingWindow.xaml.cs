/*
 * Dialog that edits a three-key combination: one modifier picked from a fixed list plus up to two
 * keys captured by pressing them in two text boxes. The constructor fills the controls from the
 * keys passed in. The preview key handlers overwrite the second and third keys. OK_Click
 * validates, turns the list index into a left-hand modifier key and sets bCommitOK before closing,
 * so callers read the CombinationKeyVal properties and bCommitOK once the window has closed.
 */
using System.Collections.Generic;
using System.Windows.Input;
using System.Windows.Controls;
using System.Windows.Media;
using System.Windows;

namespace SmartMouseController
{
	/// <summary>
	/// 组合按键设置界面
	/// </summary>
	public partial class CombinationKeySettingWindow : Window
	{
		public bool bCommitOK { get; set; }
		public Key CombinationKeyVal1 { get; set; }
		public Key CombinationKeyVal2 { get; set; }
		public Key CombinationKeyVal3 { get; set; }
		public List<string> keyControls { get; set; }
		public MainWindow mainWindow { get; set; }

		public CombinationKeySettingWindow(Key key1, Key key2, Key key3)
		{
			InitializeComponent();
			// Wiring must follow InitializeComponent, because the named controls it attaches to
			// are created there.
			InitControlEvent();
			bCommitOK = false;
			CombinationKeyVal1 = key1;
			CombinationKeyVal2 = key2;
			CombinationKeyVal3 = key3;

			mainWindow = Application.Current.MainWindow as MainWindow;   //为了使用其中的内含函数
			//--设置下拉框---
			keyControls = new List<string>();
			keyControls.Add("Alt");
			keyControls.Add("Shift");
			keyControls.Add("Control");
			comboBox.ItemsSource = keyControls;
			if (CombinationKeyVal1 != Key.None)
			{
				// Selects the modifier by its text. If the string matches none of the list
				// entries, nothing is selected and OK_Click rejects the dialog.
				comboBox.SelectedValue = MainWindow.GetKeyString(CombinationKeyVal1);
			}
			else
			{
				// A new combination starts with the first entry, Alt, selected.
				comboBox.SelectedIndex = 0;
			}
			// ---设置 第一个按键值 --
			if (CombinationKeyVal2 != Key.None)
			{
				keyBox1.Text = MainWindow.GetKeyString(CombinationKeyVal2);
			}
			// ---设置 第二个键值 ---
			if (CombinationKeyVal3 != Key.None)
			{
				keyBox2.Text = MainWindow.GetKeyString(CombinationKeyVal3);
			}
		}

		public void InitControlEvent()
		{
			OK.Click += new RoutedEventHandler(OK_Click);
			Cancel.Click += new RoutedEventHandler(Cancel_Click);
			keyBox1.PreviewKeyDown += new KeyEventHandler(keyBox_PreviewKeyDown2);
			keyBox1.KeyDown += new KeyEventHandler(keyBox_KeyDown2);
			keyBox2.PreviewKeyDown += new KeyEventHandler(keyBox_PreviewKeyDown3);
			keyBox2.KeyDown += new KeyEventHandler(keyBox_KeyDown3);
			this.MouseLeftButtonDown += new MouseButtonEventHandler(leftButtonDown);
		}

		private void Cancel_Click(object sender, RoutedEventArgs e)	//界面消失
		{
			Close();
		}

		private void keyBox_KeyDown2(object sender, KeyEventArgs e)
		{
		}
		private void keyBox_KeyDown3(object sender, KeyEventArgs e)
		{
		}
		private void keyBox_PreviewKeyDown2(object sender, KeyEventArgs e)
		{
			TextBox box_key = (TextBox)sender;
			// Clearing in the preview phase, before the TextBox handles the key, leaves only the
			// new key's character in the box. The event is not marked handled, so the key still
			// reaches the box.
			box_key.Text = "";
			CombinationKeyVal2 = e.Key;
		}
		public void SetAllControlFontFamily(string strLanguage)
		{
			string strFontName = "Microsoft YaHei";
			// Any language string other than the two known ones falls back to the default font.
			// Setting FontFamily on the window is inherited by child controls that don't set their
			// own.
			if (strLanguage == "简体中文")
				strFontName = "FZLanTingHei-R-GBK";
			else if (strLanguage == "English")
				strFontName = "Centrale Sans Regular";
			else
				strFontName = "Microsoft YaHei";
			this.FontFamily = new FontFamily(strFontName);
		}
		private void keyBox_PreviewKeyDown3(object sender, KeyEventArgs e)
		{
			TextBox box_key = (TextBox)sender;
			box_key.Text = "";
			CombinationKeyVal3 = e.Key;
		}

		private void leftButtonDown(object sender, MouseButtonEventArgs e)
		{
			// Lets the window be dragged by pressing the left button on any area whose control
			// doesn't handle the press itself.
			DragMove();
		}

		private void OK_Click(object sender, RoutedEventArgs e)
		{
			if (comboBox.SelectedIndex < 0)  //此情况在正常情况下不会出现
			{
				MessageBox.Show(mainWindow.FindResource("err_req_must_control") as string);
				return;
			}
			// Either captured key alone is enough; only both being None is rejected.
			if (CombinationKeyVal2 == Key.None && CombinationKeyVal3 == Key.None)
			{
				MessageBox.Show(mainWindow.FindResource("err_req_must_comb_key") as string);
				return;
			}
			//-----将下拉框的索引，转换为按键码---
			switch (comboBox.SelectedIndex)
			{
				// Case order must match the order of keyControls; for example, index 2 (Control)
				// becomes Key.LeftCtrl.
				case 0: CombinationKeyVal1 = Key.LeftAlt; break;
				case 1: CombinationKeyVal1 = Key.LeftShift; break;
				case 2: CombinationKeyVal1 = Key.LeftCtrl; break;
			}
			// Set only once validation has passed, so a rejected entry followed by Cancel commits
			// nothing.
			bCommitOK = true;
			Close();
		}
	}
}
