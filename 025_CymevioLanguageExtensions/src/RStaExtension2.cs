/*
 * Evaluates R statements through an R.NET engine and converts the result to a list, numeric
 * vector, data frame or integer vector. The engine comes from REngine.GetInstance on the first
 * Evaluate call and is cached in a field for later calls; the table argument is not sent to R.
 */
using System.Text;
using System.Data;

using RDotNet;

namespace Cymevio.Language.Extensions
{
	public class RStaExtension2 : ISqlExtension
	{
		REngine engine;
		private StringBuilder sb = new StringBuilder();

		public RStaExtension2()
		{

		}
		public string FullName()
		{
			return "R";
		}
		public void Cancel()
		{
		}
		public void Clear()
		{
			this.sb.Clear();
		}
		/// <summary>
		/// Lines gather in sb until Clear empties it.
		/// </summary>
		public void Set(string set)
		{
			this.sb.AppendLine(set);
		}

		public object EvaluateAsList(DataTable table, string statement)
		{
			return (engine ?? (engine = REngine.GetInstance())).Evaluate(statement).AsList();
		}
		public object EvaluateAsNumeric(DataTable table, string statement)
		{
			return (engine ?? (engine = REngine.GetInstance())).Evaluate(statement).AsNumeric();
		}
		public object EvaluateAsDataFrame(DataTable table, string statement)
		{
			return (engine ?? (engine = REngine.GetInstance())).Evaluate(statement).AsDataFrame();
		}
		public object EvaluateAsInteger(DataTable table, string statement)
		{
			return (engine ?? (engine = REngine.GetInstance())).Evaluate(statement).AsInteger();
		}

	}
}
