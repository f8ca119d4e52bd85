using System;
using System.IO;
using System.Collections.Generic;

namespace CalroVex.MercuryDeviceSupport
{
    /// <summary>
    /// class for all mercury commands
    /// </summary>
    public abstract class MercuryCommand : InstrumentItemBase, IMercuryCommand
    {
        /// communications messages
        public bool NotifyCommunicationsFailure { get; set; }

        /// list of user allowed to see communications failures.
        /// the list contains Mercury "user levels" as defined in idd.MercuryDef.Commands: UserLevel
        /// the user levels are mapped to Diamond levels in the transaction layer, but for 
        /// now all command codes are defined as Mercury user levels
        public List<uint> IgnoreList { get; set; }

        /// <summary>
        /// constructor 
        /// </summary>
        /// <param name="id">command subcommand id</param>
        /// <param name="type">command type</param>
        /// <param name="name">instrument command name</param>
        protected MercuryCommand(uint id, InstrumentCommandType type, string name = null)
            : base(id, type, name)
        {
            // Failures are reported by default and no user level is ignored.
            NotifyCommunicationsFailure = true;
            IgnoreList = new List<uint>();
        }

        /// <summary>
        /// override for ReadFromBinary to be sure no one calls it.
        /// </summary>
        /// <param name="reader">the binary reader to use to read the data from binary to class memebers</param>
        /// <param name="instrumentVersion">version number of the instrument for this command</param>
        public override void ReadFromBinary(BinaryReader reader, int instrumentVersion)
        {
            // Commands are outgoing only; reading one is treated as a programming error.
            throw new Exception("ReadFromBinary should not be called on commands");
        }

        /// <summary>
        /// function to convert an error to a string - maybe looked up later in error tablesd
        /// </summary>
        /// <param name="errorCode">the error code</param>
        /// <returns>a string (empty until the instrument defines error code strings)</returns>
        public static string ErrorCodeToString(uint errorCode)
        {
            // Always empty, so callers should not rely on the text.
            return "";
        }
    }
}
