// Namespaces MainMenu.cs imports; the business objects are in SampleServerCommunicationClient.Bo.
namespace RestKit.Common { }
namespace SampleServerCommunicationClient { }
namespace SampleServerCommunicationClient.Api { }
