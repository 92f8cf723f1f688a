/*
 * Runs each command of the CLI as a separate process through Cli, so every test gets a fresh copy
 * of sample-state.xml with only its own edits applied. Most tests read the sample value, set a new
 * one and read it back. Some also reread State to confirm what was saved to the file. Expected
 * texts come either from the constants in ICPSCMDUtil.Common.Constants or from literals built from
 * the sample's interfaces and access points. One failure case uses RuleTests.AssertFails, which
 * compares the exit code and the stderr text.
 */
using System.Collections.Generic;
using KillerService;
using UIUtils;
using Xunit;
using static ICPSCMDUtil.Common.Constants;
using static UIUtils.ServiceHelper;

namespace ICPSCMD.Tests
{
    /// <summary>
    /// One test a command of the help, each run as a user runs it.
    /// </summary>
    public class CommandTests
    {
        /// <summary>
        /// Each row gives a switch and the value opposite to the one it holds in the sample. The
        /// first assertion proves the sample does not already hold that value, so a set that
        /// changes nothing cannot pass.
        /// </summary>
        [Theory]
        [InlineData("apselection", "off")]
        [InlineData("notifications", "off")]
        [InlineData("betternetwork", "off")]
        [InlineData("vpnapselection", "on")]
        [InlineData("acmcorp", "on")]
        [InlineData("displaygames", "off")]
        [InlineData("enableuserchanges", "off")]
        [InlineData("autobandwidthstatus", "off")]
        [InlineData("vrmode", "on")]
        public void OnOffSettingIsSeenByTheNextGet(string command, string value)
        {
            using (var cli = new Cli())
            {
                Assert.NotEqual(value, cli.Value("get " + command));
                // For these switches set prints exactly CmdSuccessful, with no warning line.
                Assert.Equal(CmdSuccessful, cli.Value($"set {command} {value}"));
                Assert.Equal(value, cli.Value("get " + command));
            }
        }

        [Fact]
        public void AcmOnSwitchesPrioritizationOnWithAWarning()
        {
            using (var cli = new Cli())
            {
                Assert.Equal("off", cli.Value("get acm"));
                // Prioritization is off in the sample, so turning ACM on also turns prioritization
                // on. The output is the success line followed by a warning line.
                Assert.Equal(CmdSuccessful + "\nWarning: " + SetACMEnablePrioritizationWarningMessage, cli.Value("set acm on max"));
                // The mode was set as "max" but is read back capitalized, as "Max".
                Assert.Equal("Max", cli.Value("get acm"));
                Assert.True(cli.State.PrioritizationEnabled);
            }
        }

        [Fact]
        public void PrioritizationBoostsTheModeGiven()
        {
            using (var cli = new Cli())
            {
                // While prioritization is off, only its status is shown, with no mode.
                Assert.Equal("Status = off", cli.Value("get prioritization"));
                Assert.Equal(CmdSuccessful, cli.Value("set prioritization on streaming"));
                Assert.Equal("Status = on, Mode = streaming", cli.Value("get prioritization"));
            }
        }

        [Fact]
        public void ManualAcmSavesTheCategoriesAndPutsAcmInManual()
        {
            using (var cli = new Cli())
            {
                // The MACs are given in uppercase but read back in lowercase, and the categories
                // keep the order they were given in.
                Assert.Equal(CmdSuccessful, cli.Value("set manualacm videoandvoice=66:77:88:99:AA:BB,downloads=00:11:22:33:44:55"));
                Assert.Equal("ACM Manual Configuration\nCategory = MacAddress\n-------------------------------\nvideoandvoice=66:77:88:99:aa:bb,downloads=00:11:22:33:44:55",
                    cli.Value("get manualacm"));
                // Saving a manual configuration also switches ACM into Manual mode.
                Assert.Equal("Manual", cli.Value("get acm"));
            }
        }

