using System.Collections.Generic;

namespace SampleServerCommunicationClient.Bo
{
    public class FinalServerResponse
    {
        public ServerResponseData ServerResponse;

        // Each value is itself JSON (e.g. "ResponseStatus" holds a ResponseStatus).
        public class ServerResponseData
        {
            public Dictionary<string, string> Response;
        }
    }
}
