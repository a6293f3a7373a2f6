/*
 * Hosts an embedded console process inside a docked work control and remembers one shell path for
 * each database provider. InitControl loads ConsoleSettings from the storage service, or stores
 * the defaults when none exist. It must run before any toolbar click, because the handlers use iss
 * and consoleSettings. Start looks up the entry for the current provider and, when it is missing
 * or has an empty path, asks for one through FormNewProcess before starting the process. Settings
 * reopens the same prompt, Stop ends the process, and both Start and Stop then call UpdateUIState
 * to refresh the toolbar.
 */
using System;
using System.Collections.Generic;
using System.Windows.Forms;
using Cymevio.Common.Framework.Controls;
using Cymevio.Common.Framework.Services;
using Cymevio.Database.Provider;
using Cymevio.Business.Framework;
using Cymevio.Business.Data.Base;
using Cymevio.Business.Data;

namespace Cymevio.Database.Shared.Win
{
    public class ConsoleManagerControl : BaseWorkControlWin
    {
        /// <summary>
        /// Starts as the defaults with their fixed Id and is replaced by the stored copy in
        /// InitControl if one exists.
        /// </summary>
        ConsoleSettings consoleSettings = new ConsoleSettings();
        /// <summary>
        /// Set in InitControl; null before that.
        /// </summary>
        IStorageService iss;
        private DevComponents.DotNetBar.Bar bar1;
        private System.ComponentModel.IContainer components;
        private ConsoleControl consoleControl;
        private DevComponents.DotNetBar.ButtonItem btnStart;
        private DevComponents.DotNetBar.ButtonItem buttonItem2;
        private DevComponents.DotNetBar.ButtonItem toolStripButtonClearOutput;
        private DevComponents.DotNetBar.ButtonItem toolStripButtonStopProcess;
        private DevComponents.DotNetBar.LabelItem toolStripStatusLabelConsoleState;
        private DevComponents.DotNetBar.ButtonItem toolStripButtonShowDiagnostics;
        private DevComponents.DotNetBar.ButtonItem toolStripButtonInputEnabled;

        public ConsoleManagerControl() : base()
        {
            InitializeComponent();
        }

        public override void InitControl(BaseModule module, ConnectionData cd, Form parent, IDockContainerItem dockItem, IFrameworkServiceProvider ifsp, ProjectItem pitem, object hint)
        {
            InitBaseControl(parent, cd, dockItem, ifsp, pitem, hint);
            iss = ifsp.GetService<IStorageService>();
            // The lookup key is the fixed Id from the ConsoleSettings constructor, so every
            // instance of this control reads and writes the same record.
            var config = iss.GetData<ConsoleSettings>(consoleSettings.Id);

            if (config == null) // not stored yet
            {
                iss.StoreData(consoleSettings);// store default config
            }
            else
            {
                consoleSettings = config;
            }
        }

        private void btnStart_Click(object sender, EventArgs e)
        {
            var shellsetting = GetShellSetting();
            // A missing entry and an empty path both lead to the prompt; if the dialog is
            // cancelled the path stays empty and the next check skips starting.
            if (shellsetting == null || shellsetting.ShellPath == string.Empty)
            {
                shellsetting = GetConsole(shellsetting);
            }
            if (shellsetting != null && shellsetting.ShellPath != string.Empty)
            {
                consoleControl.StartProcess(shellsetting.ShellPath, string.Empty);
                UpdateUIState();
            }
        }

        /// <summary>
        /// When shellset is null, a new entry is added to Items before the dialog opens and stays
        /// in memory even if it is cancelled. Settings are stored only on OK, and the same instance
        /// is returned either way.
        /// </summary>
        private ShellSetting GetConsole(ShellSetting shellset)
        {
            if (shellset == null)
            {
                shellset = new ShellSetting();
                consoleSettings.Items.Add(shellset);               
            } 

            var frm = new FormNewProcess(shellset);
            if (frm.ShowDialog(this) == DialogResult.OK)
            {
                shellset.ShellPath = frm.FileName;
                // Tags the entry with the provider type's first name, which is the key
                // GetShellSetting matches on.
                shellset.ProviderName = DbProvider.ProviderType.FirstName();
                iss.StoreData(consoleSettings);
            }
            return shellset;
        }

        /// <summary>
        /// Returns the first entry whose ProviderName equals the current provider type's first
        /// name, or null when none matches.
        /// </summary>
        private ShellSetting GetShellSetting()
        {
            foreach (var c in consoleSettings.Items)
            {
                if (c.ProviderName.Equals(provider.ProviderType.FirstName()))
                {
                    return c;
                }
            }
            return null;
        }

        private void buttonItem2_Click(object sender, EventArgs e)  // settings
        {
            var shellsetting = GetShellSetting();
            GetConsole(shellsetting);
        }

        private void btnStop_Click(object sender, EventArgs e)
        {
            consoleControl.StopProcess();

            UpdateUIState();
        }

        private void UpdateUIState()
        {
            if (consoleControl.IsProcessRunning)
            {
                // Shows only the file name of the running module, e.g. a module path ending in
                // \bin\sh.exe gives "Running sh.exe".
                toolStripStatusLabelConsoleState.Text = "Running " + System.IO.Path.GetFileName(consoleControl.CurrentProcess.MainModule.FileName);
            }
            else
            {
                toolStripStatusLabelConsoleState.Text = "Not Running";
            }

            // Settings is enabled only while no process runs, and Stop only while one does.
            buttonItem2.Enabled = !consoleControl.IsProcessRunning;
            toolStripButtonStopProcess.Enabled = consoleControl.IsProcessRunning;

            // These two toggles only mirror consoleControl's current flags here.
            this.toolStripButtonShowDiagnostics.Checked = consoleControl.ShowDiagnostics;
            this.toolStripButtonInputEnabled.Checked = consoleControl.IsInputEnabled;
        }
       
