using System;
using System.Data.Entity.Design;
using Cymevio.Database.Scripting.Engine;

namespace Cymevio.Common.Framework.Data
{
    /// <summary>
    /// Inputs and output files of an Entity Framework model and code generation run. The store
    /// schema namespace follows the model namespace ("Model" gives "Model.Store"); C# code is
    /// generated, with no pluralization and with foreign key properties.
    /// </summary>
    public class GeneratorArguments
    {
        public ApplicationMode Mode { get; set; }
        public string Project { get; set; }
        public string Provider { get; set; }
        public string ConnectionString { get; set; }
        public string CsdlNamespace { get; set; }
        public string EntityContainer { get; set; }
        public string OutSsdl { get; set; }
        public string OutMsl { get; set; }
        public string OutCsdl { get; set; }
        public string OutObjectLayerGeneration { get; set; }
        public string OutViews { get; set; }

        public string SsdlNamespace
        {
            get { return CsdlNamespace + ".Store"; }
        }

        /// <summary>
        /// Null: the generator's default version.
        /// </summary>
        public Version TargetVersion
        {
            get { return null; }
        }

        public LanguageOption Language
        {
            get { return LanguageOption.GenerateCSharpCode; }
        }

        public bool Pluralize
        {
            get { return false; }
        }

        public bool SuppressForeignKeyProperties
        {
            get { return false; }
        }
    }
}
