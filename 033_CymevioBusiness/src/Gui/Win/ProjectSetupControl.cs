/*
 * Builds a small WPF page in code: a prompt label across the top row, then a caption, a path text
 * box and a browse button in the second row. Init stores the selector view, the app info and the
 * new-or-open flag, sets localized captions to match that flag, and shows the given path. The
 * browse button's handler reads those stored fields, so Init must run before it is clicked. A path
 * picked in the dialog goes both into the text box and onto the view's SelectedFile.
 */
using System.Windows;
using System.Windows.Controls;
using Cymevio.Business.Framework;
using Cymevio.Business.Logic;
using Cymevio.Common.Framework;
using Cymevio.Common.Framework.Services;
using Cymevio.Common.Gui;
using Cymevio.Framework.Services;

namespace Cymevio.Business.Gui.Win
{
    /// <summary>
    /// The "New" page of the project selector: the path of the project file to create (or, with
    /// newProject false, to open), picked with the browse button or typed. The selector reads
    /// tbProjectFile when OK is pressed.
    /// </summary>
    public class ProjectSetupControl : UserControl
    {
        internal readonly TextBox tbProjectFile = new TextBox { Margin = new Thickness(4), VerticalContentAlignment = VerticalAlignment.Center };
        private readonly Label lbBrowse = new Label();
        private readonly Label labelFile = new Label { VerticalAlignment = VerticalAlignment.Center };
        private readonly Button btnBrowseFile = new Button { Margin = new Thickness(4), MinWidth = 75 };
        /// <summary>
        /// These three are set only by Init and are read by the browse handler.
        /// </summary>
        private ProjectSelectorWindowView psview;
        private AppInfo ai;
        private bool newProject;

        public ProjectSetupControl()
        {
            var grid = new Grid { Margin = new Thickness(5) };
            grid.RowDefinitions.Add(new RowDefinition { Height = GridLength.Auto });
            grid.RowDefinitions.Add(new RowDefinition { Height = GridLength.Auto });
            // The middle column takes the remaining width, so the text box stretches while the
            // caption and button keep their natural sizes.
            grid.ColumnDefinitions.Add(new ColumnDefinition { Width = GridLength.Auto });
            grid.ColumnDefinitions.Add(new ColumnDefinition());
            grid.ColumnDefinitions.Add(new ColumnDefinition { Width = GridLength.Auto });
            // The prompt stays in row 0 across all three columns; the caption stays in the default
            // column 0 of row 1.
            Grid.SetColumnSpan(lbBrowse, 3);
            Grid.SetRow(labelFile, 1);
            Grid.SetRow(tbProjectFile, 1);
            Grid.SetColumn(tbProjectFile, 1);
            Grid.SetRow(btnBrowseFile, 1);
            Grid.SetColumn(btnBrowseFile, 2);
            grid.Children.Add(lbBrowse);
            grid.Children.Add(labelFile);
            grid.Children.Add(tbProjectFile);
            grid.Children.Add(btnBrowseFile);
            Content = grid;
            btnBrowseFile.Click += btnBrowseFile_Click;
        }

        /// <summary>
        /// newProject chooses the captions here and the dialog kind in the click handler; projFile
        /// is shown as given.
        /// </summary>
        public void Init(ProjectSelectorWindowView psview, IMainService mainService, IProjectService ips, AppInfo ai, IConnectionService conservice, IMessageService ims, bool newProject, string projFile, string pass)
        {
            this.psview = psview;
            this.ai = ai;
            this.newProject = newProject;
            labelFile.Content = mainService.Localize("Project", "ProjectFile", "Project File");
            if (newProject)
            {
                btnBrowseFile.Content = mainService.Localize("Commands", "New", "New");
                lbBrowse.Content = mainService.Localize("Project", "CreateNewProjectFile", "Please create a new project file");
            }
            else
            {
                btnBrowseFile.Content = mainService.Localize("Common", "Browse", "Browse");
                lbBrowse.Content = mainService.Localize("Project", "BrowseProjectFile", "Please browse an project file");
            }
            tbProjectFile.Text = projFile;
        }

        private void btnBrowseFile_Click(object sender, RoutedEventArgs e)
        {
            string file = string.Empty;
            if (newProject)
            {
                // For a new project a save dialog picks the file to create.
                file = GuiUtil.SaveFile(null, ai.ProjectFilterExt, ai.ProjectFilterOpen);
            }
            else
            {
                // Only the first returned path is used; an empty array leaves file empty.
                string[] files = GuiUtil.OpenFile(null, ai.ProjectFilterSave, ai.ProjectFilterExt, false);
                if (files.Length > 0)
                    file = files[0];
            }
            // An empty or null path leaves the text box and the view's selection unchanged.
            if (!string.IsNullOrEmpty(file))
            {
                tbProjectFile.Text = file;
                psview.SelectedFile = file;
            }
        }
    }
}
