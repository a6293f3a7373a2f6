/*
 * Loads, saves and replaces the single project held in the static CurrentProject, and mirrors
 * additions and removals in its Connections collection onto the main window's project control.
 * Project files are zip archives whose projectsettings.nuc entry holds the project serialized and
 * encrypted through RijndaelHelper. Reading falls back to SerializationUtility when that fails.
 * Each path that swaps CurrentProject first detaches the collection handlers and then reattaches
 * them to the new object, so events from a discarded project never reach the control. Dispose
 * performs the final detach once.
 */
using System;
using System.IO;
using System.Text;
using System.Windows.Forms;
using Cymevio.Common.Collection;
using Cymevio.Common.Framework;
using Cymevio.Common.Serialization;
using Cymevio.Framework.Compress;
using Cymevio.Database.Main.Data.Project;
using Cymevio.Framework;
using Cymevio.Framework.Data;
using Cymevio.Framework.Logging;
using Cymevio.Framework.Services;
using Cymevio.Database.Main.Logic.Settings;
using DevComponents.DotNetBar;
using Cymevio.Common.Utility;

namespace Cymevio.Database.Main.Logic
{
    /// <summary>
    /// Handler wiring starts only after CreateNewProject or ReadProject runs; the constructor sets
    /// a fresh project but does not connect to it.
    /// </summary>
    [Serializable]
    public class ProjectManager : IDisposable
    {
        /// <summary>
        /// The same value is passed to encryption on save and to decryption on read.
        /// </summary>
        private readonly string hashSecret = "<PROJECT_FILE_SECRET>";
        private readonly MainFrame mainWindow;
        private readonly RijndaelHelper rh;
        /// <summary>
        /// ReadProject and SaveProject fetch this from ApplicationServices on first use.
        /// </summary>
        private IMessageService messageService;
        
        /// <summary>
        /// Handles the actions that handle a Cymevio project.
        /// </summary>
        /// <param name="mainFrame">Reference to the Main Frame</param>
        public ProjectManager(MainFrame mainFrame)
        {
            rh = RijndaelHelper.Create();
            // CurrentProject is static, so constructing a manager replaces any project held
            // before.
            CurrentProject = new ProjectData();
            mainWindow = mainFrame;
        }

        // Track whether Dispose has been called.
        private bool _disposed = false;
        #region IDisposable Members

        /// <summary>
        /// Dispose MainFrame resources
        /// </summary>
        public void Dispose()
        {
            if (!_disposed)  // only dispose once!
            {
                DisconnectCollections();
            }
            _disposed = true;
        }

        #endregion

        public static ProjectData CurrentProject { get; set; }

        /// <summary>
        /// connect project items to local watchers for events like 'Removed'
        /// </summary>
        private void ConnectCollections()
        {
            CurrentProject.Connections.ItemAdded += ConnectionsOnItemAdded;
            CurrentProject.Connections.ItemRemoved += ConnectionsOnItemRemoved;
        }

        /// <summary>
        /// need to scale back to local collection watchers
        /// </summary>
        /// <param name="sender"></param>
        /// <param name="e"></param>
        private void ConnectionsOnItemRemoved(object sender, ItemAddedEventArgs<ConnectionData> e)
        {
            mainWindow.projectControl.RemoveConnection(e.item);
        }

        /// <summary>
        /// the user has requested a connection to be added, so call the managed watchers to add a new connection using the static
        /// project object
        /// </summary>
        /// <param name="sender"></param>
        /// <param name="e"></param>
        private void ConnectionsOnItemAdded(object sender, ItemAddedEventArgs<ConnectionData> e)
        {
            mainWindow.projectControl.AddConnection(e.item);
        }

        /// <summary>
        /// needed to disconnect the collection watchers
        /// </summary>
        private void DisconnectCollections()
        {
            // Removing a handler that was never added does nothing in C#, so calling this before
            // the first ConnectCollections is allowed.
            CurrentProject.Connections.ItemRemoved -= ConnectionsOnItemRemoved;
            CurrentProject.Connections.ItemAdded -= ConnectionsOnItemAdded;
        }

        /// <summary>
        /// Create a new project
        /// </summary>
        public void CreateNewProject()
        {
            if(CurrentProject != null && CurrentProject.IsChanged)
            {
                var result = CheckProjectStatus();
                if(result == DialogResult.Cancel)
                    return;
                if(result == DialogResult.Yes)
                    SaveProject();
            }
            // Detach from the old project before replacing it, otherwise its Connections events
            // would keep calling into the project control; ConnectCollections then attaches to the
            // new one.
            DisconnectCollections();
            CurrentProject = new ProjectData();
            mainWindow.serverControl.CreateNewProject();
            mainWindow.projectControl.PopulateProject(CurrentProject);
            ConnectCollections();
        }

