using System.Windows.Media;

namespace SmartMouseController
{
    /// <summary>
    /// One named colour of a profile palette. The colour combos show it by its name.
    /// </summary>
    public class ColorSourceItem
    {
        public Color Color { get; set; }
        public string Name { get; set; }

        public override string ToString()
        {
            return Name;
        }
    }
}
