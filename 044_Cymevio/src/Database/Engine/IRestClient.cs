/*
 * Callback shapes for REST calls: an exception, plus a typed result.
 */
using System;

namespace Cymevio.Database.Engine
{
    public delegate void RestCallBackNonQuery(Exception ex);
    public delegate void RestCallBack<T>(Exception ex, T result);
}
