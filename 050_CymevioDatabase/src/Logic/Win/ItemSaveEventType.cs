namespace Cymevio.Database.Logic.Win
{
    /// <summary>
    /// Why a document control hands its content to the OnSave listeners.
    /// </summary>
    public enum ItemSaveEventType
    {
        Save
    }
}
