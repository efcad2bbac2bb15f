// Namespaces that 006's files name in using directives but that hold none of the types those files use:
// declared empty, so that the using lines compile.
namespace Aspose.Cells.Charts { }
namespace Aspose.Cells.Rendering { }
namespace Selbera.Comm.Resource { }
namespace Selbera.Domain.Collector { }
namespace torlaRia.Main.View { }
namespace iProfiles { }
namespace Selbera.Comm.Core.Common { }
namespace Selbera.Comm.Devices.ATCU { }
namespace Selbera.Domain.Config { }
namespace Selbera.Domain.Configuration { }
namespace Selbera.Domain.DataModel { }
namespace Selbera.Domain.DataServices { }
namespace Selbera.Domain.InstrumentDrivers { }
namespace Selbera.Domain.Repository { }
namespace torlaRia.Main.BackStage { }
namespace torlaRia.Main.Forms.Dialogs { }
namespace torlaRia.Main.Forms.SysSetting { }
namespace torlaRia.Main.Instrument.iCalibrator { }
namespace torlaRia.Main.Localization { }
namespace torlaRia.Main.ObjectModel { }
namespace torlaRia.Main.Override { }
namespace torlaRia.Main.Print { }
namespace torlaRia.Main.Ribbons { }
namespace torlaRia.Main.UserControls { }
