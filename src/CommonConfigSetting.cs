/*
 * Holds one mouse configuration in memory, loads it from and saves it to an XML file, and builds
 * WPF context menus from its key trees. LoadConfig reads the /UserConfig elements into properties,
 * and into the Keys and MacroSettingKeys trees, through ReadKeys, ReadColorSetting, ReadPanels and
 * the int and string readers. SaveConfig writes the same values back through the matching Write
 * methods. The menu properties flatten a key tree into MenuObj lists through AddMenuToList and
 * hand them to DynamicMenu, and each click handler passes the clicked item's Tag on to controls of
 * the main window. The constructor reads Application.Current.MainWindow, and SaveConfig writes to
 * ConfigFile, which LoadConfig sets only after a full read.
 */
using System;
using System.Collections.Generic;
using System.Linq;
using System.Windows;
using System.Windows.Media;
using System.Windows.Controls;
using System.Xml;
using System.Windows.Input;

namespace SmartMouseController
{
    public class CommonConfigSetting
    {
        public  CommonConfigSetting()
        {
            Keys = new List<KeyItem>();
            MacroSettingKeys = new List<KeyItem>();
            LedColorDataSource = new List<ColorSourceItem>();
            DPIColorDataSource = new List<ColorSourceItem>();
            // Four slots, filled by position in ReadPanels and written back one Panel element per
            // slot in SaveConfig. A file with more than four Panel children makes SetValue throw,
            // which ends the load.
            arryFunction_Panels = Array.CreateInstance(typeof(string), 4);
            // One entry per key control on the key page, Ids "1" to "15".
            SelectKey = new List<MenuObj>();
            for (int i = 1; i <= 15; i++)
            {
                MenuObj keyObj = new MenuObj();
                keyObj.Id = i.ToString();
                SelectKey.Add(keyObj);
            }
            // Every click handler, SetKeyValue and GetResStringByName go through this reference,
            // so the object must be built after the application's main window has been set.
            mainWindow = (MainWindow)Application.Current.MainWindow;
            // Both modes start at 1, which matches LoadConfig turning a stored or missing 0 into
            // 1. After construction or load, neither mode is 0.
            MapMode = 1;
            CPIMode = 1;
            MouseID = 0;
        }

        /// <summary>
        /// Handles clicks from AddActionMenu. The Tag carries the KeyItem that the menu item was
        /// built from, and it goes to the macro page as a new entry. Setting Handled stops the
        /// routed click from bubbling further up.
        /// </summary>
        private void AddActionClicked(object sender, RoutedEventArgs e)
        {
            KeyItem item = (KeyItem)(sender as MenuItem).Tag;
            mainWindow.MacroSettingControl.AddMarcoItem(item);

            e.Handled = true;
        }

        /// <summary>
        /// Flattens item and its descendants depth first into items, with parents before their
        /// children, so DynamicMenu can rebuild the hierarchy from Id and ParentId. Macro entries
        /// get HasEvent false and every other entry gets true. The visible Name is the resource
        /// string for item.Name, or the raw name when no resource matches.
        /// </summary>
        public void AddMenuToList(List<MenuObj> items, KeyItem item)
        {
            MenuObj menuitem = new MenuObj();
            if (item.Type == "macros" || item.KeyName == "Macros")
            {
                menuitem.HasEvent = false;
            }
            else
            {
                menuitem.HasEvent = true;
            }

            menuitem.Id = item.Name;
            menuitem.keyItem = item;

            // The path is built from the process's current working directory, not from the
            // executable's folder.
            menuitem.ImageFile = Environment.CurrentDirectory + "\\UIConfigFile\\Images\\png\\combobox.png";
            menuitem.Name = GetResStringByName(item.Name);

            // When the parent's Name is "game_marcros", the item points at its grandparent
            // instead. For example, with A > G > M and G named "game_marcros", M gets ParentId
            // "A". The "game_marcros" group is never added itself (see below), so its children
            // must hang from the next level up.
            if (item.Parent != null)
            {
                if (item.Parent.Name != "game_marcros")
                {
                    menuitem.ParentId = item.Parent.Name;
                }
                else
                {
                    menuitem.ParentId = item.Parent.Parent.Name;
                }
            }
            else
            {
                menuitem.ParentId = "";
            }
            
            items.Add(menuitem);

            // Children of "macro", "single_key" and "combination_key" entries are not listed.
            // Those types are shown as leaves.
            if (item.Type != "macro" && item.Type != "single_key" && item.Type !="combination_key")
            {
                for (int i = 0; i < item.items.Count(); i++)
                {
                    // A child of Type "game_marcros" is skipped, and its own children are added in
                    // its place one level up. Nesting deeper than that inside the group still
                    // recurses normally through AddMenuToList.
                    if (item.items[i].Type != "game_marcros")
                    {
                        AddMenuToList(items, item.items[i]);
                    }
                    else
                    {
                        for (int j = 0; j < item.items[i].items.Count(); j++)
                        {
                            AddMenuToList(items, item.items[i].items[j]);
                        }
                    }
                }
            }
        }

        /// <summary>
        /// Handles clicks from ButtonContextMenu. It writes the chosen item's Caption2 into the
        /// control the macro page treats as current, and that control is cast to Button.
        /// </summary>
        private void ButtonClicked(object sender, RoutedEventArgs e)
        {
            KeyItem item = (KeyItem)(sender as MenuItem).Tag;
            ((Button)mainWindow.MacroSettingControl.CurrentControl).Content = item.Caption2;
            e.Handled = true;
        }

