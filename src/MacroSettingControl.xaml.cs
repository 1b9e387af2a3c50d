/*
 * Macro page: gathers every node typed "macro" from the shared key tree in
 * commonConfigSetting.Keys into a combo, binds the chosen macro's items list to the step list box,
 * and edits that list in place. Its buttons open the single shared context menus owned by
 * commonConfigSetting, and the public methods add a step, replace the selected step or bind the
 * macro to a mouse key. Each stored step is a Clone of the given item with Parent set to the
 * macro. After every change the list box is re-bound through RefreshMacroList.
 */
using System.Collections.Generic;
using System.Windows;
using System.Windows.Controls;
using System.Windows.Controls.Primitives;

namespace SmartMouseController
{
    /// <summary>
    /// Macro page: picks a macro of the profile's key tree, lists its steps and edits them through
    /// the menus CommonConfigSetting builds.
    /// </summary>
    public partial class MacroSettingControl : UserControl
    {
        public MacroSettingControl()
        {
            this.InitializeComponent();
            this.InitControlEvent();
            // The cast needs Application.Current.MainWindow to be a MainWindow when the control is
            // built; the handlers attached just before only read mainWindow once they fire.
            this.mainWindow = (MainWindow)Application.Current.MainWindow;
        }

        public void InitControlEvent()
        {
            this.NewMacro.Click += new RoutedEventHandler(this.NewMacro_Click);
            this.AddAction.Click += new RoutedEventHandler(this.AddAction_Click);
            this.ModifyAction.Click += new RoutedEventHandler(this.ModifyAction_Click);
            this.ModifyKey.Click += new RoutedEventHandler(this.ModifyKey_Click);
            this.MacroKey.Click += new RoutedEventHandler(this.MacroKey_Click);
            this.macroComboBox.SelectionChanged += new SelectionChangedEventHandler(this.macroComboBox_SelectionChanged);
        }

        public void InitControl()
        {
            this.RefreshControl();
        }

        /// <summary>
        /// Fills the macro combo with every macro in Keys and selects the first.
        /// </summary>
        public void RefreshControl()
        {
            List<KeyItem> macros = new List<KeyItem>();
            this.AddMacros(macros, this.mainWindow.commonConfigSetting.Keys);
            this.macroComboBox.ItemsSource = macros;
            // Selecting raises macroComboBox_SelectionChanged, which binds the steps; with no
            // macros the combo ends with nothing selected and the step list stays empty.
            this.macroComboBox.SelectedIndex = 0;
        }

        private void AddMacros(List<KeyItem> macros, List<KeyItem> items)
        {
            foreach (KeyItem item in items)
            {
                // A macro's own children are its steps, so recursion stops there; every other node
                // is searched down to its leaves.
                if (item.Type == "macro")
                    macros.Add(item);
                else
                    this.AddMacros(macros, item.items);
            }
        }

        /// <summary>
        /// Appends a copy of item to the chosen macro, unless it already holds MacroDetailMaxCount
        /// steps (0 means no limit).
        /// </summary>
        public void AddMarcoItem(KeyItem item)
        {
            KeyItem macro = this.macroComboBox.SelectedItem as KeyItem;
            if (macro == null)
                return;
            int iMaxCount = this.mainWindow.commonConfigSetting.MacroDetailMaxCount;
            // Full macros ignore the request silently: with a limit of 3, a macro holding 3 steps
            // gets no fourth, while a limit of 0 lets it grow freely.
            if (iMaxCount > 0 && macro.items.Count >= iMaxCount)
                return;
            // The clone goes into the tree, not the menu's item, so setting Parent here leaves
            // that item unchanged.
            KeyItem step = item.Clone();
            step.Parent = macro;
            macro.items.Add(step);
            this.RefreshMacroList();
        }

