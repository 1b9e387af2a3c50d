/*
 * Hosts fifteen key slots. Each slot has a Key button that shows the assigned action's caption and
 * opens the main window's context menu, and a KeySet button that opens an editor for that action.
 * The constructor binds the KeySet clicks and caches the application's main window. InitControl
 * must run afterwards, once that window's current configuration exists, to bind the Key buttons
 * through the main window and draw the slots. Slot numbers are 1-based and tie each button pair to
 * an entry of the current configuration's SelectKey list, and edits are written straight into that
 * entry's key item.
 */
using System;
using System.Linq;
using System.Windows;
using System.Windows.Controls;
using System.Windows.Input;
using System.Windows.Threading;
using System.Runtime.InteropServices.ComTypes;
using System.Media;

namespace SmartMouseController
{
	/// <summary>
	/// Interaction logic for KeySettingControl.xaml
	/// </summary>
	public partial class KeySettingControl : System.Windows.Controls.UserControl
	{

		public KeySettingControl()
		{
			this.InitializeComponent();
            this.InitControlEvent();
            // The cast requires the application's main window to already be a MainWindow when this
            // control is built. Every other member reaches configuration, resources and the
            // language selection through this reference.
            this.mainWindow = (MainWindow)Application.Current.MainWindow;
        }
        /// <summary>
        /// All KeySet buttons share one handler, which tells slots apart by the button's Tag.
        /// Calling this method again would attach the handler a second time.
        /// </summary>
        public void InitControlEvent()
        {
            this.KeySet1.Click += new System.Windows.RoutedEventHandler(this.KeySet_Click);
            this.KeySet2.Click += new System.Windows.RoutedEventHandler(this.KeySet_Click);
            this.KeySet3.Click += new System.Windows.RoutedEventHandler(this.KeySet_Click);
            this.KeySet4.Click += new System.Windows.RoutedEventHandler(this.KeySet_Click);
            this.KeySet5.Click += new System.Windows.RoutedEventHandler(this.KeySet_Click);
            this.KeySet6.Click += new System.Windows.RoutedEventHandler(this.KeySet_Click);
            this.KeySet7.Click += new System.Windows.RoutedEventHandler(this.KeySet_Click);
            this.KeySet8.Click += new System.Windows.RoutedEventHandler(this.KeySet_Click);
            this.KeySet9.Click += new System.Windows.RoutedEventHandler(this.KeySet_Click);
            this.KeySet10.Click += new System.Windows.RoutedEventHandler(this.KeySet_Click);
            this.KeySet11.Click += new System.Windows.RoutedEventHandler(this.KeySet_Click);
            this.KeySet12.Click += new System.Windows.RoutedEventHandler(this.KeySet_Click);
            this.KeySet13.Click += new System.Windows.RoutedEventHandler(this.KeySet_Click);
            this.KeySet14.Click += new System.Windows.RoutedEventHandler(this.KeySet_Click);
            this.KeySet15.Click += new System.Windows.RoutedEventHandler(this.KeySet_Click);

        }

       


        /// <summary>
        /// Looks the name up through the resource tree, and if the lookup fails the name itself is
        /// returned in place of the value, so for strings a missing key shows up as its own name.
        /// </summary>
        public T GetResource<T>(string strName)
            {
            T value;
            try
            {
                value = (T)this.FindResource(strName);
            }
            catch (Exception err) { value = (T)(Object)strName; }
            return value;
        }

