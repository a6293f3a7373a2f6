/*
 * Describes one file item of a project by its name and full path. Both properties start as null.
 * They are marked read-only only for the property grid and can still be set in code.
 */
using System;
using Cymevio.Database.Provider;
using Cymevio.Framework.Data;

namespace Cymevio.Common.Framework.Data
{
     [Serializable]
	public class FileData : BaseProjectItem
	{
		#region Public Properties

        private string fileName;
        [System.ComponentModel.Category("General")]
        [System.ComponentModel.ReadOnly(true)]
        public string FileName
        {
            get { return fileName; }
            set { fileName = value; }
        }
        private string fileFullPath;
		[System.ComponentModel.Category("General")]
        [System.ComponentModel.ReadOnly(true)]
        public string FullPath
        {
            get { return fileFullPath; }
            set { fileFullPath = value; }
        }
		#endregion

	}
}
