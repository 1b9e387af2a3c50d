using System;
using System.Collections.Generic;
using System.Windows;
using System.Windows.Controls;
using System.Windows.Controls.Primitives;
using System.Windows.Input;
using System.Windows.Media;

namespace SmartMouseController
{
    /// <summary>
    /// Interaction logic for MainWindow.xaml
    /// </summary>
    public partial class MainWindow : Window
    {
        /// <summary>
        /// Loads the profile, fills the three pages and only then attaches this window's own
        /// handlers, so a language change cannot copy empty pages into the loaded profile.
        /// </summary>
        public MainWindow()
        {
            this.InitializeComponent();
            commonConfigSetting = new CommonConfigSetting();
            commonConfigSetting.LoadConfig(Environment.CurrentDirectory + "\\UIConfigFile\\UserConfig.xml");
            this.Title = commonConfigSetting.AppName;

            List<string> languages = new List<string>();
            languages.Add("简体中文");
            languages.Add("English");
            cmbLanguages.ItemsSource = languages;
            cmbLanguages.SelectedIndex = 0;
            SetAllControlFontFamily((string)cmbLanguages.SelectedValue);

            KeySettingControl.InitControl();
            DPISettingControl.InitControl();
            MacroSettingControl.InitControl();
            this.InitControlEvent();
        }

        public void InitControlEvent()
        {
            this.Save.Click += new RoutedEventHandler(this.Save_Click);
            this.cmbLanguages.SelectionChanged += new SelectionChangedEventHandler(this.cmbLanguages_SelectionChanged);
        }

        public CommonConfigSetting GetCurrentConfig()
        {
            return commonConfigSetting;
        }

        /// <summary>
        /// The three modifier pairs give the names listed in CombinationKeySettingWindow's combo.
        /// </summary>
        public static string GetKeyString(Key key)
        {
            if (key == Key.LeftAlt || key == Key.RightAlt)
                return "Alt";
            else if (key == Key.LeftShift || key == Key.RightShift)
                return "Shift";
            else if (key == Key.LeftCtrl || key == Key.RightCtrl)
                return "Control";
            else
                return key.ToString();
        }

        public void SetAllControlFontFamily(string strLanguage)
        {
            string sFontFamily = "Microsoft YaHei";
            if (strLanguage == "简体中文")
                sFontFamily = "FZLanTingHei-R-GBK";
            else if (strLanguage == "English")
                sFontFamily = "Centrale Sans Regular";
            else
                sFontFamily = "Microsoft YaHei";

            this.FontFamily = new FontFamily(sFontFamily);
        }

        public void SetButtonClickEvent(Button ctl, RoutedEventHandler handler)
        {
            ctl.Click += handler;
        }

        /// <summary>
        /// Opens the key assignment menu under ctl; MenuClicked reads the key number from ctl's Tag.
        /// </summary>
        public void ShowContextMenu(Control ctl)
        {
            contextControl = ctl;
            ContextMenu menu = commonConfigSetting.KeyContextMenu;
            menu.PlacementTarget = ctl;
            menu.Placement = PlacementMode.Bottom;
            menu.IsOpen = true;
        }

        /// <summary>
        /// Swaps the string dictionary, then rebuilds the pages whose lists and captions come from
        /// strings. The DPI page is saved first so its unsaved choices survive the rebuild.
        /// </summary>
        private void cmbLanguages_SelectionChanged(object sender, SelectionChangedEventArgs e)
        {
            string strDictionary = "Languages/zh-CN.xaml";
            if ((string)cmbLanguages.SelectedValue == "English")
                strDictionary = "Languages/en-US.xaml";
            ResourceDictionary dictionary = new ResourceDictionary();
            dictionary.Source = new Uri(strDictionary, UriKind.Relative);
            Application.Current.Resources.MergedDictionaries.Clear();
            Application.Current.Resources.MergedDictionaries.Add(dictionary);

            SetAllControlFontFamily((string)cmbLanguages.SelectedValue);
            DPISettingControl.SaveControl();
            DPISettingControl.RefreshControl();
            KeySettingControl.RefreshControl();
        }

        private void Save_Click(object sender, RoutedEventArgs e)
        {
            DPISettingControl.SaveControl();
            KeySettingControl.SaveControl();
            commonConfigSetting.SaveConfig();
        }

        public CommonConfigSetting commonConfigSetting { get; set; }

        /// <summary>
        /// The control whose key menu is open.
        /// </summary>
        public Control contextControl { get; set; }
    }
}
