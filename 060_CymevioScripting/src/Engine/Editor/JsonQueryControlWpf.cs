/*
 * Turns the SQL query control into a JQL editor. It keeps the inherited command routing but uses
 * the JQL script engine and language, a ".jql" file type and a "JQL" query builder type. The base
 * BeginEditorInit is not called, so only three toolbar buttons appear.
 */
using Cymevio.Common.Framework;
using Cymevio.Common.Framework.Services;
using Cymevio.Database.Provider;
using Cymevio.Framework;
using Cymevio.Scripting.Framework;
using System;
using System.Windows.Controls;
using System.Windows.Media.Imaging;

namespace Cymevio.Scripting.Engine.Editor
{
    public class JsonQueryControlWpf : SqlQueryControlWpf
    {
        public override void BeginEditorInit()
        {
            FileFilter = "JQL File (*.jql)|*.jql";
            FileExtension = ".jql";
            ModuleName = "JQL";

            FileExtension = ".jql";
            QueryBuilderType = "JQL";
            InitScriptEngine(ScriptEngineType.JQL, Cymevio.Language.Framework.Language.JsonQueryLang, true);

            // Only Script Check, Extensions and Help are added here; the SQL control's Explain,
            // Format and Query Builder buttons are not.
            Image imageCheck = new Image() { Source = new BitmapImage(new Uri("/Cymevio.Common.Utility;Component/Resources/JsonCheck16.png", UriKind.Relative)) };
            AddCommand("btnSqlCheck", locProvider.Localize("Scripts", "ScriptCheck", "Script Check"), imageCheck);

            Image imageExtension = new Image() { Source = new BitmapImage(new Uri("/Cymevio.Common.Utility;Component/Resources/Extension16.png", UriKind.Relative)) };
            AddCommand("btnExtension", "Extensions", imageExtension);

            Image imageHelp = new Image() { Source = new BitmapImage(new Uri("/Cymevio.Common.Utility;Component/Resources/Help16.png", UriKind.Relative)) };
            AddCommand("btnSqlHelp", "Help", imageHelp);
        }

        public override void InitEditor(System.Windows.Forms.Form parent, ConnectionData provider, IEditorService editService, IFrameworkServiceProvider ifsp)
        {
            QueryBuilderType = "JQL";
            // QueryBuilderType is set before the base call, so it already holds "JQL" while the
            // base initializer runs.
            base.InitEditor(parent, provider, editService, ifsp);

            // These values are set after the base call, so they are the ones kept even if the base
            // initializer assigns its own. This filter also offers an All Files entry.
            FileExtension = ".jql";
            FileFilter = "JQL File |*.jql|All Files(*.*)|*.*";
        }

        /// <summary>
        /// Left empty, so the inherited Help button does nothing in the JQL editor.
        /// </summary>
        public override void btnSqlHelp_Click(object sender, EventArgs e)
        {
        }
    }
}
