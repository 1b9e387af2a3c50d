/*
 * Keeps a settings panel and the shared configuration object on the main window in step, in both
 * directions. RefreshControl, also reached through InitControl, reads values from
 * mainWindow.commonConfigSetting into combo boxes, radio buttons, sliders, a check box and four
 * Xceed colour pickers, and SaveControl and UpdateControl read those controls back into the same
 * object. The mode, parameter and effect boxes are linked: RefreshDPIMode rebuilds the parameter
 * and effect lists for the chosen mode, and three SelectionChanged handlers write each new choice
 * straight into the configuration without waiting for a save. RefreshControl walks
 * DPIColorDataSource's items and Count, so that source has to be set before a refresh runs.
 */
using System.Collections.Generic;
using System.Windows;
using System.Windows.Controls;
using System.Windows.Documents;
using System.Windows.Media;

namespace SmartMouseController
{
    /// <summary>
    /// DPISettingControl.xaml 的交互逻辑
    /// </summary>
    public partial class DPISettingControl : UserControl
    {
        /// <summary>
        /// Order matters here: InitializeComponent creates the named controls that InitControlEvent
        /// subscribes to, and the handlers read mainWindow, which is taken from
        /// Application.Current.MainWindow as the last step. The explicit cast throws
        /// InvalidCastException if the application's main window is not a MainWindow. No values are
        /// loaded at construction; a caller fills the controls with InitControl or RefreshControl.
        /// </summary>
        public DPISettingControl()
        {
            this.InitializeComponent();
            InitControlEvent();
            mainWindow = (MainWindow)Application.Current.MainWindow;
        }

        /// <summary>
        /// Only the three linked boxes get handlers; colour combos, sliders, radio buttons and
        /// pickers reach the configuration only when SaveControl or UpdateControl runs. Calling
        /// this method a second time subscribes each handler again, so each would then run twice
        /// per change.
        /// </summary>
        public void InitControlEvent()
        {
            Mode_comboBox.SelectionChanged += new SelectionChangedEventHandler(Mode_comboBox_SelectionChanged);
            Param_comboBox.SelectionChanged += new SelectionChangedEventHandler(Param_comboBox_SelectionChanged);
            Effect_comboBox.SelectionChanged += new SelectionChangedEventHandler(Effect_comboBox_SelectionChanged);


        }

        /// <summary>
        /// Writes the effect choice into the configuration as soon as it changes. An index below
        /// zero means nothing is selected; returning early keeps -1 out of DPIEffectValue, so the
        /// last real choice survives.
        /// </summary>
        private void Effect_comboBox_SelectionChanged(object sender, SelectionChangedEventArgs e)
        {
            if (Effect_comboBox.SelectedIndex < 0)
                return;
            mainWindow.commonConfigSetting.DPIEffectValue = Effect_comboBox.SelectedIndex;
        }

        /// <summary>
        /// Adds nothing to RefreshControl, so both load the panel from the current configuration in
        /// exactly the same way.
        /// </summary>
        public void InitControl()
        {
            RefreshControl(); 
        }
        /// <summary>
        /// Reacts to a mode change by storing the new mode, rebuilding and rebinding the parameter
        /// and effect lists for it, and then either restoring or resetting the parameter and effect
        /// choices. A negative index means no selection and is ignored so DPIModeValue never
        /// becomes -1 from here.
        /// </summary>
        private void Mode_comboBox_SelectionChanged(object sender, SelectionChangedEventArgs e)
        {
            if (Mode_comboBox.SelectedIndex < 0)
                return;
            // Captured before the overwrite below so the method can tell a real mode change from a
            // selection that only restates the stored mode, as happens when RefreshControl sets
            // the box to DPIModeValue.
            int lastModeIndex = mainWindow.commonConfigSetting.DPIModeValue;
            mainWindow.commonConfigSetting.DPIModeValue = Mode_comboBox.SelectedIndex;
            RefreshDPIMode(mainWindow.commonConfigSetting.DPIModeValue);

            // RefreshDPIMode builds new List instances, so the boxes have to be given the new
            // lists again; without this they keep showing the previous mode's entries.
            Param_comboBox.ItemsSource = paramLists;


            Effect_comboBox.ItemsSource = effectLists;
            // Same mode: restore the stored parameter and effect indices, which belong to this
            // mode's lists. Different mode: the old indices may not fit, since the lists differ in
            // length, so both drop to the first entry. Example: stored mode 0 with parameter 9,
            // user picks mode 1; lastModeIndex is 0 and the new index 1, mode 1 has five
            // parameters, so parameter and effect both become 0.
            if (lastModeIndex == Mode_comboBox.SelectedIndex)
            {
                Param_comboBox.SelectedIndex = mainWindow.commonConfigSetting.DPIParamValue;
                Effect_comboBox.SelectedIndex = mainWindow.commonConfigSetting.DPIEffectValue;
            }
            else
            {
                // The chained assignment puts 0 into both the box and the configuration; changing
                // the box's selection also raises Param_comboBox_SelectionChanged, which writes
                // the same 0 again.
                mainWindow.commonConfigSetting.DPIParamValue = Param_comboBox.SelectedIndex = 0;
                mainWindow.commonConfigSetting.DPIEffectValue = Effect_comboBox.SelectedIndex = 0;
            }

        }

