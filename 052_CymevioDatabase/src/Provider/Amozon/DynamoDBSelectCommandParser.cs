/*
 * Parses a SELECT-style command for DynamoDB into key conditions, a filter and a projection.
 * PreParse clears the condition list and registers three keywords with the base parser. PostParse
 * then reads each keyword's value back, turns the KeyConditions text into KeyCondition objects,
 * and stores Filter and Projection as raw text. PostParse appends to the list that PreParse
 * creates, so PreParse must run first on every parse.
 */
namespace Cymevio.Database.Provider.Amozon
{
    using System;
    using System.Collections.Generic;
    using System.IO;
    using System.Text;
    using System.Web;
    using Cymevio.Common.XmlClient;
    using Cymevio.Database.Provider.Data.Common;
    using WordPressSharp;
    internal class DynamoDBSelectCommandParser:ParseSelectSql
    {


        private List<KeyCondition> _options;
        public List<KeyCondition> KeyConditions
        {
            get
            {
                return this._options;
            }
            set
            {
                this._options = value;
            }
        }

        public string Filter { get; set; }
        public string Projection { get; set; }
        public string ExpressionAttributeNames { get; set; }

        public class KeyCondition
        {
            public string KeyName { get; set; }
            public string KeyValue { get; set; }
            public string KeyType { get; set; }
        }


        public override void PreParse(string sql)
        {
            // Recreating the list keeps conditions from an earlier parse from accumulating.
            this.KeyConditions = new List<KeyCondition>();
            this.ReqisterQueryKeyWord("KeyConditions",true);
            this.ReqisterQueryKeyWord("Filter",true);
            this.ReqisterQueryKeyWord("Projection", true);
        }

        public override void PostParse(string cmd)
        {
            string keyconditions = this.GetQueryValue(" KeyConditions",true);

            // Conditions are comma-separated name=value pairs, so "Id = 5, Name = 'Bob'" yields
            // two conditions.
            string[] keyitems = keyconditions.Split(',');
            foreach (string keyitem in keyitems)
            {
                string[] keyvaluepair = keyitem.Split('=');
                // Items without '=' are skipped, and text after a second '=' is ignored.
                if (keyvaluepair.Length > 1)
                {
                    string keyname = keyvaluepair[0].Trim();
                    string keyval = keyvaluepair[1].Trim();

                    string[] keyvaluepairextend = keyname.Split(':');
                    string fieldname = keyvaluepairextend.Length > 1 ? keyvaluepairextend[0].Trim() : keyname;
                    string fieldtype = keyvaluepairextend.Length > 1 ? keyvaluepairextend[1].Trim() : "String";

                    // Any type written after ':' is replaced here. A leading quote selects the
                    // string label and anything else selects Number, so 'Bob' becomes a string and
                    // 5 a Number.
                    if (keyval.StartsWith("'"))
                    {
                        fieldtype = "Strign";
                    }
                    else
                    {
                        fieldtype = "Number";
                    }
                    // Quotes are stripped only after the type check, so 'Bob' is stored as Bob.
                    keyval = keyval.Trim('\'');

                    
                    KeyCondition kc = new KeyCondition();
                    kc.KeyName = fieldname;
                    kc.KeyType = fieldtype;
                    kc.KeyValue = keyval;
                    this.KeyConditions.Add(kc);
                }
            }

            // Filter and Projection are kept unparsed.
            this.Filter = this.GetQueryValue(" Filter", true);
            this.Projection = this.GetQueryValue(" Projection", true);

        }

        public override string GetSample()
        {
              StringBuilder sb = new System.Text.StringBuilder();
              sb.AppendLine("SELECT *  FROM Employee ");
              sb.AppendLine("Path /3");
              return sb.ToString();
        }
    }
}
