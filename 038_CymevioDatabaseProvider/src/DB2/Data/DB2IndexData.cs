/*
 * Holds the catalog details of one DB2 index, keyed by the index name given to the base IndexData.
 * Nearly every field is a string auto-property tagged with System.ComponentModel Category and
 * ReadOnly attributes. A PropertyGrid reads these tags to group the fields under "Common" or
 * "KeyKard" and to show them as non-editable. Code can still assign every setter, because the
 * setters stay public. No conversion is done: numeric statistics and timestamps are kept as the
 * strings they were given.
 */
namespace Cymevio.Database.Provider.DB2.Data
{
    using Cymevio.Database.Provider.Data;
    using System.ComponentModel;

    public class DB2IndexData : IndexData
    {
        /// <summary>
        /// Starts as an empty string, so IndexType returns "" until assigned, whereas the
        /// auto-properties below start as null.
        /// </summary>
        private string index_Type = string.Empty;

        /// <summary>
        /// There is no parameterless constructor, so every instance needs a name for IndexData;
        /// DB2ViewData, by contrast, also offers an empty constructor.
        /// </summary>
        public DB2IndexData(string indexName) : base(indexName)
        {
        }

        /// <summary>
        /// IndexType and INDEXTYPE are two separate members that differ only in letter case.
        /// Setting one leaves the other unchanged. IndexType carries no Category or ReadOnly
        /// attribute, so a property grid shows it outside the "Common" group and lets it be edited.
        /// </summary>
        public string IndexType
        {
            get
            {
                return this.index_Type;
            }
            set
            {
                this.index_Type = value;
            }
        }

        /// <summary>
        /// Each auto-property defaults to null until a caller fills it. A caller that concatenates
        /// or compares these values must allow for that.
        /// </summary>
        [Category("Common"), ReadOnly(true)]
        public string SCHEMA { get; set; }

        [ReadOnly(true), Category("Common")]
        public string OWNER { get; set; }

        [ReadOnly(true), Category("Common")]
        public string TABSCHEMA { get; set; }

        [Category("Common"), ReadOnly(true)]
        public string TABNAME { get; set; }

        [ReadOnly(true), Category("Common")]
        public string COLNAMES { get; set; }

        [ReadOnly(true), Category("Common")]
        public string UNIQUERULE { get; set; }

        [ReadOnly(true), Category("Common")]
        public string MADE_UNIQUE { get; set; }

        /// <summary>
        /// Counts arrive as text, for example "3" rather than 3. Anyone needing arithmetic must
        /// parse the value and handle null or non-numeric text.
        /// </summary>
        [ReadOnly(true), Category("Common")]
        public string COLCOUNT { get; set; }

        [ReadOnly(true), Category("Common")]
        public string UNIQUE_COLCOUNT { get; set; }

        /// <summary>
        /// This is an auto-property that starts as null, independent of the field-backed IndexType
        /// above.
        /// </summary>
        [Category("Common"), ReadOnly(true)]
        public string INDEXTYPE { get; set; }

        [Category("Common"), ReadOnly(true)]
        public string ENTRYTYPE { get; set; }

        [Category("Common"), ReadOnly(true)]
        public string PCTFREE { get; set; }

        [Category("Common"), ReadOnly(true)]
        public string IID { get; set; }

        [ReadOnly(true), Category("Common")]
        public string NLEAF { get; set; }

        [ReadOnly(true), Category("Common")]
        public string NLEVELS { get; set; }

        /// <summary>
        /// The five key-cardinality values go under their own "KeyKard" category. Keep that exact
        /// spelling when adding a sibling, or the grid will split them into two groups.
        /// </summary>
        [ReadOnly(true), Category("KeyKard")]
        public string FIRSTKEYCARD { get; set; }

        [ReadOnly(true), Category("KeyKard")]
        public string FIRST2KEYCARD { get; set; }

        [Category("KeyKard"), ReadOnly(true)]
        public string FIRST3KEYCARD { get; set; }

        [ReadOnly(true), Category("KeyKard")]
        public string FIRST4KEYCARD { get; set; }

        [ReadOnly(true), Category("KeyKard")]
        public string FULLKEYCARD { get; set; }

        /// <summary>
        /// Ratio and factor values are stored unparsed, so any number format survives exactly as it
        /// was supplied.
        /// </summary>
        [ReadOnly(true), Category("Common")]
        public string CLUSTERRATIO { get; set; }

        [Category("Common"), ReadOnly(true)]
        public string CLUSTERFACTOR { get; set; }

        [Category("Common"), ReadOnly(true)]
        public string SEQUENTIAL_PAGES { get; set; }

