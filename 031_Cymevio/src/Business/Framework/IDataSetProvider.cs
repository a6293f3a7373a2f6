/*
 * Defines the options and kinds of data source, plus two contracts: one supplies data and data
 * sets for a binding or a named source, and one runs a project item to get its data sets. The
 * optional parameter dictionaries default to null.
 */
using System.Collections.Generic;
using System.Data;
using Cymevio.Business.Data.Base;

namespace Cymevio.Business.Framework
{

	public enum DataSourceOption
	{
		OnlyConnection = 0,
		ItemAndActiveConnection = 1,
		Required = 2,
		Optional = 3,
		NotRequired = 4,
		Connection = 5,
		Never = 6,
		None = 7,
		Auto = 8,
		Default = 9,
		Custom = 10,
		DataOnly = 11,
		DbObjectDataSource = 12,
		File = 13,
		FileOnly = 14,
		Hidden = 15,
		Mandatory = 16,
		MustDataSource = 17,
		New = 18,
		NoDataSource = 19,
		OptionalDataSource = 20,
		OptionalNone = 21,
		Pop = 22,
		Project = 23,
		ProjectItem = 24,
		Query = 25,
		RequireSourceWithColumns = 26,
		Script = 27,
		Seperator = 28,
		Server = 29,
		/// <summary>
		/// 0x100 (256) and 0x200 (512) lie outside the sequential range 0–29 and share no bits with
		/// those values or with each other.
		/// </summary>
		OPTIONAL_PROVIDER = 0x100,
		OPTIONAL_CONN = 0x200
	}

	public enum DataSourceType
	{
		DbConnection = 0,
		DataItem = 1,
		Script = 2,
		DataSet = 3
	}

	public interface IDataSetProvider
	{
		object GetData(string binding, Dictionary<string, string> paramsDic);

		List<DataSet> GetDataSetList(ProjectItem pitem, string dataSourceName, Dictionary<string, string> paramsDic = null);

		DataSet GetDefaultDataSet(string dataSourceName, Dictionary<string, string> paramsDic = null);

		IProjectService ProjectService { get; set; }

	}

    public interface IItemExecuter
    {
        List<DataSet> ExecuteItem(ProjectItem pitem);
    }
}
