/*
 * Configures a C# script editor. BeginEditorInit sets a *.cs file filter, the ".cs" extension and
 * the module name "CSharp", then starts the script engine with the common C# engine type and the
 * C# language. EndEditorInit adds no further setup.
 */
using System.Timers;
using System.Windows;
using System.Windows.Forms;
using DevComponents.DotNetBar;
using DevComponents.DotNetBar.Controls;
using Cymevio.Common.Framework.Services;
using Cymevio.Common.Log;
using Cymevio.Database.Base;
using Cymevio.Database.Logic.Win.Controls;
using Cymevio.Framework.Services;
using Cymevio.Database.Objects;
using Cymevio.Database.Provider;
using Cymevio.Database.Query;
using Cymevio.Database.Shared.Win.DataView;
using Cymevio.Scripting;
using Cymevio.Scripting.Engine;
using Cymevio.Scripting.Framework;

namespace Cymevio.Scripting.Engine.Editor
{
    public class CSharpBaseScriptEditorlWpf: BaseNetScriptWorkControlWpf
    {
        #region IBaseContract Members
        public override void BeginEditorInit()
        {
            FileFilter = "CSharp (*.cs)|*.cs";
            FileExtension = ".cs";
            ModuleName = "CSharp";
            FileExtension = ".cs";
            InitScriptEngine(ScriptEngineType.CSharpCommon, Cymevio.Language.Framework.Language.CSharp, true);
        }

        /// <summary>
        /// Left empty: all configuration for this editor is done in BeginEditorInit.
        /// </summary>
        public override void EndEditorInit()
        {
         
        }

        
        #endregion
    }

}