        /// <summary>
        /// Searches the tree depth first, checking each node before its children, and returns the
        /// first node whose Name and Type both match. It returns null when no node in any level
        /// matches, including for an empty list.
        /// </summary>
        public KeyItem FindKeyItem(string strName, string strType, List<KeyItem> Items)
        {
            foreach (KeyItem currItem in Items)
            {
                if (currItem.Name == strName && currItem.Type == strType)
                {
                    return currItem;
                }
                else
                {
                    KeyItem retItem = FindKeyItem(strName, strType, currItem.items);
                    if (retItem != null)
                    {
                        return retItem;
                    }
                   
                }

            }

            return null;
        }

        /// <summary>
        /// Looks strName up as a WPF resource key from the main window's scope. FindResource throws
        /// when the key is missing, and the cast throws when the resource is not a string. Both
        /// cases fall back to the key text itself, and null or empty input gives "".
        /// </summary>
        public string GetResStringByName(string strName)
        {
            if (strName != null && strName.Length > 0)
            {
                try
                {
                    return (String)mainWindow.FindResource(strName);
                }
                catch (Exception e)
                {
                    return strName;
                }
                
            }
            else
            {
                return "";
            }
            
        }

        /// <summary>
        /// Any exception stops the rest of the reads and is shown to the user. Values read before
        /// the failure keep their new contents, and later ones keep their previous contents.
        /// ConfigFile is set only after every value is read, so a failed load is never saved over
        /// the file.
        /// </summary>
        public void LoadConfig(string strConfigFile)
        {
            XmlDocument doc = new XmlDocument();
            // With no resolver, the loader does not fetch external DTDs or entities referenced by
            // the file.
            doc.XmlResolver = null;
            try { 
                doc.Load(strConfigFile);

                // An element that is missing leaves its tree as it is, because ReadKeys only
                // clears when the element exists.
                ReadKeys((XmlElement)doc.SelectSingleNode("/UserConfig/Keys"), null, Keys);

                // This path has no leading slash. Evaluated from the document node, it selects the
                // same element as "/UserConfig/MacroSettingKeys".
                ReadKeys((XmlElement)doc.SelectSingleNode("UserConfig/MacroSettingKeys"), null, MacroSettingKeys);

                ReadPanels((XmlElement)doc.SelectSingleNode("/UserConfig/Function_Panels"), arryFunction_Panels);

                // A missing element or empty text reads as 0. Text that is not an integer throws
                // FormatException, which ends the load at this point.
                KeyCount = ReadXMLIntValue((XmlElement)doc.SelectSingleNode("/UserConfig/KeyCount"));
                AppName = ReadXMLStringValue((XmlElement)doc.SelectSingleNode("/UserConfig/AppName"));

                ReadColorSetting((XmlElement)doc.SelectSingleNode("/UserConfig/LedColors"), LedColorDataSource);
                LedCurrentColorIndex = ReadXMLIntValue((XmlElement)doc.SelectSingleNode("/UserConfig/LedSelectedColor"));

                ReadColorSetting((XmlElement)doc.SelectSingleNode("/UserConfig/DPIColors"), DPIColorDataSource);

                // These single colours never throw. A missing or unreadable value becomes
                // default(Color), which has all four channels at 0.
                DPI1CurrentColor = ReadColorSetting((XmlElement)doc.SelectSingleNode("/UserConfig/DPI1Color"));
                DPI2CurrentColor = ReadColorSetting((XmlElement)doc.SelectSingleNode("/UserConfig/DPI2Color"));
                DPI3CurrentColor = ReadColorSetting((XmlElement)doc.SelectSingleNode("/UserConfig/DPI3Color"));
                DPI4CurrentColor = ReadColorSetting((XmlElement)doc.SelectSingleNode("/UserConfig/DPI4Color"));
                DPI5CurrentColor = ReadColorSetting((XmlElement)doc.SelectSingleNode("/UserConfig/DPI5Color"));
                DPI6CurrentColor = ReadColorSetting((XmlElement)doc.SelectSingleNode("/UserConfig/DPI6Color"));

                DPI1CurrentColorIndex = ReadXMLIntValue((XmlElement)doc.SelectSingleNode("/UserConfig/DPI1SelectedColor"));
                DPI2CurrentColorIndex = ReadXMLIntValue((XmlElement)doc.SelectSingleNode("/UserConfig/DPI2SelectedColor"));
                DPI3CurrentColorIndex = ReadXMLIntValue((XmlElement)doc.SelectSingleNode("/UserConfig/DPI3SelectedColor"));
                DPI4CurrentColorIndex = ReadXMLIntValue((XmlElement)doc.SelectSingleNode("/UserConfig/DPI4SelectedColor"));
                DPI5CurrentColorIndex = ReadXMLIntValue((XmlElement)doc.SelectSingleNode("/UserConfig/DPI5SelectedColor"));
                DPI6CurrentColorIndex = ReadXMLIntValue((XmlElement)doc.SelectSingleNode("/UserConfig/DPI6SelectedColor"));

                MapMode = ReadXMLIntValue((XmlElement)doc.SelectSingleNode("/UserConfig/MapMode"));
                // Zero stands for an absent setting, so it is replaced by mode 1. An explicit 0 in
                // the file therefore cannot be kept.
                if (MapMode == 0)
                {
                    MapMode = 1;
                }

                CPIMode = ReadXMLIntValue((XmlElement)doc.SelectSingleNode("/UserConfig/CPIMode"));
                if (CPIMode == 0)
                {
                    CPIMode = 1;
                }


                XYSync = ReadXMLIntValue((XmlElement)doc.SelectSingleNode("/UserConfig/XYSync"));
                XYSync_Value = ReadXMLIntValue((XmlElement)doc.SelectSingleNode("/UserConfig/XYSync_Value"));
                XYSync_Value2 = ReadXMLIntValue((XmlElement)doc.SelectSingleNode("/UserConfig/XYSync_Value2"));
                Report_Rate = ReadXMLIntValue((XmlElement)doc.SelectSingleNode("/UserConfig/Report_Rate"));

                DPI1Value = ReadXMLIntValue((XmlElement)doc.SelectSingleNode("/UserConfig/DPI1Value"));
                DPI2Value = ReadXMLIntValue((XmlElement)doc.SelectSingleNode("/UserConfig/DPI2Value"));
                DPI3Value = ReadXMLIntValue((XmlElement)doc.SelectSingleNode("/UserConfig/DPI3Value"));
                DPI4Value = ReadXMLIntValue((XmlElement)doc.SelectSingleNode("/UserConfig/DPI4Value"));
                DPI5Value = ReadXMLIntValue((XmlElement)doc.SelectSingleNode("/UserConfig/DPI5Value"));
                DPI6Value = ReadXMLIntValue((XmlElement)doc.SelectSingleNode("/UserConfig/DPI6Value"));

                DPIModeValue = ReadXMLIntValue((XmlElement)doc.SelectSingleNode("/UserConfig/DPIModeValue"));
                DPIParamValue = ReadXMLIntValue((XmlElement)doc.SelectSingleNode("/UserConfig/DPIParamValue"));
                DPIEffectValue = ReadXMLIntValue((XmlElement)doc.SelectSingleNode("/UserConfig/DPIEffectValue"));

                MacroDetailMaxCount = ReadXMLIntValue((XmlElement)doc.SelectSingleNode("/UserConfig/MacroDetailMaxCount"));
                MacroItem_Cycle_Min = ReadXMLIntValue((XmlElement)doc.SelectSingleNode("/UserConfig/MacroItem_Cycle_Min"));
                MacroItem_Cycle_Max = ReadXMLIntValue((XmlElement)doc.SelectSingleNode("/UserConfig/MacroItem_Cycle_Max"));
                MacroDetailItem_Delay_Min = ReadXMLIntValue((XmlElement)doc.SelectSingleNode("/UserConfig/MacroDetailItem_Delay_Min"));
                MacroDetailItem_Delay_Max = ReadXMLIntValue((XmlElement)doc.SelectSingleNode("/UserConfig/MacroDetailItem_Delay_Max"));

                // The file stores the ID as signed integer text. SaveConfig casts it back to int
                // when writing.
                MouseID = (uint)ReadXMLIntValue((XmlElement)doc.SelectSingleNode("/UserConfig/MouseID"));

                BreathingEffect= ReadXMLIntValue((XmlElement)doc.SelectSingleNode("/UserConfig/BreathingEffect"));

                LEDBreathinBrightness = ReadXMLIntValue((XmlElement)doc.SelectSingleNode("/UserConfig/LEDBreathinBrightness"));
                LEDBreathinSpeed = ReadXMLIntValue((XmlElement)doc.SelectSingleNode("/UserConfig/LEDBreathinSpeed"));

                LEDMotor = ReadXMLIntValue((XmlElement)doc.SelectSingleNode("/UserConfig/LEDMotor"));
                LEDMotorSpeed = ReadXMLIntValue((XmlElement)doc.SelectSingleNode("/UserConfig/LEDMotorSpeed"));
                LEDMotorSpeed_Value = ReadXMLIntValue((XmlElement)doc.SelectSingleNode("/UserConfig/LEDMotorSpeed_Value"));


                MouseDBClickSpeed = ReadXMLIntValue((XmlElement)doc.SelectSingleNode("/UserConfig/MouseDBClickSpeed"));
                MouseSpeed = ReadXMLIntValue((XmlElement)doc.SelectSingleNode("/UserConfig/MouseSpeed"));
                MouseSpeedEnhancePointe = ReadXMLIntValue((XmlElement)doc.SelectSingleNode("/UserConfig/MouseSpeedEnhancePointe"));
                MouseXWheelSpeed = ReadXMLIntValue((XmlElement)doc.SelectSingleNode("/UserConfig/MouseXWheelSpeed"));
                MouseYWheelSpeed = ReadXMLIntValue((XmlElement)doc.SelectSingleNode("/UserConfig/MouseYWheelSpeed"));
                MouseScrollOneScreenAt = ReadXMLIntValue((XmlElement)doc.SelectSingleNode("/UserConfig/MouseScrollOneScreenAt"));

                MouseX1 = ReadXMLIntValue((XmlElement)doc.SelectSingleNode("/UserConfig/MouseX1"));
                MouseX2 = ReadXMLIntValue((XmlElement)doc.SelectSingleNode("/UserConfig/MouseX2"));
                MouseY1 = ReadXMLIntValue((XmlElement)doc.SelectSingleNode("/UserConfig/MouseY1"));
                MouseY2 = ReadXMLIntValue((XmlElement)doc.SelectSingleNode("/UserConfig/MouseY2"));
                ConfigFile = strConfigFile;
            }
            catch (Exception e)
            {
                MessageBox.Show(e.Message);
            }
        }

