/*
 * Checks that each listed form or control can be constructed from its resources and disposed, and
 * that construction leaves it with at least one child control. The theory resolves each type name
 * to a type and calls the constructor with the fewest parameters. Argument fills that
 * constructor's parameters, handing the SQLite provider to any parameter that can take it.
 */
using System;
using System.Linq;
using System.Windows.Forms;
using Cymevio.Database.Provider;
using Xunit;

namespace Cymevio.Tests.Resources
{
    /// <summary>
    /// The forms and controls whose designer code reads a ComponentResourceManager (.resx per form)
    /// build and dispose with every key they read present.
    /// Not here: 002's legacy forms and 054's Database.Main DataExportDialog and SQLExportDialog
    /// (left out of the build), and ChartVisualizer (Mono's Chart.BeginInit is not implemented).
    /// </summary>
    public class FormResourcesTests
    {
        [Theory]
        [InlineData("Cymevio.Common.Framework.TrialKeyForm")]
        [InlineData("Cymevio.Common.Shared.Win.DataExportDialog")]
        [InlineData("Cymevio.Common.Utility.Controls.DataSourceListView")]
        [InlineData("Cymevio.Database.Logic.Gui.Snippet.Dialogs.TemplateSelectionDialog")]
        [InlineData("Cymevio.Database.Logic.Win.DataEdit.DataEditorControl")]
        [InlineData("Cymevio.Database.Logic.Win.DataEdit.DataEditorControl2")]
        [InlineData("Cymevio.Database.Logic.Win.DataEdit.DataEditorForm")]
        [InlineData("Cymevio.Database.Main.Dialogs.DataImportDialog")]
        [InlineData("Cymevio.Database.Main.Dialogs.DataImportDialog2")]
        [InlineData("Cymevio.Database.Main.Dialogs.PackageExportDialog")]
        [InlineData("Cymevio.Database.Main.Dialogs.SchemaExportDialog")]
        [InlineData("Cymevio.Database.Main.Dialogs.ScriptExportDialog")]
        [InlineData("Cymevio.Database.Query.Editor.BaseLinqQueryControl")]
        [InlineData("Cymevio.Database.Query.Editor.DataSourceExplorer")]
        [InlineData("Cymevio.Database.Query.Editor.JsonTextEditor")]
        [InlineData("Cymevio.Database.Query.Editor.SqlShellQueryControl")]
        [InlineData("Cymevio.Database.Shared.Win.DataView.TreeAdvancedDataView")]
        [InlineData("Cymevio.Database.Shared.Win.DataView.TreeDataView")]
        [InlineData("Cymevio.Database.Shared.Win.Editor.ActiproTextEditor")]
        [InlineData("Cymevio.Framework.Dialogs.ConnectionSetupForm")]
        [InlineData("Cymevio.Scripting.Editor.BaseNetScriptWorkControl")]
        [InlineData("Cymevio.Scripting.Editor.BaseScriptEditor")]
        [InlineData("Cymevio.Database.Main.Controls.Maintenance.MySqlControl, Cymevio.Database.Win")]
        [InlineData("Cymevio.Database.Monitoring.Controls.MonitorContainerControl, Cymevio.Database.Win")]
        public void FormBuildsFromItsResources(string typeName)
        {
            // A name without an assembly part gets ", Cymevio.Common.Framework" appended, so only
            // types from other assemblies list their assembly. With throwOnError set, a name that
            // does not resolve throws and fails that case.
            var type = Type.GetType(typeName.Contains(",") ? typeName : typeName + ", Cymevio.Common.Framework", true);
            // The constructor with the fewest parameters is taken, so a parameterless constructor
            // wins whenever the type has one.
            var ctor = type.GetConstructors().OrderBy(c => c.GetParameters().Length).First();
            // Each case gets a connected provider on a new SQLite file in the temp folder.
            var provider = TestDb.Connect(TestDb.Sqlite());
            // Each parameter's value comes from Argument, in the constructor's parameter order.
            var args = ctor.GetParameters().Select(p => Argument(p.ParameterType, provider)).ToArray();
            // The cast throws for a type that is not a Control. The using block disposes the
            // control after the assertion.
            using (var control = (Control)ctor.Invoke(args))
                Assert.NotEmpty(control.Controls);
        }

        /// <summary>
        /// A SQLite provider for a provider, an empty string, value or object for the rest.
        /// </summary>
        private static object Argument(Type type, DatabaseProvider provider)
        {
            // Any parameter type that the provider's runtime type is assignable to receives the
            // connected provider, whether it is the type itself, a base type or an interface it
            // implements.
            if (type.IsAssignableFrom(provider.GetType()))
                return provider;
            // String has no parameterless constructor, so it is handled before the general case.
            if (type == typeof(string))
                return string.Empty;
            // A value type gets its default (an int gets 0, a bool gets false). A class with a
            // public parameterless constructor gets a new instance. Anything else gets null.
            return type.IsValueType || (type.IsClass && type.GetConstructor(Type.EmptyTypes) != null) ? Activator.CreateInstance(type) : null;
        }
    }
}
