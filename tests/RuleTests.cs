/*
 * Checks the rules that tie settings together, the command-line checks and the failures at
 * start-up. Most tests run the CLI through Cli and use AssertFails, which compares the exit code
 * and, when given, the stderr message. After a refused command, a test rereads State to show the
 * file was left unchanged. The last test calls ICPSCMDUtil.ServiceHelper directly, to show it
 * throws before any service is reached.
 */
using System;
using System.Collections.Generic;
using KillerService;
using UIUtils;
using Xunit;
using static ICPSCMDUtil.Common.Constants;
using static UIUtils.ServiceHelper;

namespace ICPSCMD.Tests
{
    /// <summary>
    /// The rules between settings, the checks on the command line and the start's error paths.
    /// </summary>
    public class RuleTests
    {
        /// <summary>
        /// The exit code is compared as an int. A null message skips the text check, and stderr is
        /// trimmed so a trailing newline does not matter.
        /// </summary>
        internal static void AssertFails(Cli cli, string commandLine, ExitStatusCode code, string message = null)
        {
            Outcome outcome = cli.Run(commandLine);
            Assert.Equal((int)code, outcome.Code);
            if (message != null) Assert.Equal(message, outcome.Err.Trim());
        }

        [Fact]
        public void AcmNeedsMoreThanOneConnectedInterfaceAndKeepsAnEnabledPrioritization()
        {
            // Removing the second interface leaves only one connected, so turning ACM on is
            // refused.
            using (var cli = new Cli(s => s.Interfaces.RemoveAt(1)))
            {
                AssertFails(cli, "set acm on auto", ExitStatusCode.CommandFailure, SetACMNotApplicableMessage);
                Assert.False(cli.State.ACMEnabled);
            }
            using (var cli = new Cli(s => s.PrioritizationEnabled = true))
            {
                // Prioritization is already on, so turning ACM on prints no warning.
                Assert.Equal(CmdSuccessful, cli.Value("set acm on auto"));
                Assert.Equal(CmdSuccessful, cli.Value("set acm off"));
                Assert.False(cli.State.ACMEnabled);
            }
        }

        [Fact]
        public void PrioritizationOffSwitchesAcmOff()
        {
            using (var cli = new Cli(s => s.ACMEnabled = s.PrioritizationEnabled = true))
            {
                // Turning prioritization off while ACM is on also turns ACM off, with a warning. A
                // second call, with both already off, succeeds without any warning.
                Assert.Equal(CmdSuccessful + "\nWarning: " + SetPrioOffDisableACM, cli.Value("set prioritization off"));
                Assert.False(cli.State.ACMEnabled || cli.State.PrioritizationEnabled);
                Assert.Equal(CmdSuccessful, cli.Value("set prioritization off"));
            }
        }

        [Fact]
        public void BoostingAModeResetsManualAcmToAuto()
        {
            using (var cli = new Cli(s => { s.ACMEnabled = true; s.ACMMode = MyMultiInterfaceMode.Manual; }))
            {
                // Boosting the default mode keeps ACM in Manual, but boosting any other mode
                // switches it to Auto with a warning.
                Assert.Equal(CmdSuccessful, cli.Value("set prioritization on default"));
                Assert.Equal("Manual", cli.Value("get acm"));
                Assert.Equal(CmdSuccessful + "\nWarning: " + SetPrioritizationACMAutoWarningMessage, cli.Value("set prioritization on videoandvoice"));
                Assert.Equal("Auto", cli.Value("get acm"));
            }
        }

        [Fact]
        public void GamesNeedDisplayGames()
        {
            using (var cli = new Cli(s => s.DisplayGames = false))
            {
                // The games mode is refused while displaygames is off, and prioritization stays
                // off.
                AssertFails(cli, "set prioritization on games", ExitStatusCode.CommandFailure, SetPrioritizationDGVNonVProMessage);
                Assert.False(cli.State.PrioritizationEnabled);
            }
            using (var cli = new Cli(s => { s.PrioritizationEnabled = true; s.PrioritizationMode = ModeID.MODE_GAMES; }))
            {
                // The reverse also holds: displaygames cannot be turned off while games is the
                // boosted mode.
                AssertFails(cli, "set displaygames off", ExitStatusCode.CommandFailure, SetDisableDGPrioGamesExceptionMessage);
                Assert.True(cli.State.DisplayGames);
            }
        }

