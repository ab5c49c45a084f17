/*
 * Callback contract that receives a completed result of a Result-derived type.
 */
using UnityEngine;

namespace Com.Google.Android.Gms.Common.Api
{
	public interface ResultCallback<in R> where R : Result
	{
		void onResult(R arg_Result_1);
	}
}
