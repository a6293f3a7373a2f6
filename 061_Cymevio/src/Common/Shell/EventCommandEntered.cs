namespace Cymevio.Common.Shell
{
    /// <summary>
    /// A delegate that defines the CommandEntered event handler
    /// </summary>
    /// <param name="sender">The sender object</param>
    /// <param name="e">CommandEnteredEventArgs with the corresponding command entered</param>
    public delegate void EventCommandEntered(object sender, CommandEnteredEventArgs e);
}
