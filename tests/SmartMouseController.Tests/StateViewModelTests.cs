/*
 * Checks four view-model classes. Setting Selected switches what they expose through NormalImage,
 * and for two of them NormalImageColor, between the select values and the normal values. It also
 * checks exactly which PropertyChanged notifications a bound view receives.
 */
using System.Collections.Generic;
using Xunit;

namespace SmartMouseController.Tests
{
    /// <summary>
    /// Each view-model shows its select image (and select colour) while Selected is true, the
    /// normal one otherwise, and announces the derived properties to a bound view.
    /// </summary>
    public class StateViewModelTests
    {
        [Fact]
        public void ComboBoxSwitchesImageAndColourWithSelected()
        {
            AutoImageAndTextComboBox model = new AutoImageAndTextComboBox();
            model.NormalImage = "normal.png";
            model.SelectImage = "select.png";
            model.NormalImageColor = "#000000";
            model.SelectImageColor = "#FF0000";
            List<string> raised = new List<string>();
            // Subscribing after setup records only the notifications caused by Selected, not those
            // from the setters above.
            model.PropertyChanged += (sender, e) => raised.Add(e.PropertyName);

            model.Selected = true;
            // While Selected is true, reading NormalImage gives the select image, not the value
            // stored in NormalImage.
            Assert.Equal("select.png", model.NormalImage);
            Assert.Equal("#FF0000", model.NormalImageColor);
            model.Selected = false;
            // Turning Selected off gives back the stored normal values, so switching on did not
            // overwrite them.
            Assert.Equal("normal.png", model.NormalImage);
            Assert.Equal("#000000", model.NormalImageColor);
            // Each change of Selected raises NormalImage and then NormalImageColor exactly once:
            // two changes, four names, in that order.
            Assert.Equal(new[] { "NormalImage", "NormalImageColor", "NormalImage", "NormalImageColor" }, raised);
        }

        [Fact]
        public void FunButtonSwitchesImageWithSelected()
        {
            AutoImageAndTextStateButton_ForFun model = new AutoImageAndTextStateButton_ForFun();
            model.NormalImage = "normal.png";
            model.SelectImage = "select.png";
            List<string> raised = new List<string>();
            model.PropertyChanged += (sender, e) => raised.Add(e.PropertyName);

            model.Selected = true;
            Assert.Equal("select.png", model.NormalImage);
            model.Selected = false;
            Assert.Equal("normal.png", model.NormalImage);
            // This button has no colour, so each change of Selected raises only NormalImage.
            Assert.Equal(new[] { "NormalImage", "NormalImage" }, raised);
        }

        [Fact]
        public void Fun1ButtonSwitchesImageAndColourWithSelected()
        {
            AutoImageAndTextStateButton_ForFun1 model = new AutoImageAndTextStateButton_ForFun1();
            model.NormalImage = "normal.png";
            model.SelectImage = "select.png";
            model.NormalImageColor = "#000000";
            model.SelectImageColor = "#FF0000";
            List<string> raised = new List<string>();
            model.PropertyChanged += (sender, e) => raised.Add(e.PropertyName);

            model.Selected = true;
            Assert.Equal("select.png", model.NormalImage);
            Assert.Equal("#FF0000", model.NormalImageColor);
            model.Selected = false;
            Assert.Equal("normal.png", model.NormalImage);
            Assert.Equal("#000000", model.NormalImageColor);
            // Same order and count as the combo box: image first, then colour, once per change.
            Assert.Equal(new[] { "NormalImage", "NormalImageColor", "NormalImage", "NormalImageColor" }, raised);
        }

        [Fact]
        public void KeyButtonSwitchesImageWithSelected()
        {
            AutoImageAndTextStateButton_ForKey model = new AutoImageAndTextStateButton_ForKey();
            model.NormalImage = "normal.png";
            model.SelectImage = "select.png";
            List<string> raised = new List<string>();
            model.PropertyChanged += (sender, e) => raised.Add(e.PropertyName);

            model.Selected = true;
            Assert.Equal("select.png", model.NormalImage);
            model.Selected = false;
            Assert.Equal("normal.png", model.NormalImage);
            // Like the fun button, only NormalImage is announced, once per change of Selected.
            Assert.Equal(new[] { "NormalImage", "NormalImage" }, raised);
        }
    }
}
