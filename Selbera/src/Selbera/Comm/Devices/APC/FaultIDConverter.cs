/*
 * Maps the code field of a ConST device error reply to an English description, held in one static
 * dictionary.
 */
using System;
using System.Collections.Generic;

namespace Selbera.Comm.Commander.ConST
{
    /// <summary>
    /// The error codes a ConST device reports ("&lt;address&gt;:E:&lt;CMD&gt;:&lt;code&gt;") with their descriptions.
    /// </summary>
    public static class FaultIDConverter
    {
        /// <summary>
        /// Keys are the code text as the reply carries it, so "01" matches but "1" does not; other
        /// codes have no entry.
        /// </summary>
        private static readonly Dictionary<string, string> _faultDictionary = new Dictionary<string, string>
        {
            { "01", "Unknown command" },
            { "02", "Wrong number of parameters" },
            { "03", "Parameter out of range" },
            { "04", "Illegal parameter value" },
            { "05", "Not possible in the present state" }
        };

        /// <summary>
        /// Each call returns the same static instance, so a change made through it is seen by every
        /// caller.
        /// </summary>
        public static Dictionary<string, string> FaultDictionary
        {
            get { return _faultDictionary; }
        }
    }
}
