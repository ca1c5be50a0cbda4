using System.Windows;
using System.Windows.Controls;

namespace PublicLibrary.Resources.Style
{
    /// <summary>
    /// A Button whose tooltip ToolTipVisibleConverter shows only when its text is trimmed, if
    /// ToolTipTrimming is set.
    /// </summary>
    public class ButtonEx : Button
    {
        public static readonly DependencyProperty ToolTipTrimmingProperty =
            DependencyProperty.Register("ToolTipTrimming", typeof(bool), typeof(ButtonEx), new PropertyMetadata(false));

        public bool ToolTipTrimming
        {
            get { return (bool)GetValue(ToolTipTrimmingProperty); }
            set { SetValue(ToolTipTrimmingProperty, value); }
        }
    }
}
