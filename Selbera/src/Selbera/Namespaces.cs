// Namespaces that files of the device parts name in using directives but that hold no type the code uses.
namespace Selbera.Comm.Devices.Interface.HPC { }
