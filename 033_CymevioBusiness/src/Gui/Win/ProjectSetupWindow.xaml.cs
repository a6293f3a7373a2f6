/*
 * A WPF dialog that collects a project file path and password, either to create a new project or
 * to open an existing one. The constructor sets localized captions and switches the title, browse
 * text and password checkbox by mode. The browse button fills the path from a save or open file
 * dialog. OK adds the default extension when none is given, picks the password, checks it through
 * the project service and, if it passes, stores the path on the shared project. The static Show
 * builds the window, shows it modally and returns whether it ended with DialogResult true.
 */
using System;
using System.IO;
using System.Windows;
using System.Windows.Controls;
using Cymevio.Common.Framework;
using Cymevio.Common.Gui;
using Cymevio.Common.Framework.Services;
using Cymevio.Database.Shared.Win;
using Cymevio.Database.Provider;
using Cymevio.Business.Logic;
using Cymevio.Business.Framework;
using Cymevio.Framework.Services;

namespace Cymevio.Business.Gui.Win
{
    public partial class ProjectSetupWindow : Window
    {
        /// <summary>
        /// Supplies the project file extension and the file dialog filter strings used by browse
        /// and OK.
        /// </summary>
        private readonly AppInfo ai;

        private readonly EventHandler idleHandler;
        private IMessageService ims;

        /// <summary>
        /// Fixed at construction; it selects the captions, which file dialog browse opens and how
        /// OK picks the password.
        /// </summary>
        private bool newProject;
        private IConnectionService service;
        private IProjectService ips;
        private IMainService mainService;

        /// <summary>
        /// Filled by the OK handler so the caller can read the chosen path and password after the
        /// dialog returns.
        /// </summary>
        public string ProjectFullPath = string.Empty;
        public string ProjectPassword = string.Empty;

        public ProjectSetupWindow(IMainService mainService, IProjectService ips,
            AppInfo ai, IConnectionService ics, IMessageService ims,
            bool newProject, string projFile, string pass)
        {
            InitializeComponent();
            this.ai = ai;
            this.mainService = mainService;
            service = ics;
            this.ips = ips;
            this.ims = ims;
            this.newProject = newProject;

            btnOK.Content = this.mainService.Localize("Commands", "Ok", "Ok");
            btnCancel.Content = this.mainService.Localize("Commands", "Close", "Close");
            labelX2.Content = this.mainService.Localize("Project", "ProjectFile", "Project File");
            labelX1.Content = this.mainService.Localize("Project", "ProjectPassword", "Project Password");

            if (newProject)
            {
                Title = this.mainService.Localize("Project", "NewProject",
                    "New Project File");

                cbUsePass.IsChecked = true;

                btnBrowseFile.Content = this.mainService.Localize("Commands", "New", "New");
                lbBrowse.Content = this.mainService.Localize("Project", "CreateNewProjectFile",
                    "Please create a new project file");
            }
            else
            {
                Title = this.mainService.Localize("Project", "OpenProject",
                    "Open Project File");
                lbBrowse.Content = this.mainService.Localize("Project",
                    "BrowseProjectFile", "Please browse an project file");
                // Hidden keeps the checkbox's layout space, so the form does not shift when
                // opening a project.
                cbUsePass.Visibility = Visibility.Hidden ;
            }

            // Prefills the fields, so the caller can reopen the dialog with earlier values.
            tbProjectFile.Text = projFile;
            tbPassword.Password = pass;
            cbUsePass.IsChecked = false;
            idleHandler = Enabler;
        }

        /// <summary>
        /// For a new project with the password box ticked and left empty, disables OK and returns
        /// early; in every other case it ends by enabling OK.
        /// </summary>
        private void Enabler(object sender, EventArgs e)
        {
            if (tbProjectFile.Text == string.Empty)
                btnOK.IsEnabled = false;
            else
                btnOK.IsEnabled = true;

            if (newProject)
            {
                if (cbUsePass.IsChecked.Value && tbPassword.Password == string.Empty)
                {
                    btnOK.IsEnabled = false;
                    return;
                }
            }

            btnOK.IsEnabled = true;
        }

