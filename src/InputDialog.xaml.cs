/*
 * A modal text prompt: the constructor wires the OK, Cancel and drag handlers and resets the
 * result, then the caller shows the dialog and reads InputOK and InputText afterwards. Both stay
 * false and empty unless OK is pressed with non-empty text.
 */
using System;
using System.Windows;
using System.Windows.Controls;
using System.Windows.Input;
using System.Windows.Media;
namespace SmartMouseController
{
	/// <summary>
	/// Interaction logic for InputDialog.xaml
	/// </summary>
	public partial class InputDialog : Window
	{
		public InputDialog()
		{
			this.InitializeComponent();
			this.InitControlEvent();
			this.InputOK = false;
			this.InputText = "";
            
            inputBox.Focus();
		}
        public void InitControlEvent()
        {
            this.OK.Click += new System.Windows.RoutedEventHandler(this.OK_Click);
            this.Cancel.Click += new System.Windows.RoutedEventHandler(this.Cancel_Click);
            this.MouseLeftButtonDown += new MouseButtonEventHandler(leftButtonDown);
        }
        /// <summary>
        /// Sets the font on the window only, and controls inside inherit it through WPF property
        /// inheritance unless they set their own. Any language label other than the two matched
        /// ones falls back to the default font.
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
            // Whitespace-only text passes this check, while empty text shows a localized message
            // from the resources and keeps the dialog open.
            if (this.inputBox.Text.Length <= 0)
            {
                MessageBox.Show((string)this.FindResource("err_req_must_input_str_control"));
                inputBox.Focus();
            }
            else
            {
                this.InputOK = true;
                this.InputText = this.inputBox.Text;
                Close();
            }
        }

        private void leftButtonDown(Object sender, MouseButtonEventArgs e)
        {
            this.DragMove();
        }


        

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
