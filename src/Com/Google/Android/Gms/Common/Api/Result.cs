using UnityEngine;

namespace Com.Google.Android.Gms.Common.Api
{
	/// <summary>
	/// Result is a generic Google Play Services API result.
	/// </summary>
	public interface Result
	{
		/// <summary>
		/// Get the status for this result.
		/// </summary>
		Status getStatus();
	}
}
