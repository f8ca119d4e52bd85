/*
 * Defines the base for Mercury status items, the string keys that name the known status types, and
 * the action status that is returned as the response to an action command. An action status takes
 * its id from the command's id with one byte replaced by the action-status range value, and its
 * name from the command's name.
 */
using System;
using System.Collections.Generic;
using CalroVex.CommonComponents.General;

namespace CalroVex.MercuryDeviceSupport
{
    /// <summary>
    /// List of status.
    /// </summary>
    public abstract class MercuryStatus : InstrumentItemBase, IMercuryStatus
    {
        /// <summary>
        /// Selects bits 16 to 23 of an id, the byte that MercuryActionStatus clears before adding
        /// ACTION_STATUS_RANGE_ID.
        /// </summary>
        public static uint TYPE_RANGE_MASK = 0x00FF0000;                               // Only the two low-order bytes of type id ranges are used to make FM Types Ids.
        
        public static uint ACTION_STATUS_RANGE_ID = 0x00040000;                      // Action status responses.

        public const string MercurySyslogNotification = "MercurySyslogNotificationStatus";
        public const string MercuryProcedureStatus = "MercuryProcedureStatus";
        public const string MercuryDataFileStatus = "MercuryDataFileStatus";
        public const string MercuryRealTimeSignalsStatus = "MercuryRealTimeSignalsStatus";
        public const string MercuryGDMShortStatus = "MercuryGDMShortStatus";
        public const string MercuryGDMControlStatus = "MercuryGDMControlStatus";
        public const string MercuryGDMDiagnosticStatus = "MercuryGDMDiagnosticStatus";
        public const string MercuryASStatus = "MercuryASStatus";
        public const string MercuryGDMSampleFlowStatus = "MercuryGDMSampleFlowStatus";
        public const string MercuryGDMPurgeFlowStatus = "MercuryGDMPurgeFlowStatus";
        public const string MercuryBlendingGDMControlStatus = "MercuryBlendingGDMControlStatus";
        public const string MercuryBlendingGDMDiagnosticStatus = "MercuryBlendingGDMDiagnosticStatus";
        public const string MercuryGDMCriticalDataStatus = "MercuryGDMCriticalDataStatus";
        public const string MercuryCortexHeartbeatStatus = "MercuryCortexHeartbeatStatus";
        public const string MercuryAutoSamplerHeartbeatStatus = "MercuryAutoSamplerHeartbeatStatus";
        public const string MercuryGDMHeartbeatStatus = "MercuryGDMHeartbeatStatus";
        public const string MercuryFEPHeartbeatStatus = "MercuryFEPHeartbeatStatus";
        public const string MercuryFCMHeartbeatStatus = "MercuryFCMHeartbeatStatus";
        public const string MercuryLNPHeartbeatStatus = "MercuryLNPHeartbeatStatus";
        public const string MercuryPCUHeartbeatStatus = "MercuryPCUHeartbeatStatus";


        protected MercuryStatus(uint id) : base(id) { }
        /// <summary>
        /// This overload passes type None and the given name to the base; the id-only overload
        /// leaves them to InstrumentItemBase.
        /// </summary>
        protected MercuryStatus(uint id, string name) : base(id, InstrumentCommandType.None, name) { }

    }

    /// <summary>
    /// Action Status.
    /// </summary>
    public class MercuryActionStatus : MercuryStatus // Sent back as the "responsedata" for an Action.
    {
        private MercuryCommand _command;
        public MercuryCommand Command { get => _command; private set { _command = value; } }
        /// <summary>
        /// The command must not be null, since its Id and Name are read in the base call. Example:
        /// id 0x00010005 masks to 0x00000005, then ORs to 0x00040005, named ACTION_STATUS: plus the
        /// command name.
        /// </summary>
        public MercuryActionStatus( MercuryCommand command ) : base(( command.Id & ~TYPE_RANGE_MASK ) | ACTION_STATUS_RANGE_ID, string.Format("ACTION_STATUS:{0}", command.Name))
        { 
            Command = command;
        }
        public override object Clone()
        {
            // The clone gets the same command reference and rebuilds id and name from it before
            // CopyFrom copies the base state.
            var c = new MercuryActionStatus( _command );
            c.CopyFrom(this);
            return c;
        }
    }
}
