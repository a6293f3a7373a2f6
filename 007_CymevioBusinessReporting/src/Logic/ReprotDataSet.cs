/*
 * A DataSet that turns off constraint checking when it is constructed.
 */
using System.Data;


namespace Cymevio.Business.Reporting.Logic
{
    public class ReprotDataSet : DataSet
    {
        public ReprotDataSet()
        {
            this.EnforceConstraints = false;
        }
    }
}
