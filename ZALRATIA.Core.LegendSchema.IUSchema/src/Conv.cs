/*
 * Turns enum values into display text for WPF bindings. Convert casts the bound value to Enum, and
 * GetEnumDescription looks up the enum field of the same name and returns its DescriptionAttribute
 * text, or else the ToString() name. ProvideValue returns the instance itself, so XAML can use it
 * inline as a markup extension.
 */
namespace ZALRATIA.Core.LegendSchema.IUSchema
{
	#region using

	using System;
	using System.Reflection;
	using System.Windows.Data;
	using System.Windows.Markup;

	#endregion

	public class Conv : MarkupExtension, IValueConverter
	{
		private string GetEnumDescription(Enum enumObj)
		{
			FieldInfo fieldInfo = enumObj.GetType().GetField(enumObj.ToString());

			// A combined flags value or a number with no named member has no field; it shows as
			// its ToString() text.
			object[] attribArray = fieldInfo == null ? new object[0] : fieldInfo.GetCustomAttributes(false);

			if (attribArray.Length == 0)
			{
				return enumObj.ToString();
			}

			// Only the first custom attribute is tested, so a field whose Description is not
			// listed first shows its name instead.
			var attrib = attribArray[0] as System.ComponentModel.DescriptionAttribute;
			return attrib != null ? attrib.Description : enumObj.ToString();
		}

		#region IValueConverter 멤버

		public object Convert(object value, Type targetType, object parameter, System.Globalization.CultureInfo culture)
		{
			// A value that is not an enum makes this cast throw, and a null value fails on GetType
			// inside GetEnumDescription.
			var myEnum = (Enum) value;
			return GetEnumDescription(myEnum);
		}

		public object ConvertBack(object value, Type targetType, object parameter, System.Globalization.CultureInfo culture)
		{
			return string.Empty;
		}

		#endregion

		#region MarkupExtension 멤버

		public override object ProvideValue(IServiceProvider serviceProvider)
		{
			return this;
		}

		#endregion
	}
}
