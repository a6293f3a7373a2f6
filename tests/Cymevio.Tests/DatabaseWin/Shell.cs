using System;
using System.Collections.Generic;
using System.Linq;
using System.Reflection;
using System.Runtime.Remoting;
using System.Runtime.Remoting.Messaging;
using System.Runtime.Remoting.Proxies;
using Cymevio.Business.Data.Base;
using Cymevio.Business.Framework;
using Cymevio.Common.Framework.Services;
using Cymevio.Database.Objects;
using Cymevio.Database.Provider;
using Cymevio.Framework.Services;

namespace Cymevio.Tests.DatabaseWin
{
    /// <summary>
    /// The shell's services as modules and commands reach them (the real MainService needs the WPF MainFrame): every
    /// service interface is this one proxy. AddWorkbenchControl makes and initialises the control as
    /// WorkbenchManager.CreateEditor does; an error dialog fails the test; other calls return defaults. Under Mono an
    /// interface with WPF types in its signatures (IMessageService) can't be proxied: GetService gives null for it.
    /// </summary>
    public class Shell : RealProxy, IRemotingTypeInfo
    {
        public readonly List<IBaseWorkControl> Opened = new List<IBaseWorkControl>();
        public ConnectionData ActiveConnection;
        /// <summary>IMainService.SharedPath (the application data folder).</summary>
        public string SharedPath;
        /// <summary>IConfigService's named values (ConfigManager's AppSettings need WPF types under Mono).</summary>
        public readonly Dictionary<string, string> Values = new Dictionary<string, string>();

        public Shell() : base(typeof(IMainService))
        {
            PostToThisThread();
        }

        /// <summary>
        /// Mono's WindowsFormsSynchronizationContext posts every completion to one control, made on the first thread that
        /// made a control; a test's thread may be another (xunit's pool), which the completions then never reach. As in the
        /// program, where one thread runs every window, they go to a control of the thread that runs the shell.
        /// </summary>
        internal static void PostToThisThread()
        {
            var field = typeof(System.Windows.Forms.WindowsFormsSynchronizationContext).GetField("invoke_control", BindingFlags.NonPublic | BindingFlags.Static);
            var context = System.Threading.SynchronizationContext.Current;
            var control = new System.Windows.Forms.Control();
            control.CreateControl();
            field?.SetValue(null, control);
            System.Threading.SynchronizationContext.SetSynchronizationContext(context);
        }

        public string TypeName { get; set; }
        public bool CanCastTo(Type fromType, object o) => fromType.IsInterface && Loadable(fromType);

        private static bool Loadable(Type type)
        {
            try
            {
                return type.GetMethods().All(m => m.ReturnType != null && m.GetParameters().All(p => p.ParameterType != null)) && type.GetInterfaces().All(Loadable);
            }
            catch (Exception)
            {
                return false;
            }
        }

        public T As<T>() => (T)GetTransparentProxy();

        /// <summary>A module bound to a connection, as AppCommandManager.GetModule makes it.</summary>
        public BaseModule Module(BaseModule module, ConnectionData cd)
        {
            module.Init(As<IApplicationService>(), As<IFrameworkServiceProvider>(), As<IProjectService>());
            return module.Clone(cd, null);
        }

        /// <summary>A module's command with the services ExecuteItem gives it.</summary>
        public BaseAppCommand Command(BaseModule module, ConnectionData cd, string name)
        {
            var cmd = Module(module, cd).Commands.First(c => c.Name == name);
            cmd.ims = CanCastTo(typeof(IMessageService), null) ? As<IMessageService>() : null;
            cmd.ips = As<IProjectService>();
            return cmd;
        }

        /// <summary>AppCommandManager.ExecuteItem for a command on an item: the command's control opens first, then OnClick.</summary>
        public void Execute(BaseAppCommand cmd, DbObject item)
        {
            if (cmd.ControlType != null)
                As<IMainService>().AddWorkbenchControl(cmd.ControlType, item as ProjectItem, cmd.SmallIcon, true);
            if (!cmd.OnClick(this, item))
                cmd.OnClick(this, new List<object> { item });
        }

