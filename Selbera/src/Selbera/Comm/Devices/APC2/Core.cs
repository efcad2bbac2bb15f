// Selbera.Comm.Devices.APC2.Core: the request and response names that 011's data files alias
// (using Request = ...Core.Request; using Response = ...Core.Response;) without using them.
namespace Selbera.Comm.Devices.APC2.Core
{
    public class Request
    {
    }

    public class Response
    {
    }
}
