using System;
using System.Collections.Generic;
using System.Data;
using System.Drawing;
using Cymevio.Business.Data.Base;
using Cymevio.Common.Framework.Services;
using Cymevio.Database.Objects;
using Cymevio.Database.Provider;
using Cymevio.Framework.Services;

namespace Cymevio.Business.Framework
{
    /// <summary>
    /// A command of a module: a toolbar button, a menu or context menu entry. AppCommandManager
    /// wires the services in, opens ControlType when set and then calls OnClick.
    /// </summary>
    public class BaseAppCommand
    {
        private string titleShort = string.Empty;
        private Image smallIcon;
        private List<BaseAppCommand> subCommands = new List<BaseAppCommand>();

        public BaseAppCommand()
        {
        }

        public BaseAppCommand(BaseModule parentModule)
        {
            ParentModule = parentModule;
            if (parentModule != null)
                ModuleName = parentModule.ModuleName;
        }

        public string Name { get; set; } = string.Empty;
        public string Title { get; set; } = string.Empty;

        /// <summary>
        /// Text of the toolbar button; falls back to Title.
        /// </summary>
        public string TitleShort
        {
            get { return string.IsNullOrEmpty(titleShort) ? Title : titleShort; }
            set { titleShort = value; }
        }

        public string Tooltip { get; set; } = string.Empty;

        /// <summary>
        /// Localization category of TitleShort; empty means "Commands" and then the module name.
        /// </summary>
        public string LocalizedCategory { get; set; } = string.Empty;

        public string ModuleName { get; set; } = string.Empty;
        public virtual AppCommnadType CommandType { get; set; }
        public DbObjectType DbObjectType { get; set; } = DbObjectType.None;

        public Image ItemIcon { get; set; }

        /// <summary>
        /// Menu and button image; falls back to ItemIcon.
        /// </summary>
        public Image SmallIcon
        {
            get { return smallIcon ?? ItemIcon; }
            set { smallIcon = value; }
        }

        public Image LargeIcon { get; set; }

        /// <summary>
        /// Same image as ItemIcon.
        /// </summary>
        public Image Icon
        {
            get { return ItemIcon; }
            set { ItemIcon = value; }
        }

        public BaseModule ParentModule { get; set; }
        public ConnectionData Connection { get; set; }

        public IApplicationService iapp { get; set; }
        public IFrameworkServiceProvider ifsp { get; set; }
        public IProjectService ips { get; set; }
        public IMessageService ims { get; set; }
        public IMainService mainService { get; set; }

        public IMainService MainService
        {
            get { return mainService; }
        }

        public DataSourceOption DataSourceOption { get; set; }

        public DataSourceOption DataSourceRequired
        {
            get { return DataSourceOption; }
            set { DataSourceOption = value; }
        }

        /// <summary>
        /// Extension of the files the command works on, e.g. ".bat"; CanExecute tests item names
        /// against it.
        /// </summary>
        public string FileExtension { get; set; } = string.Empty;
        public string Filter { get; set; } = string.Empty;

        /// <summary>
        /// Type of the item content; a new item gets an instance of it.
        /// </summary>
        public Type DataType { get; set; }

        /// <summary>
        /// Work control opened for the item before OnClick runs.
        /// </summary>
        public Type ControlType { get; set; }

        /// <summary>
        /// Title of a new model item (APP_CMD_MODEL).
        /// </summary>
        public object DataContent { get; set; }
        public List<ProviderType> SupportedProviders { get; set; }

        public List<BaseAppCommand> SubCommands
        {
            get { return subCommands; }
        }

        public bool Enabled { get; set; } = true;
        public bool BeginGroup { get; set; }
        public bool AddContextMenu { get; set; } = true;
        public bool AddToToolBar { get; set; } = true;
        public string RibbonBarName { get; set; } = string.Empty;
        public string RibbonMenuName { get; set; } = string.Empty;

        /// <summary>
        /// False for a command that runs the first of its SubCommands that can execute the item.
        /// </summary>
        public bool SingleCommand { get; set; } = true;

        /// <summary>
        /// The project item is loaded (or given new data) before OnClick.
        /// </summary>
        public bool UseProjectItem { get; set; } = true;
        public bool StoreInProject { get; set; } = true;
        public bool RequiresItemSelection { get; set; }
        public bool CanAddMore { get; set; } = true;
        public bool ConnectionRequired { get; set; }

        /// <summary>
        /// Takes the services from the provider; the sub-commands get the same.
        /// </summary>
        public virtual void Init(IApplicationService iapp, IFrameworkServiceProvider ifs, IProjectService ips)
        {
            this.iapp = iapp;
            this.ifsp = ifs;
            this.ips = ips;
            if (ifs != null)
            {
                ims = ifs.GetService<IMessageService>();
                mainService = ifs.GetService<IMainService>();
            }

            foreach (var cmd in subCommands)
                cmd.Init(iapp, ifs, ips);
        }

        /// <summary>
        /// True for a project item whose name ends with FileExtension (any item when none is set).
        /// </summary>
        public virtual bool CanExecute(object obj)
        {
            var item = obj as ProjectItem;
            if (item == null)
                return false;
            return string.IsNullOrEmpty(FileExtension) || item.Name.EndsWith(FileExtension, StringComparison.OrdinalIgnoreCase);
        }

        /// <summary>
        /// A click with no item; overrides of OnClick(sender, obj) call it as their base, so it
        /// must not call them back.
        /// </summary>
        public virtual bool OnClick(object sender)
        {
            return false;
        }

        /// <summary>
        /// Runs the command on one item. False means not handled, and the caller then passes the
        /// whole selection to OnClick(sender, items).
        /// </summary>
        public virtual bool OnClick(object sender, object obj)
        {
            return false;
        }

        public virtual bool OnClick(object sender, List<object> items)
        {
            return false;
        }

        /// <summary>
        /// Runs the command on an item with the data sets it produced.
        /// </summary>
        public virtual bool OnClick(object sender, object obj, List<DataSet> dsList)
        {
            return OnClick(sender, obj);
        }

        /// <summary>
        /// Copy bound to another copy of its module: the sub-commands are copied too, and a
        /// command of the old module now belongs to the new one.
        /// </summary>
        internal BaseAppCommand Clone(BaseModule from, BaseModule to)
        {
            var cmd = (BaseAppCommand)MemberwiseClone();
            if (ParentModule == from)
                cmd.ParentModule = to;
            cmd.subCommands = new List<BaseAppCommand>();
            foreach (var sub in subCommands)
                cmd.subCommands.Add(sub.Clone(from, to));
            return cmd;
        }
    }
}