        /// <summary>
        /// Same pattern as the effect handler: a new parameter choice goes straight into
        /// DPIParamValue, and a negative index, meaning no selection, is ignored.
        /// </summary>
        private void Param_comboBox_SelectionChanged(object sender, SelectionChangedEventArgs e)
        {
            if (Param_comboBox.SelectedIndex < 0)
                return;
            mainWindow.commonConfigSetting.DPIParamValue = Param_comboBox.SelectedIndex;
        }

        /// <summary>
        /// Copies the DPI-related values from the configuration into the controls. The mode lists
        /// are built and bound before the mode, parameter and effect indices are set, since an
        /// index only selects something once the matching list is the box's ItemsSource.
        /// </summary>
        public void RefreshControl()
        {
            // All six colour boxes bind the same DPIColorDataSource collection, so each stored
            // colour index is a position in that one shared list.
            dpi1_comboBox.ItemsSource = mainWindow.commonConfigSetting.DPIColorDataSource;
            dpi2_comboBox.ItemsSource = mainWindow.commonConfigSetting.DPIColorDataSource;
            dpi3_comboBox.ItemsSource = mainWindow.commonConfigSetting.DPIColorDataSource;
            dpi4_comboBox.ItemsSource = mainWindow.commonConfigSetting.DPIColorDataSource;
            dpi5_comboBox.ItemsSource = mainWindow.commonConfigSetting.DPIColorDataSource;
            dpi6_comboBox.ItemsSource = mainWindow.commonConfigSetting.DPIColorDataSource;

            // A stored index of -1 leaves the matching box with no selection.
            dpi1_comboBox.SelectedIndex = mainWindow.commonConfigSetting.DPI1CurrentColorIndex;
            dpi2_comboBox.SelectedIndex = mainWindow.commonConfigSetting.DPI2CurrentColorIndex;
            dpi3_comboBox.SelectedIndex = mainWindow.commonConfigSetting.DPI3CurrentColorIndex;
            dpi4_comboBox.SelectedIndex = mainWindow.commonConfigSetting.DPI4CurrentColorIndex;
            dpi5_comboBox.SelectedIndex = mainWindow.commonConfigSetting.DPI5CurrentColorIndex;
            dpi6_comboBox.SelectedIndex = mainWindow.commonConfigSetting.DPI6CurrentColorIndex;

            // The mode list is rebuilt on each refresh from resources looked up through the main
            // window, so replaced resources appear after the next refresh. Its three entries give
            // indices 0 to 2, which RefreshDPIMode maps to its default case, case 1 and case 2.
            modeLists = new List<string>();
            modeLists.Add((string)mainWindow.FindResource("label_dpi_mode1"));
            modeLists.Add((string)mainWindow.FindResource("label_dpi_mode2"));
            modeLists.Add((string)mainWindow.FindResource("label_dpi_mode3"));


            Mode_comboBox.ItemsSource = modeLists;

            // Builds paramLists and effectLists for the stored mode before they are bound, so the
            // stored parameter and effect indices set below land in the lists that belong to that
            // mode.
            RefreshDPIMode(mainWindow.commonConfigSetting.DPIModeValue);

            Param_comboBox.ItemsSource = paramLists;
            Effect_comboBox.ItemsSource = effectLists;


            // If this changes the selection, Mode_comboBox_SelectionChanged runs; because
            // DPIModeValue already equals the new index it takes its same-mode branch and restores
            // the stored indices. If the selection does not change, no event fires, and the next
            // two lines set the indices either way.
            Mode_comboBox.SelectedIndex = mainWindow.commonConfigSetting.DPIModeValue;
            Param_comboBox.SelectedIndex = mainWindow.commonConfigSetting.DPIParamValue;
            Effect_comboBox.SelectedIndex = mainWindow.commonConfigSetting.DPIEffectValue;


            // The sliders show the stored XY values shifted up by five, and SaveControl and
            // UpdateControl subtract the same five. Example: a stored value of -3 shows as 2 on
            // the slider, and 2 stores back as -3.
            slider1.Value = mainWindow.commonConfigSetting.XYSync_Value + 5;
            slider2.Value = mainWindow.commonConfigSetting.XYSync_Value2 + 5;

            // Any positive XYSync counts as on; zero or below shows unchecked, and a save writes
            // back only 1 or 0.
            XYSyncCheckBox.IsChecked = (mainWindow.commonConfigSetting.XYSync > 0);

            // All five rate buttons are cleared first so a rate outside 125, 250, 500, 750 and
            // 1000 leaves none checked instead of keeping a check from an earlier refresh; with
            // none checked, the save methods match no branch and leave Report_Rate as it was.
            radioRate1.IsChecked = false;
            radioRate2.IsChecked = false;
            radioRate3.IsChecked = false;
            radioRate4.IsChecked = false;
            radioRate5.IsChecked = false;
            if (mainWindow.commonConfigSetting.Report_Rate == 125)
                radioRate1.IsChecked = true;
            else if (mainWindow.commonConfigSetting.Report_Rate == 250)
                radioRate2.IsChecked = true;
            else if (mainWindow.commonConfigSetting.Report_Rate == 500)
                radioRate3.IsChecked = true;
            else if (mainWindow.commonConfigSetting.Report_Rate == 750)
                radioRate4.IsChecked = true;
            else if (mainWindow.commonConfigSetting.Report_Rate == 1000)
                radioRate5.IsChecked = true;

            // Each of the six DPI rows follows the same clear-then-match pattern: buttons _1 to _5
            // stand for 500, 1200, 2400, 3000 and 4000 in that order, and a value outside that set
            // leaves the row blank and its stored number untouched on save.
            radioDPI1_1.IsChecked = false;
            radioDPI1_2.IsChecked = false;
            radioDPI1_3.IsChecked = false;
            radioDPI1_4.IsChecked = false;
            radioDPI1_5.IsChecked = false;
            if (mainWindow.commonConfigSetting.DPI1Value == 500)
                radioDPI1_1.IsChecked = true;
            else if (mainWindow.commonConfigSetting.DPI1Value == 1200)
                radioDPI1_2.IsChecked = true;
            else if (mainWindow.commonConfigSetting.DPI1Value == 2400)
                radioDPI1_3.IsChecked = true;
            else if (mainWindow.commonConfigSetting.DPI1Value == 3000)
                radioDPI1_4.IsChecked = true;
            else if (mainWindow.commonConfigSetting.DPI1Value == 4000)
                radioDPI1_5.IsChecked = true;


            radioDPI2_1.IsChecked = false;
            radioDPI2_2.IsChecked = false;
            radioDPI2_3.IsChecked = false;
            radioDPI2_4.IsChecked = false;
            radioDPI2_5.IsChecked = false;
            if (mainWindow.commonConfigSetting.DPI2Value == 500)
                radioDPI2_1.IsChecked = true;
            else if (mainWindow.commonConfigSetting.DPI2Value == 1200)
                radioDPI2_2.IsChecked = true;
            else if (mainWindow.commonConfigSetting.DPI2Value == 2400)
                radioDPI2_3.IsChecked = true;
            else if (mainWindow.commonConfigSetting.DPI2Value == 3000)
                radioDPI2_4.IsChecked = true;
            else if (mainWindow.commonConfigSetting.DPI2Value == 4000)
                radioDPI2_5.IsChecked = true;


            radioDPI3_1.IsChecked = false;
            radioDPI3_2.IsChecked = false;
            radioDPI3_3.IsChecked = false;
            radioDPI3_4.IsChecked = false;
            radioDPI3_5.IsChecked = false;
            if (mainWindow.commonConfigSetting.DPI3Value == 500)
                radioDPI3_1.IsChecked = true;
            else if (mainWindow.commonConfigSetting.DPI3Value == 1200)
                radioDPI3_2.IsChecked = true;
            else if (mainWindow.commonConfigSetting.DPI3Value == 2400)
                radioDPI3_3.IsChecked = true;
            else if (mainWindow.commonConfigSetting.DPI3Value == 3000)
                radioDPI3_4.IsChecked = true;
            else if (mainWindow.commonConfigSetting.DPI3Value == 4000)
                radioDPI3_5.IsChecked = true;


            radioDPI4_1.IsChecked = false;
            radioDPI4_2.IsChecked = false;
            radioDPI4_3.IsChecked = false;
            radioDPI4_4.IsChecked = false;
            radioDPI4_5.IsChecked = false;
            if (mainWindow.commonConfigSetting.DPI4Value == 500)
                radioDPI4_1.IsChecked = true;
            else if (mainWindow.commonConfigSetting.DPI4Value == 1200)
                radioDPI4_2.IsChecked = true;
            else if (mainWindow.commonConfigSetting.DPI4Value == 2400)
                radioDPI4_3.IsChecked = true;
            else if (mainWindow.commonConfigSetting.DPI4Value == 3000)
                radioDPI4_4.IsChecked = true;
            else if (mainWindow.commonConfigSetting.DPI4Value == 4000)
                radioDPI4_5.IsChecked = true;


            radioDPI5_1.IsChecked = false;
            radioDPI5_2.IsChecked = false;
            radioDPI5_3.IsChecked = false;
            radioDPI5_4.IsChecked = false;
            radioDPI5_5.IsChecked = false;
            if (mainWindow.commonConfigSetting.DPI5Value == 500)
                radioDPI5_1.IsChecked = true;
            else if (mainWindow.commonConfigSetting.DPI5Value == 1200)
                radioDPI5_2.IsChecked = true;
            else if (mainWindow.commonConfigSetting.DPI5Value == 2400)
                radioDPI5_3.IsChecked = true;
            else if (mainWindow.commonConfigSetting.DPI5Value == 3000)
                radioDPI5_4.IsChecked = true;
            else if (mainWindow.commonConfigSetting.DPI5Value == 4000)
                radioDPI5_5.IsChecked = true;


            radioDPI6_1.IsChecked = false;
            radioDPI6_2.IsChecked = false;
            radioDPI6_3.IsChecked = false;
            radioDPI6_4.IsChecked = false;
            radioDPI6_5.IsChecked = false;
            if (mainWindow.commonConfigSetting.DPI6Value == 500)
                radioDPI6_1.IsChecked = true;
            else if (mainWindow.commonConfigSetting.DPI6Value == 1200)
                radioDPI6_2.IsChecked = true;
            else if (mainWindow.commonConfigSetting.DPI6Value == 2400)
                radioDPI6_3.IsChecked = true;
            else if (mainWindow.commonConfigSetting.DPI6Value == 3000)
                radioDPI6_4.IsChecked = true;
            else if (mainWindow.commonConfigSetting.DPI6Value == 4000)
                radioDPI6_5.IsChecked = true;


            // slider3 takes LEDMotorSpeed_Value as it is, without the five-step offset used by the
            // XY sliders.
            slider3.Value = mainWindow.commonConfigSetting.LEDMotorSpeed_Value;

            // Each pair of buttons gets complementary tests on one setting, so exactly one of each
            // pair is checked: a positive value checks the first, zero or below the second.
            radioButton100.IsChecked = (mainWindow.commonConfigSetting.LEDMotor > 0);
            radioButton101.IsChecked = (mainWindow.commonConfigSetting.LEDMotor <= 0);
            radioButton102.IsChecked = (mainWindow.commonConfigSetting.LEDMotorSpeed > 0);
            radioButton103.IsChecked = (mainWindow.commonConfigSetting.LEDMotorSpeed <= 0);

            // The pickers' standard palettes are emptied and refilled so they list the same
            // colours, in the same order, as the colour combo boxes; without Clear each refresh
            // would append another full copy.
            colorPicker1.StandardColors.Clear();
            colorPicker2.StandardColors.Clear();
            colorPicker3.StandardColors.Clear();
            colorPicker4.StandardColors.Clear();

            for (int i = 0; i < mainWindow.commonConfigSetting.DPIColorDataSource.Count; i++)
            {
                // Each palette entry is named Color followed by its position, so the third source
                // colour becomes Color2.
                colorPicker1.StandardColors.Add(new Xceed.Wpf.Toolkit.ColorItem(mainWindow.commonConfigSetting.DPIColorDataSource[i].Color, "Color" + i.ToString()));
                colorPicker2.StandardColors.Add(new Xceed.Wpf.Toolkit.ColorItem(mainWindow.commonConfigSetting.DPIColorDataSource[i].Color, "Color" + i.ToString()));
                colorPicker3.StandardColors.Add(new Xceed.Wpf.Toolkit.ColorItem(mainWindow.commonConfigSetting.DPIColorDataSource[i].Color, "Color" + i.ToString()));
                colorPicker4.StandardColors.Add(new Xceed.Wpf.Toolkit.ColorItem(mainWindow.commonConfigSetting.DPIColorDataSource[i].Color, "Color" + i.ToString()));
            }
            // The four pickers cover DPI1 to DPI4; DPI5 and DPI6 colours are shown here only
            // through their combo box indices.
            colorPicker1.SelectedColor = mainWindow.commonConfigSetting.DPI1CurrentColor;
            colorPicker2.SelectedColor = mainWindow.commonConfigSetting.DPI2CurrentColor;
            colorPicker3.SelectedColor = mainWindow.commonConfigSetting.DPI3CurrentColor;
            colorPicker4.SelectedColor = mainWindow.commonConfigSetting.DPI4CurrentColor;
        }