	    /// <summary>
	    /// Handles clicks from KeyContextMenu. The Tag of the control that opened the menu holds
	    /// the key number, counted from 1. The chosen KeyItem is assigned through whichever config
	    /// GetCurrentConfig returns, which need not be this instance. With no context control, the
	    /// event stays unhandled.
	    /// </summary>
	    private void MenuClicked(object sender, RoutedEventArgs e)
	    {
            if (mainWindow.contextControl!=null)
            {
                mainWindow.GetCurrentConfig().SetKeyValue(strToInt(mainWindow.contextControl.Tag.ToString()), (KeyItem)(sender as MenuItem).Tag);

                e.Handled = true;
            }
	    }

        /// <summary>
        /// Handles clicks from ModifyActionMenu by passing the chosen KeyItem to the macro page,
        /// which replaces its selected detail item with it.
        /// </summary>
        private void ModifyActionClicked(object sender, RoutedEventArgs e)
        {
            KeyItem item = (KeyItem)(sender as MenuItem).Tag;
            mainWindow.MacroSettingControl.ModifyMacroDetialItem(item);

            e.Handled = true;
        }

        /// <summary>
        /// Handles clicks from ModifyKeyMenu. The Tag is passed on as text, not as a KeyItem.
        /// </summary>
        private void ModifyKeyClicked(object sender, RoutedEventArgs e)
        {
            mainWindow.MacroSettingControl.ModifyMacroKey((sender as MenuItem).Tag.ToString());
            e.Handled = true;
        }

