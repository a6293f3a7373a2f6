using System;
using System.Windows.Forms;
using Cymevio.Common;
using Cymevio.Database.Provider;
using Cymevio.Language.Framework;
using Cymevio.Framework.Services;
using Cymevio.Common.Framework.Services;

namespace Cymevio.Database.Query.Editor
{
    public class JsonQueryControl : SqlQueryControl
    {
        public override void InitEditor(Form parent, ConnectionData provider, IEditorService editService, IFrameworkServiceProvider ifsp)
        {
            btnSqlHelp.Text = "Json";
            btnSqlHelp.Tooltip = "MongoDB Query Help";

            btnQeryBuilder.Image = global::Cymevio.Common.ImageLib.JsonBuilder16;
            btnParseCode.Image = global::Cymevio.Common.ImageLib.JsonCheck16;
            btnFormat.Visible = true;
            QueryBuilderType = "JSON"; btnQeryBuilder.Visible = true;
            EditorType = global::Cymevio.Language.Framework.Language.Json;
            // Properties set before this call are in place while the base sets up the editor; the
            // file settings come after, so they replace whatever the base assigns.
            base.InitEditor(parent, provider, editService,ifsp);
            FileExtension = ".json";
            FileFilter = "JSON File |*.json|All Files(*.*)|*.*";
        }

        public override void btnSqlHelp_Click(object sender, EventArgs e)
        {
            try
            {
                // Process.Start can throw when no browser can open the link; the error is
                // discarded so the click never fails.
                System.Diagnostics.Process.Start("https://docs.mongodb.com/manual/tutorial/query-documents/");
            }
            catch (Exception )
            {
            }
        }
    }
}
