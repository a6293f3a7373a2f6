using System;
using System.Collections.Generic;
using System.ComponentModel;
using System.Data;
using System.Drawing;
using System.IO;
using Cymevio.Business.Data.Base;
using Cymevio.Common.Framework.Data;
using Cymevio.Common.Framework.Services;
using Cymevio.Database.Objects;
using Cymevio.Database.Provider;
using Cymevio.Framework.Services;

namespace Cymevio.Business.Framework
{
    /// <summary>
    /// Base of the plug-in modules. A module lists its items (project files or database objects)
    /// in the module explorer and carries the commands shown for them. The instance in
    /// AppInfo.ModuleList is shared; every explorer and object works on a Clone.
    /// </summary>
    public class BaseModule : IModule, INotifyPropertyChanged
    {
        protected List<BaseAppCommand> commands = new List<BaseAppCommand>();
        protected BaseAppCommand dropCmd;
        private List<BaseModule> subModules = new List<BaseModule>();
        private DbObjectCollection<DbObject> items = new DbObjectCollection<DbObject>();
        private IDataSetProvider dataSetProvider;
        private string titleShort = string.Empty;
        private Image smallIcon;

        public BaseModule()
        {
            dropCmd = new DropCommand(this);
        }

        public event PropertyChangedEventHandler PropertyChanged;

        #region description

        public string Name { get; set; } = string.Empty;
        public string ModuleName { get; set; } = string.Empty;

        /// <summary>
        /// Folder of the module's files in the project; defaults to ModuleName.
        /// </summary>
        public string StorageName { get; set; } = string.Empty;
        public string Title { get; set; } = string.Empty;

        public string TitleShort
        {
            get { return string.IsNullOrEmpty(titleShort) ? Title : titleShort; }
            set { titleShort = value; }
        }

        public string Tooltip { get; set; } = string.Empty;
        public string HelpFile { get; set; } = string.Empty;
        public int Priority { get; set; }

        public virtual Image ItemIcon { get; set; }

        public virtual Image SmallIcon
        {
            get { return smallIcon ?? ItemIcon; }
            set { smallIcon = value; }
        }

        public virtual Image LargeIcon { get; set; }

        public string RibbonBarName { get; set; } = string.Empty;
        public string RibbonMenuName { get; set; } = string.Empty;
        public bool AddToToolBar { get; set; } = true;
        public bool AddToMenuBar { get; set; } = true;
        public bool AddCommandsToMenuBar { get; set; }
        public bool AddCommandsToolBar { get; set; }
        public bool BeginGroup { get; set; }
        public bool ShowOnlyIcon { get; set; }

        #endregion description

        #region behaviour

        public DbObjectType DbObjectType { get; set; } = DbObjectType.None;
        public DataSourceOption DataSourceOption { get; set; }
        public virtual string Filter { get; set; } = string.Empty;
        public string FileExtensions { get; set; } = string.Empty;

        /// <summary>
        /// Type of the item content; a new item gets an instance of it.
        /// </summary>
        public Type DataType { get; set; }

        /// <summary>
        /// Work control opened for the module; the module explorer when null.
        /// </summary>
        public Type ControlType { get; set; }

        public bool ConnectionRequired { get; set; }
        public bool CanAddMore { get; set; } = true;
        public bool UniqueTabName { get; set; }
        public bool CustomControl { get; set; }
        public bool ViewPreview { get; set; } = true;
        public bool ExpandOnDoubleClick { get; set; } = true;
        public bool FilterItemsWithActiveConnection { get; set; }

        /// <summary>
        /// True when the items are files kept in the project archive.
        /// </summary>
        public bool ProjectStorage { get; set; } = true;

        /// <summary>
        /// Usable in the free edition.
        /// </summary>
        public bool IsFree { get; set; }

        /// <summary>
        /// Copied from AppInfo.IsViewerMode: only Export and Help commands and no editing menu.
        /// </summary>
        public bool IsViewerMode { get; set; }

        /// <summary>
        /// Licence status read by the licence manager at start.
        /// </summary>
        public NLicenseStatus AppLicense { get; set; } = NLicenseStatus.LicenseRequired;

        public List<ProviderType> SupportedProviderTypes { get; } = new List<ProviderType>();
        public List<ProviderType> UnSupportedProviderTypes { get; } = new List<ProviderType>();

        public ProviderType UnSupportedProviderType
        {
            set { UnSupportedProviderTypes.Add(value); }
        }

        /// <summary>
        /// Set once Init(iapp, ifsp, ips) has run on the shared instance.
        /// </summary>
        public bool InitModule { get; set; }

        #endregion behaviour

        #region services and state

        public IApplicationService iapp { get; set; }
        public IFrameworkServiceProvider ifsp { get; set; }
        public IProjectService ips { get; set; }
        public IMessageService ims { get; set; }
        public IMainService MainService { get; set; }

        public IMainService mainService
        {
            get { return MainService; }
        }

