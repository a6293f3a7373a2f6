/*
 * Holds two private string fields, name and title, and each one starts as an empty string.
 */
namespace Reporting.Data
{
    public class ReportDefinition
    {
        #region Feilds

        string name = string.Empty;
        string title = string.Empty;

        #endregion            
    }     
}
