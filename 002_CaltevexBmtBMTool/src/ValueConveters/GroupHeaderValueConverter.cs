/*
 * Maps a CollectionViewGroup to its Name so a grouped WPF list can show the group key as its
 * header; conversion is one-way only.
 */
using System;
using System.Windows;
using System.Windows.Data;

namespace Caltevex.Bmt.BMTool.ValueConveters
{
    public class GroupHeaderValueConverter : IValueConverter
    {
        public object Convert(object value, Type targetType, object parameter,
            System.Globalization.CultureInfo culture)
        {
            // A value that is not a CollectionViewGroup throws InvalidCastException at this cast.
            var group = (CollectionViewGroup)value;
            return group.Name;
        }

        public object ConvertBack(object value, Type targetType, object parameter,
            System.Globalization.CultureInfo culture)
        {
            throw new NotSupportedException();
        }
    }
}
