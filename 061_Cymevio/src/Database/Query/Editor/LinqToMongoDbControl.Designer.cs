using System;
using System.Collections.Generic;
using System.Reflection;

namespace Cymevio.Database.Query.Editor
{
	public class LinqToMongoDbControl : Cymevio.Scripting.Editor.BaseNetScriptWorkControl
	{

		public override void BeginEditorInit()
		{
			//Init Script Editor
			this.FileFilter = "C# Script (*.cs)|*.cs";
			this.FileExtension = ".cs";
			this.ScriptName = "CSharp";
			this.ScriptExtension = ".cs";
			InitLanguage(Cymevio.Language.Framework.Language.CSharp);
			InitScriptEngine(Cymevio.Database.Query.Engine.Linq.ScriptEngineType.LinqToMongoDB, Cymevio.Database.Query.Engine.Linq.ScriptLanguage.CSharp, false);
			this.btnGenerate.Visible = false;
		}


		public override void EndEditorInit()
		{
			SetContent(this.lingEngine.AllCode(this.qtext));

			if ( assListFull.Count == 0 )
			{
				List<string> exclude = new List<string>();
				exclude.Add("MongoDB.Bson.dll");
				exclude.Add("MongoDB.Driver.dll");
				//Load all Referenced Assemblies
				Assembly[] assAll = AppDomain.CurrentDomain.GetAssemblies();
				foreach ( var assembly in assAll )
				{
					if ( assembly.IsDynamic == true )
					{
						continue;
					}

					try
					{
						String tempPath = assembly.Location;
						if ( string.IsNullOrEmpty(tempPath) == false )
						{
							String fileName = System.IO.Path.GetFileName(tempPath);
							if ( exclude.Contains(fileName) )
							{
								assListFull.Add(tempPath);
							}
						}
					}
					catch ( NotSupportedException )
					{
					}
						
#if DEBUG
					catch ( Exception e )
					{
						Console.WriteLine(e);
					}
#else
							catch
							{
	
							}
#endif
				}
			}

			AddExternalReferences(assListFull.ToArray());
		}

		public override void GenerateContext()
		{
			base.GenerateContext();

			this.queryEngine.provider = base.provider;
			this.queryEngine.Init();
		}

		//Linq to MongoDB
		private readonly string qtext = @"  //Use #FileInclude command to add your entity class for LINQ queries or #DLLInclude to add your entity DLL.
    //Linq to MongoDB Help: http://docs.mongodb.org/ecosystem/tutorial/use-linq-queries-with-csharp-driver/
    //The following sample shows a LINQ to MongoDB query:
    
    //var collection = this.db.GetCollection<Employee>(""Employees""); 
    //var result = from emp in collection.AsQueryable<Employee>()
    //where emp.FirstName == ""Joe""
    //select emp;
    //Output(result);
";


		#region Component Designer generated code

		/// <summary> 
		/// Required method for Designer support - do not modify 
		/// the contents of this method with the code editor.
		/// </summary>
		private void InitializeComponent()
		{
			this.SuspendLayout();
			// 
			// btnGenerate
			// 
			this.btnGenerate.Click += new System.EventHandler(this.btnGenerate_Click);
			// 
			// LinqToMongoDBControl
			// 

			this.AutoScaleDimensions = new System.Drawing.SizeF(6F, 13F);
			this.Name = "LinqToMongoDBControl";
			this.ResumeLayout(false);

		}

		private void btnGenerate_Click(object sender, EventArgs e)
		{
    
		}
		#endregion

		private static readonly List<string> assListFull = new List<string>();
	}
}
