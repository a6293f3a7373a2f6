/*
 * Names the stages and outcomes an operation can report, numbered explicitly from 0 to 6.
 */
namespace Cymevio.Database.Shared.Database
{
    public enum Status
    {
        Started = 0,
        Continue = 1,
        Finished = 2,       
        FinishedWithError = 3,
        FinishedWithSuccess = 4,        
        Error = 5,
        Cancel = 6
    }

}
