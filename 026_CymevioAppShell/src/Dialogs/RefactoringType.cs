/*
 * Three refactoring kinds: create, copy and rename.
 */
namespace Cymevio.App.Shell.Dialogs
{
  public enum RefactoringType
  {
    Create,
    Copy,
    Rename
  }
}
