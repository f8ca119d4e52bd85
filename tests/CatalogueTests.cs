/*
 * Tests the command and status catalogues. Command definitions are looked up by type and key or by
 * sub-command number, and GetCommandKeys filters them by ConnectAs level. GetParameters and
 * GetResponse return clones, while Find returns the stored definition. Empty keys and out-of-range
 * enum values are rejected. Status lookup lets the later of two matches win and falls back to an
 * unknown definition when nothing matches.
 */
using System;
using CalroVex.MercuryDeviceSupport;
using Xunit;

namespace CalroVex.MercuryDeviceSupport.Tests
{
    public class CatalogueTests
    {
        /// <summary>
        /// Registers the same five commands as the example, with two changes: get-time gets a
        /// response timeout of 500, and combined set-time is registered with
        /// MercuryCommsCommonCommandId.Default as its id, which MaxSubCommandIdTakesTheParametersId
        /// depends on.
        /// </summary>
        private static CommandDefinitions CommonCommands()
        {
            return new CommandDefinitions
            {
                new CommandDefinitionBase(InstrumentCommandType.GetProperty, MercuryCommonAction.MercuryPingConnectionCommand, new MercuryPingConnectionCommand(), null, MercuryCommsCommonCommandId.MercuryPingConnectionCommand),
                new CommandDefinitionBase(InstrumentCommandType.GetProperty, MercuryCommonAction.MercuryGetSystemTimeCommand, new MercuryGetSystemTimeCommand(), new MercuryGetSystemTimeResponse(), MercuryCommsCommonCommandId.MercuryGetSystemTimeCommand, 500),
                new CommandDefinitionBase(InstrumentCommandType.GetProperty, MercuryCommonAction.MercuryGetInstrumentVersionCommand, new MercuryGetInstrumentVersionCommand(), null, MercuryCommsCommonCommandId.MercuryGetInstrumentVersionCommand),
                new CommandDefinitionBase(InstrumentCommandType.Action, MercuryCommonAction.MercurySetSystemTimeCommand, new MercurySetSystemTimeCommand(), null, MercuryCommsCommonCommandId.MercurySetSystemTimeCommand),
                new CommandDefinitionBase(InstrumentCommandType.Action, MercuryCommonAction.MercurySetCombinedSystemTimeCommand, new MercurySetCombinedSystemTimeCommand(), null, MercuryCommsCommonCommandId.Default),
            };
        }

        [Fact]
        public void CatalogueServesTheCommonCommands()
        {
            var definitions = CommonCommands();
            var getTime = MercuryCommonAction.MercuryGetSystemTimeCommand;

            // Keys come back in registration order. Without a ConnectAs argument, GetProperty
            // definitions are open to Viewer, but Action definitions reach Master and not Viewer.
            Assert.Equal(new[] { MercuryCommonAction.MercuryPingConnectionCommand, getTime, MercuryCommonAction.MercuryGetInstrumentVersionCommand },
                definitions.GetCommandKeys(InstrumentCommandType.GetProperty, ConnectAs.Viewer));
            Assert.Empty(definitions.GetCommandKeys(InstrumentCommandType.Action, ConnectAs.Viewer));
            Assert.Equal(new[] { MercuryCommonAction.MercurySetSystemTimeCommand, MercuryCommonAction.MercurySetCombinedSystemTimeCommand },
                definitions.GetCommandKeys(InstrumentCommandType.Action, ConnectAs.Master));

            Assert.IsType<MercuryGetSystemTimeCommand>(definitions.GetParameters(InstrumentCommandType.GetProperty, getTime));
            Assert.IsType<MercuryGetSystemTimeResponse>(definitions.GetResponse(InstrumentCommandType.GetProperty, getTime));
            // Lookup by number finds the same definition as lookup by key, because get-time's
            // sub-command number is 1, as the next assertion shows.
            Assert.IsType<MercuryGetSystemTimeResponse>(definitions.GetResponse(InstrumentCommandType.GetProperty, 1u));
            Assert.Equal(1u, definitions.GetSubCommandNumber(InstrumentCommandType.GetProperty, getTime));
            // The sixth constructor argument sets the timeout, and it is reported alike through
            // the key lookup and the number lookup.
            Assert.Equal(500, definitions.GetResponseTimeout(InstrumentCommandType.GetProperty, getTime));
            Assert.Equal(500, definitions.GetResponseTimeout(InstrumentCommandType.GetProperty, 1u));
            // Find returns the stored definition instance itself, unlike GetParameters and
            // GetResponse, which hand out copies.
            Assert.Same(definitions[1], definitions.Find(InstrumentCommandType.GetProperty, getTime));
        }

