/*
 * Holds the serializable settings of a project, namely its version, name, full path and
 * connections, plus an in-memory changed flag. The System.ComponentModel attributes group the
 * properties under "General" and hide or lock some of them in a property grid. The XmlIgnore
 * members are left out when the object goes through XmlSerializer.
 */
using System;
using Cymevio.Database.Provider;
using Cymevio.Framework.Data;

namespace Cymevio.Common.Framework.Data
{
	[Serializable]
	public class BaseProjectData : BaseProjectItem
	{
		private bool isChanged ;

		public BaseProjectData()
		{ }


		/// <summary>
		/// A new project reports version "1.0" until a loaded or set value replaces it.
		/// </summary>
		private string projectVersion = "1.0";
        [System.ComponentModel.Category("General")]
        [System.ComponentModel.Browsable(false)]
		public string ProjectVersion
		{
			get { return projectVersion; }
			set { projectVersion = value; }
		}
        /// <summary>
        /// Not written by XmlSerializer, so after loading it keeps its default of false.
        /// </summary>
        [System.Xml.Serialization.XmlIgnore]
        [System.ComponentModel.Browsable(false)]
		public bool IsChanged
		{
			get { return isChanged; }
			set { isChanged = value; }
		}



        private string projectName = string.Empty;
        [System.ComponentModel.Category("General")]
        [System.ComponentModel.ReadOnly(true)]
        public string ProjectName
        {
            get { return projectName; }
            set { projectName = value; }
        }
		
        private string projectFullName=string.Empty;
        [System.ComponentModel.Category("General")]
        [System.ComponentModel.ReadOnly(true)]
        public string ProjectFullPath
        {
            get { return projectFullName; }
            set { projectFullName = value; }
        }

        /// <summary>
        /// Starts as an empty collection. Being XmlIgnore, it is not restored from XML and must be
        /// filled in code.
        /// </summary>
        private ConnectionCollection connections2 = new ConnectionCollection();
        [System.Xml.Serialization.XmlIgnore]
        [System.ComponentModel.Browsable(false)]
        public ConnectionCollection Connections
        {
            get { return connections2; }
            set { connections2 = value; }
        }
	}
}
