/*
 * Runs a scripted R demo: Main takes an output service, a database provider and an R engine from
 * its parameter array and stores them in fields. It then draws three plots, each bracketed by
 * StartPlot, R evaluation, dev.off and VisualizePlot. It also queries Freight from Orders, outputs
 * the DataSet with an extra table, and passes the freights to R as doubles for the last plot.
 * Query and Output rely on those fields, so Main must set them first.
 */
using System;
using System.Collections.Generic;
using System.Linq;
using System.Text;
using System.Windows.Forms;
using RDotNet;
using System.Data;

using Cymevio.Database.Provider;

namespace Cymevio.Scripting
{
    public class ScriptEngine
    {
        #region Members

        Cymevio.Common.Framework.IOutputService iout;
        DatabaseProvider provider;
        REngine engine;

        #endregion

        /// <summary>
        /// Parameters must hold the output service, provider and engine at indices 0, 1 and 2; a
        /// wrong type throws InvalidCastException.
        /// </summary>
        public void Main(params object[] Parameters)
        {
            iout = (Cymevio.Common.Framework.IOutputService)Parameters[0];
            provider = (DatabaseProvider)Parameters[1];
            engine = (REngine)Parameters[2];

            string engineMessage = "plot(1:30)";
            iout.StartPlot(500,400);
            engine.Evaluate(engineMessage);
            // Closes the current R graphics device before the plot is visualized.
            engine.Evaluate("dev.off()");
            iout.VisualizePlot("");

            iout.StartPlot(500, 400);
            engine.Evaluate("plot(sin, -pi, 2*pi)");
            engine.Evaluate("dev.off()");
            iout.VisualizePlot("");

            DataSet ds = Query("select Freight from Orders");
            DataTable tbl = ds.Tables[0];
            // The added table has two columns and no rows and is output together with the query
            // result.
            DataTable table = new DataTable("XXX");
            table.Columns.Add("AA");
            table.Columns.Add("BB");
            ds.Tables.Add(table);

            Output(ds, "myDataSet");

            // Deferred query; Field<decimal> throws when a Freight value is not a decimal,
            // including DBNull.
            var rateRange = from order in tbl.AsEnumerable() select order.Field<decimal>("Freight");
            IEnumerable<double> myList = Cymevio.Language.Extensions.DataConverter.Convert(rateRange); 

            Output(rateRange);

            iout.StartPlot(800, 600);

            NumericVector rateVector = engine.CreateNumericVector(myList);
            // Binds the vector to the R name that the plot command below reads.
            engine.SetSymbol("freights", rateVector);

            engine.Evaluate("plot(freights, type='o', col='blue')");
            engine.Evaluate("title(main='Freights', col.main='red', font.main=8)");
            engine.Evaluate("dev.off()");
            iout.VisualizePlot("");

            engine.Evaluate("graphics.off()");
        }

        public DataSet Query(string sqlQuery) 
        {
            return provider.ExecuteSelectAsDS(sqlQuery);
        }

        /// <summary>
        /// Blocks in a modal dialog until its Close button closes it and sets isClosed.
        /// </summary>
        private void WaitForPlot()
        {
            Form myf = new Form();
            myf.StartPosition = FormStartPosition.CenterParent;
            myf.ShowInTaskbar = true;
            myf.Size = new System.Drawing.Size(350, 230);
            myf.ControlBox = false;
            myf.ShowIcon = true;
            myf.Text = "Plotting Host";
            
            Label lab = new Label();
            lab.Text = "Plotting Host Dialog";

            Button cmd1 = new Button();
            cmd1.Location = new System.Drawing.Point(80, 60);
            cmd1.Text = "Close";
            cmd1.Size = new System.Drawing.Size(120, 60);
            cmd1.Click += new EventHandler((sender, e) => { myf.Close(); isClosed = true; });

            lab.Location = new System.Drawing.Point(5, 10);
            myf.Controls.Add(lab);
            myf.Controls.Add(cmd1);

            myf.ShowDialog();
        }

        private void Output(object obj)
        {
            iout.Output(obj);
        }

        private void Output(object obj, string message)
        {
            // The output service takes the label first, then the object.
            iout.Output(message, obj);
        }

        bool isClosed = false;
    }
}