        /// <summary>
        /// Source of the data sets for ExecuteItem; the main service unless set.
        /// </summary>
        public IDataSetProvider DataSetProvider
        {
            get { return dataSetProvider ?? MainService; }
            set { dataSetProvider = value; }
        }

        public ConnectionData Connection { get; set; }

        /// <summary>
        /// The object this copy of the module works on.
        /// </summary>
        public DbObject Data { get; set; }
        public object Tag { get; set; }
        public IModuleItemProvider ItemProvider { get; set; }

        public DbObjectCollection<DbObject> Items
        {
            get { return items; }
            set
            {
                items = value;
                OnPropertyChanged("Items");
            }
        }

        public List<BaseAppCommand> Commands
        {
            get { return commands; }
        }

        public List<BaseModule> SubModules
        {
            get { return subModules; }
        }

        /// <summary>
        /// Command run for an item on double click; when null GetExecuteCommand is asked.
        /// </summary>
        public virtual BaseAppCommand ExecuteCommand { get; set; }

        #endregion services and state

        /// <summary>
        /// Takes the services and initialises the commands present so far.
        /// </summary>
        public virtual void Init(IApplicationService iapp, IFrameworkServiceProvider ifsp, IProjectService ips)
        {
            this.iapp = iapp;
            this.ips = ips;
            SetServices(ifsp);

            foreach (var cmd in commands)
            {
                if (string.IsNullOrEmpty(cmd.ModuleName))
                    cmd.ModuleName = ModuleName;
                cmd.Init(iapp, ifsp, ips);
            }
        }

        /// <summary>
        /// Binds the module to a connection; the commands get the connection and the services.
        /// </summary>
        public virtual void Init(ConnectionData cd, IFrameworkServiceProvider ifsp)
        {
            Connection = cd;
            SetServices(ifsp);
            if (ifsp != null)
            {
                iapp = ifsp.GetService<IApplicationService>() ?? iapp;
                ips = ifsp.GetService<IProjectService>() ?? ips;
            }

            foreach (var cmd in commands)
                SetConnection(cmd, cd);
        }

        private void SetServices(IFrameworkServiceProvider ifsp)
        {
            this.ifsp = ifsp;
            if (ifsp == null)
                return;
            ims = ifsp.GetService<IMessageService>();
            MainService = ifsp.GetService<IMainService>();
        }

        private void SetConnection(BaseAppCommand cmd, ConnectionData cd)
        {
            cmd.Connection = cd;
            cmd.ims = ims;
            cmd.iapp = iapp;
            cmd.ifsp = ifsp;
            cmd.ips = ips;
            cmd.mainService = MainService;
            foreach (var sub in cmd.SubCommands)
                SetConnection(sub, cd);
        }

        /// <summary>
        /// Copy of the module for one connection and parent object, with its own commands and
        /// items, so the shared instance stays unbound.
        /// </summary>
        public virtual BaseModule Clone(ConnectionData cd, DbObject parent)
        {
            var module = (BaseModule)MemberwiseClone();
            module.PropertyChanged = null;
            module.items = new DbObjectCollection<DbObject>();
            module.commands = new List<BaseAppCommand>();
            foreach (var cmd in commands)
                module.commands.Add(cmd.Clone(this, module));
            module.dropCmd = dropCmd == null ? null : dropCmd.Clone(this, module);
            if (ExecuteCommand != null)
                module.ExecuteCommand = module.FindCopy(ExecuteCommand, commands) ?? ExecuteCommand;
            // A subclass's fields that hold its own commands (set in Init) point at the copies.
            for (var t = GetType(); t != typeof(BaseModule); t = t.BaseType)
                foreach (var f in t.GetFields(System.Reflection.BindingFlags.Instance | System.Reflection.BindingFlags.Public | System.Reflection.BindingFlags.NonPublic | System.Reflection.BindingFlags.DeclaredOnly))
                    if (f.GetValue(this) is BaseAppCommand cmd && commands.Contains(cmd))
                        f.SetValue(module, module.FindCopy(cmd, commands));
            if (ItemProvider == this)
                module.ItemProvider = module as IModuleItemProvider;
            module.subModules = new List<BaseModule>(subModules);
            module.Data = parent;
            module.Init(cd, ifsp);
            return module;
        }

        private BaseAppCommand FindCopy(BaseAppCommand original, List<BaseAppCommand> originals)
        {
            int i = originals.IndexOf(original);
            return i < 0 ? null : commands[i];
        }

        #region items

        /// <summary>
        /// The module's items in the given folder of the project (the module root when empty).
        /// </summary>
        public virtual DbObjectCollection<DbObject> GetItems(bool refresh, DbObjectContainer parent, string folder)
        {
            if (ips == null)
                return new DbObjectCollection<DbObject>();
            return ips.GetItems(string.IsNullOrEmpty(StorageName) ? ModuleName : StorageName, folder ?? string.Empty);
        }

