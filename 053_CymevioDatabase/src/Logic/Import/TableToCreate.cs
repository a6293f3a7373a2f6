/*
 * Holds one queued CREATE statement: def keeps its text, and status changes from ERROR to OK once
 * it runs.
 */
namespace Cymevio.Database.Logic.Import
{
    public class TableToCreate
    {
        public int ID {get;set;}

        public string Name {get;set;}

        public int SortOrder {get;set;}

        public int ExpectedOrder {get;set;}

        public string ParentName { get; set; }

        public string status ="";

        public string def="";
    }
}