        //初始化键值设置
        public void InitControl()
        {        
            // Only Key1 gets a handler that asks for confirmation before showing the menu, and
            // slots 2 to 15 open it directly.
            this.mainWindow.SetButtonClickEvent(this.Key1, new RoutedEventHandler(this.Key1ComboBoxClick));
            this.mainWindow.SetButtonClickEvent(this.Key2, new RoutedEventHandler(this.KeyComboBoxClick)); 
            this.mainWindow.SetButtonClickEvent(this.Key3, new RoutedEventHandler(this.KeyComboBoxClick));
            this.mainWindow.SetButtonClickEvent(this.Key4, new RoutedEventHandler(this.KeyComboBoxClick));
            this.mainWindow.SetButtonClickEvent(this.Key5, new RoutedEventHandler(this.KeyComboBoxClick));
            this.mainWindow.SetButtonClickEvent(this.Key6, new RoutedEventHandler(this.KeyComboBoxClick));
            this.mainWindow.SetButtonClickEvent(this.Key7, new RoutedEventHandler(this.KeyComboBoxClick));
            this.mainWindow.SetButtonClickEvent(this.Key8, new RoutedEventHandler(this.KeyComboBoxClick));
            this.mainWindow.SetButtonClickEvent(this.Key9, new RoutedEventHandler(this.KeyComboBoxClick));
            this.mainWindow.SetButtonClickEvent(this.Key10, new RoutedEventHandler(this.KeyComboBoxClick));
            this.mainWindow.SetButtonClickEvent(this.Key11, new RoutedEventHandler(this.KeyComboBoxClick));
            this.mainWindow.SetButtonClickEvent(this.Key12, new RoutedEventHandler(this.KeyComboBoxClick));
            this.mainWindow.SetButtonClickEvent(this.Key13, new RoutedEventHandler(this.KeyComboBoxClick));
            this.mainWindow.SetButtonClickEvent(this.Key14, new RoutedEventHandler(this.KeyComboBoxClick));
            this.mainWindow.SetButtonClickEvent(this.Key15, new RoutedEventHandler(this.KeyComboBoxClick));



            // The KeyIndi buttons get the same menu-opening behaviour as Key2 to Key15, through
            // their own handler.
            this.mainWindow.SetButtonClickEvent(this.KeyIndi1, new RoutedEventHandler(this.KeySettingComboBoxClick));
            this.mainWindow.SetButtonClickEvent(this.KeyIndi2, new RoutedEventHandler(this.KeySettingComboBoxClick));
            this.mainWindow.SetButtonClickEvent(this.KeyIndi3, new RoutedEventHandler(this.KeySettingComboBoxClick));
            this.mainWindow.SetButtonClickEvent(this.KeyIndi4, new RoutedEventHandler(this.KeySettingComboBoxClick));
            this.mainWindow.SetButtonClickEvent(this.KeyIndi5, new RoutedEventHandler(this.KeySettingComboBoxClick));
            this.mainWindow.SetButtonClickEvent(this.KeyIndi6, new RoutedEventHandler(this.KeySettingComboBoxClick));
            this.mainWindow.SetButtonClickEvent(this.KeyIndi7, new RoutedEventHandler(this.KeySettingComboBoxClick));
            this.mainWindow.SetButtonClickEvent(this.KeyIndi8, new RoutedEventHandler(this.KeySettingComboBoxClick));
            this.mainWindow.SetButtonClickEvent(this.KeyIndi9, new RoutedEventHandler(this.KeySettingComboBoxClick));
            this.mainWindow.SetButtonClickEvent(this.KeyIndi10, new RoutedEventHandler(this.KeySettingComboBoxClick));
            this.mainWindow.SetButtonClickEvent(this.KeyIndi11, new RoutedEventHandler(this.KeySettingComboBoxClick));
            this.mainWindow.SetButtonClickEvent(this.KeyIndi12, new RoutedEventHandler(this.KeySettingComboBoxClick));
            this.mainWindow.SetButtonClickEvent(this.KeyIndi13, new RoutedEventHandler(this.KeySettingComboBoxClick));
            this.mainWindow.SetButtonClickEvent(this.KeyIndi14, new RoutedEventHandler(this.KeySettingComboBoxClick));
            this.mainWindow.SetButtonClickEvent(this.KeyIndi15, new RoutedEventHandler(this.KeySettingComboBoxClick));

            // Refreshing last means captions and visibility match the configuration once all
            // handlers are in place.
            this.RefreshControl();

        }

