/*
 * Swaps the request factory so replies are parsed as JSON into ResultType rather than returned as
 * raw text.
 */
namespace Communications
{
    public class JsonCommunication : TextCommunication
    {
        protected override RequestBase CreateRequest()
        {
            JsonRequest request = new JsonRequest(ResultType);
            return request;
        }
    }
}