        /// <summary>
        /// Runs show; each file dialog it opens (Mono's own) gets the next of picks typed as its file name and Open,
        /// or is cancelled when picks are used up (or a pick left it open). Returns how many dialogs opened.
        /// </summary>
        public static int FileDialogs(Action show, params string[] picks)
        {
            int opened = 0;
            System.Windows.Forms.Form answered = null;
            var timer = new System.Windows.Forms.Timer { Interval = 100 };
            timer.Tick += (s, e) =>
            {
                var form = System.Windows.Forms.Application.OpenForms.Cast<System.Windows.Forms.Form>().FirstOrDefault(f => f.GetType().Name == "DialogForm");
                if (form == null)
                    return;
                bool again = form == answered;
                answered = form;
                if (!again)
                    opened++;
                if (again || opened > picks.Length)
                {
                    form.DialogResult = System.Windows.Forms.DialogResult.Cancel;
                    return;
                }
                object dlg = form.GetType().GetField("owner", BindingFlags.NonPublic | BindingFlags.Instance).GetValue(form);
                ((System.Windows.Forms.ComboBox)typeof(System.Windows.Forms.FileDialog).GetField("fileNameComboBox", BindingFlags.NonPublic | BindingFlags.Instance).GetValue(dlg)).Text = picks[opened - 1];
                typeof(System.Windows.Forms.FileDialog).GetMethod("OnClickOpenSaveButton", BindingFlags.NonPublic | BindingFlags.Instance).Invoke(dlg, new object[] { null, EventArgs.Empty });
            };
            // Mono's dialog opens in the folder it showed last (kept under ~/.mono); one deleted since then stops Open on a message box.
            typeof(System.Windows.Forms.Form).Assembly.GetType("System.Windows.Forms.MWFConfig").GetMethod("SetValue", BindingFlags.Static | BindingFlags.Public | BindingFlags.NonPublic).Invoke(null, new object[] { "FileDialog", "LastFolder", Environment.CurrentDirectory });
            timer.Start();
            try { show(); }
            finally { timer.Dispose(); }
            return opened;
        }

        public override IMessage Invoke(IMessage msg)
        {
            var call = (IMethodCallMessage)msg;
            var method = (MethodInfo)call.MethodBase;
            var args = call.Args;
            object ret = null;
            switch (method.Name)
            {
                case "GetService":
                    ret = CanCastTo(method.GetGenericArguments()[0], null) ? GetTransparentProxy() : null;
                    break;
                case "get_ActiveConnection":
                    ret = ActiveConnection;
                    break;
                case "get_SharedPath":
                    ret = SharedPath;
                    break;
                case "GetValue" when method.DeclaringType == typeof(IConfigService):
                    ret = Values.TryGetValue((string)args[0], out var value) ? value : string.Empty;
                    break;
                case "SetValue" when method.DeclaringType == typeof(IConfigService):
                    Values[(string)args[0]] = (string)args[1];
                    break;
                case "ShowErrorDialog":
                    throw new Exception("Error dialog: " + string.Join(" ", args.Select(a => a is Exception e ? e.ToString() : a)));
                case "AddWorkbenchControl":
                    var module = args.OfType<BaseModule>().FirstOrDefault();
                    var type = method.IsGenericMethod ? method.GetGenericArguments()[0] : args.OfType<Type>().FirstOrDefault() ?? module.ControlType;
                    var cd = args.OfType<ConnectionData>().FirstOrDefault();
                    var pitem = args.OfType<ProjectItem>().FirstOrDefault();
                    var ctrl = (IBaseWorkControl)Activator.CreateInstance(type);
                    ctrl.ProjectItem = pitem;
                    ctrl.InitShield = true;
                    try
                    {
                        ctrl.InitControl(module, cd, null, null, As<IFrameworkServiceProvider>(), pitem, method.GetParameters().Last().Name == "hint" ? args.Last() : method.IsGenericMethod ? pitem : null);
                    }
                    catch
                    {
                        // A control that fails to start is dropped, so its timers (MonitorWorkbench's) don't tick into later tests.
                        (ctrl as IDisposable)?.Dispose();
                        throw;
                    }
                    ctrl.InitShield = false;
                    ctrl.DbConnection = cd;
                    Opened.Add(ctrl);
                    ret = ctrl;
                    break;
                default:
                    if (method.ReturnType.IsValueType && method.ReturnType != typeof(void))
                        ret = Activator.CreateInstance(method.ReturnType);
                    break;
            }
            return new ReturnMessage(ret, null, 0, call.LogicalCallContext, call);
        }
    }
}
