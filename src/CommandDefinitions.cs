/*
 * Holds the command definitions the client knows about and answers lookups on them by command type
 * plus either a string key or a numeric sub-command id. Each public getter first validates its
 * arguments through the check helpers, then goes through one of the two Find overloads and reads a
 * field of the matching definition. Parameter and response templates are handed out as clones
 * rather than as the stored instances. The key-based Find fails on an unknown key itself, while
 * the id-based Find returns null and leaves the check to its callers.
 */
using System;
using System.Collections.Generic;
using CalroVex.CommonComponents.General;

namespace CalroVex.MercuryDeviceSupport
{
    /// <summary>
    /// Not a command per se, but simply holds information about the command message that can be sent to the 
    /// instrument. This is a simple class that helps to simplify and organize the sharing of common information about Commands and
    /// Statuses.
    /// </summary>
    public class CommandDefinitions : List<CommandDefinitionBase>
    {
        /// <summary>
        /// Filters by both type and access level. A command is listed when its RequiredLevel is at
        /// or below connectedAs in ConnectAs order, so Master sees Viewer and Master commands but
        /// not Engineering ones. Returns an empty list, not null, when nothing matches.
        /// </summary>
        public List<String> GetCommandKeys(InstrumentCommandType commandType,ConnectAs connectedAs)
        {
            CheckParameterHelper.ForBadInstrumentCommandType(commandType);
            CheckParameterHelper.ForBadConnectAs(connectedAs);
            var commands = new List<String>();
            foreach (var command in this)
            {
                if (command.CommandType == commandType && connectedAs >= command.RequiredLevel)
                {
                    commands.Add(command.CommandKey);
                }
            }

            return commands;
        }

        public IInstrumentItem GetParameters(InstrumentCommandType commandType, string commandKey)
        {
            CheckParameterHelper.ForBadInstrumentCommandType(commandType);
            CheckParameter.ForNullOrEmpty(commandKey);
            // An unknown key fails inside Find before Clone runs.
            return Find(commandType, commandKey).CommandParameters.Clone() as IInstrumentItem;
        }

        public IInstrumentItem GetResponse(InstrumentCommandType commandType, string commandKey)
        {
            CheckParameterHelper.ForBadInstrumentCommandType(commandType);
            CheckParameter.ForNullOrEmpty(commandKey);
            var found = Find(commandType, commandKey);
            // A null result here means the definition has no response template; an unknown key has
            // already failed inside Find, so the two cases stay distinct for the caller.
            if (found.CommandResponse != null)
            {
                return found.CommandResponse.Clone() as IInstrumentItem;
            }

            return null;
        }

        /// <summary>
        /// Like the key overload, an unknown sub-command id fails the null check with the type and
        /// id in its message.
        /// </summary>
        public IInstrumentItem GetResponse(InstrumentCommandType commandType, uint subCommandId)
        {
            CheckParameterHelper.ForBadInstrumentCommandType(commandType);
            var found = Find(commandType, subCommandId);
            CheckParameter.ForNull(found, string.Format("Unknown command type and sub-command id {0} {1}", commandType, subCommandId));
            if (found.CommandResponse != null)
            {
                return found.CommandResponse.Clone() as IInstrumentItem;
            }

            return null;
        }

        public uint GetSubCommandNumber(InstrumentCommandType commandType,string commandKey)
        {
            CheckParameterHelper.ForBadInstrumentCommandType(commandType);
            CheckParameter.ForNullOrEmpty(commandKey);
            return Find(commandType, commandKey).SubCommandId;
        }

        public int GetResponseTimeout(InstrumentCommandType commandType, string commandKey)
        {
            CheckParameterHelper.ForBadInstrumentCommandType(commandType);
            CheckParameter.ForNullOrEmpty(commandKey);
            return Find(commandType, commandKey).ResponseTimeout;
        }

        public int GetResponseTimeout(InstrumentCommandType commandType, uint subCommandId)
        {
            CheckParameterHelper.ForBadInstrumentCommandType(commandType);
            // An unknown sub-command id fails the null check here as well.
            var found = Find(commandType, subCommandId);
            CheckParameter.ForNull(found, string.Format("Unknown command type and sub-command id {0} {1}", commandType, subCommandId));
            return found.ResponseTimeout;
        }

        public CommandDefinitionBase Find(InstrumentCommandType commandType, string commandKey)
        {
            // List.Find returns the first match, so if two definitions share a type and key, the
            // one added earlier wins.
            CommandDefinitionBase found = Find((CommandDefinitionBase a)=>
            {
                return (a.CommandType == commandType && a.CommandKey == commandKey);
            });

            CheckParameter.ForNull(found, string.Format("Unknown command type and key {0} {1}", commandType, commandKey));
            
            return found;
        }

        /// <summary>
        /// Unlike the key overload, this returns null for an unknown type and id, so callers must
        /// check the result, as the sub-command GetResponse and GetResponseTimeout overloads do.
        /// </summary>
        public CommandDefinitionBase Find(InstrumentCommandType commandType, uint subCommandId)
        {
            return Find((CommandDefinitionBase a) =>
            {
                return (a.CommandType == commandType && a.SubCommandId == subCommandId);
            });
        }
    }
}
