/*
 * Registers the five common Mercury commands in a CommandDefinitions catalogue and prints which
 * command keys a Viewer and a Master connection may send. For every definition it then builds an
 * InstrumentCommand from cloned parameters, writes its wire bytes to memory, prints them as hex
 * and logs a SendCommand event to standard output. Finally it clones the get-system-time response
 * template and fills it from the hex in the first argument, or from SampleReply when none is
 * given, printing the parsed time or the read error.
 */
using System;
using System.Collections.Generic;
using System.IO;
using CalroVex.MercuryDeviceSupport;

namespace CalroVex.MercuryDeviceSupport.Example
{
    /// <summary>
    /// A caller's part: registers the common commands, builds and logs each one with its wire bytes,
    /// then reads a system-time reply given as hex (a built-in sample when no argument is given).
    /// </summary>
    public static class Program
    {
        /// <summary>
        /// Sixteen bytes, read as eight little-endian 16-bit time fields; RecordTests parses the
        /// same bytes.
        /// </summary>
        private const string SampleReply = "EA070C0001000E0009001E0005007B00";

        public static void Main(string[] args)
        {
            // GetCommandKeys returns keys in this registration order. Only get-system-time carries
            // a response template, so GetResponse yields null for the other four.
            var definitions = new CommandDefinitions
            {
                new CommandDefinitionBase(InstrumentCommandType.GetProperty, MercuryCommonAction.MercuryPingConnectionCommand, new MercuryPingConnectionCommand(), null, MercuryCommsCommonCommandId.MercuryPingConnectionCommand),
                new CommandDefinitionBase(InstrumentCommandType.GetProperty, MercuryCommonAction.MercuryGetSystemTimeCommand, new MercuryGetSystemTimeCommand(), new MercuryGetSystemTimeResponse(), MercuryCommsCommonCommandId.MercuryGetSystemTimeCommand),
                new CommandDefinitionBase(InstrumentCommandType.GetProperty, MercuryCommonAction.MercuryGetInstrumentVersionCommand, new MercuryGetInstrumentVersionCommand(), null, MercuryCommsCommonCommandId.MercuryGetInstrumentVersionCommand),
                new CommandDefinitionBase(InstrumentCommandType.Action, MercuryCommonAction.MercurySetSystemTimeCommand, new MercurySetSystemTimeCommand(), null, MercuryCommsCommonCommandId.MercurySetSystemTimeCommand),
                new CommandDefinitionBase(InstrumentCommandType.Action, MercuryCommonAction.MercurySetCombinedSystemTimeCommand, new MercurySetCombinedSystemTimeCommand(), null, MercuryCommsCommonCommandId.MercurySetCombinedSystemTimeCommand),
            };

            // The Action definitions are built without a ConnectAs level, so they are listed for
            // Master but not for Viewer; the Viewer line holds only the three GetProperty keys.
            foreach (var connectAs in new[] { ConnectAs.Viewer, ConnectAs.Master })
            {
                var keys = new List<string>(definitions.GetCommandKeys(InstrumentCommandType.GetProperty, connectAs));
                keys.AddRange(definitions.GetCommandKeys(InstrumentCommandType.Action, connectAs));
                Console.WriteLine("{0} may send: {1}", connectAs, string.Join(", ", keys));
            }

            var log = new CommsEventLog(new StreamWriter(Console.OpenStandardOutput()));
            foreach (var definition in definitions)
            {
                // GetParameters hands back a clone, so the catalogue's template stays unchanged,
                // and each new InstrumentCommand takes the next sequence number.
                var command = new InstrumentCommand(definition.CommandKey, definition.CommandType, definitions.GetParameters(definition.CommandType, definition.CommandKey));
                var bytes = new MemoryStream();
                // Disposing the writer also closes the MemoryStream, but ToArray still works on a
                // closed MemoryStream.
                using (var writer = new BinaryWriter(bytes))
                {
                    MercuryInstrumentItemBinaryWriter.WriteToInstrument(command.Parameters, writer);
                }
                Console.WriteLine("{0}: [{1}]", command.OutDescription, Convert.ToHexString(bytes.ToArray()));
                log.Add(new CommsEventItem
                {
                    Time = DateTime.Now,
                    Event = CommsEventCategory.SendCommand,
                    Result = CommsEventResult.Ok,
                    SequenceNumber = command.SequenceNumber,
                    Description = command.CommandKey,
                });
            }

            var reply = definitions.GetResponse(InstrumentCommandType.GetProperty, MercuryCommonAction.MercuryGetSystemTimeCommand);
            Exception exception;
            // Bad hex makes Convert.FromHexString throw before FromBinary runs. A short byte list
            // instead makes FromBinary return false and set exception.
            if (reply.FromBinary(new List<byte>(Convert.FromHexString(args.Length > 0 ? args[0] : SampleReply)), reply.Version, out exception))
            {
                Console.WriteLine("System time reply: {0}", reply);
            }
            else
            {
                Console.WriteLine("System time reply not read: {0}", exception.Message);
            }
        }
    }
}
