namespace Cymevio.Business.Framework
{
    /// <summary>
    /// Kind of a command. AppCommandManager treats APP_CMD_Class and APP_CMD_MODEL specially, and
    /// viewer mode keeps only Export and Help.
    /// </summary>
    public enum AppCommnadType
    {
        Default = 0,
        NotSpecified,
        Common,
        CommonCommand,
        GlobalCommand,
        Main,
        Create,
        IsNew,
        Open,
        OpenItem,
        OpenFileWithinApp,
        OpenFileOutofApp,
        APP_COMMAND_OPEN,
        View,
        Edit,
        EditItem,
        EditData,
        Design,
        Delete,
        Execute,
        Action,
        Tool,
        Object,
        Data,
        Context,
        Work,
        FOLDER,
        ProjectItem,
        AddFile,
        AddBusinessProvider,
        ConvertToFile,
        SingleCommand,
        MultiCommand,
        Import,
        Export,
        Help,
        APP_CMD_Class,
        APP_CMD_MODEL,
        VIEW = View,
        // New commands (Command Runner's New list too): the shell makes the new item as for a model command.
        BatchItem = APP_CMD_MODEL, New = APP_CMD_MODEL, NewItem = APP_CMD_MODEL, NewCommand = APP_CMD_MODEL, AddNew = APP_CMD_MODEL,
        CreateNew = APP_CMD_MODEL, File_New = APP_CMD_MODEL, APP_COMMAND_NEW = APP_CMD_MODEL, Activity = APP_CMD_MODEL, ITEM = APP_CMD_MODEL,
        Normal = APP_CMD_MODEL, GeneralWithExecuteFile = APP_CMD_MODEL, OpenView = APP_CMD_MODEL // set only by New Web Page, New Chart, New Kotlin/Julia/Octave script
    }
}