        [Fact]
        public void HiddenGamesLeaveTheGamesCategoryOut()
        {
            using (var cli = new Cli(s =>
            {
                s.DisplayGames = false;
                s.ACMEnabled = true;
                s.ACMMode = MyMultiInterfaceMode.Manual;
                // The priority numbers come from config_default, so the two entries stand for the
                // games and VOIP categories.
                s.ACMPriorities = new List<MultiInterfacePriority>
                {
                    new MultiInterfacePriority { PriorityNumber = config_default[CategoryID.Games], MACAddress = "00:11:22:33:44:55" },
                    new MultiInterfacePriority { PriorityNumber = config_default[CategoryID.VOIP], MACAddress = "66:77:88:99:aa:bb" }
                };
            }))
            {
                // With displaygames off, the games entry is left out of the list, and setting a
                // games entry is refused.
                Assert.EndsWith("-\nvideoandvoice=66:77:88:99:aa:bb", cli.Value("get manualacm"));
                AssertFails(cli, "set manualacm games=00:11:22:33:44:55", ExitStatusCode.InvalidArgument);
            }
        }

        [Fact]
        public void ManualAcmSetsABoostedPrioritizationBackToDefault()
        {
            using (var cli = new Cli(s => { s.PrioritizationEnabled = true; s.PrioritizationMode = ModeID.MODE_STREAMING; }))
            {
                // A manual configuration replaces a boosted streaming mode with the default mode
                // and adds a warning. The one saved entry has the default priority number of
                // Games.
                Assert.Equal(CmdSuccessful + "\nWarning: " + SetManualACMPrioDefaultMessage, cli.Value("set manualacm games=00:11:22:33:44:55"));
                Assert.Equal(ModeID.MODE_DEFAULT, cli.State.PrioritizationMode);
                Assert.Equal(config_default[CategoryID.Games], Assert.Single(cli.State.ACMPriorities).PriorityNumber);
            }
        }

        [Fact]
        public void ManualAcmTakesKnownCategoriesAndConnectedMacs()
        {
            using (var cli = new Cli())
            {
                // An unknown category and the MAC of the disconnected wwan adapter both give
                // InvalidArgument. A pair with no "=" gives InvalidInputSyntax. None of these
                // saves anything.
                AssertFails(cli, "set manualacm email=00:11:22:33:44:55", ExitStatusCode.InvalidArgument);
                AssertFails(cli, "set manualacm downloads=cc:dd:ee:ff:00:11", ExitStatusCode.InvalidArgument);
                AssertFails(cli, "set manualacm downloads", ExitStatusCode.InvalidInputSyntax);
                Assert.Empty(cli.State.ACMPriorities);
            }
        }

        [Fact]
        public void BandwidthLimitIsRefusedWhileAutoBandwidthIsOn()
        {
            using (var cli = new Cli())
            {
                // Auto bandwidth is on in the sample, so the limit is refused and BandwidthDown
                // stays null.
                AssertFails(cli, "set bandwidthlimit 10 5", ExitStatusCode.CommandFailure, SetBandwidthLimitAutoBandwidthEnabledExceptionMessage);
                Assert.Null(cli.State.BandwidthDown);
            }
        }

        [Fact]
        public void RulesNameAKnownProcessOrDomain()
        {
            using (var cli = new Cli())
            {
                Assert.Equal(CmdSuccessful, cli.Value("set rule example.com 1 20"));
                // A name that is not a process is saved as a domain rule.
                Assert.True(Assert.Single(cli.State.Rules).IsDomain);
                AssertFails(cli, "get rule unknown.exe", ExitStatusCode.InvalidArgument);
                // A priority that is not a number gives CommandFailure rather than
                // InvalidArgument. A missing bandwidth gives NoArgument.
                AssertFails(cli, "set rule chrome.exe high 20", ExitStatusCode.CommandFailure, SetRuleExceptionMessage);
                AssertFails(cli, "set rule chrome.exe 1", ExitStatusCode.NoArgument);
                // Deleting a rule that does not exist succeeds and prints "No Rule".
                Assert.Equal("No Rule", cli.Value("del rule chrome.exe"));
            }
        }

