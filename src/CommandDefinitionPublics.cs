using System;
using System.Collections.Generic;
using CalroVex.CommonComponents.General;

namespace CalroVex.MercuryDeviceSupport
{
    /// <summary>
    /// Result of a communcation session between the client and the instrument - returned as a result of
    /// calls to Instrument.Request and Instrument.SendCommand.
    /// </summary>
    public enum InstrumentCommandResult
    {
        Ok,
        FailedCommsBusy,
        FailedNak,
        FailedException,
        FailedDisconnect,
        FailedResponseTimeout,
        FailedResponseErrorCode,
        FailedResponseDeserializeException,
    }
      
    /// <summary>
    /// Result of an attempt to connect (or the use of the COM support) to an instrument.
    /// Returned via exception event attached to ProtocolLayer.
    /// </summary>
    public enum InstrumentConnectResult
    {
        Ok,
        FailedCommsBusy,
        FailedException,
        FailedLoginResponseTimeout
    }

    public enum InstrumentConnectionState
    {
        NotConnected,
        Connecting,
        Connected,
        Disconnected,
        DisconnectedWarning,
        DisconnectedError
    }

    /// <summary>
    /// Action or parameter.
    /// </summary>
    public enum InstrumentCommandType
    {
        /// <summary>
        /// None marks items such as statuses that are neither an action nor a property request.
        /// </summary>
        None = -1,
        Action = 0,
        GetProperty = 1,
    }

  /// <summary>
    /// Most fundamental interface for an IDD.
    /// </summary>
    public interface IInstrumentItem : ICloneable, IDeepCopyableFrom
    {
        /// <summary>
        /// If IsCommonIDD is true, this item is common to all instruments (Not Mercury only), so
        /// the client may need to convert and rehost it to be sent to the actual instrument.
        /// </summary>
        bool IsCommonIDD { get; }
        /// <summary>
        /// Versioned items use the instrumentVersion overloads below; the constraints overloads
        /// serve items without version checks.
        /// </summary>
        int Version { get; }
        bool IsVersioned { get; }

        // All instrument items have an id and corresponding name.
        uint Id { get; set; }
        string Name { get; set; }

        // Command, Property or Status
        InstrumentCommandType Type { get; set; }

        // The byte-array serialized length of this item.
        int Length { get; }

        // Fundamental - mechanism to copy into and out of a byte array.
        // for externalization or transmission over communications or stream.
        // Typically - Mercury only items do not have version checks 
        // by using the 'instrumentVersion = -1' parameter,
        // and instead just call the basic methods.
        // Versioned IDD's that use version checking can
        // call the methods with the 'InstrumentItemPersistenceContraints'
        // parameter.

        // Version-less Instrument Item methods.
        List<byte> ToBinary(InstrumentItemPersistenceContraints constraints);
        bool FromBinary(List<byte> message, InstrumentItemPersistenceContraints constraints, out Exception exception);
        bool ToFile(string filename, InstrumentItemPersistenceContraints constraints, out Exception exception);
        void ToStream(System.IO.Stream filestream, InstrumentItemPersistenceContraints constraints);
        bool FromFile(string filename, InstrumentItemPersistenceContraints constraints, out Exception exception);
        bool FromStream(System.IO.Stream filestream, InstrumentItemPersistenceContraints constraints, out Exception exception);

        // Versioned Instrument Item methods.
        List<byte> ToBinary(int instrumentVersion);
        bool FromBinary(List<byte> message, int instrumentVersion, out Exception exception);
        bool ToFile(string filename, int instrumentVersion, out Exception exception);
        void ToStream(System.IO.Stream filestream, int instrumentVersion);
        bool FromFile(string filename, int instrumentVersion, out Exception exception);
        bool FromStream(System.IO.Stream filestream, int instrumentVersion, out Exception exception);

        // This is the core parameter mechanism that is used by all of the higher level items to expose
        // simpler parameters to the program that let it simply access the expected parameters.
        // The parameter mechanism will provide a marshall for these values into correct fields in 
        // the core instrument items.
        List<String> Parms { get; }
        /// <summary>
        /// Reads and writes a named parameter from Parms as a float, whatever the field's
        /// underlying type.
        /// </summary>
        float this[String index] { get; set; }
    }

    /// <summary>
    /// Can be cast to from an Item returned by Instrument.GetStatus(), and provides a mechanism to access the saved
    /// communications log.
    /// </summary>
    public interface IMercuryInstrumentCommsLog
    {
        int Count { get; }
    }

    /// <summary>
    /// Mercury commands can be cast to from an item returned by GetCommand (i.e. ((IMercuryCommand)Instrument.GetCommand().NotifyCommunicationsFailure...
    /// </summary>
    public interface IMercuryCommand
    {
        /// <summary>
        /// true == display a dialog box reporting failure of this command to be sent to or acknowledged by the instrument.
        /// false = don't display a dialog box reporting failure of this command to be sent to or acknowledged by the instrument.
        /// </summary>
        bool NotifyCommunicationsFailure { get; set; }

        /// <summary>
        /// Ignore the communications result of this command if the result returned by the instrumentis found in the list.
        /// </summary>
        List<UInt32> IgnoreList { get; set; }
    }

    /// <summary>
    /// Mercury statuses can be cast to from an item returned by GetStatus.
    /// </summary>
    public interface IMercuryStatus
    {
    }
}
