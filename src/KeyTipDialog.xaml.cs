/*
 * A modal message dialog with a text field and OK and Cancel buttons. The constructor shows the
 * given message and wires the handlers, and afterwards the caller reads InputOK and InputText.
 * Only OK sets InputOK, and it accepts the field even when it is empty.
 */
using System;
using System.Windows;
using System.Windows.Controls;
using System.Windows.Input;
using System.Windows.Media;
using System.Windows.Media.Effects;
using System.Windows.Threading;
using System.Runtime.InteropServices.ComTypes;
using System.Media;

namespace SmartMouseController
{
	/// <summary>
	/// Interaction logic for KeyTipDialog.xaml
	/// </summary>
	public partial class KeyTipDialog : Window
	{
		public KeyTipDialog(string strMessage)
		{
			this.InitializeComponent(); 
            this.InitControlEvent();            
			this.InputOK = false;
			this.InputText = "";
            label1.Content = strMessage;
            inputBox.Focus();
		}
        public void InitControlEvent()
        {
            this.OK.Click += new System.Windows.RoutedEventHandler(this.OK_Click);
            this.Cancel.Click += new System.Windows.RoutedEventHandler(this.Cancel_Click);
            this.MouseLeftButtonDown += new MouseButtonEventHandler(leftButtonDown);
        }
        /// <summary>
        /// Language labels other than the two matched ones fall back to the default font, and child
        /// controls inherit the window's font unless they set their own.
        /// </summary>
        public void SetAllControlFontFamily(string strLanguage)
        {
            string sFontFamily = "Microsoft YaHei";
            if (strLanguage == "简体中文")
                sFontFamily = "FZLanTingHei-R-GBK";
            else if (strLanguage == "English")
                sFontFamily = "Centrale Sans Regular";
            else
                sFontFamily = "Microsoft YaHei";

            this.FontFamily = new System.Windows.Media.FontFamily(sFontFamily);
        }
        private void Cancel_Click(object sender, RoutedEventArgs e)
        {
            this.Close();
        }
        private void OK_Click(object sender, RoutedEventArgs e)
        { 
            this.InputOK = true;
            this.InputText = this.inputBox.Text;
            Close();
        }

        /// <summary>
        /// Pressing the left button on any part of the window that does not handle the click itself
        /// starts a drag of the whole window.
        /// </summary>
        private void leftButtonDown(Object sender, MouseButtonEventArgs e)
        {
            this.DragMove();
        }


        public  MainWindow mainWindow { get; set; }

        public bool InputOK
        {
            get;
            set;
        }
        public string InputText
        {
            get;
            set;
        }
    }
}
