/*
 * Decides, one call at a time, whether a project item entry is shown as enabled, counting its own
 * calls.
 */
using System;
using System.Globalization;
using System.Windows.Data;
using Cymevio.App.LicenseManager.Logic;
using Cymevio.Common.Framework.Data;

namespace Cymevio.App.Shell.Controls
{
  public class ProjectItemListConverter : IValueConverter
  {
    public int Counter = 1;
    public object Convert(object value, Type targetType, object parameter, CultureInfo culture)
    {
      // Counter starts at 1 and rises only when true is returned. With Basic status, calls at
      // Counter 1 to 4 return true, then every later call returns false; otherwise all calls
      // return true.
      if (NLicenseManager.NLicenseStatus == NLicenseStatus.Basic && Counter > 4)
        return false;
      Counter++;
      return true;
    }

    public object ConvertBack(object value, Type targetType, object parameter, CultureInfo culture)
    {
      throw new NotSupportedException();
    }
  }
}
