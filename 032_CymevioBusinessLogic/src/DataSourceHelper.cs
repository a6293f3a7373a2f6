/*
 * Converts between data-source path strings and their parts. ParseDataSource splits a path such as
 * module.[connection].[object] into module, connection and item names and returns them in a
 * DataSourcePath. SetDataSource goes the other way and writes such a path onto a project item from
 * a list of database objects.
 */
using System;
using System.Collections.Generic;
using Cymevio.Common.Util;
using Cymevio.Database.Data;
using Cymevio.Database.Objects;
using Cymevio.Database.Provider;
using Cymevio.Business.Framework;

namespace Cymevio.Business.Logic
{
    public class DataSourceHelper
    {
        /// <summary>
        /// Strips outer braces first. With two tokens the path is read as module.object, except
        /// that an object named "dset" switches the module to DataSets and keeps the whole stripped
        /// path as the item. Fewer than two tokens leave every part empty.
        /// </summary>
        public static DataSourcePath ParseDataSource(string  oridataSource)
        {
                        
            string dataSource = oridataSource.TrimEnd('}');
            dataSource = dataSource.TrimStart('{');
            string module = string.Empty;
            string connName = string.Empty;
            string dboName = string.Empty;

            string fToken = string.Empty;
            string sToken = string.Empty;
            string tToken = string.Empty;


            string[] tok = StringUtil.SplitToTokens(dataSource, '.','[',']');
            if (tok.Length == 2)
            {
                module = tok[0];  
                dboName = tok[1]; 
                if (dboName == "dset")
                {
                    module="DataSets";
                    dboName = dataSource;

                }
                fToken = module;
                sToken = dboName;
            }
            else if(tok.Length > 2 && tok[1].StartsWith("[")) {
                 module = tok[0]; 
                 connName = tok[1]; 
                 dboName = tok[2];

                connName = connName.TrimStart('[');
                connName = connName.TrimEnd(']');
                dboName = dboName.TrimStart('[');
                dboName = dboName.TrimEnd(']');
                if (dboName == "dset" || dboName == "r" || dboName == "cs" || dboName == "fs") {
                    dboName = connName + "." + dboName;
                    connName = "";
                }
                fToken = module;
                sToken = connName;
                tToken = dboName;

            }
            else if (tok.Length > 2 && !tok[1].StartsWith("["))
            {
                module = tok[0];
                connName = tok[1];
                dboName = tok[2];

                dboName = connName + "." + dboName;
                connName = "";
                fToken = module;
                sToken = connName;
                tToken = dboName;

            }

            // Turns "#" in the item name into "." and keeps the raw tokens alongside the parsed
            // parts.
            return new DataSourcePath() { FirstToken = fToken, SecondToken = sToken, ThirdToken=tToken, itemName = dboName.Replace("#", "."), moduleName = module, connectionName = connName, Tokens = tok };
        }

        /// <summary>
        /// Takes the module from the last non-null object and the data source from the last object
        /// whose module is Tables, Views, Collections, Nodes or Documents, and joins all FullNames
        /// with commas. Module Tables, data source Conn and names A and B give
        /// "Tables.[Conn].[A,B]". With no matching module the form is module.names, e.g.
        /// "Views.A,B". An empty list sets an empty string.
        /// </summary>
        public static void SetDataSource(Cymevio.Business.Data.Base.ProjectItem Item, List<DbObject> items)
        {
            string format1 = "{0}.[{1}].[{2}]";
            string format2 = "{0}.{1}";

            string ds = "";
            string names = "";
            string module = "";
            foreach (DbObject dbo in items)
            {
                DbObject dboq = dbo;

                if (dboq != null)
                {
                    module = dboq.ModuleName;
                    if (dboq.ModuleName == "Tables" || dboq.ModuleName == "Views" || dboq.ModuleName== "Collections" || dboq.ModuleName== "Nodes" || dboq.ModuleName=="Collections" || dboq.ModuleName == "Documents")
                    {
                        ds = dboq.DataSource;
                    }
                    
                    names += dbo.FullName + ",";
                }
                else
                {
                    names = dbo.FullName;
                    names = names.Replace(".", "#");
                }
                
            }
          
            names = names.TrimEnd(',');
            if (ds != String.Empty && module != String.Empty)
            {
                string newDS = string.Format(format1, module, ds, names);
                Item.DataSource = newDS;
            }
            else if (ds == String.Empty && module != String.Empty)
            {
                string newDS = string.Format(format2, module, names);
                Item.DataSource = newDS;
            }
            else
            {
                Item.DataSource = names;
            }
        }
        
    }
}
