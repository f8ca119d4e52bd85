using System;
using System.Collections.Generic;
using CalroVex.CommonComponents.General;
using System.Text.RegularExpressions;

namespace CalroVex.MercuryDeviceSupport
{
    // There is no 1-1 mapping to ServiceRequest, so this is its own class.
    // When a log is received from an instrument, it is not sent to the Client over the 
    // communications pipe in its binary form. Instead, it is converted to strings, since the
    // instrument is likely not on the same machine as the client. As a result, this
    // uses strings for its info.
    public class MessageInfo : ICloneable
    {
        // Arguments used in the message.
        public List<String> MessageParameters { get; set; }
        // Log Level.
        public SystemLogLevelEnum Level { get; set; }
        // Instrument that originated this message ("CORE")
        public InstrumentIdEnum InstrumentId { get; set; }
        // Message Group (what category this belongs in).
        public string GroupIdName { get; set; }
        public uint GroupIdNumber { get; set; }
        // Message (what this log is).
        public string MessageIdName { get; set; }
        public uint MessageIdNumber { get; set; }
        // User Number of the user who triggered this message.
        public ushort UserNumber { get; set; }
        // Unique id of the message(derived from the numeric ids above) e.g. "0DF9001"
        public string UniqueId { get; set; }
        // Formatted version of the message including any arguments.
        public string FormattedMessage { get; set; }
        // Message with arguments in the same order as the parameters. e.g. "Did something unexpected{0:int}{1:float}
        public string UnFormattedMessage { get; set; }
        // Path of the help text for this message
        public string HelpMessage { get; set; }

        /// <summary>
        /// Each "{...}" placeholder in the message is recorded by its type and replaced with a
        /// positional "{n}", so "{x:int}{y:float}" becomes "{0}{1}" with parameters "int", "float".
        /// </summary>
        public MessageInfo(string message,
            SystemLogLevelEnum level,
            InstrumentIdEnum instrumentId,
            string groupIdName,
            uint groupIdNumber,
            string messageIdName,
            uint messageIdNumber,
            ushort userNumber,
            string helpMessage)
        {
            string FormattedStr = message;
            MessageParameters = new List<String>();
            // The lazy match stops at the first closing brace, so adjacent placeholders stay
            // separate matches.
            var ArgsRegexp = new Regex(@"\{.*?\}");
            var MatchedArgs = ArgsRegexp.Matches(message);
            int strIndex = 0;
            string parmIndex;
            foreach (var match in MatchedArgs)
            {
                MessageParameters.Add(GetArgumentType(match.ToString()));
                parmIndex = "{"+ strIndex.ToString() + "}";
                // Replace changes every occurrence of identical placeholder text at once, so
                // repeated identical placeholders all receive the index of the first.
                FormattedStr = FormattedStr.Replace(match.ToString(), parmIndex);
                strIndex++;
            }
            // Save given data
            FormattedMessage = FormattedStr;
            UnFormattedMessage = message;
            Level = level;
            InstrumentId = instrumentId;
            GroupIdName = groupIdName;
            GroupIdNumber = groupIdNumber;
            MessageIdNumber = messageIdNumber;
            MessageIdName = messageIdName;
            UserNumber = userNumber;
            // The id packs level in bits 24 and up, instrument in bits 20-23, group in bits 12-19
            // and message in bits 0-11; fields wider than their slot spill into the next one
            // because they are added, not masked.
            uint id = 0;
            id += Convert.ToUInt32(Level) << 24;
            id += Convert.ToUInt32(InstrumentId) << 20;
            id += groupIdNumber << 12;
            id += messageIdNumber;
            // Seven hex digits; for example MajorError(1), Dsc(1), group 3, message 5 gives
            // "1103005".
            UniqueId = string.Format("{0:X7}", id);
            HelpMessage = helpMessage;


            
        }

        public MessageInfo() { }
        /// <summary>
        /// Expects "{name:type}"; a placeholder without a colon makes args[1] throw
        /// IndexOutOfRangeException.
        /// </summary>
        public string GetArgumentType (string argument)
        {
            string[] args = argument.Split(':');
            return args[1].Replace("}", "");
        }
        public object Clone()
        {
            var clone = new MessageInfo();
            clone.CopyFrom(this);
            return clone;
        }

        public void CopyFrom(object o)
        {
            CheckParameter.ForNull(o);
            MessageInfo info = o as MessageInfo;
            CheckParameter.ForAsFailure(info);
            // The parameter list is shared by reference with the source, not duplicated.
            MessageParameters = info.MessageParameters;
            Level = info.Level;
            InstrumentId = info.InstrumentId;
            GroupIdName = info.GroupIdName;
            GroupIdNumber = info.GroupIdNumber;
            MessageIdName = info.MessageIdName;
            MessageIdNumber = info.MessageIdNumber;
            UserNumber = info.UserNumber;
            UniqueId = info.UniqueId;
            FormattedMessage = info.FormattedMessage;
            UnFormattedMessage = info.UnFormattedMessage;
            HelpMessage = info.HelpMessage;
        }
    }
}