        [Fact]
        public void RuleIsSetReadAndDeleted()
        {
            using (var cli = new Cli())
            {
                Assert.Equal(CmdSuccessful, cli.Value("set rule chrome.exe 2 40"));
                RuleInfo rule = Assert.Single(cli.State.Rules);
                // The rule is saved as a process rule with bandwidth 40. IsDomain is nullable, and
                // .Value throws if it is null, which would fail the test.
                Assert.Equal((false, 40), (rule.IsDomain.Value, rule.Bandwidth));
                // Get reports only the priority, not the bandwidth.
                Assert.Equal("Priority = 2", cli.Value("get rule chrome.exe"));
                Assert.Equal("Rule for chrome.exe successfully deleted", cli.Value("del rule chrome.exe"));
                // Reading a deleted rule still succeeds and prints "No Rule".
                Assert.Equal("No Rule", cli.Value("get rule chrome.exe"));
            }
        }

        [Fact]
        public void BandwidthLimitIsSetAndRead()
        {
            // Auto bandwidth is turned off first, because a bandwidth limit is refused while it is
            // on.
            using (var cli = new Cli(s => s.AutoBandwidthEnabled = false))
            {
                Assert.Equal("Bandwidth Limits not found", cli.Value("get bandwidthlimit"));
                Assert.Equal(CmdSuccessful, cli.Value("set bandwidthlimit 25.5 4"));
                // 25.5 keeps its decimal, while 4 is printed without one.
                Assert.Equal("BWDownloadLimit(Mbps) = 25.5, BWUploadLimit(Mbps) = 4", cli.Value("get bandwidthlimit"));
            }
        }

        [Fact]
        public void DefaultsPutsEverySettingBack()
        {
            using (var cli = new Cli(s =>
            {
                // Each setting starts opposite to its default: the chained assignment turns off
                // those that defaults turns on.
                s.KapsEnabled = s.NotificationsEnabled = s.BetterNetworkEnabled = s.DisplayGames = s.EnableUserChanges = s.AutoBandwidthEnabled = false;
                s.VPNAPSelectionEnabled = s.ACMEnabled = s.ACMCorpEnabled = s.PrioritizationEnabled = s.VRMode = true;
                s.PrioritizationMode = ModeID.MODE_GAMES;
            }))
            {
                Assert.Equal(CmdSuccessful, cli.Value("set defaults"));
                StandInState state = cli.State;
                Assert.True(state.KapsEnabled && state.NotificationsEnabled && state.BetterNetworkEnabled && state.DisplayGames && state.EnableUserChanges && state.AutoBandwidthEnabled);
                Assert.False(state.VPNAPSelectionEnabled || state.ACMEnabled || state.ACMCorpEnabled || state.PrioritizationEnabled || state.VRMode);
                // Defaults also sets the prioritization mode back to MODE_DEFAULT.
                Assert.Equal(ModeID.MODE_DEFAULT, state.PrioritizationMode);
            }
        }

        [Fact]
        public void ConnectedInterfacesOfOneType()
        {
            using (var cli = new Cli())
            {
                // Only the connected wifi adapter is listed. No wwan interface is connected, so
                // that request prints a message and still exits 0.
                Assert.Equal("Interface List\n-----------------\n|Interface(0) Name: Wireless Adapter, InterfaceType: wifi, Score: 70, Mac: 66-77-88-99-AA-BB, Band: 5 GHz, Secured: Yes, Connected: True|",
                    cli.Value("get connectedinterfaces wifi"));
                Assert.Equal("No Interfaces found", cli.Value("get connectedinterfaces wwan"));
            }
        }

        [Fact]
        public void InterfacesListsTheDisconnectedOnesToo()
        {
            using (var cli = new Cli())
            {
                // "all" also lists disconnected interfaces, such as the wwan adapter numbered 2
                // with Connected False.
                string all = cli.Value("get interfaces all");
                Assert.Contains("|Interface(0) Name: Wired Ethernet Adapter, InterfaceType: ethernet, Score: 90, Mac: 00-11-22-33-44-55, Band: na, Secured: na, Connected: True|", all);
                Assert.Contains("|Interface(2) Name: Mobile Broadband Adapter, InterfaceType: wwan, Score: 0, Mac: CC-DD-EE-FF-00-11, Band: LTE, Secured: na, Connected: False|", all);
            }
        }