        /// <summary>
        /// Parses InnerText with WPF's ColorConverter. It accepts forms such as "#80FF0000" (alpha
        /// 0x80, red 255) or a named colour. Any parse error is swallowed and the default all-zero
        /// colour is returned.
        /// </summary>
        public Color ReadColorSetting(XmlElement root)
        {
             Color clr = new Color();
             if (root != null)
             {
                 try
                 {
                     clr = (Color)ColorConverter.ConvertFromString(root.InnerText);
                 }
                 catch (Exception e)
                 {
                 }
             }

             return clr;
        }

         /// <summary>
         /// The list is cleared only when the element exists, so a missing element leaves the
         /// current colours in place. A bad colour value stops the loop and is passed on, so
         /// LoadConfig ends the load.
         /// </summary>
         public void ReadColorSetting(XmlElement root, List<ColorSourceItem> items)
        {
             if (root != null)
             {
                 items.Clear();

                 if (root.HasChildNodes)
                 {
                     try
                     {
                         // Each child node is cast to XmlElement. A comment or text node between
                         // the Color elements therefore throws InvalidCastException, which is
                         // passed on like a bad colour.
                         foreach (XmlElement child in root)
                         {
                             ColorSourceItem item = new ColorSourceItem();
                             // GetAttribute returns "" when the attribute is absent, so an unnamed
                             // colour keeps an empty Name.
                             item.Name = child.GetAttribute("Name");
                             item.Color = (Color)ColorConverter.ConvertFromString(child.GetAttribute("Value"));
                             items.Add(item);
                         }
                     }
                     catch(Exception e)
                     {
                         throw;
                     }

                 }
             }
        }

        /// <summary>
        /// Rebuilds a KeyItem tree from the XML children of root, one KeyItem per element, with
        /// Parent pointing at the KeyItem made for the enclosing element. The element name is kept
        /// in KeyName because WriteKeys uses it as the element name on save.
        /// </summary>
        public void ReadKeys(XmlElement root, KeyItem Parent,List<KeyItem> items)
        {
            if(root != null)
            {
                // An exception stops reading and is passed on up to LoadConfig, which ends the load,
                // so a half-read tree is never saved over the file.
                items.Clear();
                if (root.HasChildNodes)
                {
                    try
                    {
                        int index = 0;
                        foreach (XmlElement child in root)
                        {
                            KeyItem item = new KeyItem();
                            // GetAttribute gives "" for any absent attribute. The string fields
                            // therefore come out empty, and the numeric ones come out 0 through
                            // strToInt.
                            item.KeyName = child.Name;
                            item.Name = child.GetAttribute("Name");
                            item.Type = child.GetAttribute("Type");
                            item.Value = child.GetAttribute("Value");
                            // InnerText joins the text of every descendant, so a parent item's
                            // text includes its children's text.
                            item.InnerText = child.InnerText;
                            item.Parent = Parent;
                            
                            string strIndex = child.GetAttribute("FunctionIndex");
                            // Without a FunctionIndex attribute, the index is the item's position
                            // among its siblings, counting from 0.
                            if (strIndex.Length <= 0)
                            {
                                item.FunctionIndex = index;
                            }
                            else
                            {
                                item.FunctionIndex = strToInt(strIndex);
                            }

                            item.DelayTime = child.GetAttribute("DelayTime");
                            item.CycleCount = child.GetAttribute("CycleCount");
                            // Any positive number counts as down. WriteKey and WriteKeys write it
                            // back as "1" or "0".
                            item.isDown = strToInt(child.GetAttribute("isDown")) > 0;
                            item.key = strToInt(child.GetAttribute("key"));

                            // Key values are stored as the integer value of the WPF Key enum, and
                            // a missing attribute becomes (Key)0.
                            item.SingleKeyVal = (Key)strToInt(child.GetAttribute("SingleKeyVal"));
                            item.CombinationKeyVal1 = (Key)strToInt(child.GetAttribute("CombinationKeyVal1"));
                            item.CombinationKeyVal2 = (Key)strToInt(child.GetAttribute("CombinationKeyVal2"));
                            item.CombinationKeyVal3 = (Key)strToInt(child.GetAttribute("CombinationKeyVal3"));

                            item.MacroEndIndex = child.GetAttribute("MacroEndIndex");
                            item.WebHome = child.GetAttribute("WebHome");

                            // Fills the new item's own child list, which must already exist on a
                            // fresh KeyItem, before the item is added to its parent.
                            ReadKeys(child, item, item.items);

                            // The counter advances for every child, including those with an
                            // explicit FunctionIndex. For example, siblings with no index, "7" and
                            // no index get 0, 7 and 2.
                            index++;
                            items.Add(item);
                        }
                    }
                    catch (Exception e)
                    {
                        throw;
                    }

                }
            }
        }

        /// <summary>
        /// Copies each child element's text into items by position, from slot 0. The array is not
        /// cleared, so slots beyond the file's count keep earlier values. Extra children make
        /// SetValue throw.
        /// </summary>
        public void ReadPanels(XmlElement root, Array items)
        {
            int index = 0;
            if (root != null)
            {
                foreach (XmlElement child in root)
                {
                    items.SetValue(child.InnerText, index++);
                }
            }
        }

