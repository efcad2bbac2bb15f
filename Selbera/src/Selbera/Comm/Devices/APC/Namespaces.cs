// Namespaces that files of 009 (APC) name in using directives and that hold no type the code uses.
// (An empty declaration is enough for a using directive. The dead using of Selbera.Comm.Devices.CDP is
// taken out of the files instead: CDP is also the name of a type the APC code names.)
namespace Selbera.Comm.Commander.Attributes { }
namespace Selbera.Comm.Commander.ConST.Request { }
namespace Selbera.Comm.Commander.figures { }
namespace Selbera.Comm.Commander.iTMS { }
namespace Selbera.Comm.Commander.xITTCP { }
namespace Selbera.Comm.Commander.Resource { }
namespace Selbera.Comm.Common.Interface { }
namespace Selbera.Comm.Communicator { }
namespace Selbera.Comm.Connector.ConST { }
namespace Selbera.Comm.Connector.ITMS { }
namespace Selbera.Comm.Connector.iTTCP { }
namespace Selbera.Comm.Connector.Others { }
namespace Selbera.Comm.Connector.Others.Alarm { }
namespace Selbera.Comm.Core.Interface { }
namespace Selbera.Comm.Device { }
namespace Selbera.Comm.Devices.SCG { }
namespace Selbera.Comm.Members { }
namespace Selbera.Domain.Common { }
namespace Selbera.Domain.Mathematics { }
