/*
 * Three node expand visibility settings: Auto, Visible and Hidden.
 */
using System.Windows;
using System.Windows.Controls;

namespace Cymevio.App.Shell.ViewModels
{
  public enum eNodeExpandVisibility
  {
    Auto,
    Visible,
    Hidden
  }
}
