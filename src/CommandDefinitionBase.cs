using System;

namespace CalroVex.MercuryDeviceSupport
{
    /// <summary>
    /// Command definition class that defines the properties of an instrument command
    /// that are shared by all instrument populations.  Specific properties are supplied
    /// by console specific classes.  For example, a set of application light command definitions
    /// is used for both Pyris and Diamond instrument consoles.  Specific command definitions
    /// for commands that are specific to a particular instrument are provided by instrument
    /// specific classes.
    /// </summary>
    public class CommandDefinitionBase
    {
        /// <summary>
        /// 100 seconds, assuming the timeout is in milliseconds.
        /// </summary>
        private const int StandardResponseTimeout = 1000 * 100;

        /// <summary>
        /// property to retreive the command type
        /// </summary>
        public InstrumentCommandType CommandType
        {
            get;
            protected set;
        }
    
        /// <summary>
        /// property to retrieve the command key
        /// </summary>
        public string CommandKey
        {
            get;
            protected set;
        }

        /// <summary>
        /// property to retreive the command data item
        /// </summary>
        public IInstrumentItem CommandParameters
        {
            get;
            protected set;
        }

        /// <summary>
        /// property to retreive the response data item
        /// </summary>
        public IInstrumentItem CommandResponse
        {
            get;
            protected set;
        }

        /// <summary>
        /// property the the command response timeout
        /// </summary>
        public int ResponseTimeout
        {
            get;
            set;
        }

        /// <summary>
        /// property for the command required access level
        /// </summary>
        public ConnectAs RequiredLevel
        {
            get;
            protected set;
        }

        /// <summary>
        /// property for the command subcommand id
        /// </summary>
        public uint SubCommandId
        {
            get;
            protected set;
        }

        /// <summary>
        /// constructor
        /// </summary>
        /// <param name="commandType">the command type</param>
        /// <param name="commandKey">the command key</param>
        /// <param name="commandParameters">the parameters</param>
        /// <param name="commandResponse">the response</param>
        /// <param name="subCommandId">subcommand id</param>
        /// <param name="responseTimeout">command response timeout</param>
        public CommandDefinitionBase(InstrumentCommandType commandType, string commandKey, IInstrumentItem commandParameters, IInstrumentItem commandResponse, uint subCommandId, int responseTimeout = Int32.MaxValue)
            : this(commandType, commandKey, commandParameters, commandResponse, subCommandId, commandType == InstrumentCommandType.GetProperty ? ConnectAs.Viewer : ConnectAs.Master, responseTimeout)
        {
        }

        /// <summary>
        /// constructor
        /// </summary>
        /// <param name="commandType">the command type</param>
        /// <param name="commandKey">the command key</param>
        /// <param name="commandParameters">the parameters</param>
        /// <param name="commandResponse">the response</param>
        /// <param name="subCommandId">subcommand id</param>
        /// <param name="requiredLevel">the required access level</param>
        /// <param name="responseTimeout">command response timeout</param>
        public CommandDefinitionBase(InstrumentCommandType commandType, string commandKey, IInstrumentItem commandParameters, IInstrumentItem commandResponse, uint subCommandId, ConnectAs requiredLevel, int responseTimeout = Int32.MaxValue)
        {
            // The type and key are validated before any property is set, so a bad call leaves no
            // partly built object.
            CheckParameterHelper.ForBadInstrumentCommandType(commandType);

            CommonComponents.General.CheckParameter.ForNullOrEmpty(commandKey);

            CommandType = commandType;
            CommandKey = commandKey;
            // This value is always overwritten below by the responseTimeout argument, whose
            // default is Int32.MaxValue.
            ResponseTimeout = StandardResponseTimeout;
            CommandParameters = commandParameters;
            CommandResponse = commandResponse;
            SubCommandId = subCommandId;
            RequiredLevel = requiredLevel;
            ResponseTimeout = responseTimeout;

            // If the subcommand id passed in is the default then use the command parameters id
            // for the subcommand id, this is the case for top level commands, not subcommands.
            if (subCommandId == UInt32.MaxValue)
            {
                SubCommandId = CommandParameters.Id;
            }
        }

        /// <summary>
        /// display override
        /// </summary>
        /// <returns>string to display</returns>
        public override string ToString()
        {
            // For example a key "Ping" with subcommand 15 displays as "Ping: 15".
            return CommandKey + ": " + SubCommandId.ToString();
        }
    }
}
