/*
 * Dialog that collects code generation settings and hands them to CodeFactoryManager. The
 * constructor lists the provider's tables as unchecked items and lays out the settings. Generate
 * checks that at least one table and an output folder are chosen, builds CodeFactorySettings from
 * the controls and starts the manager. Progress and result events are marshalled back to the UI
 * thread, and the Generate button stays disabled from the start of a run until the result event
 * arrives.
 */
using System;
using System.Windows.Forms;
using Cymevio.Common.Framework.Services;
using Cymevio.Database.Logic.CodeFactory;
using Cymevio.Database.Objects;
using Cymevio.Database.Provider;
using CodeLanguage = Cymevio.Database.Logic.CodeFactory.Language;

namespace Cymevio.Database.Main.Dialogs
{
    /// <summary>
    /// Generates source code for the checked tables from a code template (a zip of template files)
    /// with CodeFactoryManager: project name, target language, template and output folder.
    /// </summary>
    public class CodeFactoryDialog : Form
    {
        private readonly DatabaseProvider provider;
        private readonly IMessageService ims;
        private readonly string sharedPath;
        private readonly CheckedListBox tableList = new CheckedListBox { Dock = DockStyle.Fill, CheckOnClick = true };
        private readonly TextBox projectText = new TextBox { Text = "MyProject", Width = 300 };
        private readonly ComboBox languageCombo = new ComboBox { DropDownStyle = ComboBoxStyle.DropDownList, Width = 300 };
        private readonly TextBox templateText = new TextBox { Width = 300 };
        private readonly TextBox outputText = new TextBox { Width = 300 };
        private readonly Label statusLabel = new Label { AutoSize = true };
        private readonly Button generateButton = new Button { Text = "Generate" };
        private CodeFactoryManager manager;

        public CodeFactoryDialog(DatabaseProvider dbProvider, IMessageService ims, string sharedPath)
        {
            provider = dbProvider;
            this.ims = ims;
            this.sharedPath = sharedPath;
            Text = "Code Factory";
            Width = 700;
            Height = 480;
            StartPosition = FormStartPosition.CenterParent;
            // The combo holds the enum names of Language, so Generate can parse the selected text
            // straight back into the enum value.
            languageCombo.Items.AddRange(Enum.GetNames(typeof(CodeLanguage)));
            languageCombo.SelectedIndex = 0;

            var settings = new TableLayoutPanel { Dock = DockStyle.Right, Width = 420, ColumnCount = 2 };
            AddRow(settings, "Project", projectText, null);
            AddRow(settings, "Language", languageCombo, null);
            AddRow(settings, "Template", templateText, BrowseTemplate);
            AddRow(settings, "Output folder", outputText, BrowseOutput);
            // With two columns the panel fills cells left to right, so each AddRow call supplies a
            // label and a control for one row, and the Generate button and status label share the
            // row after them.
            settings.Controls.Add(generateButton);
            settings.Controls.Add(statusLabel);
            generateButton.Click += delegate { Generate(); };

            Controls.Add(tableList);
            Controls.Add(settings);
            foreach (var table in provider.GetDbObjects(DbObjectType.Table, null, false))
                tableList.Items.Add(table.Name, false);
        }

        /// <summary>
        /// Adds a label cell and a control cell. With a browse handler, the control and a "..."
        /// button are wrapped in one flow panel so that the pair still fills a single cell and the
        /// row keeps its two columns.
        /// </summary>
        private static void AddRow(TableLayoutPanel panel, string label, Control control, EventHandler browse)
        {
            panel.Controls.Add(new Label { Text = label, AutoSize = true });
            if (browse == null)
            {
                panel.Controls.Add(control);
                return;
            }
            var row = new FlowLayoutPanel { AutoSize = true };
            row.Controls.Add(control);
            var button = new Button { Text = "...", Width = 30 };
            button.Click += browse;
            row.Controls.Add(button);
            panel.Controls.Add(row);
        }

        private void BrowseTemplate(object sender, EventArgs e)
        {
            // The template file dialog opens in the shared path passed to the constructor.
            using (var dlg = new OpenFileDialog { Filter = "Code Template (*.zip)|*.zip", InitialDirectory = sharedPath })
                if (dlg.ShowDialog(this) == DialogResult.OK)
                    templateText.Text = dlg.FileName;
        }

        private void BrowseOutput(object sender, EventArgs e)
        {
            using (var dlg = new FolderBrowserDialog())
                if (dlg.ShowDialog(this) == DialogResult.OK)
                    outputText.Text = dlg.SelectedPath;
        }

        private void Generate()
        {
            // On this early return no manager is created and the Generate button stays enabled.
            if (tableList.CheckedItems.Count == 0 || outputText.Text.Length == 0)
            {
                ims.ShowErrorDialog("Check the tables and choose an output folder.");
                return;
            }
            var settings = new CodeFactorySettings
            {
                ProjectName = projectText.Text,
                OutputFolder = outputText.Text,
                TemplateFile = templateText.Text,
                TargetLanguage = (CodeLanguage)Enum.Parse(typeof(CodeLanguage), languageCombo.SelectedItem.ToString())
            };
            foreach (var item in tableList.CheckedItems)
                settings.TableList.Add(item.ToString());

            manager = new CodeFactoryManager();
            // The manager's events are marshalled with BeginInvoke, which queues the update on the
            // UI thread and can be called from any thread the manager raises them on.
            manager.OnCodeEvent += (source, step, msg) => BeginInvoke(new Action(() => statusLabel.Text = msg));
            // The result event ends a run: it re-enables Generate and shows the message, as an
            // error dialog when an exception came with it.
            manager.OnCodeResultEvent += (source, msg, exp) => BeginInvoke(new Action(() =>
            {
                generateButton.Enabled = true;
                statusLabel.Text = msg;
                if (exp != null)
                    ims.ShowErrorDialog(exp);
                else
                    ims.ShowInfoDialog(msg);
            }));
            // The button is disabled before GenerateCode so a second click cannot start another
            // run while this one reports back.
            generateButton.Enabled = false;
            manager.GenerateCode(provider, settings);
        }
    }
}
