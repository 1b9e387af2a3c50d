using System.Collections.Generic;
using System.Windows;
using System.Windows.Input;

namespace SmartMouseController
{
    /// <summary>
    /// One node of a key tree in the profile: a mouse function, a macro container, a macro or a
    /// macro step. The string values start empty because WriteKeys writes each one as it is.
    /// </summary>
    public class KeyItem
    {
        public KeyItem()
        {
            KeyName = "";
            Name = "";
            Type = "";
            Value = "";
            InnerText = "";
            DelayTime = "";
            CycleCount = "";
            MacroEndIndex = "";
            WebHome = "";
            items = new List<KeyItem>();
        }

        /// <summary>
        /// The text a key button shows: the key or keys set for a single or combination key, the
        /// page set for a web home page, otherwise the localized name.
        /// </summary>
        public string Caption2
        {
            get
            {
                if (Type == "single_key" && SingleKeyVal != Key.None)
                {
                    return MainWindow.GetKeyString(SingleKeyVal);
                }
                if (Type == "combination_key")
                {
                    string strCaption = "";
                    foreach (Key key in new Key[] { CombinationKeyVal1, CombinationKeyVal2, CombinationKeyVal3 })
                    {
                        if (key != Key.None)
                        {
                            strCaption += (strCaption.Length > 0 ? "+" : "") + MainWindow.GetKeyString(key);
                        }
                    }
                    if (strCaption.Length > 0)
                    {
                        return strCaption;
                    }
                }
                if (Type == "web_home_page" && WebHome.Length > 0)
                {
                    return WebHome;
                }
                return ((MainWindow)Application.Current.MainWindow).commonConfigSetting.GetResStringByName(Name);
            }
        }

        /// <summary>
        /// A copy of this item with its own empty child list, used as a macro step.
        /// </summary>
        public KeyItem Clone()
        {
            KeyItem item = (KeyItem)this.MemberwiseClone();
            item.items = new List<KeyItem>();
            return item;
        }

        public Key CombinationKeyVal1 { get; set; }
        public Key CombinationKeyVal2 { get; set; }
        public Key CombinationKeyVal3 { get; set; }
        public string CycleCount { get; set; }
        public string DelayTime { get; set; }
        public int FunctionIndex { get; set; }
        public string InnerText { get; set; }
        public bool isDown { get; set; }
        public int key { get; set; }
        public string KeyName { get; set; }
        public List<KeyItem> items { get; set; }
        public string MacroEndIndex { get; set; }
        public string Name { get; set; }
        public KeyItem Parent { get; set; }
        public Key SingleKeyVal { get; set; }
        public string Type { get; set; }
        public string Value { get; set; }
        public string WebHome { get; set; }
    }
}
