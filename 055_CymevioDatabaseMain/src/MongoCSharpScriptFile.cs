/*
 * Provides a LINQ script file for a document-database connection, named from a static counter as
 * "Linq1", "Linq2", and so on. Its content is produced by a LINQ query builder from a fully
 * commented sample.
 */
using Cymevio.Common;
using Cymevio.Common.Data;
using Cymevio.Database.Objects;
using Cymevio.Database.Provider;
using Cymevio.Database.Shared;
using Cymevio.Scripting.Engine.Net.Builder;
using Cymevio.Database.Query.Engine.Linq;
using System.Linq;

namespace Cymevio.Database.Main
{
    public class MongoCSharpScriptFile : FileInfoData
    {
        /// <summary>
        /// Static and shared across all instances for the life of the process.
        /// </summary>
        public static int NameCounter = 1;

        /// <summary>
        /// Every line of the sample is commented out, so the default script runs no query until the
        /// user uncomments it and supplies an entity type.
        /// </summary>
        private readonly string demo = @"  //Use #FileInclude command to add your entity class for LINQ queries or #DLLInclude to add your entity DLL.
    //Linq to MongoDB Help: http://docs.mongodb.org/ecosystem/tutorial/use-linq-queries-with-csharp-driver/
    //The following sample shows a LINQ to MongoDB query:
    
    //var collection = this.db.GetCollection<Employee>(""Employees""); 
    //var result = from emp in collection.AsQueryable<Employee>()
    //where emp.FirstName == ""Joe""
    //select emp;
    //Output(result);
";

        public MongoCSharpScriptFile()
        {
            Name = "Linq" + NameCounter.ToString();
            NameCounter++;
            LinqToMongoDBQueryBuilder qb = new LinqToMongoDBQueryBuilder();
            qb.SetQuery(demo);
            this.FileData = qb.ToString();

        }
    }
}
