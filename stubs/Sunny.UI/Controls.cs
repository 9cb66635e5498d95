// Stand-in for SunnyUI (not served here): the four controls the export dialog uses, on plain Windows Forms controls; properties with no plain meaning just keep their value.
using System.Drawing;
using System.Windows.Forms;

namespace Sunny.UI
{
    public enum UIStyle { Custom }

    public class UIGroupBox : GroupBox
    {
        public UIStyle Style { get; set; }
        public ContentAlignment TextAlignment { get; set; }
    }

    public class UIPanel : Panel
    {
        public ContentAlignment TextAlignment { get; set; }
    }

    public class UIButton : Button
    {
        public Font TipsFont { get; set; }
    }

    // Text and KeyPress are the TextBox's own.
    public class UITextBox : TextBox
    {
        public double DoubleValue { get; set; }
        public int IntValue { get; set; }
        public bool ShowText { get; set; }
        public ContentAlignment TextAlignment { get; set; }
        public string Watermark { get; set; }
    }
}