        /// <summary>
        /// Replaces paramLists and effectLists with fresh lists of resource strings for mode iMode
        /// and leaves the combo boxes alone, so callers must reassign ItemsSource afterwards. Mode
        /// 1 gives five parameters and two effects, mode 2 twelve parameters and two effects, and
        /// every other value, 0 and -1 included, ten parameters and one effect. FindResource throws
        /// if a key is absent, and the cast throws if the resource is not a string.
        /// </summary>
        public void RefreshDPIMode(int iMode)
        {
            switch (iMode)
            {
                case 1:
                    paramLists = new List<string>();
                    effectLists = new List<string>();

                    paramLists.Add((string)mainWindow.FindResource("label_dpi_param11"));
                    paramLists.Add((string)mainWindow.FindResource("label_dpi_param12"));
                    paramLists.Add((string)mainWindow.FindResource("label_dpi_param13"));
                    paramLists.Add((string)mainWindow.FindResource("label_dpi_param14"));
                    paramLists.Add((string)mainWindow.FindResource("label_dpi_param15"));

                    effectLists.Add((string)mainWindow.FindResource("label_dpi_effect11"));
                    effectLists.Add((string)mainWindow.FindResource("label_dpi_effect12"));
                    break;
                case 2:
                    paramLists = new List<string>();
                    effectLists = new List<string>();

                    paramLists.Add((string)mainWindow.FindResource("label_dpi_param21"));
                    paramLists.Add((string)mainWindow.FindResource("label_dpi_param22"));
                    paramLists.Add((string)mainWindow.FindResource("label_dpi_param23"));
                    paramLists.Add((string)mainWindow.FindResource("label_dpi_param24"));
                    paramLists.Add((string)mainWindow.FindResource("label_dpi_param25"));
                    paramLists.Add((string)mainWindow.FindResource("label_dpi_param26"));
                    paramLists.Add((string)mainWindow.FindResource("label_dpi_param27"));
                    paramLists.Add((string)mainWindow.FindResource("label_dpi_param28"));
                    paramLists.Add((string)mainWindow.FindResource("label_dpi_param29"));
                    // After the ninth entry the keys continue with letter suffixes; the stored
                    // DPIParamValue indexes list position, not the key, so adding or reordering
                    // keys shifts what a saved index means.
                    paramLists.Add((string)mainWindow.FindResource("label_dpi_param2a"));
                    paramLists.Add((string)mainWindow.FindResource("label_dpi_param2b"));
                    paramLists.Add((string)mainWindow.FindResource("label_dpi_param2c"));

                    effectLists.Add((string)mainWindow.FindResource("label_dpi_effect21"));
                    effectLists.Add((string)mainWindow.FindResource("label_dpi_effect22"));
                    break;
                // The default branch also catches any out-of-range mode, so an unexpected
                // DPIModeValue still produces usable lists instead of leaving the previous ones in
                // place.
                default:
                    paramLists = new List<string>();
                    effectLists = new List<string>();

                    paramLists.Add((string)mainWindow.FindResource("label_dpi_param01"));
                    paramLists.Add((string)mainWindow.FindResource("label_dpi_param02"));
                    paramLists.Add((string)mainWindow.FindResource("label_dpi_param03"));
                    paramLists.Add((string)mainWindow.FindResource("label_dpi_param04"));
                    paramLists.Add((string)mainWindow.FindResource("label_dpi_param05"));
                    paramLists.Add((string)mainWindow.FindResource("label_dpi_param06"));
                    paramLists.Add((string)mainWindow.FindResource("label_dpi_param07"));
                    paramLists.Add((string)mainWindow.FindResource("label_dpi_param08"));
                    paramLists.Add((string)mainWindow.FindResource("label_dpi_param09"));
                    paramLists.Add((string)mainWindow.FindResource("label_dpi_param0a"));

                    effectLists.Add((string)mainWindow.FindResource("label_dpi_effect01"));
                    break;
            }
        }

