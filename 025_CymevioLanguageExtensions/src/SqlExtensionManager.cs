/*
 * Builds a registry of callable extension classes by reflection and dispatches calls to them by
 * class and method name. SqlExtensionManager scans its own assembly for non-interface types whose
 * names end in "Extension", creates one instance of each, and records every public method as an
 * ExtensionMethod inside an ExtensionClass; Math, Convert and File are added under fixed names.
 * The registry is static, so all manager instances share the same extension objects and the state
 * they hold, such as the gnuplot line buffer or the JavaScript engine.
 */
using System;
using System.Data;
using System.Collections.Generic;
using System.IO;
using System.Reflection;
using System.Text;

using Cymevio.Common.Database.Provider;
using System.Diagnostics;

namespace Cymevio.Language.Extensions
{
	/// <summary>
	/// One public method of a registered type with the object it runs on; Instance is null for
	/// abstract types, so only their static methods can run.
	/// </summary>
	public class ExtensionMethod
	{
		public ParameterInfo[] Parameters;
		public Type ReturnType;
		public object[] Args;
		public MethodInfo MethodInfo;
		public object Instance;
		/// <summary>
		/// Exceptions thrown by the target arrive wrapped in a TargetInvocationException, and a
		/// wrong argument count or type throws before the call.
		/// </summary>
		public object Invoke(object[] args)
		{
			return MethodInfo.Invoke(Instance, args);
		}
		/// <summary>
		/// Parameter text built in AddType, e.g. "DataTable table,String expression,String filter"
		/// for DataTableExtension.Compute.
		/// </summary>
		public string ParamtersAsStr = string.Empty;
		public string FullName = string.Empty;
	}

	/// <summary>
	/// Table operations under the name "Table"; most methods change the table in place and return
	/// null.
	/// </summary>
	public class DataTableExtension : ISqlExtension
	{
		public string FullName()
		{
			return "Table";
		}
		public void Cancel()
		{
		}
		public object Compute(DataTable table, string expression, string filter)
		{
			return table.Compute(expression, filter);
		}
		public object ComputeColumn(DataTable table, string columnName, string expression)
		{
			// An unknown column name gives null from the indexer, so this line throws a
			// NullReferenceException.
			table.Columns[columnName].Expression = expression;
			return table;
		}
		public object WriteXml(DataTable table, string fileName)
		{
			table.WriteXml(fileName);
			return null;
		}
		public object WriteXml(DataTable table, string fileName, string xmlWriteMode)
		{
			// The mode name is parsed ignoring case, so "writeschema" gives
			// XmlWriteMode.WriteSchema; an unknown name throws ArgumentException.
			var mode = (XmlWriteMode) Enum.Parse(typeof(XmlWriteMode), xmlWriteMode, true);
			table.WriteXml(fileName, mode);
			return null;
		}
		public object Merge(DataTable source1, DataTable source2)
		{
			// Rows of source2 go into source1 in place, so callers read the result from source1.
			source1.Merge(source2);
			return null;
		}
		public DataTable Copy(DataTable table)
		{
			return table.Copy();
		}
		public DataRow[] Select(DataTable table, string filterExpression, string sort)
		{
			return table.Select(filterExpression, sort);
		}
	}
	public class ProcessExtension : ISqlExtension
	{
		public string FullName()
		{
			return "Program";
		}
		public void Cancel()
		{
		}
		public void Clear()
		{
		}
		/// <summary>
		/// Starts the program with no shell or window and returns null at once without waiting;
		/// leaving the using block releases the Process object but does not stop the program.
		/// </summary>
		public object Start(string path, string arguments)
		{
			using(Process process = new Process())
			{
				process.StartInfo.FileName = path;
				process.StartInfo.Arguments = arguments;
				process.StartInfo.UseShellExecute = false;
				
				process.StartInfo.CreateNoWindow = true;
				process.StartInfo.WindowStyle = ProcessWindowStyle.Hidden;
				
				process.StartInfo.RedirectStandardInput = true;
				process.StartInfo.RedirectStandardOutput = true;
				
				process.Start();
			}
			return null;
		}
	}
	public class JavaScriptExtension : ISqlExtension
	{
		/// <summary>
		/// The manager keeps one instance, so globals set by SetValue or by scripts persist between
		/// calls.
		/// </summary>
		internal Jint.Engine jsEngine = new Jint.Engine();
		public string FullName()
		{
			return "JS";
		}
		public void Cancel()
		{
		}
		public void Clear()
		{
		}
		/// <summary>
		/// With a string value both SetValue overloads pass ArgsMatch, so Run calls whichever one
		/// reflection lists first.
		/// </summary>
		public void SetValue(string name, object value)
		{
			jsEngine.SetValue(name, value);
		}
		public Jint.Engine SetValue(string name, string value)
		{
			return jsEngine.SetValue(name, value);
		}
		public object Execute(string source)
		{
			// Keeps the engine Execute returns so GetValue and Invoke read what the script left.
			this.jsEngine = jsEngine.Execute(source);
			return null;
		}
		public Jint.Native.JsValue GetValue(string propertyName)
		{
			return jsEngine.GetValue(propertyName);
		}
		public Jint.Native.JsValue Invoke(string propertyName, params object[] arguments)
		{
			return jsEngine.Invoke(propertyName, arguments);
		}
	}
	public class PivotTableExtension : ISqlExtension
	{
		/// <summary>
		/// Holds the engine of the latest Compute so Cancel can reach it; Cancel before any Compute
		/// throws NullReferenceException.
		/// </summary>
		private PivotTableEngine pte;
		public string FullName()
		{
			return "Pivot";
		}
		public void Cancel()
		{
			pte.Cancel();
		}
		public object Compute(DataTable table, string dataField, string aggregate, string columns, string rows)
		{
			// Split without trimming, so "A, B" yields "A" and " B".
			string[] cols = columns.Split(',');
			string[] rws = rows.Split(',');
			Cymevio.Database.Data.Query.Aggregate summ = GetAggregate(aggregate);
			pte = new PivotTableEngine(table);
			return pte.GetPivotData(table, dataField, summ, false, cols, rws, true);
		}
		private Cymevio.Database.Data.Query.Aggregate GetAggregate(string aggregate)
		{
			// Matches the aggregate name ignoring case; an unknown name throws ArgumentException.
			return (Cymevio.Database.Data.Query.Aggregate) Enum.Parse(typeof(Cymevio.Database.Data.Query.Aggregate), aggregate, true);
		}
	}
	public class GnuPlotSqlExtension : ISqlExtension
	{
		private System.Windows.Forms.DataVisualization.Charting.Chart chart = new System.Windows.Forms.DataVisualization.Charting.Chart();
		private string gnuPath = @"C:\Program Files (x86)\gnuplot\bin\gnuplot.exe";
		private StringBuilder sb = new StringBuilder();

