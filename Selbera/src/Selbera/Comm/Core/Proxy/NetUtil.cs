/*
 * Turns the first field of a device reply into an IPAddress, first trimming whitespace and then
 * any surrounding double quotes.
 */
using System;
using System.Net;

namespace Selbera.Comm.Core.Proxy
{
    public static class NetUtil
    {
        /// <summary>An IPv4/IPv6 address reply (quotes allowed).</summary>
        public static bool ParseIPAddress(string[] returnValue, out IPAddress result)
        {
            return IPAddress.TryParse(returnValue[0].Trim().Trim('"'), out result);
        }
    }
}
