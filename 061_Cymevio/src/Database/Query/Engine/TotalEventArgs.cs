/*
 * Event data for a query run: the constructor copies a status, a message and the total, success
 * and error counts into public fields that handlers read and may overwrite.
 */
using System;

namespace Cymevio.Database.Query.Engine
{
    public class TotalEventArgs : EventArgs
    {
        public string Message;
        public QueryProcessStatus Status;
        public int TotalCounter = 0;
        public int SuccessCounter = 0;
        public int ErrorCounter = 0;

        public TotalEventArgs(QueryProcessStatus status, int total, int success, int error, string msg)
        {
            Status = status;
            Message = msg;
            TotalCounter = total;
            SuccessCounter = success;
            ErrorCounter = error;
        }
    }
}
