/*
 * Three pane locations: left, right and bottom.
 */
namespace Cymevio.App.Shell.Logic
{
  public enum PaneLocation
  {
    Left,
    Right,
    Bottom,
  }
}
