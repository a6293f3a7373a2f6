/*
 * Holds the settings for a Google Analytics data source and converts them to and from a
 * semicolon-separated key/value string. Init splits the string on ';' and pulls each named key out
 * into the matching property. ToString rebuilds the string through ConnectionStringBuilder and
 * stores it in the inherited ConnectionString before returning it. Both constructors fix
 * DatabaseName and Host to the same values.
 */
using System;
using Cymevio.Base;
using Cymevio.Database.Provider.Util;

namespace Cymevio.Database.Objects.Connection {
    public class GoogleServicesConnectionString : DbConnectionString {

        /// <summary>
        /// Analytics is the only member and, as value 0, also the default of _ServiceType, so
        /// ServiceTypeName reads "Analytics" before anything is set.
        /// </summary>
        public enum GoogleService {
            Analytics
        }

        string url = "http://www.google.com/";
        string websiteCode = string.Empty;
        string _AuthenticationFile = string.Empty;
        string _Dimensions = string.Empty;
        string _Metrics = string.Empty;
        string filter = string.Empty;

        GoogleService _ServiceType;

        public GoogleServicesConnectionString() {
            this.DatabaseName = "Analytics";
            this.Host = "google.com/analytics";
        }

        public GoogleServicesConnectionString(string connstr) {
            this.DatabaseName = "Analytics";
            this.Host = "google.com/analytics";
            // Init runs after the fixed defaults and never assigns DatabaseName or Host, so those
            // keep the values set just above.
            Init(connstr);
        }

        #region Properties

        public string ServiceTypeName {
            get { return ServiceType.ToString(); }
            // Enum.Parse is case-sensitive here and throws for null, an empty string or any name
            // other than "Analytics".
            set { ServiceType = (GoogleService)Enum.Parse(typeof(GoogleService), value); }
        }

        public GoogleService ServiceType {
            get { return _ServiceType; }
            set { _ServiceType = value; }
        }

        public string Url {
            get { return url; }
            set { url = value; }
        }

        public string KeyFilePath {
            get { return _AuthenticationFile; }
            set { _AuthenticationFile = value; }
        }

        public string Metrics {
            get { return _Metrics; }
            set { _Metrics = value; }
        }

        public string Dimensions {
            get { return _Dimensions; }
            set { _Dimensions = value; }
        }

        public string WebSiteCode {
            get { return websiteCode; }
            set { websiteCode = value; }
        }


        public string Filter {
            get { return filter; }
            set { filter = value; }
        }

        #endregion Properties

        /// <summary>
        /// Besides returning the text, this overwrites the inherited ConnectionString, so that
        /// property only matches the current settings after a call here.
        /// </summary>
        public override string ToString() {

            ConnectionStringBuilder cts = new ConnectionStringBuilder();
            cts.Add("WebSiteCode", WebSiteCode);
            cts.Add("KeyFilePath", KeyFilePath);
            cts.Add("Authentication", Authentication.ToString());
            cts.Add("Username", Username);
            cts.Add("Password", Password);
            cts.Add("Metrics", Metrics);
            cts.Add("Dimensions", Dimensions);
            cts.Add("Filter", Filter);
            cts.Add("ServiceName", ServiceTypeName);
            ConnectionString = cts.ToString();

            return ConnectionString;
        }

        /// <summary>
        /// A null connStr throws at Split, and a value that itself contains ';' is cut apart, since
        /// no quoting is handled.
        /// </summary>
        public override void Init(string connStr) {

            string[] items = connStr.Split(';');

            WebSiteCode = SqlUtil.GetValue("WebSiteCode", items);
            Username = SqlUtil.GetValue("Username", items);
            Password = SqlUtil.GetValue("Password", items);
            KeyFilePath = SqlUtil.GetValue("KeyFilePath", items);
            Metrics = SqlUtil.GetValue("Metrics", items);
            Dimensions = SqlUtil.GetValue("Dimensions", items);
            Filter = SqlUtil.GetValue("Filter", items);
            // This goes through the parsing setter, so an unrecognized service name makes Init
            // throw after the earlier properties are already assigned.
            ServiceTypeName = SqlUtil.GetValue("ServiceName", items);

        }

    }
}
