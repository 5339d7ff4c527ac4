// Stand-in for the host's Codice.I3 control library: plain Windows Forms controls carrying the
// members that the settings panel sets.
using System.Drawing;
using System.Windows.Forms;

namespace Codice.I3
{
    public enum I3ButtonStyle
    {
        Link
    }

    public class I3Panel : Panel
    {
    }

    public class I3Label : Label
    {
        public bool AutoWidth;
    }

    public class I3TextBox : TextBox
    {
        public int DelayedTextChangedMilliseconds;
    }

    public class I3RadioButton : RadioButton
    {
    }

    public class I3Button : Button
    {
        public Color ActiveColor;
        public I3ButtonStyle ButtonStyle;
        public Image ImageDisabled;
        public new int Padding;
        public string TooltipText;
    }
}