		public GnuPlotSqlExtension()
		{
			// The last assignment takes the ProgramFiles environment variable, so the default path
			// is that folder joined with gnuplot\bin\gnuplot.exe; SetExePath replaces it.
			string lm64 = System.Environment.GetFolderPath(System.Environment.SpecialFolder.ProgramFilesX86);
			if (IntPtr.Size == 8 || !string.IsNullOrEmpty(System.Environment.GetEnvironmentVariable("PROCESSOR_ARCHITEW6432")))
			{
				lm64 = System.Environment.GetEnvironmentVariable("ProgramFiles(x86)");
			}
			lm64 = System.Environment.GetEnvironmentVariable("ProgramFiles");
			gnuPath = Path.Combine(lm64, @"gnuplot\bin\gnuplot.exe");
		}
		
		public string FullName()
		{
			return "GnuPlot";
		}
		public void Cancel()
		{
		}
		public void Clear()
		{
			this.sb.Clear();
		}
		public void SetExePath(string exePath)
		{
			this.gnuPath = exePath;
		}
		/// <summary>
		/// Buffered lines are sent before every Plot command and stay until Clear.
		/// </summary>
		public void Set(string set)
		{
			this.sb.AppendLine(set);
		}
		/// <summary>
		/// Runs one gnuplot process per call, feeding the script through standard input and reading
		/// the PNG written to standard output.
		/// </summary>
		public System.Drawing.Image Plot(string cmd)
		{
			using(Process process = new Process())
			{
				process.StartInfo.FileName = gnuPath;
				process.StartInfo.UseShellExecute = false;
				
				process.StartInfo.CreateNoWindow = true;
				process.StartInfo.WindowStyle = ProcessWindowStyle.Hidden;
				
				process.StartInfo.RedirectStandardInput = true;
				process.StartInfo.RedirectStandardOutput = true;
				
				process.Start();
				
				StreamWriter myStreamWriter = process.StandardInput;
				StreamReader myStreamReader = process.StandardOutput;
				
				myStreamWriter.WriteLine(@"set terminal pngcairo size 500,400");
				// AppendLine ends lines with Environment.NewLine, so on Windows "a\r\nb\r\n"
				// splits into "a\r", "b\r" and ""; only the empty trailing piece is skipped.
				string[] sets = this.sb.ToString().Split('\n');
				foreach(string item in sets)
				{
					if(item == string.Empty)
					{
						continue;
					}
					else
						myStreamWriter.WriteLine(item);
				}
				// Surrounding double quotes are stripped, so a command passed with its quotes
				// arrives as bare gnuplot text.
				myStreamWriter.WriteLine(cmd.Trim('"'));
				// exit ends gnuplot, which closes its output; CopyTo below blocks until then.
				myStreamWriter.WriteLine("exit");
	
				// Not disposed, because an Image created by FromStream needs its stream for as
				// long as the image is used.
				MemoryStream imageStream = new MemoryStream();
				myStreamReader.BaseStream.CopyTo(imageStream);
				imageStream.Position = 0;
				System.Drawing.Image resultingImage = System.Drawing.Image.FromStream(imageStream);
				
				myStreamWriter.Dispose();
				myStreamReader.Dispose();
				
				process.Close();
				
				return resultingImage;
			}
		}
	}
	/// <summary>
	/// In-memory chart under "Chart"; AddSerie adds spline series, Clear drops series and titles,
	/// ViewChart binds the table and returns null.
	/// </summary>
	public class ChartSqlExtension : ISqlExtension
	{
		private System.Windows.Forms.DataVisualization.Charting.Chart chart = new System.Windows.Forms.DataVisualization.Charting.Chart();
		public string FullName()
		{
			return "Chart";
		}
		public void Cancel()
		{
		}
		public void Clear()
		{
			chart.Series.Clear();
			chart.Titles.Clear();
		}
		public void AddSerie(string sname, string ctype)
		{
			System.Windows.Forms.DataVisualization.Charting.Series ns = new System.Windows.Forms.DataVisualization.Charting.Series();
			ns.Name = sname;
			ns.ChartType = System.Windows.Forms.DataVisualization.Charting.SeriesChartType.Spline;
			this.chart.Series.Add(ns);
		}
		public System.Drawing.Image ViewChart(DataTable table)
		{
			chart.DataSource = table;
			return null;
		}
	}
	/// <summary>
	/// Registry entry for one type: display name, shared instance and its public methods.
	/// </summary>
	public class ExtensionClass
	{
		public object Instance;
		public Type Type;
		public List<ExtensionMethod> Methods
		{
			get { return _Methods; }
			set { _Methods = value; }
		}
		public string FullName = string.Empty;

