/*
 * Configures the SQL query editor base as an XML editor. BeginEditorInit selects the LINQ to XML
 * script engine with the script language and adds check, extension and help commands. InitEditor
 * fixes the query builder type before the base initialization and the file extension and filter
 * after it. Help does nothing in this editor.
 */
using System;
using System.ComponentModel;
using System.Windows;
using System.Windows.Forms;
using System.Windows.Media.Imaging;
using Button = System.Windows.Controls.Button;
using Image = System.Windows.Controls.Image;

using Cymevio.Common.Framework;
using Cymevio.Common.Framework.Services;
using Cymevio.Database.Objects;
using Cymevio.Database.Provider;
using Cymevio.Scripting.Framework;

namespace Cymevio.Scripting.Engine.Editor
{
    public class XmlTextEditorWpf : SqlQueryControlWpf
    {
        public override void BeginEditorInit()
        {
            FileFilter = "XML File (*.xml)|*.xml";
            FileExtension = ".xml";

            ModuleName = "XML";
            FileExtension = ".xml";
            QueryBuilderType = "XML";

            InitScriptEngine(ScriptEngineType.LinqToXml, Cymevio.Language.Framework.Language.ScriptLang, true);

            var btnSqlCheck = new Image();
            // The XML script check reuses the JSON check icon.
            btnSqlCheck.Source = new BitmapImage(new Uri("/Cymevio.Common.Utility;Component/Resources/JsonCheck16.png", UriKind.Relative));
            AddCommand("btnSqlCheck", locProvider.Localize("Scripts", "ScriptCheck", "Script Check"), btnSqlCheck);

            var btnExtensions = new Image();
            btnExtensions.Source = new BitmapImage(new Uri("/Cymevio.Common.Utility;Component/Resources/Extension16.png", UriKind.Relative));
            AddCommand("btnExtension", "Extensions", btnExtensions);

            var btnHelp = new Image();
            btnHelp.Source = new BitmapImage(new Uri("/Cymevio.Common.Utility;Component/Resources/Help16.png", UriKind.Relative));
            AddCommand("btnSqlHelp", "Help", btnHelp);
        }

        public override void InitEditor(Form parent, ConnectionData provider, IEditorService editService, IFrameworkServiceProvider ifsp)
        {
            // This is set before the base call, so the base initialization sees "XML". The
            // extension and filter are set after it, replacing any base values, and the filter
            // also offers all files.
            QueryBuilderType = "XML";
            base.InitEditor(parent, provider, editService, ifsp);
            FileExtension = ".xml";
            FileFilter = "XML File |*.xml|All Files(*.*)|*.*";
        }

        /// <summary>
        /// Overridden with an empty body, so clicking the help button has no effect here.
        /// </summary>
        public override void btnSqlHelp_Click(object sender, EventArgs e)
        {
            
        }
    }
}
