// Namespaces that 006's files name in using directives but that hold none of the types those files use:
// declared empty, so that the using lines compile.
namespace Common { }
namespace Common.Utility { }
namespace Selbera.Comm.Request { }
namespace Selbera.Comm.ATCInfo { }
namespace Selbera.Comm.HPC { }
namespace Selbera.Domain.Device { }
namespace LanguageControl { }
namespace Selbera.Comm.Devices.Apc2 { }
namespace Selbera.Domain.BusinessObject.UnitPressure { }
namespace Aspose.Cells.Charts { }
namespace Aspose.Cells.Rendering { }
namespace Selbera.Comm.Resource { }
namespace Selbera.Domain.Collector { }
namespace torlaRia.Main.View { }