		private List<ExtensionMethod> _Methods = new List<ExtensionMethod>();
	}
	public class SqlExtensionManager
	{
		/// <summary>
		/// Static, so the registry is built once per process and shared by all managers.
		/// </summary>
		static bool isLoaded = false;
		static List<ExtensionClass> _Extensions = new List<ExtensionClass>();
		public SqlExtensionManager()
		{
			Init();
		}
		private void Init()
		{
			// Both conditions must hold to return, so loading repeats while an earlier pass
			// registered nothing.
			if(isLoaded && _Extensions.Count > 0)
				return;
			isLoaded = true;

			Assembly asmx = this.GetType().Assembly;

			Type type;
			Type[] preTypes = asmx.GetTypes();
			foreach(Type item in preTypes)
			{
				type = item;
				if(type.IsInterface)
				{
					continue;
				}
				// Matching ignores case, so "FooEXTENSION" qualifies while a name ending in
				// "Extension2" does not.
				if(type.Name.EndsWith("Extension", StringComparison.OrdinalIgnoreCase))
				{
					AddType(type, string.Empty);
				}
			}
			// Static classes are reported as abstract, so these get no instance and only their
			// static methods work.
			AddType(typeof(Math), "Math");
			AddType(typeof(Convert), "Convert");
			AddType(typeof(File), "File");
		}
		/// <summary>
		/// An empty name means the display name comes from the type's own FullName method; any
		/// exception while building the entry drops the whole type silently.
		/// </summary>
		private void AddType(Type type, string name)
		{
			try
			{
				ExtensionClass eclass = new ExtensionClass();
				eclass.Type = type;
				eclass.FullName = name;
				if(!type.IsAbstract)
					eclass.Instance = Activator.CreateInstance(type);
				MethodInfo method;
				ExtensionMethod exmeth;
				ParameterInfo[] parms;
				// GetMethods also returns methods inherited from Object, such as ToString and
				// GetHashCode, so those are registered too.
				MethodInfo[] mi = type.GetMethods();
				foreach(MethodInfo item in mi)
				{
					method = item;
					if(name == string.Empty && method.Name.Equals("FullName"))
					{
						// Calls FullName on the instance, so an abstract type registered with an
						// empty name throws here and is left out.
						eclass.FullName = method.Invoke(eclass.Instance, null).ToString();
					}
					else
					{
						exmeth = new ExtensionMethod();
						exmeth.MethodInfo = method;
						exmeth.FullName = method.Name;
						parms = method.GetParameters();
						foreach(ParameterInfo pitem in parms)
						{
							// Keeps the text after the last dot of the type name, so
							// "System.String value" becomes "String value," before the trailing
							// comma is trimmed.
							exmeth.ParamtersAsStr += pitem.ParameterType.ToString().Substring(pitem.ParameterType.ToString().LastIndexOf('.') + 1) + " " + pitem.Name + ",";
						}
						exmeth.Parameters = parms;
						exmeth.ParamtersAsStr = exmeth.ParamtersAsStr.TrimEnd(new char[] { ',' });
						exmeth.Instance = eclass.Instance;
						exmeth.ReturnType = method.ReturnType;
						eclass.Methods.Add(exmeth);
					}
				}
				_Extensions.Add(eclass);
			}
			catch(Exception)
			{
			}
		}
		public List<ExtensionClass> GetExtensions()
		{
			return _Extensions;
		}
		/// <summary>
		/// One row per registered method, in registration order.
		/// </summary>
		public DataTable GetExtensionsInfo()
		{
			DataTable dt = new DataTable("Extensions");
			dt.Columns.Add("Class");
			dt.Columns.Add("Method");
			dt.Columns.Add("Parameters");
			DataRow dr;
			foreach(ExtensionClass eitem in _Extensions)
			{
				foreach(ExtensionMethod mitem in eitem.Methods)
				{
					dr = dt.NewRow();
					dt.Rows.Add(dr);
					dr[0] = eitem.FullName;
					dr[1] = mitem.FullName;
					dr[2] = mitem.ParamtersAsStr;
				}
			}
			return dt;
		}
		/// <summary>
		/// Uses the first class whose display name ends with the requested name ignoring case, so
		/// "plot" matches "GnuPlot"; later classes are never tried even if this one lacks the
		/// method.
		/// </summary>
		public object Run(ExtensionCommandParser excmdp, object[] args)
		{
			Init();
			bool found = false;
			foreach(ExtensionClass eitem in _Extensions)
			{
				if(eitem.FullName.EndsWith(excmdp.ClassName, StringComparison.OrdinalIgnoreCase))
				{
					ExtensionMethod fallback = null;
					// The first same-named method whose arguments match wins; otherwise the first
					// same-named one is invoked anyway and reflection throws if the arguments do
					// not fit.
					foreach(ExtensionMethod mitem in eitem.Methods)
					{
						if(mitem.FullName.Equals(excmdp.MethodName, StringComparison.OrdinalIgnoreCase))
						{
							if(ArgsMatch(mitem, args))
							{
								found = true;
								return mitem.Invoke(args);
							}
							if(fallback == null)
								fallback = mitem;
						}
					}
					if(fallback != null)
					{
						found = true;
						return fallback.Invoke(args);
					}
					break;
				}
			}
			// Reached when no class matched or the matched class had no method of that name.
			if(!found)
				throw new Exception("Could not find the Extension or Extension Function");
			return null;
		}
		/// <summary>
		/// Counts must be equal and each non-null argument must be an instance of its parameter
		/// type; null fits any parameter, so (table, null, "Name") matches Select(DataTable,
		/// string, string).
		/// </summary>
		private static bool ArgsMatch(ExtensionMethod mitem, object[] args)
		{
			int count = args == null ? 0 : args.Length;
			if(mitem.Parameters.Length != count)
				return false;
			for(int i = 0; i < count; i++)
			{
				if(args[i] != null && !mitem.Parameters[i].ParameterType.IsInstanceOfType(args[i]))
					return false;
			}
			return true;
		}
	}
}
