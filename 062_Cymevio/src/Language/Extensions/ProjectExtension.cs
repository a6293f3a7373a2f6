using System.Collections.Generic;
using System.Data;
using System.IO;
using Cymevio.Scripting.Extensions;

namespace Cymevio.Language.Extensions
{
    [ExtensionInfo("Project", "Project Extension")]
    public class ProjectExtension : BaseExtension

    {
        /// <summary>
        /// Executes the specified module name.
        /// </summary>
        /// <param name="moduleName">Name of the module.</param>
        /// <param name="itemName">Name of the item.</param>
        public List<DataSet> Execute(string moduleName, string itemName)
        {
            return Execute(moduleName, itemName, null);
        }


        /// <summary>
        /// Executes as data set.
        /// </summary>
        /// <param name="moduleName">Name of the module.</param>
        /// <param name="itemName">Name of the item.</param>
        public DataSet ExecuteAsDataSet(string moduleName, string itemName)
        {
            return Execute(moduleName, itemName, null)[0];
        }
        
        /// <summary>
        /// Executes as data table.
        /// </summary>
        /// <param name="moduleName">Name of the module.</param>
        /// <param name="itemName">Name of the item.</param>
        public DataTable ExecuteAsDataTable(string moduleName, string itemName)
        {
            var list = Execute(moduleName, itemName, null);
            if (list.Count == 0)
                return new DataTable();
            var data = list[0];
            return data.Tables.Count == 0 ? new DataTable() : data.Tables[0];
        }

        /// <summary>
        /// Executes the specified project item name.
        /// </summary>
        /// <param name="moduleName">Name of the module.</param>
        /// <param name="projectItemName">Name of the project item.</param>
        /// <param name="paramsDic">The parameters dictionary.</param>
        public List<DataSet> Execute(string moduleName, string projectItemName, Dictionary<string, string> paramsDic)
        {
            // Initialised only because the call needs an out target; its value is overwritten and
            // never read.
            var output = "";
            return ProjectService.ExecuteItem(moduleName, projectItemName, paramsDic, out output);
        }


        /// <summary>
        /// Executes the item as object.
        /// </summary>
        /// <param name="moduleName">Name of the module.</param>
        /// <param name="projectItemName">Name of the project item.</param>
        /// <param name="paramsDic">The parameters dictionary.</param>
        public object ExecuteItemAsObject(string moduleName, string projectItemName, Dictionary<string, string> paramsDic)
        {
            var output = "";
            return ProjectService.ExecuteItemAsObj(moduleName, projectItemName, paramsDic, out output);
        }


        /// <summary>
        /// Gets the project file.
        /// </summary>
        /// <param name="moduleName">Name of the module.</param>
        /// <param name="itemName">Name of the item.</param>
        public Stream GetProjectFile(string moduleName, string itemName)
        {
            return ProjectService.GetFile(moduleName, itemName);
        }

        /// <summary>
        /// Gets the project file.
        /// </summary>
        /// <param name="moduleName">Name of the module.</param>
        /// <param name="itemName">Name of the item.</param>
        public string GetProjectFileAsText(string moduleName, string itemName)
        {
            return ProjectService.GetFileContent(moduleName, itemName);
        }
    }
}