        /// <summary>
        /// Objects of the given type under the parent container (the current database when null).
        /// </summary>
        public DbObjectCollection<DbObject> GetItems(bool refresh, DbObjectContainer parent, DbObjectType dbObjectType)
        {
            if (Connection == null || Connection.DbProvider == null)
                return new DbObjectCollection<DbObject>();
            DbObjectContainer container = parent ?? Connection.DbProvider.CurrentDatabase;
            return container.GetObjects((DbObjectCategory)null, dbObjectType, container, refresh);
        }

        /// <summary>
        /// Reads the items again; with refresh the list shown (Items) is replaced.
        /// </summary>
        public DbObjectCollection<DbObject> GetItems(bool refresh, DbObjectContainer parent)
        {
            var result = GetItems(refresh, parent, string.Empty);
            if (refresh)
                Items = result;
            return result;
        }

        public DbObjectCollection<DbObject> GetItems(bool refresh)
        {
            return GetItems(refresh, Tag as DbObjectContainer);
        }

        /// <summary>
        /// Lists a file on disk (e.g. a new backup) as an item of the module.
        /// </summary>
        public virtual void AddItem(string filePath)
        {
            var item = new ProjectItem();
            item.Name = Path.GetFileName(filePath);
            item.FullPath = filePath;
            item.FilePath = filePath;
            item.ModuleName = ModuleName;
            item.Image = ItemIcon;
            Items.Add(item);
        }

        public virtual Type GetDataType(string itemName)
        {
            return DataType;
        }

        #endregion items

        #region execution

        public virtual BaseAppCommand GetExecuteCommand(object obj)
        {
            return ExecuteCommand;
        }

        /// <summary>
        /// Opens the item with the module's execute command.
        /// </summary>
        public virtual void Execute(ProjectItem item)
        {
            var cmd = GetExecuteCommand(item);
            if (cmd != null)
                cmd.OnClick(this, item);
        }

        /// <summary>
        /// Runs the item and returns the data sets it produces; a module without data gives none.
        /// </summary>
        public virtual List<DataSet> ExecuteItem(ProjectItem pitem, Dictionary<string, string> paramsDic)
        {
            return new List<DataSet>();
        }

        /// <summary>
        /// Runs the item and writes its output to the stream; false when the module writes none.
        /// </summary>
        public virtual bool ExecuteItemToStream(ProjectItem pitem, Dictionary<string, string> paramsDic, Stream outputStream)
        {
            return false;
        }

        /// <summary>
        /// Called with the work control just opened for the module, to fill it; false when there
        /// is nothing to do.
        /// </summary>
        public virtual bool OnClick(object sender, object obj)
        {
            return false;
        }

        /// <summary>
        /// Title of a new work control of the module.
        /// </summary>
        public virtual string GetTitle()
        {
            return Title;
        }

        /// <summary>
        /// Adds the command every file module has: open the selected item.
        /// </summary>
        public void AddCommonCommands()
        {
            if (!commands.Exists(c => c is OpenItemCommand))
                commands.Add(new OpenItemCommand(this));
        }

        #endregion execution

        protected void OnPropertyChanged(string propertyName)
        {
            var handler = PropertyChanged;
            if (handler != null)
                handler(this, new PropertyChangedEventArgs(propertyName));
        }

        /// <summary>
        /// Drops the selected database objects after one confirmation.
        /// </summary>
        private class DropCommand : BaseAppCommand
        {
            public DropCommand(BaseModule parentModule) : base(parentModule)
            {
                Name = "DropCommand";
                Title = "Drop";
                Tooltip = "Drop Item";
                ItemIcon = Cymevio.Common.ImageLib.Delete16;
                CommandType = AppCommnadType.Delete;
                UseProjectItem = false;
                StoreInProject = false;
                RequiresItemSelection = true;
            }

            public override bool OnClick(object sender, object obj)
            {
                return false;
            }

            public override bool OnClick(object sender, List<object> items)
            {
                try
                {
                    if (ims.ShowQuestionDialog("Do you really want to delete selected items?") != NMessageBoxResult.Yes)
                        return true;
                    foreach (DbObject item in items)
                    {
                        item.Drop();
                        if (ParentModule != null)
                            ParentModule.Items.RemoveItem(item);
                    }
                }
                catch (Exception ex)
                {
                    ims.ShowErrorDialog(ex);
                }
                return true;
            }
        }

        /// <summary>
        /// Opens the selected project item through the module (Execute).
        /// </summary>
        private class OpenItemCommand : BaseAppCommand
        {
            public OpenItemCommand(BaseModule parentModule) : base(parentModule)
            {
                Name = "OpenItemCommand";
                Title = "Open";
                Tooltip = "Open";
                ItemIcon = Cymevio.Common.ImageLib.Open16;
                CommandType = AppCommnadType.OpenItem;
                UseProjectItem = false;
                StoreInProject = false;
                RequiresItemSelection = true;
            }

            public override bool OnClick(object sender, object obj)
            {
                var item = obj as ProjectItem;
                if (item == null)
                    return false;
                ParentModule.Execute(item);
                return true;
            }
        }
    }
}