        /// <summary>
        /// A missing element gives 0, and empty text gives 0 through strToInt. Otherwise int.Parse
        /// is used, which allows surrounding whitespace (" 5 " gives 5) and throws on anything
        /// else.
        /// </summary>
        public int ReadXMLIntValue(XmlElement root)
        {
            int iValue = 0;
            if (root != null)
            {
               iValue = strToInt(root.InnerText);
            }

            return iValue;
        }

        /// <summary>
        /// A missing element gives "" rather than null, so AppName is never null after a load.
        /// </summary>
        public string ReadXMLStringValue(XmlElement root)
        {
            string strValue = "";
            if (root != null)
            {
                strValue = root.InnerText;
            }

            return strValue;
        }

        /// <summary>
        /// The existing file is loaded first. If it is missing or unparsable, Load throws, nothing
        /// is saved and the error is shown. The document is then cleared and rebuilt from scratch,
        /// so any element not written below is lost from the file.
        /// </summary>
        public void SaveConfig()
        {
            XmlDocument doc = new XmlDocument();
            doc.XmlResolver = null;
            try
            {

                XmlElement root = null, childRoot = null;
                // Load is used only to fail early on a missing or broken file. Its content is
                // discarded by RemoveAll on the next line.
                doc.Load(ConfigFile);

                // RemoveAll clears every node of the document, so whatever was in the file is
                // replaced by what follows.
                doc.RemoveAll();

                // The element order here differs from the order LoadConfig reads in. Reading finds
                // each element by path, so only the order of children inside Function_Panels, the
                // colour lists and the key trees matters.
                root = doc.CreateElement("UserConfig");

                WriteXMLStringValue(doc, root, "AppName", AppName);

                childRoot = doc.CreateElement("Function_Panels");
                for (int i = 0; i < arryFunction_Panels.Length; i++)
                {
                    WriteXMLStringValue(doc, childRoot, "Panel", (string)arryFunction_Panels.GetValue(i));
                }
                root.AppendChild(childRoot);

                WriteXMLIntValue(doc, root, "KeyCount", KeyCount);

                WriteXMLIntValue(doc, root, "DPIModeValue", DPIModeValue);
                WriteXMLIntValue(doc, root, "DPIParamValue", DPIParamValue);
                WriteXMLIntValue(doc, root, "DPIEffectValue", DPIEffectValue);
                WriteXMLIntValue(doc, root, "MacroDetailMaxCount", MacroDetailMaxCount);
                WriteXMLIntValue(doc, root, "MacroItem_Cycle_Min", MacroItem_Cycle_Min);
                WriteXMLIntValue(doc, root, "MacroItem_Cycle_Max", MacroItem_Cycle_Max);
                WriteXMLIntValue(doc, root, "MacroDetailItem_Delay_Min", MacroDetailItem_Delay_Min);
                WriteXMLIntValue(doc, root, "MacroDetailItem_Delay_Max", MacroDetailItem_Delay_Max);

                WriteXMLIntValue(doc, root, "BreathingEffect", BreathingEffect);
                WriteXMLIntValue(doc, root, "LEDBreathinBrightness", LEDBreathinBrightness);
                WriteXMLIntValue(doc, root,"LEDBreathinSpeed",LEDBreathinSpeed);
                WriteXMLIntValue(doc, root,"LEDMotor",LEDMotor);
                WriteXMLIntValue(doc, root,"LEDMotorSpeed",LEDMotorSpeed);
                WriteXMLIntValue(doc, root, "LEDMotorSpeed_Value", LEDMotorSpeed_Value);
                WriteXMLIntValue(doc, root, "MouseDBClickSpeed", MouseDBClickSpeed);
                WriteXMLIntValue(doc, root, "MouseSpeed", MouseSpeed);
                WriteXMLIntValue(doc, root, "MouseSpeedEnhancePointe", MouseSpeedEnhancePointe);
                WriteXMLIntValue(doc, root, "MouseXWheelSpeed", MouseXWheelSpeed);
                WriteXMLIntValue(doc, root, "MouseYWheelSpeed", MouseYWheelSpeed);
                WriteXMLIntValue(doc, root, "MouseScrollOneScreenAt", MouseScrollOneScreenAt);
                WriteXMLIntValue(doc, root, "MouseX1", MouseX1);
                WriteXMLIntValue(doc, root, "MouseX2", MouseX2);
                WriteXMLIntValue(doc, root, "MouseY1", MouseY1);
                WriteXMLIntValue(doc, root, "MouseY2", MouseY2);

                childRoot = doc.CreateElement("LedColors");
                // Colours are written as Color.ToString text, "#AARRGGBB", which ColorConverter
                // reads back unchanged on the next load.
                WriteColorSetting(doc, childRoot, LedColorDataSource);
                root.AppendChild(childRoot);
                WriteXMLIntValue(doc, root, "LedSelectedColor", LedCurrentColorIndex);


                childRoot = doc.CreateElement("DPIColors");
                WriteColorSetting(doc, childRoot, DPIColorDataSource);
                root.AppendChild(childRoot);
                WriteXMLStringValue(doc, root, "DPI1Color", DPI1CurrentColor.ToString());
                WriteXMLStringValue(doc, root, "DPI2Color", DPI2CurrentColor.ToString());
                WriteXMLStringValue(doc, root, "DPI3Color", DPI3CurrentColor.ToString());
                WriteXMLStringValue(doc, root, "DPI4Color", DPI4CurrentColor.ToString());
                WriteXMLStringValue(doc, root, "DPI5Color", DPI5CurrentColor.ToString());
                WriteXMLStringValue(doc, root, "DPI6Color", DPI6CurrentColor.ToString());

                WriteXMLIntValue(doc, root, "DPI1SelectedColor", DPI1CurrentColorIndex);
                WriteXMLIntValue(doc, root, "DPI2SelectedColor", DPI2CurrentColorIndex);
                WriteXMLIntValue(doc, root, "DPI3SelectedColor", DPI3CurrentColorIndex);
                WriteXMLIntValue(doc, root, "DPI4SelectedColor", DPI4CurrentColorIndex);
                WriteXMLIntValue(doc, root, "DPI5SelectedColor", DPI5CurrentColorIndex);
                WriteXMLIntValue(doc, root, "DPI6SelectedColor", DPI6CurrentColorIndex);

                WriteXMLIntValue(doc, root, "MapMode", MapMode);

                WriteXMLIntValue(doc, root, "CPIMode", CPIMode);
                // Written as signed integer text, matching how LoadConfig reads it before the cast
                // to uint.
                WriteXMLIntValue(doc, root, "MouseID", (int)MouseID);

                WriteXMLIntValue(doc, root, "XYSync", XYSync);
                WriteXMLIntValue(doc, root, "XYSync_Value", XYSync_Value);
                WriteXMLIntValue(doc, root, "XYSync_Value2", XYSync_Value2);
                WriteXMLIntValue(doc, root, "Report_Rate", Report_Rate);

                WriteXMLIntValue(doc, root, "DPI1Value", DPI1Value);
                WriteXMLIntValue(doc, root, "DPI2Value", DPI2Value);
                WriteXMLIntValue(doc, root, "DPI3Value", DPI3Value);
                WriteXMLIntValue(doc, root, "DPI4Value", DPI4Value);
                WriteXMLIntValue(doc, root, "DPI5Value", DPI5Value);
                WriteXMLIntValue(doc, root, "DPI6Value", DPI6Value);

                childRoot = doc.CreateElement("Keys");
                // WriteKeys swallows its own exceptions. A failing item ends that list quietly,
                // and the save still goes ahead with the items already appended.
                WriteKeys(doc, childRoot, Keys);
                root.AppendChild(childRoot);

                childRoot = doc.CreateElement("MacroSettingKeys");
                WriteKeys(doc, childRoot, MacroSettingKeys);
                root.AppendChild(childRoot);

                // The root is attached only once all its children are built, and only then is the
                // file written over.
                doc.AppendChild(root);

                doc.Save(ConfigFile);
            }
            catch (Exception e)
            {
                MessageBox.Show(e.Message);
            }
        }

