using System;
using System.Globalization;
using System.Windows.Data;

namespace PublicLibrary.Converter;

public class RadioButtonIsCheckedConverter : IValueConverter
{
	public object Convert(object value, Type targetType, object parameter, CultureInfo culture)
	{
		if (value == null || parameter == null)
		{
			return false;
		}

		string checkValue = value.ToString();
		string targetValue = parameter.ToString();

		// Comparison is ordinal and case-sensitive on the string forms, so an enum value matches
		// only its exact name.
		return checkValue.Equals(targetValue);
	}

	public object ConvertBack(object value, Type targetType, object parameter, CultureInfo culture)
	{
		if (value == null || parameter == null)
		{
			return null!;
		}

		// Unchecked leaves the source as it is: the newly checked button of the group sets it.
		if ((bool)value)
		{
			return parameter.ToString();
		}
		return Binding.DoNothing;
	}
}
