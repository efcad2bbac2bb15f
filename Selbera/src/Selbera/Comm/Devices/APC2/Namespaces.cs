// Namespaces that files of 011 (APC2) name in using directives and that hold no type the code uses.
// (An empty declaration is enough for a using directive. Dead usings of namespaces under
// Selbera.Comm.Devices whose last name is also a type or namespace the device code names, CDP, DPSEX,
// Domain, are taken out of the files instead.)
namespace Selbera.COMM.Devices.Wrapper { }
namespace Selbera.Comm.AddtlCore { }
namespace Selbera.Comm.Common.Interface { }
namespace Selbera.Comm.Core.Processing { }
namespace Selbera.Comm.Core.Profiles { }
namespace Selbera.Comm.Data.APC2Data { }
namespace Selbera.Comm.Data.CDP.Controllers { }
namespace Selbera.Comm.Data.CDP.Devices { }
namespace Selbera.Comm.Data.CDP.Devices.DC206 { }
namespace Selbera.Comm.Data.Common.ChartData { }
namespace Selbera.Comm.Data.PPI { }
namespace Selbera.Comm.Data.Rs232 { }
namespace Selbera.Comm.Devices.APC2.Data.Item.Price { }
namespace Selbera.Comm.Devices.APC2.Data.Item.Total { }
namespace Selbera.Comm.Devices.APC2.Task.AMFlow { }
namespace Selbera.Comm.Devices.APC2.Task.Serialization.Gauges { }
namespace Selbera.Comm.Devices.APC2.Task.Serialization.Range { }
namespace Selbera.Comm.Devices.APC2.Task.Serialization.Report { }
namespace Selbera.Comm.Devices.APC2.Task.Serialization.Standard { }
namespace Selbera.Comm.Devices.APC2.Task.Serialization.Tolerance { }
namespace Selbera.Comm.HartProtocol.Command6 { }
namespace Selbera.Comm.HartProtocol.Commons { }
namespace Selbera.Comm.HartProtocol.Enums { }
namespace Selbera.Comm.HartProtocol.Events { }
namespace Selbera.Comm.HartProtocol.Interface { }
namespace Selbera.Comm.HartProtocol.Services { }
namespace Selbera.Comm.SPI { }
namespace Selbera.Domain.DataConfig { }
namespace Selbera.Domain.PhysicalUnitManagement { }
namespace Selbera.Domain.Tasks.Serialization { }
namespace Selbera.Domain.Tasks.Types { }
namespace Selbera.IO.USB.APC2Pipes { }
namespace Selbera.IO.USB.Pipes { }
namespace Selbera.Utility.RegionCulture { }
