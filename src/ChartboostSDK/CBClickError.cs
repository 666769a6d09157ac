/*
 * Enumerates click errors: invalid or unrecognized URI, age gate failure, and internal error.
 */
namespace ChartboostSDK
{
		public enum CBClickError {
		UriInvalid,
		UriUnrecognized,
		AgeGateFailure,
		Internal
	}
}
