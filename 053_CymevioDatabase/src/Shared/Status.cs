/*
 * Progress states of an operation, from Started at 0 to Cancel at 6.
 */
namespace Cymevio.Database.Shared
{
    public enum Status { Started, Continue, Finished, FinishedWithError, FinishedWithSuccess, Error, Cancel };
}
