using System.Collections.Generic;

namespace SampleServerCommunicationClient.Bo
{
    public class ResponseStatus
    {
        // (int)ServerConstants.ResponceStatusCodes -> message
        public Dictionary<int, string> info;
    }
}
