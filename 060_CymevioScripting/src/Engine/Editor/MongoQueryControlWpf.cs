/*
 * Configures the SQL query editor base for MongoDB JSON queries stored as .jql files.
 * BeginEditorInit selects the MongoDB script engine with the script language and adds check,
 * query-builder, extension and help commands. InitEditor sets the query builder type before the
 * base initialization and the file settings after it.
 */
using System;
using System.Windows;
using System.ComponentModel;
using System.Windows.Media.Imaging;
using System.Windows.Forms;
using Button = System.Windows.Controls.Button;
using Image = System.Windows.Controls.Image;
using Cymevio.Common.Framework;
using Cymevio.Common.Framework.Services;
using Cymevio.Database.Objects;
using Cymevio.Database.Provider;
using Cymevio.Scripting.Framework;

namespace Cymevio.Scripting.Engine.Editor
{
    public class MongoQueryControlWpf : SqlQueryControlWpf
    {
        public override void BeginEditorInit()
        {
            FileFilter = "JQL File (*.jql)|*.jql";
            FileExtension = ".jql";

            ModuleName = "JSON";
            // FileExtension is already ".jql" from the lines above, and InitEditor sets it again
            // after the base call.
            FileExtension = ".jql";
            QueryBuilderType = "JSON";

            InitScriptEngine(ScriptEngineType.MongoDB, Cymevio.Language.Framework.Language.ScriptLang, true);

            var btnSqlCheck = new Image();
            btnSqlCheck.Source = new BitmapImage(new Uri("/Cymevio.Common.Utility;Component/Resources/JsonCheck16.png", UriKind.Relative));
            AddCommand("btnSqlCheck", locProvider.Localize("Scripts", "ScriptCheck", "Script Check"), btnSqlCheck);
         
            var btnQueryBuilder = new Image();
            btnQueryBuilder.Source = new BitmapImage(new Uri("/Cymevio.Common.Utility;Component/Resources/JsonBuilder16.png", UriKind.Relative));
            AddCommand("btnQueryBuilder", locProvider.Localize("Scripts", "QueryBuilder", "MongoDB Query Builder"), btnQueryBuilder);

            var btnExtensions = new Image();
            btnExtensions.Source = new BitmapImage(new Uri("/Cymevio.Common.Utility;Component/Resources/Extension16.png", UriKind.Relative));
            AddCommand("btnExtension", "Extensions", btnExtensions);

            var btnHelp = new Image();
            btnHelp.Source = new BitmapImage(new Uri("/Cymevio.Common.Utility;Component/Resources/Help16.png", UriKind.Relative));
            AddCommand("btnSqlHelp", "Help", btnHelp);
        }

        public override void InitEditor(Form parent, ConnectionData provider, IEditorService editService, IFrameworkServiceProvider ifsp)
        {
            // This is set before base.InitEditor, so anything read during the base initialization
            // sees "jql". It replaces the "JSON" value if BeginEditorInit ran earlier.
            QueryBuilderType = "jql";
            base.InitEditor(parent, provider, editService, ifsp);
            // These are assigned after the base call, so they override any file settings the base
            // initialization leaves behind. Unlike the filter in BeginEditorInit, this one also
            // offers all files.
            FileExtension = ".jql";
            FileFilter = "JQL File |*.jql|All Files(*.*)|*.*";
        }

        /// <summary>
        /// Opens the MongoDB query documentation page with the system's default handler. Any
        /// failure to launch it is caught and ignored.
        /// </summary>
        public override void btnSqlHelp_Click(object sender, EventArgs e)
        {
            try
            {
                System.Diagnostics.Process.Start("https://docs.mongodb.com/manual/tutorial/query-documents/");
            }
            catch (Exception)
            {

            }
        }
    }
}