        [Fact]
        public void ApListFiltersByAuthorization()
        {
            using (var cli = new Cli())
            {
                // An AP line puts no space after each colon, unlike an interface line.
                string home = "|AP(0) Name:HomeNet, Score:90, Mac:AA:BB:CC:DD:EE:01, Band:5 GHz, Secured:Yes, Authorized:True, Connected:True, InterfaceType:wifi|";
                Assert.Equal("AP List\n---------------------\n" + home, cli.Value("get aplist authorized"));
                // Each filtered list numbers its entries from 0 again.
                Assert.Equal("AP List\n---------------------\n|AP(0) Name:CafeNet, Score:50, Mac:AA:BB:CC:DD:EE:02, Band:2.4 GHz, Secured:No, Authorized:False, Connected:False, InterfaceType:wifi|",
                    cli.Value("get aplist unauthorized"));
                // The output has the heading, the dashes and two AP lines, which are the two
                // entries split between the authorized and unauthorized lists.
                Assert.Equal(4, cli.Value("get aplist all").Split('\n').Length);
            }
        }

        [Fact]
        public void InterfaceListNamesTheConnectedInterfaces()
        {
            using (var cli = new Cli())
            {
                // This command uses a shorter format: the connection name and the MAC in colon
                // form.
                Assert.Equal("Interface List\n-----------------\n|Interface(0)Name=Ethernet,MacAddress=00:11:22:33:44:55|\n|Interface(1)Name=Wi-Fi,MacAddress=66:77:88:99:AA:BB|",
                    cli.Value("get interfacelist"));
            }
        }

        [Fact]
        public void IsMldLooksUpTheBssid()
        {
            using (var cli = new Cli())
            {
                // The BSSID matches whether it is written with hyphens or colons, and in lower or
                // upper case.
                Assert.Equal("True", cli.Value("get is_mld aa-bb-cc-dd-ee-01"));
                Assert.Equal("False", cli.Value("get is_mld AA:BB:CC:DD:EE:02"));
            }
            using (var cli = new Cli(s => s.AccessPoints.Clear()))
            {
                // With no access points the lookup finds nothing. It reports that as text and
                // still exits 0.
                Assert.Equal("False, (No MLD BSSID found)", cli.Value("get is_mld AA:BB:CC:DD:EE:01"));
            }
        }

        [Fact]
        public void SuggestedBetterNetwork()
        {
            using (var cli = new Cli())
            {
                string network = cli.Value("get suggested_better_network");
                Assert.StartsWith("Network Name: OfficeNet", network);
                Assert.Contains("MAC Address: AA:BB:CC:DD:EE:03", network);
            }
            using (var cli = new Cli(s => s.SuggestedAP = null))
            {
                // Trim is used because this message may carry extra whitespace that Value does not
                // remove.
                Assert.Equal("No Suggested Network Available", cli.Value("get suggested_better_network").Trim());
            }
        }

