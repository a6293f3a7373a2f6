using Ionic.Zip;
using Cymevio.Business.Data.Project;
using System;

namespace Cymevio.Business.Framework.Project
{
    public interface IProject
    {
        /// <summary>
        /// Gets or sets the working directory for temporary files. 
        /// </summary>
        string TempWorkDir { get; set; }
        /// <summary>
        /// The pack password defaults to an empty string when none is supplied.
        /// </summary>
        void NewProject(String projectFile, String packPass = "");
        /// <summary>
        /// Both optional strings default to empty, so a plain path call opens the project with no
        /// pack password.
        /// </summary>
        void OpenProject(string projectFile, string packPass = "", String s="");
        void SaveProject();
    }
}