        /// <summary>
        /// Assigns an action to mouse key iIndex, counting from 1, and shows it on the key page.
        /// </summary>
        public void SetKeyValue(int iIndex, KeyItem item)
        {
            // iIndex must be 1 to 15, because SelectKey holds 15 entries. 0 or 16 makes the list
            // indexer throw ArgumentOutOfRangeException.
            SelectKey[iIndex - 1].keyItem = item;
            // Only the in-memory selection changes, and the key page is redrawn to show it.
            // Nothing is written to the file here.
            mainWindow.KeySettingControl.RefreshControl();
        }

	    /// <summary>
	    /// An empty string gives 0, and anything else goes to int.Parse, which throws
	    /// FormatException on non-numeric text. The ReadKeys callers pass GetAttribute results,
	    /// which are "" rather than null for absent attributes.
	    /// </summary>
	    public int strToInt(string strVal)
	    {
		    if (strVal.Length<=0)
		    {
			    return 0;
		    }
		    else
		    {
			    return int.Parse(strVal);
		    }
		
	    }

        /// <summary>
        /// Writes one Color element per list entry, with Name and Value attributes in the form
        /// ReadColorSetting expects. An exception ends the loop and is swallowed, leaving the
        /// entries already appended.
        /// </summary>
        public void WriteColorSetting(XmlDocument doc, XmlElement root, List<ColorSourceItem> items)
        {
            if (doc != null && root != null)
            {
                try
                {
                    foreach (ColorSourceItem child in items)
                    {
                        XmlElement item = doc.CreateElement("Color");
                        item.SetAttribute("Name", child.Name);
                        item.SetAttribute("Value", child.Color.ToString());
                        root.AppendChild(item);
                    }
                }
                catch (Exception e)
                {
                }
            }            
        }


	    /// <summary>
	    /// Writes one KeyItem as an element named by its KeyName, with the same attributes
	    /// WriteKeys uses, and then its children through WriteKeys. The element is attached to root
	    /// only after its children are built, so a failure leaves root untouched.
	    /// </summary>
	    public void WriteKey(XmlDocument doc, XmlElement root,KeyItem item)
        {
            if (doc != null && root != null)
            {
                try
                {
                    XmlElement xmlitem = doc.CreateElement(item.KeyName);
                    xmlitem.SetAttribute("Name", item.Name);
                    xmlitem.SetAttribute("Type", item.Type);
                    xmlitem.SetAttribute("Value", item.Value);
                    xmlitem.SetAttribute("FunctionIndex", item.FunctionIndex.ToString());
                    xmlitem.SetAttribute("DelayTime", item.DelayTime);
                    xmlitem.SetAttribute("CycleCount", item.CycleCount);
                    xmlitem.SetAttribute("isDown", item.isDown?"1":"0");
                    xmlitem.SetAttribute("key", item.key.ToString());

                    xmlitem.SetAttribute("SingleKeyVal", ((int)item.SingleKeyVal).ToString());
                    xmlitem.SetAttribute("CombinationKeyVal1", ((int)item.CombinationKeyVal1).ToString());
                    xmlitem.SetAttribute("CombinationKeyVal2", ((int)item.CombinationKeyVal2).ToString());
                    xmlitem.SetAttribute("CombinationKeyVal3", ((int)item.CombinationKeyVal3).ToString());

                    xmlitem.SetAttribute("MacroEndIndex", item.MacroEndIndex);

                    xmlitem.SetAttribute("WebHome", item.WebHome);

                    WriteKeys(doc, xmlitem, item.items);

                    root.AppendChild(xmlitem);
                }
                catch (Exception e)
                {
                }
            }

        }

