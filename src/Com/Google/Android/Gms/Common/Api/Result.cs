/*
 * Contract for an API result that reports its completion Status.
 */
using Stores.Helpers;

namespace Com.Google.Android.Gms.Common.Api
{
	public interface Result
	{
		Status getStatus();
	}
}
