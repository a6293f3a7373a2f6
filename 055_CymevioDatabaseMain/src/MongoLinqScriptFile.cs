/*
 * Creates a new LINQ to MongoDB script document whose body is a commented-out sample query. The
 * builder wraps that sample, and the text it produces becomes the file data.
 */
namespace Cymevio.Database.Main
{
    using Cymevio.Common.Data;
    using Cymevio.Database.Query.Engine.Linq;

    public class MongoLinqScriptFile : FileInfoData
    {
        private readonly string demo = "  //Use #FileInclude command to add your entity class for LINQ queries or #DLLInclude to add your entity DLL.\r\n    //Linq to MongoDB Help: http://docs.mongodb.org/ecosystem/tutorial/use-linq-queries-with-csharp-driver/\r\n    //The following sample shows a LINQ to MongoDB query:\r\n    \r\n    //var collection = this.db.GetCollection<Employee>(\"Employees\"); \r\n    //var result = from emp in collection.AsQueryable<Employee>()\r\n    //where emp.FirstName == \"Joe\"\r\n    //select emp;\r\n    //Output(result);\r\n";
        /// <summary>
        /// This static counter is separate from the one in LinqScriptFile, so both kinds of script
        /// start at Linq1.
        /// </summary>
        public static int NameCounter = 1;

        public MongoLinqScriptFile()
        {
            base.Name = "Linq" + NameCounter;
            NameCounter++;
            LinqToMongoDBQueryBuilder builder1 = new LinqToMongoDBQueryBuilder();
            builder1.SetQuery(this.demo);
            // The stored text is the builder's output, not the raw demo string.
            base.FileData = builder1.ToString();
        }
    }
}
