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
namespace torlaRia.Tools { }
namespace torlaRia.Main.MyUserControl { }
namespace torlaRia.Main.MyButtonFrm { }
namespace torlaRia.Main.Base.ViewObject { }
namespace torlaRia.Main.SupportParameter { }
namespace torlaRia.Drawing { }
