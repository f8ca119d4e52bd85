/*
 * Defines the GetProperty command with id 0 whose Name and display text are the fixed action name;
 * Clone builds a new instance and copies Id, Name, UserName and Type through the inherited
 * CopyFrom.
 */
namespace CalroVex.MercuryDeviceSupport
{
    public class MercuryGetInstrumentVersionCommand : MercuryCommand
    {
        /// <summary>
        /// constructor
        /// </summary>
        public MercuryGetInstrumentVersionCommand() : base(MercuryCommsCommonCommandId.MercuryGetInstrumentVersionCommand, InstrumentCommandType.GetProperty, MercuryCommonAction.MercuryGetInstrumentVersionCommand)
        {
        }

        /// <summary>
        /// clone
        /// </summary>
        /// <returns>a clone of this object</returns>
        public override object Clone()
        {
            // NotifyCommunicationsFailure and IgnoreList are not copied, so the clone gets the
            // constructor defaults: true and an empty list.
            MercuryGetInstrumentVersionCommand command = new MercuryGetInstrumentVersionCommand();
            command.CopyFrom(this);

            return command;
        }

        /// <summary>
        /// display override
        /// </summary>
        /// <returns>string to display</returns>
        public override string ToString()
        {
            return MercuryCommonAction.MercuryGetInstrumentVersionCommand;
        }
    }
}
