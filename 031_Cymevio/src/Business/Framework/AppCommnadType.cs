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
        Normal,
        Main,
        New,
        NewItem,
        NewCommand,
        AddNew,
        CreateNew,
        Create,
        IsNew,
        File_New,
        APP_COMMAND_NEW,
        Open,
        OpenItem,
        OpenView,
        OpenFileWithinApp,
        OpenFileOutofApp,
        APP_COMMAND_OPEN,
        View,
        VIEW,
        Edit,
        EditItem,
        EditData,
        Design,
        Delete,
        Execute,
        GeneralWithExecuteFile,
        Action,
        Activity,
        Tool,
        Object,
        Data,
        Context,
        Work,
        ITEM,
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
        // Command Runner's New list: the shell makes the new item as for a model command.
        BatchItem = APP_CMD_MODEL
    }
}
