/*
 * Maps a boolean binding value to an opacity, full for true and dimmed for false; only
 * source-to-target conversion is supported.
 */
using System;
using System.Windows;
using System.Windows.Data;

namespace Caltevex.Bmt.BMTool.Views.Home
{
    public class EnableOpacityConverter : IValueConverter
    {
        #region IValueConverter Members

        public object Convert(object value, Type targetType, object parameter, System.Globalization.CultureInfo culture)
        {
            // Example: true gives 1.0 and false gives 0.3; a non-bool value throws
            // InvalidCastException.
            return ((bool)value) ? 1.0 : 0.3;
        }

        public object ConvertBack(object value, Type targetType, object parameter, System.Globalization.CultureInfo culture)
        {
            throw new NotImplementedException();
        }

        #endregion
    }
}
