/*
 * Runs the SQL scripting, schema reading and code generation logic against live test servers. It
 * covers scripting a table's SELECT and CREATE, the relations the ER diagram and the description
 * report read, Java type names, and template-driven source generation. Each test builds uniquely
 * named tables with DbLogicTest's helpers and drops them in finally, so a failed assertion leaves
 * nothing behind.
 */
using System.IO;
using System.Linq;
using System.IO.Compression;
using Cymevio.Database.Logic.CodeFactory;
using Cymevio.Database.Logic.Report;
using Cymevio.Database.Logic.Sql;
using Cymevio.Database.Objects;
using Xunit;

namespace Cymevio.Tests.DbLogic
{
    /// <summary>"Script table as" (TableSqlCodeDialog), the ER diagram's data (EntityDesigner), the code factory (CodeFactoryDialog).</summary>
    public class CodeTests : DbLogicTest
    {
        [Fact]
        public void ScriptTableAs()
        {
            var p = Connect("maria");
            var table = NewName("dl_sq_");
            CreateTable(p, table);
            try
            {
                var dbTable = (DbTable)Table(p, table);
                // CreateTable inserted two rows, so two rows back shows the generated SELECT reads
                // the whole table with no filter.
                Assert.Equal(2, p.ExecuteQuery(SqlCreatorFactory.GetTableSql(p, SqlStatement.Select, dbTable)).Rows.Count);
                var create = dbTable.GetCreateStatement(false);
                // The table is dropped and rebuilt from its own CREATE statement; getting three
                // columns back (id, name, note) shows the script keeps every column.
                p.ExecuteNonQuery("DROP TABLE " + table);
                p.ExecuteNonQuery(create);
                Assert.Equal(3, p.ExecuteQuery("SELECT * FROM " + table).Columns.Count);
            }
            finally
            {
                // IF EXISTS is needed because the table is already gone if the rebuild failed
                // after the DROP.
                p.ExecuteNonQuery("DROP TABLE IF EXISTS " + table);
            }
        }

        [Fact]
        public void DiagramRelations()
        {
            var p = Connect("pg");
            var parent = NewName("dl_dp_");
            var child = NewName("dl_dc_");
            // The parent gets no rows, since the child's REFERENCES clause needs only the parent's
            // primary key.
            CreateTable(p, parent, false);
            p.ExecuteNonQuery($"CREATE TABLE {child} (id INT PRIMARY KEY, parent_id INT REFERENCES {parent}(id))");
            try
            {
                // EntityDesigner's loading: tables, then relations, each child found by name.
                p.GetDbObjects(DbObjectType.Table, p.CurrentDatabase, true);
                p.LoadRelations(true);
                // Single() needs exactly one relation for this parent; the parent's name is new
                // for each run, so no other table can match.
                var rel = p.CurrentDatabase[DbObjectType.Relation].OfType<Cymevio.Database.Provider.Data.Database.RelationData>().Single(r => r.ParentTable == parent);
                Assert.Equal(child, rel.ChildTable);
                // The child is looked up by the name the relation stores, so that name must equal
                // the key of the table collection.
                Assert.Equal(child, p.CurrentDatabase[DbObjectType.Table][rel.ChildTable].Name);
                // The database description report lists it too.
                var relations = new DatabaseDescReport().GetReportDataSet(p, null).Tables["Relation"];
                Assert.Contains(relations.Rows.Cast<System.Data.DataRow>(), r => (string)r["ChildTable"] == child && (string)r["ChildKey"] == "parent_id");
            }
            finally
            {
                // The child goes first because its foreign key refers to the parent.
                p.ExecuteNonQuery($"DROP TABLE {child}; DROP TABLE {parent}");
            }
        }

        [Fact]
        public void JavaFieldTypes()
        {
            var java = new JavaCodeService();
            Assert.Equal("String", java.GetCodeType(typeof(string)));
            // decimal maps to the fully qualified BigDecimal and bool to the primitive boolean.
            Assert.Equal("java.math.BigDecimal", java.GetCodeType(typeof(decimal)));
            Assert.Equal("boolean", java.GetCodeType(typeof(bool)));
        }

        [Fact]
        public void CodeFromTemplate()
        {
            var p = Connect("pg");
            var table = NewName("dl_cf_");
            var dir = Path.Combine(Path.GetTempPath(), table);
            Directory.CreateDirectory(Path.Combine(dir, "tpl", "src"));
            Directory.CreateDirectory(Path.Combine(dir, "out"));
            // _TableName is replaced in the file name as well as in the text, so
            // Entity_TableName.cs comes out as "Entity" plus the table name. The foreachfield
            // block repeats once per column.
            File.WriteAllText(Path.Combine(dir, "tpl", "src", "Entity_TableName.cs"),
                "class _TableName {\n<foreachfield>public _FieldType _FieldName;</foreachfield>\n}");
            // The template is passed as a zip of the tpl folder, so its src subfolder is recreated
            // under out.
            ZipFile.CreateFromDirectory(Path.Combine(dir, "tpl"), Path.Combine(dir, "tpl.zip"));
            CreateTable(p, table);
            try
            {
                var settings = new CodeFactorySettings { ProjectName = "Shop", OutputFolder = Path.Combine(dir, "out"), TemplateFile = Path.Combine(dir, "tpl.zip"), TargetLanguage = Cymevio.Database.Logic.CodeFactory.Language.CSharp };
                settings.TableList.Add(table);
                var manager = new CodeFactoryManager();
                manager.OnCodeEvent += (s, step, m) => { };
                // The result handler is attached before GenerateCode starts, so a run that
                // finishes at once still reaches Wait, which gives up after two minutes.
                Wait<string>(done => { manager.OnCodeResultEvent += (s, m, e) => done(m); manager.GenerateCode(p, settings); });
                var code = File.ReadAllText(Path.Combine(dir, "out", "src", "Entity" + table + ".cs"));
                Assert.Contains("class " + table, code);
                // INT becomes int and VARCHAR becomes string in C#.
                Assert.Contains("public int id;", code);
                Assert.Contains("public string name;", code);
            }
            finally
            {
                p.ExecuteNonQuery("DROP TABLE " + table);
                // The recursive delete removes the template folder, the zip and the generated
                // output.
                Directory.Delete(dir, true);
            }
        }
    }
}
