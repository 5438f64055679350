// Stand-in for the GeneXus .NET runtime: namespaces that src/ names in its usings and uses nothing of.
// An empty namespace does not reach another assembly, so each holds one internal placeholder.
namespace GeneXus.Cryptography { internal class Unused { } }
namespace GeneXus.XML { internal class Unused { } }
namespace GeneXus.Encryption { internal class Unused { } }
namespace GeneXus.Http { internal class Unused { } }
namespace GeneXus.Http.Client { internal class Unused { } }
namespace GeneXus.Http.Server { internal class Unused { } }
namespace GeneXus.Mail { internal class Unused { } }
namespace GeneXus.Mail.Model { internal class Unused { } }
namespace System.Web.Services { internal class Unused { } }
