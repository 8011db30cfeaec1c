using System.Drawing;

namespace CORE.Grasshopper
{
    /// <summary>Text settings of a dashboard window: colours and fonts of its title, description and labels.</summary>
    public class Options_text
    {
        public Color Color_title = Color.Black;
        public Color Color_description = Color.Black;
        public Color Color_label = Color.Black;
        public Font Font_title = new Font(FontFamily.GenericSansSerif, 12, FontStyle.Bold);
        public Font Font_description = new Font(FontFamily.GenericSansSerif, 9);
        public Font Font_label = new Font(FontFamily.GenericSansSerif, 8);
        /// <summary>True when the label colour replaces the per-entry palette colours.</summary>
        public bool isItem = false;
    }

    /// <summary>Style settings of a dashboard window: its background and stroke colours.</summary>
    public class Options_style
    {
        public Color Color_background = Color.White;
        public Color Color_stroke = Color.Black;
    }
}
