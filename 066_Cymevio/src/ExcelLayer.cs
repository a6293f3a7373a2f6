/*
 * Opens an Excel workbook with the Jet OLE DB provider and loads the rows of one sheet or range
 * where IsActive equals 1 into a DataTable. Any exception returns null.
 */
using System;
using System.Data;
using System.Data.OleDb;

public class ExcelLayer
{
    public static DataTable GetDataTable(string FileName, string TableName)
    {
        try
        {
            DataSet ds = new DataSet();
            OleDbConnection oCon = new OleDbConnection(
            "Provider=Microsoft.Jet.OLEDB.4.0; Data Source=" + FileName + "; Extended Properties=Excel 8.0;");
            oCon.Open();

            OleDbCommand oCmd = new OleDbCommand(
            "SELECT * FROM [" + TableName.Replace("]", "]]") + "] where IsActive = 1", oCon);
            OleDbDataAdapter oDa = new OleDbDataAdapter();
            oDa.SelectCommand = oCmd;
            oDa.Fill(ds);
            oCon.Close();
            return ds.Tables[0];
        }
        catch (Exception ex)
        { }

        return null;
    }
}