        /// <summary>
        /// Writes the panel's controls back into the configuration, the reverse of RefreshControl,
        /// and unlike UpdateControl it also stores the two LED radio pairs. Values are copied
        /// without range checks: a box with no selection writes -1, and a rate or DPI row with no
        /// checked button keeps its stored number.
        /// </summary>
        public void SaveControl()
        {
            // The (int) cast truncates toward zero before the five is taken off, so a slider at
            // 7.8 stores 2 and one at 2.4 stores -3.
            mainWindow.commonConfigSetting.XYSync_Value = (int)slider1.Value - 5;
            mainWindow.commonConfigSetting.XYSync_Value2 = (int)slider2.Value - 5;

            mainWindow.commonConfigSetting.LEDMotorSpeed_Value = (int)slider3.Value;

            // Colours come from the pickers and indices from the combo boxes, each stored on its
            // own; this method does not derive one from the other.
            mainWindow.commonConfigSetting.DPI1CurrentColor = colorPicker1.SelectedColor;
            mainWindow.commonConfigSetting.DPI2CurrentColor = colorPicker2.SelectedColor;
            mainWindow.commonConfigSetting.DPI3CurrentColor = colorPicker3.SelectedColor;
            mainWindow.commonConfigSetting.DPI4CurrentColor = colorPicker4.SelectedColor;

            mainWindow.commonConfigSetting.DPI1CurrentColorIndex = dpi1_comboBox.SelectedIndex;
            mainWindow.commonConfigSetting.DPI2CurrentColorIndex = dpi2_comboBox.SelectedIndex;
            mainWindow.commonConfigSetting.DPI3CurrentColorIndex = dpi3_comboBox.SelectedIndex;
            mainWindow.commonConfigSetting.DPI4CurrentColorIndex = dpi4_comboBox.SelectedIndex;
            mainWindow.commonConfigSetting.DPI5CurrentColorIndex = dpi5_comboBox.SelectedIndex;
            mainWindow.commonConfigSetting.DPI6CurrentColorIndex = dpi6_comboBox.SelectedIndex;

            // IsChecked is a nullable bool; comparing with true makes an indeterminate null state
            // count as off.
            mainWindow.commonConfigSetting.XYSync = (XYSyncCheckBox.IsChecked == true) ? 1 : 0;

            // These repeat what the selection handlers already wrote, but unlike the handlers they
            // also copy a -1 from a box that has no selection.
            mainWindow.commonConfigSetting.DPIModeValue  = Mode_comboBox.SelectedIndex;
            mainWindow.commonConfigSetting.DPIParamValue = Param_comboBox.SelectedIndex;
            mainWindow.commonConfigSetting.DPIEffectValue = Effect_comboBox.SelectedIndex;


            // Only the first button of each pair is read: checked gives 1, anything else,
            // including null, gives 0.
            mainWindow.commonConfigSetting.LEDMotor = (radioButton100.IsChecked == true) ? 1 : 0;
            mainWindow.commonConfigSetting.LEDMotorSpeed = (radioButton102.IsChecked == true) ? 1 : 0;

            // The else-if chain stops at the first checked button, so the lowest checked rate
            // decides and later buttons are not looked at.
            if (radioRate1.IsChecked == true)
                mainWindow.commonConfigSetting.Report_Rate = 125;
            else if (radioRate2.IsChecked == true)
                mainWindow.commonConfigSetting.Report_Rate = 250;
            else if (radioRate3.IsChecked == true)
                mainWindow.commonConfigSetting.Report_Rate = 500;
            else if (radioRate4.IsChecked == true)
                mainWindow.commonConfigSetting.Report_Rate = 750;
            else if (radioRate5.IsChecked == true)
                mainWindow.commonConfigSetting.Report_Rate = 1000;

            // Each DPI row uses the same first-checked-wins chain in 500, 1200, 2400, 3000, 4000
            // order; a row with nothing checked leaves its DPI value as it was.
            if (radioDPI1_1.IsChecked == true)
                mainWindow.commonConfigSetting.DPI1Value = 500;
            else if (radioDPI1_2.IsChecked == true)
                mainWindow.commonConfigSetting.DPI1Value = 1200;
            else if (radioDPI1_3.IsChecked == true)
                mainWindow.commonConfigSetting.DPI1Value = 2400;
            else if (radioDPI1_4.IsChecked == true)
                mainWindow.commonConfigSetting.DPI1Value = 3000;
            else if (radioDPI1_5.IsChecked == true)
                mainWindow.commonConfigSetting.DPI1Value = 4000;


            if (radioDPI2_1.IsChecked == true)
                mainWindow.commonConfigSetting.DPI2Value = 500;
            else if (radioDPI2_2.IsChecked == true)
                mainWindow.commonConfigSetting.DPI2Value = 1200;
            else if (radioDPI2_3.IsChecked == true)
                mainWindow.commonConfigSetting.DPI2Value = 2400;
            else if (radioDPI2_4.IsChecked == true)
                mainWindow.commonConfigSetting.DPI2Value = 3000;
            else if (radioDPI2_5.IsChecked == true)
                mainWindow.commonConfigSetting.DPI2Value = 4000;


            if (radioDPI3_1.IsChecked == true)
                mainWindow.commonConfigSetting.DPI3Value = 500;
            else if (radioDPI3_2.IsChecked == true)
                mainWindow.commonConfigSetting.DPI3Value = 1200;
            else if (radioDPI3_3.IsChecked == true)
                mainWindow.commonConfigSetting.DPI3Value = 2400;
            else if (radioDPI3_4.IsChecked == true)
                mainWindow.commonConfigSetting.DPI3Value = 3000;
            else if (radioDPI3_5.IsChecked == true)
                mainWindow.commonConfigSetting.DPI3Value = 4000;

            if (radioDPI4_1.IsChecked == true)
                mainWindow.commonConfigSetting.DPI4Value = 500;
            else if (radioDPI4_2.IsChecked == true)
                mainWindow.commonConfigSetting.DPI4Value = 1200;
            else if (radioDPI4_3.IsChecked == true)
                mainWindow.commonConfigSetting.DPI4Value = 2400;
            else if (radioDPI4_4.IsChecked == true)
                mainWindow.commonConfigSetting.DPI4Value = 3000;
            else if (radioDPI4_5.IsChecked == true)
                mainWindow.commonConfigSetting.DPI4Value = 4000;

            if (radioDPI5_1.IsChecked == true)
                mainWindow.commonConfigSetting.DPI5Value = 500;
            else if (radioDPI5_2.IsChecked == true)
                mainWindow.commonConfigSetting.DPI5Value = 1200;
            else if (radioDPI5_3.IsChecked == true)
                mainWindow.commonConfigSetting.DPI5Value = 2400;
            else if (radioDPI5_4.IsChecked == true)
                mainWindow.commonConfigSetting.DPI5Value = 3000;
            else if (radioDPI5_5.IsChecked == true)
                mainWindow.commonConfigSetting.DPI5Value = 4000;

            if (radioDPI6_1.IsChecked == true)
                mainWindow.commonConfigSetting.DPI6Value = 500;
            else if (radioDPI6_2.IsChecked == true)
                mainWindow.commonConfigSetting.DPI6Value = 1200;
            else if (radioDPI6_3.IsChecked == true)
                mainWindow.commonConfigSetting.DPI6Value = 2400;
            else if (radioDPI6_4.IsChecked == true)
                mainWindow.commonConfigSetting.DPI6Value = 3000;
            else if (radioDPI6_5.IsChecked == true)
                mainWindow.commonConfigSetting.DPI6Value = 4000;
        }

