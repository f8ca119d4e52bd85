using System;
using System.Collections.Generic;
using System.Linq;
using CalroVex.CommonComponents.General;

namespace CalroVex.MercuryDeviceSupport
{
    public class StatusDefinitionBase
    {
        public string StatusKey { get; protected set; }
        public uint SubCommandNumber { get; protected set; }
        public IInstrumentItem Item { get; protected set; }
        public bool IsProperty { get; protected set; }
        public StatusDefinitionBase(string statusKey, IInstrumentItem item, uint subCommandNumber, bool isProperty)
        {
            CheckParameter.ForNullOrEmpty(statusKey);
            CheckParameter.ForNull(item);
            StatusKey = statusKey;
            Item = item;
            SubCommandNumber = subCommandNumber;
            IsProperty = isProperty;
        }
    }

    /// <summary>
    /// Not a command per se, but simply holds information about the status message that can be sent back from the
    /// instrument. This is a simple class that helps to simplify and organize the sharing of common information about Commands and
    /// Statuses.
    /// </summary>
    public class StatusDefinitions : List<StatusDefinitionBase>
    {
        public List<String> GetPropertyKeys()
        {
            var keys = new List<String>();
            // Iterates over a snapshot, so changes made to the list while it is being walked do
            // not break the loop.
            foreach (var item in new List<StatusDefinitionBase>(this))
            {
                if (item.IsProperty)
                {
                    keys.Add(item.StatusKey);
                }
            }

            return keys;
        }

        /// <summary>
        /// When several definitions match, the last one wins; a definition with SubCommandNumber
        /// uint.MaxValue is matched on its item's Id instead.
        /// </summary>
        public StatusDefinitionBase Find(uint subCommandNumber)
        {
            StatusDefinitionBase found = null;
            foreach (var item in new List<StatusDefinitionBase>(this))
            {
                if (item.SubCommandNumber == uint.MaxValue)
                {
                    // Compare against the id instead of the subCommandnumber.
                    if (item.Item.Id == subCommandNumber)
                    {
                        found = item;
                    }
                }
                else if (item.SubCommandNumber == subCommandNumber)
                {
                    found = item;
                }
            }

            if (found != null)
            {
                return found;
            }

            // Never returns null; an unmatched number yields an UnknownStatusDefinition carrying
            // that number.
            return new UnknownStatusDefinition(subCommandNumber);
        }
    }
}
