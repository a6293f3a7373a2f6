/*
 * A WPF about window whose title and labels are filled through setter calls made by the caller,
 * usually before it is shown. The system-info button looks up the MSInfo32 executable in the
 * local-machine registry and starts it only when that file exists. A label click starts a process
 * from the label's text. Failures to launch are caught and ignored, so the dialog stays open.
 */
using System;
using System.ComponentModel;
using System.Diagnostics;
using System.IO;
using System.Windows;
using System.Windows.Controls;
using Microsoft.Win32;


namespace Cymevio.Common.Framework.Dialogs
{
    /// <summary>
    /// Interaction logic for AboutDialogWpf.xaml
    /// </summary>
    public partial class AboutDialogWpf : Window
    {
        public AboutDialogWpf()
        {
            InitializeComponent();
        }

        public void SetTitle(string title)
        {
            // For example, "Report" gives the title "About Report".
            this.Title = string.Format("About {0}", title);
        }

        public void SetProductName(string name)
        {
            this.labelProductName.Content = name;
        }

        public void SetVersion(string version)
        {
            this.labelVersion.Content = string.Format("Version: {0}", version);
        }

        public void Copyright(string copyright)
        {
            this.labelCopyright.Content = copyright + "\n";
        }

        public void SetLicenseInfo(string licInfo)
        {
            this.lbLicenseInfo.Content = licInfo;
        }
        private void btnClose_Click(object sender, EventArgs e)
        {
            this.Close();
        }

        private void AboutDialog_Load(object sender, EventArgs e)
        {
        }

        private void btnSystemInfo_Click(object sender, EventArgs e)
        {
            string strPath = string.Empty;

            // The path comes back through the ref argument, and the launch runs only when the
            // method reports that the file exists.
            if (GetMsinfo32Path(ref strPath))
                StartSysInfo(strPath);
        }

        private void StartSysInfo(string strSysInfo)
        {
            try
            {
                // A Win32Exception from the launch is swallowed, so a failed start leaves the
                // dialog as it was.
                Process.Start(strSysInfo);
            }
            catch (Win32Exception) { }
        }

        public bool GetMsinfo32Path(ref string strPath)
        {
            strPath = string.Empty;

            object objRegistryValue = null;
            RegistryKey regKey = Registry.LocalMachine;

            //Check for the Msinfo32 application path in HKLM, Key = Path
            if (regKey != null)
            {
                // The first lookup expects the "Path" value to hold the full executable path.
                regKey = regKey.OpenSubKey(@"Software\Microsoft\Shared Tools\MSInfo");
                if (regKey != null)
                    objRegistryValue = regKey.GetValue("Path");

                //If not found, try to find in HKLM, key = Path (on 64 bit windows)
                if (objRegistryValue == null)
                {
                    // The fallback key holds a folder rather than a file, so "MSInfo32.exe" is
                    // joined to it; for example, C:\Tools becomes C:\Tools\MSInfo32.exe.
                    regKey = Registry.LocalMachine.OpenSubKey(@"Software\Microsoft\Shared Tools Location");
                    if (regKey != null)
                    {
                        objRegistryValue = regKey.GetValue("MSInfo");

                        if (objRegistryValue != null)
                            strPath = Path.Combine(objRegistryValue.ToString(), "MSInfo32.exe");
                    }
                }
                else
                    strPath = objRegistryValue.ToString();

                //Check for path existence.
                try
                {
                    // When neither key gave a path, strPath is empty, FileInfo throws
                    // ArgumentException, and the catch returns false with an empty path.
                    FileInfo objFile = new FileInfo(strPath);
                    return objFile.Exists;
                }
                catch (ArgumentException)
                {
                    strPath = string.Empty;
                    return false;
                }
            }

            return false;
        }

        private void linkLabel3_LinkClicked(object sender, RoutedEventArgs e)
        {
            try
            {
                // The label's displayed text is used as the process target, and any exception from
                // starting it is ignored.
                Process.Start((sender as Label).Content.ToString());
            }
            catch (Exception)
            {
            }
        }
    }
}
