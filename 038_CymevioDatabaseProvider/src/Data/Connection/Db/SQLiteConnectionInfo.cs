/*
 * Converts SQLite connection settings to and from a semicolon-separated connection string.
 * ToConnectionString reads these fields plus the inherited DatabaseFile and Password and stores
 * the result in ConnectionString. FromConnectionString splits the text and looks up each key
 * through SqlUtil.GetValue.
 */
namespace Cymevio.Database.Provider.Data.Connection.Db
{
    using System;

    using Cymevio.Database.Provider.Util;

    public class SQLiteConnectionInfo : DbConnectionInfo
    {
        #region Fields

        /// <summary>
        ///     If enabled, the BLOB of GUID will be saved and read in binary format, by default it is disabled (False).
        /// </summary>
        public bool BinaryGUID;

        /// <summary>
        ///     Set UTF16 encoding if True.
        /// </summary>
        public bool UseUTF16Encoding;

        /// <summary>
        ///     PageSize.
        /// </summary>
        public int PageSize = 1024;

        /// <summary>
        ///     PageCount.
        /// </summary>
        public int PageCount = 5000;

        /// <summary>
        ///     CacheSize.
        /// </summary>
        public int CacheSize = 2000;

        #endregion

        #region Constructors and Destructors

        public SQLiteConnectionInfo()
        { }

        #endregion

        #region Public Methods and Operators

        public override void ToConnectionString()
        {
            // With DatabaseFile "a.db" and the defaults, this gives "Data Source=a.db;Page
            // Size=1024;Cache Size=2000;Max Page Count=5000;Pooling=True;FailIfMissing=False;".
            var s = string.Format(
                "Data Source={0};Page Size={1};Cache Size={2};Max Page Count={3};Pooling=True;FailIfMissing=False;",
                DatabaseFile, PageSize, CacheSize, PageCount);
            // A password entry is added only when Password differs from the empty string.
            if (Password != "")
            {
                s += "Password=" + Password + ";";
            }
            if (UseUTF16Encoding)
            {
                s += "UseUTF16Encoding=True;";
            }

            // BinaryGUID is always written out, while UseUTF16Encoding appears only when true.
            if (BinaryGUID)
            {
                s += "BinaryGUID=True;";
            }
            else
            {
                s += "BinaryGUID=False;";
            }

            ConnectionString = s;
        }

        public override void FromConnectionString(string conStr)
        {
            var strings = conStr.Split(new[] { ';' }, StringSplitOptions.RemoveEmptyEntries);
            DatabaseFile = SqlUtil.GetValue("Data Source", strings);
            // If the key is missing or not a number, TryParse sets the field to 0 and does not
            // keep the default.
            int.TryParse(SqlUtil.GetValue("Page Size", strings), out PageSize);
            int.TryParse(SqlUtil.GetValue("Cache Size", strings), out CacheSize);
            int.TryParse(SqlUtil.GetValue("Max Page Count", strings), out PageCount);
            Password = SqlUtil.GetValue("Password", strings);
            var tmp = SqlUtil.GetValue("UseUTF16Encoding", strings);
            // This only ever turns UseUTF16Encoding on, so an earlier true value survives a string
            // without it. BinaryGUID, below, is always reassigned.
            if (tmp.Equals("true", StringComparison.OrdinalIgnoreCase))
            {
                UseUTF16Encoding = true;
            }
            tmp = SqlUtil.GetValue("BinaryGUID", strings);
            BinaryGUID = tmp.Equals("true", StringComparison.OrdinalIgnoreCase);
        }

        #endregion
    }
}
