/*
 * Declares a workflow code activity that reads its Text input when executed, and a parameter class
 * holding an export path field.
 */
using System.Activities;

namespace Cymevio.Business.Reporting.Logic
{
    public sealed class ReportExportActivity : CodeActivity
    {
        public InArgument<string> Text { get; set; }

        protected override void Execute(CodeActivityContext context)
        {
            string text = context.GetValue(Text);
        }
    }

    public class ExportParameters
    {
        private string exportFullPath = string.Empty;
    }
}