        /// <summary>
        /// Read the project from a file.
        /// </summary>
        /// <param name="fileName">Target file</param>
        public bool ReadProject(string fileName)
        {
            bool result = true;
            if(messageService == null)
                messageService = ApplicationServices.Get<IMessageService>();

            // The shield flag is raised for the whole load and cleared just before returning.
            mainWindow.projectControl.projectOpenShield = true;
            DisconnectCollections();
            // When the file is missing, a warning is shown and CurrentProject stays as it was,
            // with its handlers reattached below.
            if (File.Exists(fileName))
            {
                ProjectData projectData = null;
                // GetTempFileName creates an empty file that the extraction writes into; the
                // finally block deletes it on every outcome.
                string temp = Path.GetTempFileName();
                ICompress zipper = null;
                try
                {
                    zipper = new SharpZip();
                    zipper.ExractFile(fileName, "projectsettings.nuc", temp, "");
                    
                    projectData = rh.DeserializeAndDecryptFile<ProjectData>(temp, hashSecret);

                    projectData.ProjectFullPath = fileName;
                    CurrentStaticSettings.Application.ProjectSettings.NoteRecentFiles(fileName);
                }
                catch (Exception)
                {
                    // This fallback handles files that are not a zip with an encrypted
                    // projectsettings.nuc entry; SerializationUtility is given the file name
                    // itself.
                    try
                    {
                        projectData =
                            (ProjectData) SerializationUtility.DeserializeFromString(typeof (ProjectData), fileName);
                        projectData.ProjectFullPath = fileName;
                        CurrentStaticSettings.Application.ProjectSettings.NoteRecentFiles(fileName);
                    }
                    catch (Exception)
                    {
                        messageService.ShowErrorDialog("Project file format unrecognized.");
                        // On total failure an empty project still replaces CurrentProject, but the
                        // server and project controls are not repopulated and false is returned.
                        projectData = new ProjectData();
                        result = false;
                    }
                }
                finally
                {
                    zipper = null;
                    File.Delete(temp);
                }
                CurrentProject = projectData;
                if (result)
                {
                    mainWindow.serverControl.CreateNewProject();
                    mainWindow.projectControl.PopulateProject(projectData);
                }
            }
            else
                messageService.ShowWarningDialog("Project not found at specific locations.\r\nCreating a new project.");

            ConnectCollections();
            mainWindow.projectControl.projectOpenShield = false;
            return result;
        }

        /// <summary>
        /// Serializes the current <see cref="ProjectData"/> object and saves it to a file.
        /// </summary>
        public void SaveProject()
        {
            if(messageService == null)
                messageService = ApplicationServices.Get<IMessageService>();
            // With no path set, nothing is written and no message is shown; SaveProject(string) is
            // how a path gets assigned.
            if (CurrentProject.ProjectFullPath.Length > 0)
            {
                var temp = Path.GetTempFileName();
                var pstemp = Path.GetTempFileName();
                try
                {
                    //serialize project
                    rh.SerializeAndEncryptFile(CurrentProject, temp, hashSecret);
                    // A second temp file holding one text line becomes the 01.nupp entry, while
                    // ReadProject reads back only projectsettings.nuc.
                    using (TextWriter w = new StreamWriter(pstemp, false, Encoding.UTF8))
                    {
                        w.WriteLine("test.nupp");
                    }
                    //zip
                    ICompress zipper = new SharpZip();
                    // The archive is created directly at ProjectFullPath. A failure at any step
                    // surfaces as an error dialog, and both temp files are still deleted.
                    zipper.CreateZipFile(CurrentProject.ProjectFullPath, "");
                    zipper.AddFileToZip(temp, "projectsettings.nuc");
                    zipper.AddFileToZip(pstemp, "01.nupp");
                    zipper.CloseZipFile();
                    zipper = null;

                } catch (Exception exception)
                {
                    messageService.ShowErrorDialog(exception);
                } finally
                {
                    File.Delete(temp);
                    File.Delete(pstemp);
                }


            }
        }

        public void SaveProject(string newFileName)
        {
            // An empty name keeps the existing path.
            if (newFileName.Length > 0)
                CurrentProject.ProjectFullPath = newFileName;
            SaveProject();
        }

        /// <summary>
        /// A No answer means discard: CreateNewProject then replaces the project without saving.
        /// </summary>
        public DialogResult CheckProjectStatus()
        {
            var result = DialogResult.None;
            // None is returned when nothing changed; CreateNewProject saves on Yes and stops on
            // Cancel.
            if (CurrentProject.IsChanged)
                result  = MessageBoxEx.Show("Attempted to close database workbench.\r\nWould you like to save the current project?", 
                    "Cymevio Project", 
                    MessageBoxButtons.YesNoCancel, MessageBoxIcon.Question);

            return result;
        }

    }
}
