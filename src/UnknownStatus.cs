using CalroVex.CommonComponents.General;

namespace CalroVex.MercuryDeviceSupport
{
    /// <summary>
    /// Not really a real status message, since ununsed ids don't receive a status. But used to craft one for unknown
    /// ids. such as when the client is connected to a different version of the instrument that has statuses, commands
    /// or properties not defined in the latest version of the client.
    /// </summary>
    public class UnknownStatus : InstrumentItemBase
    {
        /// <summary>
        /// Carries only an id, so Clone rebuilds it from Id alone.
        /// </summary>
        public UnknownStatus(uint id) : base(id)
        { }
        public override object Clone()
        {
            return new UnknownStatus(Id);
        }
    }

    /// <summary>
    /// Used when an unknown status is received.
    /// </summary>
    public class UnknownStatusDefinition : StatusDefinitionBase
    {
        /// <summary>
        /// Uses the id as the sub-command number and marks it as not a property, so it never
        /// appears in GetPropertyKeys.
        /// </summary>
        public UnknownStatusDefinition(uint id) : base("UNKNOWNSTATUS", new UnknownStatus(id), id, false) { }
    }
}
