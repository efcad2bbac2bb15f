using Selbera.Domain.Thermology;
namespace Selbera.Comm.Devices.PCB.Data
{
}