        /// <summary>
        /// Mirrors ReadKeys attribute for attribute, so a saved tree reloads with the same values.
        /// CreateElement throws for a KeyName that is not a valid XML name, such as an empty one.
        /// That ends this list's loop, and the exception is swallowed here.
        /// </summary>
        public void WriteKeys(XmlDocument doc, XmlElement root, List<KeyItem> items)
        {
            if (doc != null && root != null)
            {
                try
                {
                    foreach (KeyItem child in items)
                    {
                        XmlElement item = doc.CreateElement(child.KeyName);
                        item.SetAttribute("Name", child.Name);
                        item.SetAttribute("Type", child.Type);
                        item.SetAttribute("Value", child.Value);
                        item.SetAttribute("FunctionIndex", child.FunctionIndex.ToString());
                        item.SetAttribute("DelayTime", child.DelayTime);
                        item.SetAttribute("CycleCount", child.CycleCount);
                        item.SetAttribute("isDown", child.isDown ? "1" : "0");
                        item.SetAttribute("key", child.key.ToString());

                        item.SetAttribute("SingleKeyVal", ((int)child.SingleKeyVal).ToString());
                        item.SetAttribute("CombinationKeyVal1", ((int)child.CombinationKeyVal1).ToString());
                        item.SetAttribute("CombinationKeyVal2", ((int)child.CombinationKeyVal2).ToString());
                        item.SetAttribute("CombinationKeyVal3", ((int)child.CombinationKeyVal3).ToString());

                        item.SetAttribute("MacroEndIndex", child.MacroEndIndex);

                        item.SetAttribute("WebHome", child.WebHome);

                        // Children are written recursively before the element is attached. A
                        // failure inside a child list is caught in that nested call, so this level
                        // keeps going with a shorter subtree.
                        WriteKeys(doc, item, child.items);

                        root.AppendChild(item);
                    }
                }
                catch (Exception e)
                {
                }
            }

        }

        /// <summary>
        /// Unlike the list writers, there is no null check here. A null doc or root throws into
        /// SaveConfig's catch, and the save is abandoned.
        /// </summary>
        public void WriteXMLIntValue(XmlDocument doc, XmlElement root, string strKeyName, int iValue)
        {
            XmlElement item = doc.CreateElement(strKeyName);
            item.InnerText = iValue.ToString();
            root.AppendChild(item);
        }

        public void WriteXMLStringValue(XmlDocument doc, XmlElement root, string strKeyName, string strValue)
        {
            XmlElement item = doc.CreateElement(strKeyName);
            item.InnerText = strValue;
            root.AppendChild(item);
        }

        public string AppName
        {
            get;
            set;
        }

        /// <summary>
        /// Rebuilt on every read from the current MacroSettingKeys, so the menu always matches the
        /// latest load or edit. Clicks go to AddActionClicked.
        /// </summary>
        public ContextMenu AddActionMenu
        {
            get
            {
                DynamicMenu menuBuilder = new DynamicMenu(new RoutedEventHandler(AddActionClicked));

                List<MenuObj> items = new List<MenuObj>();
                for (int i = 0; i < MacroSettingKeys.Count(); i++)
                {
                    AddMenuToList(items, MacroSettingKeys[i]);
                }

                return menuBuilder.GetMenu(items);
            }
        }

        public Array arryFunction_Panels
        {
            get;
            set;
        }

        public int BreathingEffect
        {
            get;
            set;
        }

        public MainWindow mainWindow
        {
            get;
            set;
        }

        /// <summary>
        /// Built fresh from Keys on every read. Clicks go to ButtonClicked.
        /// </summary>
        public ContextMenu ButtonContextMenu
        {
            get
            {
                DynamicMenu menuBuilder = new DynamicMenu(new RoutedEventHandler(ButtonClicked));

                List<MenuObj> items = new List<MenuObj>();
                for(int i =0;i<Keys.Count();i++)
                {
                    AddMenuToList(items, Keys[i]);
                }

                return menuBuilder.GetMenu(items);
            }
        }

        /// <summary>
        /// Set by LoadConfig only after every value has been read. SaveConfig both loads and
        /// overwrites this path.
        /// </summary>
        public string ConfigFile
        {
            get;
            set;
        }

        public int CPIMode
        {
            get;
            set;
        }

        public Color DPI1CurrentColor
        {
            get;
            set;
        }

        public int DPI1CurrentColorIndex
        {
            get;
            set;
        }

        public int DPI1Value
        {
            get;
            set;
        }

        public Color DPI2CurrentColor
        {
            get;
            set;
        }

        public int DPI2CurrentColorIndex
        {
            get;
            set;
        }

        public int DPI2Value
        {
            get;
            set;
        }

        public Color DPI3CurrentColor
        {
            get;
            set;
        }

        public int DPI3CurrentColorIndex
        {
            get;
            set;
        }

        public int DPI3Value
        {
            get;
            set;
        }

        public Color DPI4CurrentColor
        {
            get;
            set;
        }

        public int DPI4CurrentColorIndex
        {
            get;
            set;
        }

        public int DPI4Value
        {
            get;
            set;
        }

        public Color DPI5CurrentColor
        {
            get;
            set;
        }

        public int DPI5CurrentColorIndex
        {
            get;
            set;
        }

        public int DPI5Value
        {
            get;
            set;
        }

        public Color DPI6CurrentColor
        {
            get;
            set;
        }

        public int DPI6CurrentColorIndex
        {
            get;
            set;
        }

        public int DPI6Value
        {
            get;
            set;
        }

        public List<ColorSourceItem> DPIColorDataSource
        {
            get;
            set;
        }

        public int DPIEffectValue
        {
            get;
            set;
        }

        public int DPIModeValue
        {
            get;
            set;
        }