        protected override void Dispose(bool disposing)
        {
            // components is disposed only on an explicit Dispose, not from a finalizer.
            if (disposing && (components != null))
            {
                components.Dispose();
            }
            base.Dispose(disposing);
        }

        private void InitializeComponent()
        {
            this.bar1 = new DevComponents.DotNetBar.Bar();
            this.btnStart = new DevComponents.DotNetBar.ButtonItem();
            this.toolStripButtonStopProcess = new DevComponents.DotNetBar.ButtonItem();
            this.toolStripButtonClearOutput = new DevComponents.DotNetBar.ButtonItem();
            this.buttonItem2 = new DevComponents.DotNetBar.ButtonItem();
            this.consoleControl = new Cymevio.Database.Shared.Win.ConsoleControl();
            this.toolStripStatusLabelConsoleState = new DevComponents.DotNetBar.LabelItem();
            this.toolStripButtonShowDiagnostics = new DevComponents.DotNetBar.ButtonItem();
            this.toolStripButtonInputEnabled = new DevComponents.DotNetBar.ButtonItem();
            ((System.ComponentModel.ISupportInitialize)(this.bar1)).BeginInit();
            this.SuspendLayout();
            // 
            // bar1
            // 
            this.bar1.AntiAlias = true;
            this.bar1.Dock = System.Windows.Forms.DockStyle.Top;
            this.bar1.Font = new System.Drawing.Font("Tahoma", 8.25F);
            this.bar1.Items.AddRange(new DevComponents.DotNetBar.BaseItem[] {
            this.btnStart,
            this.toolStripButtonStopProcess,
            this.buttonItem2,
            this.toolStripButtonShowDiagnostics,
            this.toolStripButtonInputEnabled,
            this.toolStripButtonClearOutput,
            this.toolStripStatusLabelConsoleState});
            this.bar1.Location = new System.Drawing.Point(0, 0);
            this.bar1.Name = "bar1";
            this.bar1.Size = new System.Drawing.Size(562, 25);
            this.bar1.Stretch = true;
            this.bar1.Style = DevComponents.DotNetBar.eDotNetBarStyle.StyleManagerControlled;
            this.bar1.TabIndex = 0;
            this.bar1.TabStop = false;
            this.bar1.Text = "bar1";
            // 
            // btnStart
            // 
            this.btnStart.Name = "btnStart";
            this.btnStart.Text = "Start";
            this.btnStart.Click += new System.EventHandler(this.btnStart_Click);
            // 
            // toolStripButtonStopProcess
            // 
            this.toolStripButtonStopProcess.Name = "toolStripButtonStopProcess";
            this.toolStripButtonStopProcess.Text = "Stop";
            this.toolStripButtonStopProcess.Click += new System.EventHandler(this.btnStop_Click);
            // 
            // toolStripButtonClearOutput
            // 
            this.toolStripButtonClearOutput.Name = "toolStripButtonClearOutput";
            this.toolStripButtonClearOutput.Text = "Clear";
            this.toolStripButtonClearOutput.Click += (s, e) => this.consoleControl.ClearOutput();
            // 
            // buttonItem2
            // 
            this.buttonItem2.Name = "buttonItem2";
            this.buttonItem2.Text = "Settings";
            this.buttonItem2.Click += new System.EventHandler(this.buttonItem2_Click);
            // 
            // consoleControl
            // 
            this.consoleControl.Dock = System.Windows.Forms.DockStyle.Fill;
            this.consoleControl.IsInputEnabled = true;
            this.consoleControl.Location = new System.Drawing.Point(0, 25);
            this.consoleControl.Name = "consoleControl";
            this.consoleControl.ShowDiagnostics = false;
            this.consoleControl.Size = new System.Drawing.Size(562, 333);
            this.consoleControl.TabIndex = 1;
            // 
            // toolStripStatusLabelConsoleState
            // 
            this.toolStripStatusLabelConsoleState.ItemAlignment = DevComponents.DotNetBar.eItemAlignment.Far;
            this.toolStripStatusLabelConsoleState.Name = "toolStripStatusLabelConsoleState";
            this.toolStripStatusLabelConsoleState.Text = "...";
            this.toolStripStatusLabelConsoleState.TextAlignment = System.Drawing.StringAlignment.Far;
            // 
            // toolStripButtonShowDiagnostics
            // 
            this.toolStripButtonShowDiagnostics.Name = "toolStripButtonShowDiagnostics";
            this.toolStripButtonShowDiagnostics.Text = "Show Diagnostics";
            // 
            // toolStripButtonInputEnabled
            // 
            this.toolStripButtonInputEnabled.Name = "toolStripButtonInputEnabled";
            this.toolStripButtonInputEnabled.Text = "Input Enabled";
            // 
            // ConsoleManagerControl
            // 
            this.AutoScaleDimensions = new System.Drawing.SizeF(6F, 13F);
            this.AutoScaleMode = System.Windows.Forms.AutoScaleMode.Font;
            this.Controls.Add(this.consoleControl);
            this.Controls.Add(this.bar1);
            this.Name = "ConsoleManagerControl";
            this.Size = new System.Drawing.Size(562, 358);
            ((System.ComponentModel.ISupportInitialize)(this.bar1)).EndInit();
            this.ResumeLayout(false);

        }

    }
}
