namespace CalroVex.MercuryDeviceSupport 
{
    /// <summary>
    /// MercuryPingConnectionCommand command
    /// </summary>
    ///  NOTE: Command Code 15....
    ///  
    ///  NOTE2: This is a good example of the difference between the Mercury
    ///  IDD code that uses the argument for self identification (e.g., no uint32
    ///  subcommand identiication which, in most cases, is redundant) and the 
    ///  Diamond idd.Def.Commands class, which requires an identification at the
    ///  Action and Action parameter level, which, in most cases doubly redundant.
    public class MercuryPingConnectionCommand : MercuryCommand
    {
        /// <summary>
        /// constructor
        /// </summary>
        public MercuryPingConnectionCommand() : base(MercuryCommsCommonCommandId.MercuryPingConnectionCommand, InstrumentCommandType.GetProperty, MercuryCommonAction.MercuryPingConnectionCommand)
        {
        }

        /// <summary>
        /// display override
        /// </summary>
        /// <returns>string to display</returns>
        public override string ToString()
        {
            // Returns the fixed command name rather than UserName.
            return MercuryCommonAction.MercuryPingConnectionCommand;
        }

        /// <summary>
        /// clone
        /// </summary>
        /// <returns>a clone of this object</returns>
        public override object Clone()
        {
            MercuryPingConnectionCommand command = new MercuryPingConnectionCommand();
            // No extra fields, so the base copy clones it fully.
            command.CopyFrom(this);

            return command;
        }
    }
}
