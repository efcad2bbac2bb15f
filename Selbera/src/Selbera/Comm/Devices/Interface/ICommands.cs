using System;

namespace Selbera.Comm.Devices.Interface
{
    /// <summary>
    /// Base of the PCB command catalogue (PCBBase.Command*): each catalogue class builds its
    /// CommandDescriptors from the Parameters given to it.
    /// </summary>
    public abstract class ICommands
    {
        protected ICommands(params object[] parameters)
        {
            Parameters = parameters;
        }

        /// <summary>The values a set command puts into its command text.</summary>
        public object[] Parameters { get; set; }
    }

    /// <summary>
    /// One command of the catalogue: its text, how its reply is turned into a value, how many
    /// parameters it takes and how they are turned into text.
    /// </summary>
    public class CommandDescriptor
    {
        public CommandDescriptor(string commandString, Func<string[], object> outputConvert, int expectedParameterCount = 0, Func<object[], string[]> inputConvert = null)
        {
            CommandString = commandString;
            OutputConvert = outputConvert;
            ExpectedParameterCount = expectedParameterCount;
            InputConvert = inputConvert;
        }

        public string CommandString { get; private set; }
        public Func<string[], object> OutputConvert { get; private set; }
        public int ExpectedParameterCount { get; private set; }
        public Func<object[], string[]> InputConvert { get; private set; }
    }
}
