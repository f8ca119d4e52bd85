namespace CalroVex.MercuryDeviceSupport
{
    /// <summary>
    /// Whether a command has Succeeded or failed.
    /// </summary>
    public enum CommsEventResult
    {
        Ok,
        Failed
    }

    /// <summary>
    /// Reason for a Logged communications event.
    /// </summary>
    public enum CommsEventCategory
    {
        Connect,
        Disconnect,
        Login,
        SendCommand,
        ResponseReceived,
        StatusReceived,
        AsyncException,
    }
}