        [Fact]
        public void VRModeIsNotOfferedInLegacyMode()
        {
            // A VRLegacyMode of 1 hides vrmode from help and makes it an unknown command.
            using (var cli = new Cli(s => s.VRLegacyMode = 1))
            {
                AssertFails(cli, "get vrmode", ExitStatusCode.InvalidCommand);
                Assert.DoesNotContain("vrmode", cli.Run("help").Out);
            }
        }

        [Fact]
        public void CommandLineIsCheckedAgainstTheCommandDefinitions()
        {
            using (var cli = new Cli())
            {
                // Each kind of fault has its own code: nothing given, an unknown verb, an unknown
                // command, a bad value, a missing argument and an extra word. "manual" is not an
                // accepted mode for set acm.
                AssertFails(cli, "", ExitStatusCode.NoArgument);
                AssertFails(cli, "bogus acm", ExitStatusCode.InvalidInputSyntax);
                AssertFails(cli, "get nosuchcommand", ExitStatusCode.InvalidCommand);
                AssertFails(cli, "get aplist everything", ExitStatusCode.InvalidArgument, "Invalid argument: everything");
                AssertFails(cli, "get connectedinterfaces", ExitStatusCode.NoArgument);
                AssertFails(cli, "get acm extra", ExitStatusCode.InvalidInputSyntax);
                AssertFails(cli, "set acm on", ExitStatusCode.NoArgument);
                AssertFails(cli, "set acm on manual", ExitStatusCode.InvalidArgument);
                AssertFails(cli, "set apselection maybe", ExitStatusCode.InvalidArgument);
                // The verb, command and value are matched regardless of case, and apselection maps
                // to KapsEnabled.
                Assert.Equal(CmdSuccessful, cli.Value("SET ApSelection OFF"));
                Assert.False(cli.State.KapsEnabled);
            }
        }

        [Fact]
        public void StartFailsWithoutServiceOrReadableRegistry()
        {
            using (var cli = new Cli(s => s.Interfaces.RemoveAt(1)))
            {
                // Without "debug", stderr holds no stack frames. A trailing "debug" adds them,
                // including the frame of SetACMSetting.
                Assert.DoesNotContain(" at ", cli.Run("set acm on auto").Err);
                Assert.Contains("at ICPSCMDUtil.ServiceHelper.SetACMSetting", cli.Run("set acm on auto debug").Err);
                cli.SetProductMode("string", "premium");
                // A ProductMode saved as a non-numeric string cannot be read and gives
                // ReadRegistryFailure.
                AssertFails(cli, "get acm", ExitStatusCode.ReadRegistryFailure);
                cli.RemoveState();
                cli.SetProductMode("int", "0");
                // With a valid mode but no state file, the CLI reports NoService with
                // KAPSNotFound.
                AssertFails(cli, "get acm", ExitStatusCode.NoService, KAPSNotFound);
            }
        }

        [Fact]
        public void ServiceHelperRefusesBeforeReachingTheService()
        {
            var helper = new ICPSCMDUtil.ServiceHelper(new KAPSHelper(), new UIUtils.ServiceHelper());
            // ThrowsAny accepts any exception type, so only each message is checked. A null ACM
            // mode, a null rule type and null helpers are each refused with their own message.
            Exception noMode = Assert.ThrowsAny<Exception>(() => helper.SetACMSetting(true, null, out bool _));
            Assert.Equal(SetACMModeRequiredMessage, noMode.Message);
            Exception noType = Assert.ThrowsAny<Exception>(() => helper.SetRule(new[] { "chrome.exe", "1", "10" }, null));
            Assert.Equal(SetRuleProcessDomainTypeExceptionMessage, noType.Message);
            var empty = new ICPSCMDUtil.ServiceHelper(null, null);
            Assert.Equal(KAPSNull, Assert.ThrowsAny<Exception>(() => empty.GetKAPSEnabled()).Message);
            Assert.Equal(ServiceHelperNull, Assert.ThrowsAny<Exception>(() => empty.GetVRMode()).Message);
        }
    }
}