        /// <summary>
        /// A definition requiring Engineering is hidden from Master but shown to Engineering, so
        /// Engineering ranks above Master in the access check.
        /// </summary>
        [Theory]
        [InlineData(ConnectAs.Master, 0)]
        [InlineData(ConnectAs.Engineering, 1)]
        public void AccessFollowsTheConnectAsOrder(ConnectAs connectAs, int seen)
        {
            var definitions = new CommandDefinitions
            {
                new CommandDefinitionBase(InstrumentCommandType.Action, "Service", new MercurySetSystemTimeCommand(), null, 1u, ConnectAs.Engineering),
            };
            Assert.Equal(seen, definitions.GetCommandKeys(InstrumentCommandType.Action, connectAs).Count);
        }

        [Fact]
        public void MaxSubCommandIdTakesTheParametersId()
        {
            // Combined set-time was registered with Default, yet the reported number is the
            // parameters' own Id, 0x00010023, which matches the command Id checked in
            // CommandTests.
            Assert.Equal(0x00010023u, CommonCommands().GetSubCommandNumber(InstrumentCommandType.Action, MercuryCommonAction.MercurySetCombinedSystemTimeCommand));
        }

        [Fact]
        public void ParametersAndResponsesComeBackAsClones()
        {
            var definitions = CommonCommands();
            var getTime = definitions[1];

            // Each call clones the stored template, so callers can change the returned object
            // without touching the catalogue.
            Assert.NotSame(getTime.CommandParameters, definitions.GetParameters(InstrumentCommandType.GetProperty, getTime.CommandKey));
            Assert.NotSame(getTime.CommandResponse, definitions.GetResponse(InstrumentCommandType.GetProperty, getTime.CommandKey));
            Assert.NotSame(getTime.CommandResponse, definitions.GetResponse(InstrumentCommandType.GetProperty, 1u));
            // Ping was registered with a null response, so GetResponse returns null instead of
            // throwing; looking up 15u also returns null.
            Assert.Null(definitions.GetResponse(InstrumentCommandType.GetProperty, MercuryCommonAction.MercuryPingConnectionCommand));
            Assert.Null(definitions.GetResponse(InstrumentCommandType.GetProperty, 15u));
        }

        [Fact]
        public void UnknownKeyThrows()
        {
            // An unknown key raises ArgumentNullException rather than a key-not-found error, and
            // its message names both the type and the key.
            var e = Assert.Throws<ArgumentNullException>(() => CommonCommands().GetParameters(InstrumentCommandType.Action, "Nothing"));
            Assert.Contains("Unknown command type and key Action Nothing", e.Message);
        }

        [Fact]
        public void BadKeyTypeOrLevelThrows()
        {
            var definitions = CommonCommands();
            // ArgumentOutOfRangeException derives from ArgumentException, so Assert.Throws checks
            // the exact type: an empty key gives the base type, and the enum values 2 and 3 give
            // the out-of-range type.
            Assert.Throws<ArgumentException>(() => definitions.GetParameters(InstrumentCommandType.Action, ""));
            Assert.Throws<ArgumentOutOfRangeException>(() => definitions.GetParameters((InstrumentCommandType)2, "Ping"));
            Assert.Throws<ArgumentOutOfRangeException>(() => definitions.GetCommandKeys(InstrumentCommandType.Action, (ConnectAs)3));
            Assert.Throws<ArgumentException>(() => new CommandDefinitionBase(InstrumentCommandType.Action, "", new MercuryPingConnectionCommand(), null, 1u));
        }

        [Fact]
        public void StatusCatalogueFindsDefinitionsAndPropertyKeys()
        {
            // The last constructor argument marks a status as a property. GetPropertyKeys returns
            // only the keys with that flag set, so "Event" is left out.
            var statuses = new StatusDefinitions
            {
                new StatusDefinitionBase("Time", new MercuryGetSystemTimeResponse(), 7u, true),
                new StatusDefinitionBase("Event", new UnknownStatus(8u), 8u, false),
            };

            Assert.Equal("Time", statuses.Find(7u).StatusKey);
            Assert.Equal(new[] { "Time" }, statuses.GetPropertyKeys());
        }

        [Fact]
        public void LastMatchingStatusWinsAndMaxMatchesTheItemId()
        {
            // Both definitions match 5. The second is registered with uint.MaxValue, yet it still
            // matches through its item's id of 5, and because it comes later, Find returns it.
            var statuses = new StatusDefinitions
            {
                new StatusDefinitionBase("First", new UnknownStatus(5u), 5u, false),
                new StatusDefinitionBase("Last", new UnknownStatus(5u), uint.MaxValue, false),
            };

            Assert.Equal("Last", statuses.Find(5u).StatusKey);
        }

        [Fact]
        public void UnmatchedStatusIsUnknown()
        {
            // An empty catalogue does not give null. Find builds an UnknownStatusDefinition keyed
            // UNKNOWNSTATUS, whose UnknownStatus item carries the requested id.
            var found = new StatusDefinitions().Find(42u);

            Assert.IsType<UnknownStatusDefinition>(found);
            Assert.Equal("UNKNOWNSTATUS", found.StatusKey);
            Assert.Equal(42u, Assert.IsType<UnknownStatus>(found.Item).Id);
        }
    }
}
