/*
 * Request lifecycle states, including two error kinds, and one request type.
 */
namespace Communications
{
	public enum RequestStatus
	{
		Initialize,
		Connecting,
		Timeout,
		ERROR_FATAL,
		ERROR_UNKNOWN,
		Done
	}

	public enum RequestType
	{
		General
	}
}
