using System.Timers;
using System.Windows;
using System.Windows.Forms;
using DevComponents.DotNetBar;
using DevComponents.DotNetBar.Controls;
using InitializerBase.Initiators;
using Cymevio.Base.Shared;
using Cymevio.Base.Shared.Utility;
using Cymevio.Common.Framework.Services;
using Cymevio.Common.Framework.SystemContext;
using Cymevio.Common.Log;
using Cymevio.Database.Admin.Win.Objects;
using Cymevio.Database.Base;
using Cymevio.Database.Logic.Win.Controls;
using Cymevio.Framework.Controls;
using Cymevio.Framework.Services;
using Cymevio.ObjectModel.Files;
using Cymevio.Scripting.Engine.Data;
using Cymevio.Shared.Win.Interface;
using Cymevio.Shared.Win.Utility;
using Cymevio.Database.Admin.Win.Utility;
using Cymevio.Database.Contract.Win;
using Cymevio.Database.Logic.Win.FormsTemplates;
using Cymevio.Database.Objects;
using Cymevio.Database.Provider;
using Cymevio.Database.Query;
using Cymevio.Database.Shared.Win.DataView;
using Cymevio.Scripting;
using Cymevio.Scripting.Engine;
using Cymevio.Scripting.Engine.Properties;
using Cymevio.Scripting.Files;
using Cymevio.Scripting.Framework;
using Cymevio.Scripting.Framework.Contracts;
using Cymevio.Scripting.Win.FormsTemplates;
using Cymevio.Shared.Wpf.Utility;
using ExceptionReporter = Cymevio.Shared.Win.Utility.ExceptionReporter;
using MessageBox = Cymevio.Base.MessageBox;

namespace Cymevio.Scripting.Engine.Editor
{
    using Language = Cymevio.Language.Framework.Language;
    /// <summary>
    /// C# script editor; the file filter, extension and module must be set before the engine
    /// starts.
    /// </summary>
    public class CSharpBaseScriptEditorlWpf: BaseNetScriptWorkControlWpf
    {
        #region IBaseContract Members
        public override void BeginEditorInit()
        {
            FileFilter = "CSharp (*.cs)|*.cs";
            FileExtension = ".cs";
            ModuleName = "CSharp";
            FileExtension = ".cs";
            // The engine uses the simple C# host; the last argument is a flag of the base class.
            InitScriptEngine(ScriptEngineType.CSharpSimpleHost, Language.CSharp, true);
        }

        public override void EndEditorInit()
        {
         
        }

        
        #endregion
    }

}
