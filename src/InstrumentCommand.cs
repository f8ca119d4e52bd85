using System;
using System.Threading;

namespace CalroVex.MercuryDeviceSupport
{
    /// <summary>
    /// A single command instance sent to an instrument, carrying its parameters, response, result
    /// and a sequence number.
    /// </summary>
    public class InstrumentCommand
    {
        /// <summary>
        /// Shared by every instance so sequence numbers increase across the whole process.
        /// </summary>
        static int _commandNumber;

        /// <summary>
        /// The instrument command "name"
        /// </summary>
        public string CommandKey { get; protected set; }

        /// <summary>
        /// The instrument command type (Action, GetProperty, SetProperty)
        /// </summary>
        public InstrumentCommandType CommandType { get; protected set; }

        /// <summary>
        /// The command parameters 
        /// </summary>
        public IInstrumentItem Parameters { get; protected set; }

        /// <summary>
        /// The command response 
        /// </summary>
        public IInstrumentItem Response { get; set; }

        /// <summary>
        /// The result of the command execution (Ok or one of the Failed results)
        /// </summary>
        public InstrumentCommandResult Result { get; set;}

        /// <summary>
        /// The exception at the root of the CommandResult if it is an exception result (maybe null)
        /// </summary>
        public Exception   Exception { get; set;}

        /// <summary>
        /// The sequence number of the command, will be unique for all instrument commands.  It rolls
        /// around at UInt32.MaxValue.
        /// </summary>
        /// NOTE: This may be significant if debugging an instrument command communication issue.
        public uint SequenceNumber { get; set; }

        /// <summary>
        /// The error code associated with the command result (useful for debugging)
        /// </summary>
        public uint ErrorCode { get; set; }

        /// <summary>
        ///  The Timeout to wait for a response
        /// </summary>
        public int Timeout { get; set; }

        /// <summary>
        /// The command Subcommand Id to set the command or 
        /// data in the instrument command.
        /// </summary>
        /// 
        /// NOTE: While this value can and will change in the 
        /// overall instrument command flow it is important to
        /// know that:
        ///   1)  As command is submitted to the IInstrument command processor
        ///   
        ///       commandProcessor.RegisterCommand(); 
        ///       
        ///       This is probably the Subcommand Id that is passed as part of 
        ///       command definition see idd.MercuryDef.Commands.Abstracts.cs,
        ///       in a common command definition.
        ///       
        ///   2) In the command network transport extended modules it is normally
        ///   replaced with the:
        ///       parms.Id
        ///       
        /// NOTE2: Change from internal to public because command 
        /// builders (Transport.Serial+X) need to (and can be)
        /// changed within extension 
        public uint SubCommandId { get; set; }

        /// <summary>
        /// constructor
        /// </summary>
        /// <param name="commandKey">the command key</param>
        /// <param name="commandType">the command type</param>
        /// <param name="parameters">the parameters</param>
        public InstrumentCommand(string commandKey, InstrumentCommandType commandType, IInstrumentItem parameters)
        {
            // Only null is rejected here, so an empty key is accepted, unlike
            // CommandDefinitionBase.
            CommonComponents.General.CheckParameter.ForNull(commandKey);
            CheckParameterHelper.ForBadInstrumentCommandType(commandType);

            CommandKey = commandKey;
            CommandType = commandType;
            Parameters = parameters;
            Response = null;
            // A new command starts as Ok until execution sets another result.
            Result = InstrumentCommandResult.Ok;
            // parameters must be non-null; its Id becomes the starting subcommand id.
            SubCommandId = parameters.Id;
            // Interlocked keeps numbers distinct across threads; casting the wrapped int to uint
            // makes the sequence roll over at UInt32.MaxValue back to 0.
            SequenceNumber = (uint)Interlocked.Increment(ref _commandNumber);
        }

        /// <summary>
        ///  string description for output
        /// </summary>
        public string OutDescription
        {
            get
            {
                return String.Format("{0} {1} {2}",
                            CommandType, 
                            CommandKey, 
                            (Parameters != null ? Parameters.ToString() : String.Empty));
            }
        }
    }
}
