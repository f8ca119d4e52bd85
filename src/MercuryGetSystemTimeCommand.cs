namespace CalroVex.MercuryDeviceSupport
{
    /// <summary>
    /// MercuryGetSystemTimeCommand command
    /// </summary>
    ///  NOTE: Command Code 1....
    ///  
    ///  NOTE2: This is a good example of the difference between the Mercury
    ///  IDD code that uses the argument for self identification (e.g., no uint32
    ///  subcommand identiication which, in most cases, is redundant) and the 
    ///  Diamond idd.Def.Commands class, which requires an identification at the
    ///  Action and Action parameter level, which, in most cases doubly redundant.
    public class MercuryGetSystemTimeCommand : MercuryCommand
    {
        /// <summary>
        /// constructor
        /// </summary>
        public MercuryGetSystemTimeCommand() : base(MercuryCommsCommonCommandId.MercuryGetSystemTimeCommand, InstrumentCommandType.GetProperty, MercuryCommonAction.MercuryGetSystemTimeCommand)
        {
        }

        /// <summary>
        /// clone
        /// </summary>
        /// <returns>a clone of this object</returns>
        public override object Clone()
        {
            MercuryGetSystemTimeCommand command = new MercuryGetSystemTimeCommand();
            // The command has no fields beyond the base ones, so this copy is complete.
            command.CopyFrom(this);

            return command;
        }
    }
}
