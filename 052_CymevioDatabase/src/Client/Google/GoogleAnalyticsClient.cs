/*
 * Runs SQL-like select statements against a Google Analytics source by turning the statement's
 * keyword block into a query object. Open reads a typed connection string, keeps its view code and
 * source, and sets fixed database type and name. GetSelectParser supplies the parser: it registers
 * seven keywords before parsing and copies their values into string properties after. GetDataTable
 * casts the parsed statement back to that parser, copies count, dimensions and date range into a
 * query, and hands it with the result table to the data client.
 */
using System;
using System.Data;
using System.Linq;
using Cymevio.Database.Engine;
using Cymevio.Database.Client.Google;
using Cymevio.Database.Objects.Connection;
using Cymevio.Database.Client.Google.Data;
using Cymevio.Database.Objects;
using Cymevio.Common.XmlClient;

namespace Cymevio.Database.Client.Google
{
    class GoogleAnalyticsClient : RestClient
    {
        GoogleAnalyticsDataClient dataClient;
        /// <summary>
        /// Holds the connection string's WebSiteCode after Open and stays empty until Open runs.
        /// </summary>
        String ViewId = "";
        public override void Open(String connstr)
        {
            // Every setting Open uses comes from this parsed object: view code, username, key-file
            // path and source.
            GoogleAnalyticsConnectionString
            connectStr = new GoogleAnalyticsConnectionString(connstr);
            DatabaseType = Cymevio.Data.Base.DatabaseType.Google;
            this.ViewId = connectStr.WebSiteCode;
            // Connect's body is empty, so this call does no work and nothing below depends on it.
            Connect( connectStr.Username, connectStr.KeyFilePath);
            this.DataSource = connectStr.Source;
            base.DataSourceProductName = "Google Analytics";
            base.DataSourceProductName = "1.0";
            // InitSchema runs after DataSource is set, but its body is empty as well.
            InitSchema();
            DatabaseName = "Analytics";
        }

        /// <summary>
        /// The getter returns this fixed text and never reads the values Open writes through base.
        /// </summary>
        public override String DataSourceProductName
        {
            get { return "Google Analytics Reporting Service"; }
        }

        public void Connect(String accountEmail, String keyFilePath)
        {

        }

        /// <summary>
        /// GetDataTable casts its parser argument to this type, so statements for this client must
        /// be parsed by the object returned here.
        /// </summary>
        public override ParseSelectSql GetSelectParser()
        {
            return new GoogleAnalyticsQueryParser();
        }

        public override void InitSchema()
        {

        }

        public override System.Data.DataTable GetDataTable(String tableName, DataTableEx result, ParseSelectSql sqlo, String sql)
        {
            // The cast below throws InvalidCastException if sqlo is any other ParseSelectSql type.
            GoogleAnalyticsQuery gq = new GoogleAnalyticsQuery();
            gq.Count = sqlo.Count;
            // Count, dimensions and dates come from the parsed statement; metrics, filters, sort
            // and segment from the parser are not passed on.
            GoogleAnalyticsQueryParser gp = (GoogleAnalyticsQueryParser)sqlo;
            gq.Dimensions = gp.Dimensions;
            gq.EndDate = gp.EndDate;
            gq.StartDate = gp.StartDate;
            // The result table and table name go to the data client along with the query built
            // above.
            return dataClient.GetDataTable(result, gq, tableName);
        }
    }

    class GoogleAnalyticsQueryParser : ParseSelectSql
    {
        /// <summary>
        /// Every field starts as an empty string, so a property read before PostParse returns empty
        /// text, not null.
        /// </summary>
        string _segment = String.Empty;
        string sort = String.Empty;
        string filters = String.Empty;
        string _StartDate = String.Empty;
        string _EndDate = String.Empty;
        string _Dimensions = String.Empty;
        string _metrics = String.Empty;

        public string Segment
        {
            get { return _segment; }
            set { _segment = value; }
        }
        public string Sort
        {
            get { return sort; }
            set { sort = value; }
        }
        public string Filters
        {
            get { return filters; }
            set { filters = value; }
        }



        public string StartDate
        {
            get
            {
                return _StartDate;
            }
            set
            {
                _StartDate = value;
            }
        }

        public string EndDate
        {
            get
            {
                return _EndDate;
            }
            set
            {
                _EndDate = value;
            }
        }

        public string Dimensions
        {
            get
            {
                return _Dimensions;
            }
            set
            {
                _Dimensions = value;
            }
        }

        public string Metrics
        {
            get
            {
                return _metrics;
            }
            set
            {
                _metrics = value;
            }
        }

        /// <summary>
        /// Registers the seven keywords that may appear in the statement's IN block; PostParse can
        /// only read keywords registered here, so this must run before parsing.
        /// </summary>
        public override void PreParse(String sql)
        {
            ReqisterQueryKeyWord("segment", false);
            ReqisterQueryKeyWord("sort", false);
            ReqisterQueryKeyWord("filters", false);
            ReqisterQueryKeyWord("dimensions", false);
            ReqisterQueryKeyWord("metrics", false);
            ReqisterQueryKeyWord("startdate", false);
            ReqisterQueryKeyWord("enddate", false);
        }
        /// <summary>
        /// Keyword names here must match those registered in PreParse, or the matching property
        /// gets no value.
        /// </summary>
        public override void PostParse(String sql)
        {
            this.Dimensions = GetQueryValue("dimensions", false);
            this.Metrics = GetQueryValue("metrics", false);
            this.Filters = GetQueryValue("filters", false);
            this.Sort = GetQueryValue("sort", false);
            this.Segment = GetQueryValue("segment", false);
            this.StartDate = GetQueryValue("startdate", false);
            this.EndDate = GetQueryValue("enddate", false);
        }

        /// <summary>
        /// Shows the expected form: a select from a table name, then an IN block with one keyword =
        /// value pair per line and comma-separated values for lists.
        /// </summary>
        public override string GetSample()
        {
            return @"
            select *  from GA  IN (
            dimensions = ga:Year, ga:Month 
            metrics = ga:Sessions, ga:PageViews, ga:SessionDuration
            filters =  ga:medium==cpa,ga:medium==cpc,ga:medium==cpm,ga:medium==cpp,ga:medium==cpv,ga:medium==ppc
            sort = ga:pageviews
            startdate  = 2007-05-01 
            enddate   =  2018-05-31 
            )
            
            ";
        }

    }
}
