/*
 * Negates a bool binding in both directions, so two-way bindings round-trip; a null or non-bool
 * value makes the cast throw.
 */
using System;
using System.Globalization;
using Xamarin.Forms;

namespace DravaTia.Utils
{
    public class InverseBoolConverter : IValueConverter
    {
        public object Convert(object value, Type targetType, object parameter, CultureInfo culture)
        {
            return !(bool)value;
        }

        public object ConvertBack(object value, Type targetType, object parameter, CultureInfo culture)
        {
            return !(bool)value;
        }
    }
}
