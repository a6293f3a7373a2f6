/*
 * Callback delegates that receive an exception, plus a typed result where one applies.
 */
using System;

namespace Cymevio.Database.Engine
{
	public delegate void RestCallBackNonQuery( Exception ex );
	public delegate void RestCallBack<T>( Exception ex, T result );
}
