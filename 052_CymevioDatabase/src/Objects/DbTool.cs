/*
 * Describes a serializable tool item with a file path, a tool group, a parameter list and a result
 * DataSet, and produces its script by substituting parameter values into the Definition text.
 * ControlType and Result are left out of XML serialization, while Parameters is written as an
 * array named Parameters.
 */
using System;
using System.Collections.Generic;
using System.Data;
using WordPressSharp.Models;
using Cymevio.Business.Data.Base;
using Cymevio.Framework;
using Cymevio.Common.Data;
using System.Xml.Serialization;

namespace Cymevio.Database.Objects
{
    [Serializable()]
    public   class DbTool : ProjectItem, IFileInfo
    {
        string _filePath = string.Empty;
        public string FilePath
        {
            get { return _filePath; }
            set { _filePath = value; }
        }
        List<DbParameterEx> _parameters = new List<DbParameterEx>();
        [XmlArray("Parameters")]
        public List<DbParameterEx> Parameters
        {
            get { return _parameters; }
            set { _parameters = value; }
        }
        Type _ControlType;
        [XmlIgnore()]
        public Type ControlType
        {
            get { return _ControlType; }
            set { _ControlType = value; }
        }
        string _toolGroup = string.Empty;
        public string ToolGroup
        {
            get { return _toolGroup; }
            set { _toolGroup = value; }
        }
        DataSet _Result;
        [XmlIgnore()]
        public DataSet Result
        {
            get { return _Result; }
            set { _Result = value; }
        }
        public string GetScript()
        {
            string s = this.Definition;

            List<DbParameterEx> ordered = new List<DbParameterEx>(this.Parameters);
            // Longest names are replaced first so a short name cannot consume a longer one's
            // prefix: with Id = 5 and IdList, "@IdList" stays whole rather than becoming "5List".
            ordered.Sort((a, b) => b.ParameterName.Length.CompareTo(a.ParameterName.Length));
            foreach (DbParameterEx parameter in ordered)
            {
                s = s.Replace("@" + parameter.ParameterName, parameter.Value.ToString());
            }
            return s;
        }
    }
}