        private void Key1ComboBoxClick(object sender, RoutedEventArgs e)
        {

            // The prompt text comes from the main window's resources, and the dialog's font
            // follows the language currently selected there. ShowDialog blocks until the dialog
            // closes.
            KeyTipDialog dlg = new KeyTipDialog((string)this.mainWindow.FindResource("err_req_set_left_key")); 
            dlg.SetAllControlFontFamily((string)this.mainWindow.cmbLanguages.SelectedValue); 
            dlg.ShowDialog();
            // Only the dialog's OK button sets InputOK, so cancelling or closing it leaves the
            // menu unopened.
            if (dlg.InputOK)
            {
                mainWindow.ShowContextMenu((System.Windows.Controls.Control)sender);
            }
        }
        private void KeyComboBoxClick(object sender, RoutedEventArgs e)
        {
            mainWindow.ShowContextMenu((System.Windows.Controls.Control)sender);
        }


 
        private void KeySet_Click(object sender, RoutedEventArgs e)
        {
            KeyItem item = null;
            // The Tag holds the 1-based slot number as text. For example, a Tag of "3" selects
            // SelectKey[2] and pairs with the Key3 and KeySet3 buttons.
            Int32 iIndex = this.mainWindow.commonConfigSetting.strToInt(((Button)sender).Tag.ToString());
            // Indexes above SelectKey.Count do nothing.
            if (iIndex <= this.mainWindow.GetCurrentConfig().SelectKey.Count)
            {
                item = this.mainWindow.GetCurrentConfig().SelectKey[iIndex - 1].keyItem;
                if (item != null)
                {
                    // cmd is the slot's caption button, which is refreshed below with the item's
                    // Caption2 after an edit.
                    Button cmd = (Button)this.FindName("Key" + iIndex.ToString());

                    Button cmd2 = (Button)this.FindName("KeySet" + iIndex.ToString());
                    if (cmd2 != null)
                    { 
                        // The item's Type string picks the editor, and any other type leaves the
                        // item untouched.
                        if (item.Type == "macro")
                        {
                            // MacroEndIndex is stored as text, so it is parsed for the dialog and
                            // converted back with ToString however the dialog was closed. The
                            // caption is not refreshed in this branch.
                            MacroSettingWindow MacroSettingDlg = new MacroSettingWindow(this.mainWindow.commonConfigSetting.strToInt(item.MacroEndIndex));
                            MacroSettingDlg.SetAllControlFontFamily((string)this.mainWindow.cmbLanguages.SelectedValue); 
                            MacroSettingDlg.ShowDialog();
                            item.MacroEndIndex = MacroSettingDlg.MacroEndIndex.ToString();
                        }
                        else if (item.Type == "single_key")
                        {

                            
                            SingleKeySettingWindow SingleKeySettingDlg = new
                                    SingleKeySettingWindow(item.SingleKeyVal); 
                            SingleKeySettingDlg.SetAllControlFontFamily((string)this.mainWindow.cmbLanguages.SelectedValue); 
                            SingleKeySettingDlg.ShowDialog();
                            // bCommitOK gates the copy-back, so a cancelled edit keeps the old
                            // single key and caption.
                            if (SingleKeySettingDlg.bCommitOK)
                            {
                                item.SingleKeyVal = SingleKeySettingDlg.SingleKeyVal;
                                cmd.Content = item.Caption2;
                            }
                        }

                        else if (item.Type == "combination_key")
                        {
                            CombinationKeySettingWindow dlg = new 
                                CombinationKeySettingWindow(item.CombinationKeyVal1,item.CombinationKeyVal2,item.CombinationKeyVal3); 
                            
                          
                            dlg.SetAllControlFontFamily((string)this.mainWindow.cmbLanguages.SelectedValue); 

                            dlg.ShowDialog();
                            // The combination values are copied back only when the dialog
                            // reports a commit, so cancelling keeps the old keys.
                            if (dlg.bCommitOK)
                            {
                                item.CombinationKeyVal1 = dlg.CombinationKeyVal1;
                                item.CombinationKeyVal2 = dlg.CombinationKeyVal2;
                                item.CombinationKeyVal3 = dlg.CombinationKeyVal3;
                                cmd.Content = item.Caption2;
                            }
                        }
                        else if (item.Type == "web_home_page")
                        {
                            // Here the web address is copied back and the caption refreshed
                            // however the dialog closed, and the dialog's font is not set from the
                            // language selection.
                            WebSettingWindow WebSettingDlg = new WebSettingWindow(item.WebHome);
                            WebSettingDlg.ShowDialog();
                            item.WebHome = WebSettingDlg.WebHome;
                            cmd.Content = item.Caption2;
                        }

                    }
                }
            }
        }
        /// <summary>
        /// Passes the clicked KeyIndi button to the main window's ShowContextMenu.
        /// </summary>
        private void KeySettingComboBoxClick(object sender, RoutedEventArgs e)
        {
            mainWindow.ShowContextMenu((System.Windows.Controls.Control)sender);
        }
        /// <summary>
        /// Set in the constructor from the application's main window.
        /// </summary>
        public MainWindow mainWindow { get; set; }

