/*
 * Turns a flat list of MenuObj entries into a WPF ContextMenu in one pass, nesting each entry
 * under the item already built for its ParentId. GetMenu and GetMenuString share BuildMenu and
 * differ only in whether each item's Tag gets the entry's KeyItem or its Id. Entries with HasEvent
 * all get the one click handler passed to the constructor.
 */
using System;
using System.Collections.Generic;
using System.IO;
using System.Windows;
using System.Windows.Controls;
using System.Windows.Media.Imaging;

namespace SmartMouseController
{
    /// <summary>
    /// Builds a context menu from a flat list of entries, each parent listed before its children.
    /// </summary>
    public class DynamicMenu
    {
        /// <summary>
        /// Shared by every item whose entry has HasEvent set, so one handler serves the whole menu.
        /// </summary>
        private RoutedEventHandler clickHandler;

        public DynamicMenu(RoutedEventHandler handler)
        {
            clickHandler = handler;
        }

        /// <summary>
        /// Each menu item's Tag holds the entry's KeyItem.
        /// </summary>
        public ContextMenu GetMenu(List<MenuObj> items)
        {
            return BuildMenu(items, false);
        }

        /// <summary>
        /// Each menu item's Tag holds the entry's Id.
        /// </summary>
        public ContextMenu GetMenuString(List<MenuObj> items)
        {
            return BuildMenu(items, true);
        }

        private ContextMenu BuildMenu(List<MenuObj> items, bool bTagIsId)
        {
            ContextMenu menu = new ContextMenu();
            Dictionary<string, MenuItem> menuItems = new Dictionary<string, MenuItem>();
            foreach (MenuObj obj in items)
            {
                MenuItem menuItem = new MenuItem();
                menuItem.Header = obj.Name;
                // With no file on disk the item is simply shown without an icon.
                if (obj.ImageFile != null && File.Exists(obj.ImageFile))
                {
                    Image icon = new Image();
                    icon.Source = new BitmapImage(new Uri(obj.ImageFile));
                    menuItem.Icon = icon;
                }
                if (bTagIsId)
                {
                    menuItem.Tag = obj.Id;
                }
                else
                {
                    menuItem.Tag = obj.keyItem;
                }
                // Entries without HasEvent get no handler, so clicking them runs nothing from this
                // class.
                if (obj.HasEvent)
                {
                    menuItem.Click += clickHandler;
                }

                MenuItem parent;
                // A parent is found only if its entry came earlier in the list: for A (Id "a")
                // then B (ParentId "a"), B nests under A, but if B came first it lands at the top
                // level.
                if (!string.IsNullOrEmpty(obj.ParentId) && menuItems.TryGetValue(obj.ParentId, out parent))
                {
                    parent.Items.Add(menuItem);
                }
                else
                {
                    menu.Items.Add(menuItem);
                }
                // The indexer overwrites, so with a duplicate Id later children attach to the last
                // entry with it; a null Id throws, since the dictionary rejects null keys.
                menuItems[obj.Id] = menuItem;
            }
            return menu;
        }
    }
}
