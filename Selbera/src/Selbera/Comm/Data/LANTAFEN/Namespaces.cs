// Namespaces that only 016 (LANTAFEN) names in using directives; they hold no type the code uses.
namespace Selbera.Comm.Application { }
namespace Selbera.Comm.Data.Commander { }
namespace Selbera.Comm.Data.ETF { }
namespace Selbera.Comm.Data.SE { }
namespace Selbera.Comm.Data.SW { }
namespace Selbera.Comm.Data.TF { }
