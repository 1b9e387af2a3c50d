// Stand-in for the Extended WPF Toolkit's ColorPicker, which no package registry here serves.
// It holds only the members SmartMouseController calls: a drop-down of named standard colours
// whose SelectedColor follows the chosen entry.
using System.Collections.ObjectModel;
using System.Collections.Specialized;
using System.Windows;
using System.Windows.Controls;
using System.Windows.Markup;
using System.Windows.Media;

[assembly: XmlnsDefinition("http://schemas.xceed.com/wpf/xaml/toolkit", "Xceed.Wpf.Toolkit")]

namespace Xceed.Wpf.Toolkit
{
    public class ColorItem
    {
        public ColorItem(Color color, string name)
        {
            Color = color;
            Name = name;
        }

        public Color Color { get; set; }
        public string Name { get; set; }
    }

    public class ColorPicker : ComboBox
    {
        public static readonly DependencyProperty SelectedColorProperty = DependencyProperty.Register(
            "SelectedColor", typeof(Color), typeof(ColorPicker),
            new PropertyMetadata(new Color(), new PropertyChangedCallback(OnSelectedColorChanged)));

        public ColorPicker()
        {
            StandardColors = new ObservableCollection<ColorItem>();
            DisplayMemberPath = "Name";
            ItemsSource = StandardColors;
        }

        public ObservableCollection<ColorItem> StandardColors { get; private set; }

        public Color SelectedColor
        {
            get { return (Color)GetValue(SelectedColorProperty); }
            set { SetValue(SelectedColorProperty, value); }
        }

        protected override void OnSelectionChanged(SelectionChangedEventArgs e)
        {
            base.OnSelectionChanged(e);
            ColorItem item = SelectedItem as ColorItem;
            if (item != null)
            {
                SelectedColor = item.Color;
            }
        }

        // Entries added after SelectedColor was set are matched too, so the list shows the colour
        // once the palette is filled.
        protected override void OnItemsChanged(NotifyCollectionChangedEventArgs e)
        {
            base.OnItemsChanged(e);
            SelectItemOfColor();
        }

        private static void OnSelectedColorChanged(DependencyObject d, DependencyPropertyChangedEventArgs e)
        {
            ((ColorPicker)d).SelectItemOfColor();
        }

        private void SelectItemOfColor()
        {
            ColorItem found = null;
            foreach (ColorItem item in StandardColors)
            {
                if (item.Color == SelectedColor)
                {
                    found = item;
                    break;
                }
            }
            SelectedItem = found;
        }
    }
}