        [ReadOnly(true), Category("Common")]
        public string DENSITY { get; set; }

        [ReadOnly(true), Category("Common")]
        public string USER_DEFINED { get; set; }

        [ReadOnly(true), Category("Common")]
        public string SYSTEM_REQUIRED { get; set; }

        /// <summary>
        /// Times are plain strings with no DateTime conversion. Sorting them compares text, not
        /// moments in time.
        /// </summary>
        [Category("Common"), ReadOnly(true)]
        public string CREATE_TIME { get; set; }

        [ReadOnly(true), Category("Common")]
        public string STATS_TIME { get; set; }

        [ReadOnly(true), Category("Common")]
        public string PAGE_FETCH_PAIRS { get; set; }

        [Category("Common"), ReadOnly(true)]
        public string MINPCTUSED { get; set; }

        [Category("Common"), ReadOnly(true)]
        public string REVERSE_SCANS { get; set; }

        [Category("Common"), ReadOnly(true)]
        public string INTERNAL_FORMAT { get; set; }

        [Category("Common"), ReadOnly(true)]
        public string COMPRESSION { get; set; }

        [Category("Common"), ReadOnly(true)]
        public string IESCHEMA { get; set; }

        [ReadOnly(true), Category("Common")]
        public string IENAME { get; set; }

        [ReadOnly(true), Category("Common")]
        public string IEARGUMENTS { get; set; }

        [Category("Common"), ReadOnly(true)]
        public string INDEX_OBJECTID { get; set; }

        [ReadOnly(true), Category("Common")]
        public string NUMRIDS { get; set; }

        [Category("Common"), ReadOnly(true)]
        public string NUMRIDS_DELETED { get; set; }

        [ReadOnly(true), Category("Common")]
        public string NUM_EMPTY_LEAFS { get; set; }

        [Category("Common"), ReadOnly(true)]
        public string AVERAGE_RANDOM_FETCH_PAGES { get; set; }

        [Category("Common"), ReadOnly(true)]
        public string AVERAGE_RANDOM_PAGES { get; set; }

        [Category("Common"), ReadOnly(true)]
        public string AVERAGE_SEQUENCE_GAP { get; set; }

        [ReadOnly(true), Category("Common")]
        public string AVERAGE_SEQUENCE_FETCH_GAP { get; set; }

        [Category("Common"), ReadOnly(true)]
        public string AVERAGE_SEQUENCE_PAGES { get; set; }

        [Category("Common"), ReadOnly(true)]
        public string AVERAGE_SEQUENCE_FETCH_PAGES { get; set; }

        [Category("Common"), ReadOnly(true)]
        public string TBSPACEID { get; set; }

        [ReadOnly(true), Category("Common")]
        public string LEVEL2PCTFREE { get; set; }

        [Category("Common"), ReadOnly(true)]
        public string PAGESPLIT { get; set; }

        [ReadOnly(true), Category("Common")]
        public string AVGPARTITION_CLUSTERRATIO { get; set; }

        [ReadOnly(true), Category("Common")]
        public string AVGPARTITION_CLUSTERFACTOR { get; set; }

        [ReadOnly(true), Category("Common")]
        public string AVGPARTITION_PAGE_FETCH_PAIRS { get; set; }

        [Category("Common"), ReadOnly(true)]
        public string PCTPAGESSAVED { get; set; }

        [ReadOnly(true), Category("Common")]
        public string DATAPARTITION_CLUSTERFACTOR { get; set; }

        [ReadOnly(true), Category("Common")]
        public string INDCARD { get; set; }

        [Category("Common"), ReadOnly(true)]
        public string AVGLEAFKEYSIZE { get; set; }

        [ReadOnly(true), Category("Common")]
        public string AVGNLEAFKEYSIZE { get; set; }

        [ReadOnly(true), Category("Common")]
        public string OS_PTR_SIZE { get; set; }

        /// <summary>
        /// The name is used as it stands. Renaming it would change the label shown in the grid and
        /// any code that binds by property name.
        /// </summary>
        [ReadOnly(true), Category("Common")]
        public string COLLECTSTATISTCS { get; set; }

        [ReadOnly(true), Category("Common")]
        public string DEFINER { get; set; }

        [ReadOnly(true), Category("Common")]
        public string LASTUSED { get; set; }

        /// <summary>
        /// This is the last "Common" field; new fields need both attributes to keep the same grid
        /// behaviour.
        /// </summary>
        [ReadOnly(true), Category("Common")]
        public string REMARKS { get; set; }
    }
}