        /// <summary>
        /// Performs the same transfer as SaveControl step for step, except that LEDMotor and
        /// LEDMotorSpeed are not written, so after this call those two keep whatever the
        /// configuration already held; LEDMotorSpeed_Value from slider3 is still stored.
        /// </summary>
        public void UpdateControl()
        {
            // Same minus-five offset and truncation as in SaveControl, so both methods store
            // identical numbers for the same slider positions.
            mainWindow.commonConfigSetting.XYSync_Value = (int)slider1.Value - 5;
            mainWindow.commonConfigSetting.XYSync_Value2 = (int)slider2.Value - 5;

            mainWindow.commonConfigSetting.LEDMotorSpeed_Value = (int)slider3.Value;

            mainWindow.commonConfigSetting.DPI1CurrentColor = colorPicker1.SelectedColor;
            mainWindow.commonConfigSetting.DPI2CurrentColor = colorPicker2.SelectedColor;
            mainWindow.commonConfigSetting.DPI3CurrentColor = colorPicker3.SelectedColor;
            mainWindow.commonConfigSetting.DPI4CurrentColor = colorPicker4.SelectedColor;

            mainWindow.commonConfigSetting.DPI1CurrentColorIndex = dpi1_comboBox.SelectedIndex;
            mainWindow.commonConfigSetting.DPI2CurrentColorIndex = dpi2_comboBox.SelectedIndex;
            mainWindow.commonConfigSetting.DPI3CurrentColorIndex = dpi3_comboBox.SelectedIndex;
            mainWindow.commonConfigSetting.DPI4CurrentColorIndex = dpi4_comboBox.SelectedIndex;
            mainWindow.commonConfigSetting.DPI5CurrentColorIndex = dpi5_comboBox.SelectedIndex;
            mainWindow.commonConfigSetting.DPI6CurrentColorIndex = dpi6_comboBox.SelectedIndex;

            mainWindow.commonConfigSetting.XYSync = (XYSyncCheckBox.IsChecked == true) ? 1 : 0;

            // As in SaveControl, a box with no selection writes -1 here, which the selection
            // handlers would have skipped.
            mainWindow.commonConfigSetting.DPIModeValue  = Mode_comboBox.SelectedIndex;
            mainWindow.commonConfigSetting.DPIParamValue = Param_comboBox.SelectedIndex;
            mainWindow.commonConfigSetting.DPIEffectValue = Effect_comboBox.SelectedIndex;


            // No checked rate button means Report_Rate keeps its previous value.
            if (radioRate1.IsChecked == true)
                mainWindow.commonConfigSetting.Report_Rate = 125;
            else if (radioRate2.IsChecked == true)
                mainWindow.commonConfigSetting.Report_Rate = 250;
            else if (radioRate3.IsChecked == true)
                mainWindow.commonConfigSetting.Report_Rate = 500;
            else if (radioRate4.IsChecked == true)
                mainWindow.commonConfigSetting.Report_Rate = 750;
            else if (radioRate5.IsChecked == true)
                mainWindow.commonConfigSetting.Report_Rate = 1000;

            if (radioDPI1_1.IsChecked == true)
                mainWindow.commonConfigSetting.DPI1Value = 500;
            else if (radioDPI1_2.IsChecked == true)
                mainWindow.commonConfigSetting.DPI1Value = 1200;
            else if (radioDPI1_3.IsChecked == true)
                mainWindow.commonConfigSetting.DPI1Value = 2400;
            else if (radioDPI1_4.IsChecked == true)
                mainWindow.commonConfigSetting.DPI1Value = 3000;
            else if (radioDPI1_5.IsChecked == true)
                mainWindow.commonConfigSetting.DPI1Value = 4000;


            if (radioDPI2_1.IsChecked == true)
                mainWindow.commonConfigSetting.DPI2Value = 500;
            else if (radioDPI2_2.IsChecked == true)
                mainWindow.commonConfigSetting.DPI2Value = 1200;
            else if (radioDPI2_3.IsChecked == true)
                mainWindow.commonConfigSetting.DPI2Value = 2400;
            else if (radioDPI2_4.IsChecked == true)
                mainWindow.commonConfigSetting.DPI2Value = 3000;
            else if (radioDPI2_5.IsChecked == true)
                mainWindow.commonConfigSetting.DPI2Value = 4000;


            if (radioDPI3_1.IsChecked == true)
                mainWindow.commonConfigSetting.DPI3Value = 500;
            else if (radioDPI3_2.IsChecked == true)
                mainWindow.commonConfigSetting.DPI3Value = 1200;
            else if (radioDPI3_3.IsChecked == true)
                mainWindow.commonConfigSetting.DPI3Value = 2400;
            else if (radioDPI3_4.IsChecked == true)
                mainWindow.commonConfigSetting.DPI3Value = 3000;
            else if (radioDPI3_5.IsChecked == true)
                mainWindow.commonConfigSetting.DPI3Value = 4000;

            if (radioDPI4_1.IsChecked == true)
                mainWindow.commonConfigSetting.DPI4Value = 500;
            else if (radioDPI4_2.IsChecked == true)
                mainWindow.commonConfigSetting.DPI4Value = 1200;
            else if (radioDPI4_3.IsChecked == true)
                mainWindow.commonConfigSetting.DPI4Value = 2400;
            else if (radioDPI4_4.IsChecked == true)
                mainWindow.commonConfigSetting.DPI4Value = 3000;
            else if (radioDPI4_5.IsChecked == true)
                mainWindow.commonConfigSetting.DPI4Value = 4000;

            if (radioDPI5_1.IsChecked == true)
                mainWindow.commonConfigSetting.DPI5Value = 500;
            else if (radioDPI5_2.IsChecked == true)
                mainWindow.commonConfigSetting.DPI5Value = 1200;
            else if (radioDPI5_3.IsChecked == true)
                mainWindow.commonConfigSetting.DPI5Value = 2400;
            else if (radioDPI5_4.IsChecked == true)
                mainWindow.commonConfigSetting.DPI5Value = 3000;
            else if (radioDPI5_5.IsChecked == true)
                mainWindow.commonConfigSetting.DPI5Value = 4000;

            if (radioDPI6_1.IsChecked == true)
                mainWindow.commonConfigSetting.DPI6Value = 500;
            else if (radioDPI6_2.IsChecked == true)
                mainWindow.commonConfigSetting.DPI6Value = 1200;
            else if (radioDPI6_3.IsChecked == true)
                mainWindow.commonConfigSetting.DPI6Value = 2400;
            else if (radioDPI6_4.IsChecked == true)
                mainWindow.commonConfigSetting.DPI6Value = 3000;
            else if (radioDPI6_5.IsChecked == true)
                mainWindow.commonConfigSetting.DPI6Value = 4000;
        }

        /// <summary>
        /// Set in the constructor from Application.Current.MainWindow; every handler, refresh and
        /// save reaches the configuration through it, and the public setter lets a caller point the
        /// panel at another window.
        /// </summary>
        public MainWindow mainWindow { get; set; }
        /// <summary>
        /// Replaced, not cleared, by RefreshDPIMode, so a reference kept elsewhere goes stale after
        /// the next mode change.
        /// </summary>
        public List<string> effectLists;
        /// <summary>
        /// Rebuilt from resources on every RefreshControl call; its three entries define the valid
        /// mode indices 0 to 2.
        /// </summary>
        public List<string> modeLists;
        /// <summary>
        /// Like effectLists, swapped for a new list on each RefreshDPIMode call; its length depends
        /// on the mode, five, twelve or ten entries.
        /// </summary>
        public List<string> paramLists;
    }
}