        public void InitProject()
        {
            
        }

        private void btnOk_Click(object sender, RoutedEventArgs e)
        {
            ProjectFullPath = tbProjectFile.Text.ToString();
            // GetExtension returns an empty string when there is no extension, e.g. a typed
            // "C:\work\demo" gets ai.ProjectFilterExt appended, while "demo.x" is kept as is.
            string ext = Path.GetExtension(ProjectFullPath);
            if (string.IsNullOrEmpty(ext))
                ProjectFullPath += ai.ProjectFilterExt;

            // A new project gets the typed password only while the checkbox is ticked; otherwise
            // the password is empty.
            if (newProject)
            {
                if (cbUsePass.IsChecked.Value)
                {
                    ProjectPassword = tbPassword.Password;
                }
                else
                {
                    ProjectPassword = "";
                }
            }

            if (!newProject)
             ProjectPassword = tbPassword.Password;

            // A failed check sets DialogResult false, which ends the modal window, so Show returns
            // false without storing the path.
            if (!ips.CheckPassword(ProjectFullPath, ProjectPassword))
            {
                DialogResult = false;
                return;
            }

            // The shared project receives the path only after the password check passes.
            ips.Project.ProjectFilePath = ProjectFullPath;
            DialogResult = true;
            Close();
        }

        public static bool Show(System.Windows.Forms.Form parent, IMainService mainService,
            IProjectService ips, AppInfo ai, IConnectionService conservice,
            IMessageService ims, bool initproject, string pFile, string pass)
        {
            // The flag is inverted: initproject true builds the dialog in open mode, false in
            // new-project mode.
            ProjectSetupWindow ps = new ProjectSetupWindow(mainService, ips, ai,
                conservice, ims, !initproject, pFile, pass);
            if (initproject)
            {
                ps.InitProject();
            }

            // Blocks until DialogResult is set or the window closes.
            ps.ShowDialog();

            if (ps.DialogResult == true)
            {
             
                return true;
            }

            return false;
        }

   

        private void btnBrowseFile_Click(object sender, RoutedEventArgs e)
        {
            if (newProject)
            {
                // An empty result leaves the current path in the text box unchanged.
                string newFileName = GuiUtil.SaveFile
                    (null, ai.ProjectFilterExt, ai.ProjectFilterOpen  );

                if (newFileName != string.Empty)
                {
                    tbProjectFile.Text = newFileName;
                }
            }
            else
            {
                // Only the first selected file is used; an empty array or an empty first entry
                // keeps the current path.
                string[] foos = GuiUtil.OpenFile(null, ai.ProjectFilterSave,
                    ai.ProjectFilterExt, false);

                if (foos.Length > 0 && foos[0] != string.Empty)
                {
                    tbProjectFile.Text = foos[0];
                }
            }
        }

        private void ProjectSetupDialog_FormClosing(object sender, System.Windows.Forms.FormClosingEventArgs e)
        {
         
        }

        private void btnCancel_Click(object sender, RoutedEventArgs e)
        {
            DialogResult = false;
            Close();
        }

        private void ProjectSetupDialog_Load(object sender, EventArgs e)
        {
        }

        private void cbUsePass_CheckedChanged(object sender, EventArgs e)
        {
            // The password box is enabled exactly while the checkbox is ticked; the Checked and
            // Unchecked handlers below apply the same rule.
            tbPassword.IsEnabled = cbUsePass.IsChecked.Value;
        }

        private void CbUsePass_Checked(object sender, RoutedEventArgs e)
        {
            tbPassword.IsEnabled = cbUsePass.IsChecked.Value;
        }

        private void CbUsePass_Unchecked(object sender, RoutedEventArgs e)
        {
            tbPassword.IsEnabled = cbUsePass.IsChecked.Value;
        }
    }
}