        /// <summary>
        /// Replaces the selected step of the chosen macro with a copy of item.
        /// </summary>
        public void ModifyMacroDetialItem(KeyItem item)
        {
            KeyItem macro = this.macroComboBox.SelectedItem as KeyItem;
            int iIndex = this.macroListBox.SelectedIndex;
            // The list box is bound straight to macro.items, so its index is the step's index in
            // that list.
            if (macro == null || iIndex < 0)
                return;
            KeyItem step = item.Clone();
            step.Parent = macro;
            macro.items[iIndex] = step;
            this.RefreshMacroList();
            // Re-binding cleared the selection, so the replaced step is selected again.
            this.macroListBox.SelectedIndex = iIndex;
        }

        /// <summary>
        /// Puts the chosen macro on mouse key strKey, counting from 1.
        /// </summary>
        public void ModifyMacroKey(string strKey)
        {
            KeyItem macro = this.macroComboBox.SelectedItem as KeyItem;
            if (macro == null)
                return;
            // The key number arrives as text and strToInt turns it into the int that SetKeyValue
            // takes, together with the macro node itself.
            this.mainWindow.GetCurrentConfig().SetKeyValue(this.mainWindow.commonConfigSetting.strToInt(strKey), macro);
        }

        private void RefreshMacroList()
        {
            // The step list is a plain List, so the box is re-bound to show its changes.
            this.macroListBox.ItemsSource = null;
            KeyItem macro = this.macroComboBox.SelectedItem as KeyItem;
            // With no macro chosen the box stays unbound and empty.
            if (macro != null)
                this.macroListBox.ItemsSource = macro.items;
        }

        private void macroComboBox_SelectionChanged(object sender, SelectionChangedEventArgs e)
        {
            this.RefreshMacroList();
        }

        private void NewMacro_Click(object sender, RoutedEventArgs e)
        {
            InputDialog dlg = new InputDialog();
            dlg.Title = this.mainWindow.commonConfigSetting.GetResStringByName("label_new_macro_prompt");
            dlg.SetAllControlFontFamily((string)this.mainWindow.cmbLanguages.SelectedValue);
            dlg.ShowDialog();
            if (dlg.InputOK)
            {
                // New macros go only under the container found with "macros"; if none exists the
                // typed name is dropped.
                KeyItem container = this.mainWindow.commonConfigSetting.FindKeyItem("macros", "macros", this.mainWindow.commonConfigSetting.Keys);
                if (container == null)
                    return;
                KeyItem macro = new KeyItem();
                macro.KeyName = "Macro";
                // Type "macro" is what AddMacros matches, so the new node shows up in the combo.
                macro.Type = "macro";
                macro.Name = dlg.InputText;
                macro.Parent = container;
                container.items.Add(macro);
                this.RefreshControl();
                // RefreshControl has just selected the first macro, so the new one is selected
                // here to show its empty step list.
                this.macroComboBox.SelectedItem = macro;
            }
        }

        private void AddAction_Click(object sender, RoutedEventArgs e)
        {
            this.ShowMenu((Control)sender, this.mainWindow.commonConfigSetting.AddActionMenu);
        }

        private void ModifyAction_Click(object sender, RoutedEventArgs e)
        {
            this.ShowMenu((Control)sender, this.mainWindow.commonConfigSetting.ModifyActionMenu);
        }

        private void ModifyKey_Click(object sender, RoutedEventArgs e)
        {
            this.ShowMenu((Control)sender, this.mainWindow.commonConfigSetting.ModifyKeyMenu);
        }

        private void MacroKey_Click(object sender, RoutedEventArgs e)
        {
            this.ShowMenu((Control)sender, this.mainWindow.commonConfigSetting.ButtonContextMenu);
        }

        /// <summary>
        /// The menus are single shared instances, so each opening re-anchors the menu under the
        /// clicked button.
        /// </summary>
        private void ShowMenu(Control ctl, ContextMenu menu)
        {
            this.CurrentControl = ctl;
            menu.PlacementTarget = ctl;
            menu.Placement = PlacementMode.Bottom;
            menu.IsOpen = true;
        }

        /// <summary>
        /// The button whose menu is open.
        /// </summary>
        public Control CurrentControl { get; set; }

        public MainWindow mainWindow { get; set; }
    }
}
