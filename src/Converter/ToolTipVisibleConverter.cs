/*
 * Decides whether a ButtonEx's tooltip is shown. A null value, an empty tooltip, or one whose text
 * is "null" is hidden. When ToolTipTrimming is set, the tooltip shows only if its text, measured
 * in the button's font, is wider than the button's inner width. Every other case, including
 * objects that are not ButtonEx, gives Visible.
 */
using System;
using System.Globalization;
using System.Windows.Data;
using System.Windows.Media;
using System.Windows;

namespace PublicLibrary.Converter;

public class ToolTipVisibleConverter : IValueConverter
{
	public object Convert(object value, Type targetType, object parameter, CultureInfo culture)
	{
		if (value == null)
		{
			return Visibility.Hidden;
		}

		if (value is PublicLibrary.Resources.Style.ButtonEx ctl)
		{
			if (ctl.ToolTip == null || string.IsNullOrEmpty(ctl.ToolTip.ToString()) || ctl.ToolTip.ToString().Equals("null") || ctl.ToolTip.ToString() == null)
			{
				return Visibility.Hidden;
			}
			else
			{
				// With trimming off, a non-empty tooltip falls through to Visible.
				if (ctl.ToolTipTrimming)
				{
					if (IsTextTrimmed(ctl))
					{
						return Visibility.Visible;
					}
					else
					{
						return Visibility.Hidden;
					}
				}
			}
		}
		return Visibility.Visible;
	}

	public object ConvertBack(object value, Type targetType, object parameter, CultureInfo culture)
	{
		throw new NotSupportedException();
	}

	private bool IsTextTrimmed(PublicLibrary.Resources.Style.ButtonEx btn)
	{
		Typeface typeface = new Typeface(btn.FontFamily,
					btn.FontStyle,
					btn.FontWeight,
					btn.FontStretch);

		// Measures the tooltip text as a single line in the current thread's culture. For example,
		// 120 px of text in a 100 px button with 8 px padding on each side and 1 px borders (82 px
		// of room) counts as trimmed.
		FormattedText formattedText = new FormattedText(
					btn.ToolTip.ToString(),
					System.Threading.Thread.CurrentThread.CurrentCulture,
					btn.FlowDirection,
					typeface,
					btn.FontSize,
					btn.Foreground);

		// The laid-out width less padding and border is the room the text has; Width is NaN when unset.
		if (formattedText.Width > btn.ActualWidth - btn.Padding.Left - btn.Padding.Right - btn.BorderThickness.Left - btn.BorderThickness.Right)
		{
			return true;
		}
		else
		{
			return false;
		}
	}
}
