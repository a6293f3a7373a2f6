/*
 * Splits a binding such as "{Orders.Total}" into dtTableName Orders and dtColumName Total; empty
 * input changes neither field, and input without a dot leaves dtColumName as it was.
 */
using System;
using Cymevio.Common.Framework.Services;

namespace Cymevio.Business.Editing.Data
{      
    public class BindingExpressionParser
    {
        public string dtTableName;
        public string dtColumName = "";

        public void Parse(string dtbinding)
        {

            if (dtbinding == string.Empty)
                return;

             dtbinding = dtbinding.Trim('{');
            dtbinding = dtbinding.Trim('}');

            string[] tokens = dtbinding.Split('.');
            dtTableName = tokens[0];
            if(tokens.Length>1)
                dtColumName = tokens[1];

        }



    }
}
