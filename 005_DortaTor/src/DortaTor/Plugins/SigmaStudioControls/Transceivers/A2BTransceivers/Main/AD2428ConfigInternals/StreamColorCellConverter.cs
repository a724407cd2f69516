/*
 * Multi-binding converter that picks a cell brush from a resource dictionary: the first bound
 * value selects a "Color" key, and a cell marked Used whose third value is True gets the "True"
 * brush instead.
 */
using System;
using System.Windows.Controls;
using System.Windows.Data;
using System.Windows.Media;

namespace DortaTor.Plugins.SigmaStudioControls.Transceivers.A2BTransceivers.Main.AD2428ConfigInternals
{
    public class StreamColorCellConverter : IMultiValueConverter
    {
        public ResColorClass resColorMap; //Reference for the Resource Collection

        public StreamColorCellConverter()
        {
            resColorMap = new ResColorClass();
            resColorMap.InitializeComponent();
        }

        public object Convert(object[] value, Type targetType, object parameter, System.Globalization.CultureInfo culture)
        {
            SolidColorBrush originalColor = new SolidColorBrush(Colors.Gray);
            // A null value array yields a plain gray brush; otherwise element 0 must be non-null,
            // because its text forms the key, so 3 gives "Color3".
            if (value != null)
            {
                if (value[1] as string == "Used")
                {
                    if (value[2] as string == "True")
                    {
                        return resColorMap["True"] as SolidColorBrush;
                    }
                    // Any other state, or Used without a True flag, falls through to the same
                    // numbered brush.
                    return resColorMap["Color" + value[0].ToString()] as SolidColorBrush;
                }
                return resColorMap["Color" + value[0].ToString()] as SolidColorBrush;
            }
            else
            {
                return originalColor;
            }
        }

        public object[] ConvertBack(object value, Type[] targetType, object parameter, System.Globalization.CultureInfo culture)
        {
            throw new NotSupportedException();
        }
    }
}