        [Fact]
        public void PrimaryAndSecondaryInterfaceFollowTheAcmPriorities()
        {
            // The Wi-Fi MAC gets priority 1 and the Ethernet MAC gets 6. The Wi-Fi adapter comes
            // out as primary and shows its AP name, and the wired adapter comes out as secondary
            // with no AP.
            using (var cli = new Cli(s =>
            {
                s.ACMEnabled = true;
                s.ACMPriorities = new List<MultiInterfacePriority>
                {
                    new MultiInterfacePriority { PriorityNumber = 1, MACAddress = "66:77:88:99:aa:bb" },
                    new MultiInterfacePriority { PriorityNumber = 6, MACAddress = "00:11:22:33:44:55" }
                };
            }))
            {
                string primary = cli.Value("get primary_interface");
                Assert.StartsWith("Name: Wireless Adapter", primary);
                Assert.Contains(",WiFi AP:HomeNet", primary);
                string secondary = cli.Value("get secondary_interface");
                Assert.StartsWith("Name: Wired Ethernet Adapter", secondary);
                Assert.DoesNotContain("WiFi AP", secondary);
            }
            using (var cli = new Cli())
            {
                // ACM is off in the sample, so primary_interface prints nothing and still
                // succeeds.
                Assert.Equal("", cli.Value("get primary_interface"));
            }
            using (var cli = new Cli(s => s.ACMEnabled = true))
            {
                // With ACM on and no priorities saved, the command fails with CommandFailure.
                RuleTests.AssertFails(cli, "get primary_interface", ExitStatusCode.CommandFailure, "Interface Priority map is empty. Please set it up.");
            }
            using (var cli = new Cli(s =>
            {
                s.ACMEnabled = true;
                s.ACMPriorities = new List<MultiInterfacePriority>
                {
                    new MultiInterfacePriority { PriorityNumber = 1, MACAddress = "00:11:22:33:44:55" },
                    new MultiInterfacePriority { PriorityNumber = 6, MACAddress = "66:77:88:99:aa:bb" }
                };
                // The first interface is removed, so the priority-1 MAC matches no interface.
                // Primary then prints an empty name after "Name: ", while secondary still finds
                // the Wi-Fi adapter.
                s.Interfaces.RemoveAt(0);
            }))
            {
                Assert.StartsWith("Name:  ", cli.Value("get primary_interface"));
                Assert.StartsWith("Name: Wireless Adapter", cli.Value("get secondary_interface"));
            }
        }

        [Fact]
        public void KapsReadyAndPipeRunning()
        {
            // A pipe value of 0 is shown as "No", while readiness is still reported as "Yes".
            using (var cli = new Cli(s => s.KapsPipeRunning = 0))
            {
                Assert.Equal("Yes", cli.Value("get iskapsready"));
                Assert.Equal("No", cli.Value("get iskapspiperunning"));
            }
        }

        [Fact]
        public void GlobalOptions()
        {
            using (var cli = new Cli())
            {
                // Run keeps the heading here. The help starts with a blank line and lists
                // apselection, but leaves out iskapsready even though that is a valid command.
                string help = cli.Run("--help").Out;
                Assert.StartsWith("\nICPSCMD CLI\n", help);
                Assert.Contains("  apselection [on/off]", help);
                Assert.DoesNotContain("iskapsready", help);
                // The version is printed as four dot-separated numbers under its heading.
                Assert.Matches(@"^version:\n\d+\.\d+\.\d+\.\d+\n$", cli.Run("-v").Out);
                Assert.Equal("contractid:\n1.3\n", cli.Run("contractid").Out);
                // With no ProductMode value in the registry folder, the mode is ICPS.
                Assert.Equal("productmode:\nICPS\n", cli.Run("productmode").Out);
            }
        }

        [Fact]
        public void IcmProductModeOffersItsOwnCommands()
        {
            // ProductMode 1 selects ICM. ICM offers prioritization but not apselection, and asking
            // for apselection is InvalidCommand. Defaults in ICM turns EnableUserChanges on but
            // leaves KapsEnabled off.
            using (var cli = new Cli(s => s.KapsEnabled = s.EnableUserChanges = false, productMode: 1))
            {
                Assert.Equal("productmode:\nICM\n", cli.Run("productmode").Out);
                string help = cli.Run("help").Out;
                Assert.Contains("  prioritization [on/off]", help);
                Assert.DoesNotContain("apselection", help);
                Assert.Equal((int)ExitStatusCode.InvalidCommand, cli.Run("get apselection").Code);
                Assert.Equal(CmdSuccessful, cli.Value("set defaults"));
                Assert.True(cli.State.EnableUserChanges);
                Assert.False(cli.State.KapsEnabled);
            }
        }
    }
}
