namespace Cymevio.Common.Shell
{
    /// <summary>
    /// Represents the method that will handle the command entered event of CommandShell
    /// </summary>
    /// <param name="sender">The source of the event.</param>
    /// <param name="e">An CommandEnteredEventArgs that contains the event parameters.</param>
	public delegate void EventCommandEntered(object sender, CommandEnteredEventArgs e);
}
