namespace CalroVex.MercuryDeviceSupport
{
    /// <summary>
    /// Enum range checks shared by the command and command definition classes, each accepting the
    /// inclusive span between the first and last named values.
    /// </summary>
    public static class CheckParameterHelper
    {
        public static void ForBadInstrumentCommandType(InstrumentCommandType commandType)
        {
            // The bounds are the lowest and highest InstrumentCommandType values, so adding a
            // value outside them breaks this check.
            CommonComponents.General.CheckParameter.ForOutOfRange((int)commandType, (int)InstrumentCommandType.None, (int)InstrumentCommandType.GetProperty);
        }
        public static void ForBadConnectAs(ConnectAs connectAs)
        {
            // Only values from Viewer through Engineering pass; a new level must stay inside
            // this span.
            CommonComponents.General.CheckParameter.ForOutOfRange((int)connectAs, (int)ConnectAs.Viewer, (int)ConnectAs.Engineering);
        }
        public static void ForBadInstrumentCommandResult(InstrumentCommandResult commandResult)
        {
            // Ok and FailedResponseDeserializeException are the ends of the accepted range for command results.
            CommonComponents.General.CheckParameter.ForOutOfRange((int)commandResult, (int)InstrumentCommandResult.Ok, (int)InstrumentCommandResult.FailedResponseDeserializeException);
        }
    }
}
