/*
 * Chooses a cell brush from three bound values, an index, a "Sub" marker and an "N/A" marker, by
 * building a key and looking it up in a color map loaded once per converter; the conversion only
 * runs one way.
 */
namespace DortaTor.Plugins.SigmaStudioControls.Transceivers.A2BTransceivers.SubNode.AD2428ConfigInternals
{
  #region Using Directives

  using System;
  using System.Globalization;
  using System.Windows.Data;
  using System.Windows.Media;

  #endregion

  public class StreamColorCellConverter : IMultiValueConverter
  {
    public ResColorClass resColorMap;
    public StreamColorCellConverter()
    {
      // The map is built and initialized here so every Convert call can index it.
      this.resColorMap = new ResColorClass();
      this.resColorMap.InitializeComponent();
    }

    #region IMultiValueConverter Members

    public object Convert(object[] value, Type targetType, object parameter, CultureInfo culture)
    {
      SolidColorBrush solidColorBrush = new SolidColorBrush(Colors.Gray);
      if (value != null)
      {
        // With value[1] "Sub" and value[0] 3, a value[2] other than "N/A" gives key "D3".
        if (((value[1] as string) == "Sub"))
        {
          if ((value[2] as string) == "N/A")
          {
            return resColorMap["N/A"] as SolidColorBrush;
          }
          else
          {
            return resColorMap["D" + value[0].ToString()] as SolidColorBrush;
          }
        }
        else
        {
          // Other rows use the same rule with a "U" prefix, so 3 gives "U3".
          return resColorMap[(value[2] as string) == "N/A" ? "N/A" : "U" + value[0].ToString()] as SolidColorBrush;
        }
      }
      else
      {
        // A null value array yields the gray brush.
        return solidColorBrush;
      }
    }
    public object[] ConvertBack(object value, Type[] targetType, object parameter, CultureInfo culture)
    {
      throw new NotImplementedException();
    }


    #endregion
  }
}