        public int DPIParamValue
        {
            get;
            set;
        }

        /// <summary>
        /// First looks for an exact match in DPIColorDataSource, comparing all four channels
        /// including alpha, and returns the first matching position. With no match, it falls back
        /// to 0, 1 or 2 for the largest of red, green and blue. Ties go to the earlier channel, so
        /// (10,200,200) gives 1 and black gives 0.
        /// </summary>
        public int GetColorIndex(Color clr)
        {
            int index = 0;

            if ((clr.R >= clr.G) && (clr.R >= clr.B))
            {
                index = 0;
            }
            else if ((clr.G >= clr.R) && (clr.G >= clr.B))
            {
                index = 1;
            }
            else if ((clr.B >= clr.R) && (clr.B >= clr.G))
            {
                index = 2;
            }

            for (int i = 0; i < DPIColorDataSource.Count(); i++)
            {
                if (clr == DPIColorDataSource[i].Color)
                {
                    return i;
                }
            }

            return index;
        }

        /// <summary>
        /// Built fresh from Keys on every read. Clicks assign the chosen action to the key the menu
        /// was opened on, through MenuClicked.
        /// </summary>
        public ContextMenu KeyContextMenu
        {
            get
            {
                DynamicMenu menuBuilder = new DynamicMenu(new RoutedEventHandler(MenuClicked));

                List<MenuObj> items = new List<MenuObj>();
                for (int i = 0; i < Keys.Count(); i++)
                {
                    AddMenuToList(items, Keys[i]);
                }

                return menuBuilder.GetMenu(items);

            }
        }

        /// <summary>
        /// Read from the file and used as the number of entries in ModifyKeyMenu. Zero or a
        /// negative value gives an empty menu.
        /// </summary>
        public int KeyCount
        {
            get;
            set;
        }

        public List<KeyItem> Keys
        {
            get;
            set;
        }

        public int LEDBreathinBrightness
        {
            get;
            set;
        }

        public int LEDBreathinSpeed
        {
            get;
            set;
        }

        public List<ColorSourceItem> LedColorDataSource
        {
            get;
            set;
        }

        public int LedCurrentColorIndex
        {
            get;
            set;
        }

        public int LEDMotor
        {
            get;
            set;
        }

        public int LEDMotorSpeed
        {
            get;
            set;
        }

        public int LEDMotorSpeed_Value
        {
            get;
            set;
        }

        public int MacroDetailItem_Delay_Max
        {
            get;
            set;
        }

        public int MacroDetailItem_Delay_Min
        {
            get;
            set;
        }

        public int MacroDetailMaxCount
        {
            get;
            set;
        }

        public int MacroItem_Cycle_Max
        {
            get;
            set;
        }

        public int MacroItem_Cycle_Min
        {
            get;
            set;
        }

        public List<KeyItem> MacroSettingKeys
        {
            get;
            set;
        }

        public int MapMode
        {
            get;
            set;
        }

        /// <summary>
        /// Built fresh from MacroSettingKeys on every read. Clicks go to ModifyActionClicked.
        /// </summary>
        public ContextMenu ModifyActionMenu
        {
            get
            {
                DynamicMenu menuBuilder = new DynamicMenu(new RoutedEventHandler(ModifyActionClicked));

                List<MenuObj> items = new List<MenuObj>();
                for (int i = 0; i < MacroSettingKeys.Count(); i++)
                {
                    AddMenuToList(items, MacroSettingKeys[i]);
                }

                return menuBuilder.GetMenu(items);
            }
        }

        /// <summary>
        /// Lists one entry per key, from 1 to KeyCount, with no KeyItem attached. Each name is the
        /// localized caption with the number appended directly; with KeyCount 3 that gives
        /// caption1, caption2 and caption3. This menu is built through GetMenuString, unlike the
        /// menus built from key trees.
        /// </summary>
        public ContextMenu ModifyKeyMenu
        {
            get
            {
                DynamicMenu menuBuilder = new DynamicMenu(new RoutedEventHandler(ModifyKeyClicked));

                List<MenuObj> items = new List<MenuObj>();

                for (int i = 0; i < KeyCount; i++)
                {
                    
                    MenuObj item = new MenuObj();
                    item.HasEvent = true;
                    item.Id = (i + 1).ToString();
                    item.keyItem = null;
                    string strCaption = GetResStringByName("mouse_press_key_modify");
                    item.Name = strCaption + (i + 1).ToString();

                    items.Add(item);
                }

                return menuBuilder.GetMenuString(items);
            }
        }

        public int MouseDBClickSpeed
        {
            get;
            set;
        }

        /// <summary>
        /// Held unsigned in memory but stored as signed integer text in the file.
        /// </summary>
        public uint MouseID
        {
            get;
            set;
        }

        public int MouseScrollOneScreenAt
        {
            get;
            set;
        }

        public int MouseSpeed
        {
            get;
            set;
        }

        public int MouseSpeedEnhancePointe
        {
            get;
            set;
        }

        public int MouseX1
        {
            get;
            set;
        }

        public int MouseX2
        {
            get;
            set;
        }

        public int MouseXWheelSpeed
        {
            get;
            set;
        }

        public int MouseY1
        {
            get;
            set;
        }

        public int MouseY2
        {
            get;
            set;
        }

        public int MouseYWheelSpeed
        {
            get;
            set;
        }

        public int Report_Rate
        {
            get;
            set;
        }

        /// <summary>
        /// The action assigned to each key control for this session; keyItem is null until one is
        /// assigned.
        /// </summary>
        public List<MenuObj> SelectKey
        {
            get;
            set;
        }

        public int XYSync
        {
            get;
            set;
        }

        public int XYSync_Value
        {
            get;
            set;
        }

        public int XYSync_Value2
        {
            get;
            set;
        }
    }
}
