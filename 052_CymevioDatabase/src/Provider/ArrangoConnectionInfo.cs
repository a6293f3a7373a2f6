/*
 * Holds the settings for reaching an ArangoDB server. The constructor fills in a local URL and
 * credentials, and Init reads the identifier type from a connection string by splitting it into
 * tokens and parsing the named value into the client enum.
 */
using Cymevio.Database.Objects.Connection;
using Cymevio.Database.Provider.Util;
using System;

namespace Cymevio.Database.Provider
{
    /// <summary>
    /// Represents a Connection info for an Arango database.
    /// </summary>
    public class ArrangoConnectionInfo : DbConnectionString
    {
        private ArangoDB.Client.DatabaseSharedSetting dbsset = new ArangoDB.Client.DatabaseSharedSetting();

        public string Url { get; set; } = "";

        /// <summary>
        /// Stays Handle unless Init finds a non-empty IdentifierType value that parses.
        /// </summary>
        public ArangoDB.Client.IdentifierType IdentifierType { get; set; } = ArangoDB.Client.IdentifierType.Handle;

        public ArrangoConnectionInfo() : base()
        {
            Url = "http://127.0.0.1:8529";
            Password = "test";
            Username = "root";
            Database = "test";
        }

        /// <summary>
        /// Represents a string prepresenting the connection string
        /// </summary>
        /// <returns></returns>
        public override string ToString()
        {
            // Returns the base class's connection string, not Url.
            return ConnectionString;
        }

        /// <summary>
        /// Reads the identifier type from the given connection string.
        /// </summary>
        public override void Init(string conStr)
        {
            string[] strarr = SqlUtil.SplitToTokens(conStr);
            string IdentifierType = SqlUtil.GetValue("IdentifierType", strarr);

            // The raw value goes into the base key-value store before parsing, so it is recorded
            // even if parsing later fails.
            base.Add("IdentifierType", IdentifierType);

            try
            {
                if (IdentifierType != string.Empty)
                {
                    // Enum.Parse here is case-sensitive; an unknown name throws, the empty catch
                    // absorbs it, and the previous value stays.
                    this.IdentifierType = (ArangoDB.Client.IdentifierType)Enum.Parse(typeof(ArangoDB.Client.IdentifierType), IdentifierType);
                }
            }
            catch (Exception)
            {
            }
        }
    }
}