        public void ReCalKeysPosition()
        {
        }

        /// <summary>
        /// Redraws all fifteen slots from the main window's current configuration and key count.
        /// </summary>
        public void RefreshControl()
        {
            this.SetControlStatus();
           
            
            this.ReCalKeysPosition();

        }

        public void SaveControl()
        {            
           
            
        }
        public void SetControlStatus()
        {            
                // The 15 matches the Key1 to Key15 and KeySet1 to KeySet15 buttons. Slots numbered
                // up to KeyCount are enabled, so a KeyCount of 5 shows slots 1 to 5 and hides 6 to
                // 15.
                for (Int32 iIndex = 1; iIndex <= 15; iIndex++)
            {
                this.SetKeyStatus(iIndex, (this.mainWindow.commonConfigSetting.KeyCount >= iIndex));
            }
           
        }
        /// <summary>
        /// Looks both buttons up by name, so a slot without a matching button is skipped instead of
        /// failing. A slot past the end of SelectKey has no item and keeps its current caption.
        /// </summary>
        public void SetKeyStatus(Int32 iIndex, Boolean bEnable)
        {
            KeyItem item = null;
            if (iIndex <= this.mainWindow.GetCurrentConfig().SelectKey.Count)
            {
                item = this.mainWindow.GetCurrentConfig().SelectKey[iIndex - 1].keyItem;
            }
            string strCmdName = "Key" + iIndex.ToString();
            Button ButtonCtrl0 = (Button)this.FindName(strCmdName);
            if (ButtonCtrl0 != null)
            {
                if (item != null)
                    ButtonCtrl0.Content = item.Caption2;
                // Hidden, unlike Collapsed, keeps the button's layout space, so visible slots stay
                // in place when others are turned off.
                ButtonCtrl0.Visibility = bEnable ? System.Windows.Visibility.Visible : System.Windows.Visibility.Hidden;           
            }
            strCmdName = "KeySet" + iIndex.ToString();
            Button ButtonCtrl = (Button)this.FindName(strCmdName);
            if (ButtonCtrl != null)
            {
                // The settings button appears only for an enabled slot whose item type has an
                // editor in KeySet_Click. Any other type, or no item at all, hides it.
                if ((item != null &&
                    (item.Type == "macro" || item.Type == "single_key" || item.Type == "combination_key"
                    || item.Type == "web_home_page")) && bEnable)
                    ButtonCtrl.Visibility = System.Windows.Visibility.Visible;
                else
                    ButtonCtrl.Visibility = System.Windows.Visibility.Hidden;
            }
            
        }
    }
}
