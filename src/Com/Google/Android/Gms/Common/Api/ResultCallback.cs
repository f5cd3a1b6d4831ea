/*
 * Receives a completed Result of type R through onResult.
 */
using Stores.Helpers;

namespace Com.Google.Android.Gms.Common.Api
{
	public interface ResultCallback<R> where R : Result
	{
	
		void onResult(R arg_Result_1);
	}
}
