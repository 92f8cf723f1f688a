/*
 * Defines the commands the command-line tool accepts as Command records. Each record holds a name,
 * a set, get or del type, its allowed arguments, help text and the product modes it belongs to.
 * BuildCommandList assembles the full table and keeps only entries whose ProductMode contains the
 * requested mode. It caches that result in a static field, so later calls return the cached list
 * whatever mode they pass. SetServiceHelper should run before the first build, as
 * CMDHelper.InitializeDependencies does, because the vrmode commands are included only when a
 * service helper is present. BuildGlobalOptions returns the version and help options separately,
 * unfiltered and uncached.
 */
using ICPSCMDUtil.Common;
using ICPSCMDUtil.Interfaces;
using System.Collections.Generic;
using System.Linq;
using KillerService;
using Constants = ICPSCMDUtil.Common.Constants;
using UIUtils;

namespace ICPSCMDUtil
{
    public static class CommandListBuilder
    {
        /// <summary>
        /// Cache of the filtered command list. It starts as an empty list rather than null and is
        /// replaced only by BuildCommandList. Once non-empty, it is what every later call returns
        /// for the life of the process.
        /// </summary>
        static List<Common.Command> _commandListFiltered = new List<Common.Command>();
        /// <summary>
        /// Null until SetServiceHelper is called. While it is null, BuildCommandList leaves out
        /// both vrmode commands.
        /// </summary>
        static IServiceHelper _serviceHelper = null;

        /// <summary>
        /// Only stores the reference and does not clear the cache. Setting a helper after a
        /// non-empty list was built therefore does not add the vrmode commands to that list.
        /// </summary>
        public static void SetServiceHelper(IServiceHelper serviceHelper)
        {
            _serviceHelper = serviceHelper;
        }

        /// <summary>
        /// Build and returns Command list
        /// </summary>
        /// <returns>list of command</returns>
        public static List<Command> BuildCommandList(int productMode)
        {
            // Returns the cached list without looking at productMode. After a first build for
            // ICPS, a call with ICM still gets the ICPS list. An empty cached result fails the
            // Count test, so the table is rebuilt on the next call.
            if (_commandListFiltered != null && _commandListFiltered.Count > 0)
                return _commandListFiltered;

            // Unfiltered table holding the entries of every product mode. Filtering happens only
            // at the end, after all entries are added.
            List<Common.Command> CommandList = new List<Common.Command>();

            //Adding Set Commands
            bool useNewHelpText = true;
            // Assigned to ShowOnHelp of the two KAPS status commands near the end. Those entries
            // stay in the list, but with ShowOnHelp false.
            bool hideKapsCommands = false;

            // One list instance is passed to every plain on/off set command. Its entries give only
            // FirstArg, with no AllowedSecondArgs, unlike the on entries built by AcmArgs and
            // PrioritizationArgs.
            List<SetCommandArg> onoffArgs = new List<SetCommandArg>()
            {
                new SetCommandArg
                {
                    FirstArg = "on"
                },
                new SetCommandArg
                {
                    FirstArg = "off"
                }
            };

            // The && short-circuits, so IsVRLegacyMode is never called on a null helper. The
            // vrmode commands appear for any returned value other than 1, for example 0. They are
            // left out when it returns 1 or no helper is set.
            bool showVRmodeCommand = _serviceHelper != null && _serviceHelper.IsVRLegacyMode() != 1;

            // A command is identified by its cmd and CommandType together, so enableuserchanges
            // appears again later as a get entry. ProductMode lists every mode that keeps the
            // entry after filtering; here that is both ICM and ICPS.
            CommandList.Add(new Command
            {
                cmd = "enableuserchanges",
                CommandType = "set",
                CommandArgs = onoffArgs,
                ShowOnHelp = true,
                HelpText = BuildHelpText("Allows user to change settings"),
                OptionsText = "[on/off]",
                ProductMode = new List<int> { (int)Constants.ProductMode.ICM, (int)Constants.ProductMode.ICPS }
            });

            // ProductMode lists only ICPS, so the filter drops this entry when the list is built
            // for ICM. The same holds for every ICPS-only entry below.
            CommandList.Add(new Command
            {
                cmd = "apselection",
                CommandType = "set",
                CommandArgs = onoffArgs,
                ShowOnHelp = true,
                HelpText = BuildHelpText("Turns on or off APSelection"),
                OptionsText = "[on/off]",
                ProductMode = new List<int> { (int)Constants.ProductMode.ICPS }
            });

            CommandList.Add(new Command
            {
                cmd = "notifications",
                CommandType = "set",
                CommandArgs = onoffArgs,
                ShowOnHelp = true,
                HelpText = BuildHelpText("Turns on or off pop-up notifications"),
                OptionsText = "[on/off]",
                ProductMode = new List<int> { (int)Constants.ProductMode.ICPS }
            });

            CommandList.Add(new Command
            {
                cmd = "betternetwork",
                CommandType = "set",
                CommandArgs = onoffArgs,
                ShowOnHelp = true,
                HelpText = BuildHelpText("Turns on or off always select better network"),
                OptionsText = "[on/off]",
                ProductMode = new List<int> { (int)Constants.ProductMode.ICPS }
            });

            CommandList.Add(new Command
            {
                cmd = "vpnapselection",
                CommandType = "set",
                CommandArgs = onoffArgs,
                ShowOnHelp = true,
                HelpText = BuildHelpText("Allows AP Selection when VPN is active"),
                OptionsText = "[on/off]",
                ProductMode = new List<int> { (int)Constants.ProductMode.ICPS }
            });

            // AcmArgs is a property, so it is evaluated here on each uncached build. It yields on,
            // with the lowercased multi-interface mode names except Manual as second arguments,
            // plus a bare off.
            CommandList.Add(new Command
            {
                cmd = "acm",
                CommandType = "set",
                CommandArgs = AcmArgs,
                ShowOnHelp = true,
                HelpText = BuildHelpText("Turn Advanced Connection Manager to on in Auto/Max mode or off"),
                OptionsText = "[on/off] [auto/max]",
                ProductMode = new List<int> { (int)Constants.ProductMode.ICPS }
            });

            CommandList.Add(new Command
            {
                cmd = "acmcorp",
                CommandType = "set",
                CommandArgs = onoffArgs,
                ShowOnHelp = true,
                HelpText = BuildHelpText("Turns on/off ACM on corporate networks"),
                OptionsText = "[on/off]",
                ProductMode = new List<int> { (int)Constants.ProductMode.ICPS }
            });

            // Unlike the ACM settings just before it, displaygames is kept for ICM as well as
            // ICPS.
            CommandList.Add(new Command
            {
                cmd = "displaygames",
                CommandType = "set",
                CommandArgs = onoffArgs,
                ShowOnHelp = true,
                HelpText = BuildHelpText("Turns on/off display games"),
                OptionsText = "[on/off]",
                ProductMode = new List<int> { (int)Constants.ProductMode.ICM, (int)Constants.ProductMode.ICPS }
            });

            //Defaults
            CommandList.Add(new Command
            {
                cmd = "defaults",
                CommandType = "set",
                CommandArgs = null,
                ShowOnHelp = true,
                HelpText = BuildHelpText("Puts all settings back to defaults"),
                OptionsText = null,
                ProductMode = new List<int> { (int)Constants.ProductMode.ICM, (int)Constants.ProductMode.ICPS }
            });


            // The rule commands carry null CommandArgs. Their operand, a domain name or an
            // executable name, is described only by OptionsText and the extra help text.
            CommandList.Add(new Command
            {
                cmd = "rule",
                CommandType = "del",
                CommandArgs = null,
                ShowOnHelp = true,
                HelpText = BuildHelpText("Deletes the specified rule, if it exists",
                "IT must have either entered a rule or run the app/website otherwise it will return 'No Rule'"),
                OptionsText = "[domain name /.exe]",
                ProductMode = new List<int> { (int)Constants.ProductMode.ICM, (int)Constants.ProductMode.ICPS }
            });

            // Same name as the del entry above, but with a set type. OptionsText shows three
            // operands: the target, a priority and a bandwidth percentage.
            CommandList.Add(new Command
            {
                cmd = "rule",
                CommandType = "set",
                CommandArgs = null,
                ShowOnHelp = true,
                HelpText = BuildHelpText("Sets a rule for Priority and Percent Bandwidth on a website domain or .EXE", 
                "IT must have either entered a rule or run the app/website otherwise it will return 'No Rule'"),
                OptionsText = "[web domain/.exe] [priority] [% Bandwidth]",
				ProductMode = new List<int> { (int)Constants.ProductMode.ICM, (int)Constants.ProductMode.ICPS }
            });

            // The second arguments of on come from the keys of Constants.cmdToMode through
            // PrioritizationArgs. ShowOnHelp takes useNewHelpText, which is true, so this entry is
            // flagged like those set to true directly.
            CommandList.Add(new Command
            {
                cmd = "prioritization",
                CommandType = "set",
                CommandArgs = PrioritizationArgs,
                ShowOnHelp = useNewHelpText,
                HelpText = BuildHelpText("Turns on/off prioritization by boosting priority on mode",
                "input format: on default/on videoandvoice/on streaming/on games/on productivity/off"),
                OptionsText = "[on/off] [prioritizationmode]",
                ProductMode = new List<int> { (int)Constants.ProductMode.ICM, (int)Constants.ProductMode.ICPS }
            });

            // The operand is free text in the comma-separated category=macaddress form. That is
            // the same shape ACMUtility.SerializeMultiInterfacePrioList writes after its header.
            // The extra text caps the list at four pairs.
            CommandList.Add(new Command
            {
                cmd = "manualacm",
                CommandType = "set",
                CommandArgs = null,
                ShowOnHelp = useNewHelpText,
                HelpText = BuildHelpText("Save manual acm configuration settings",
                "input: comma separated 'category=macaddress' (max 4) where category=videoandvoice/streamingProductivity/games/downloads"),
                OptionsText = "[<category1=macaddress1>,...]",
                ProductMode = new List<int> { (int)Constants.ProductMode.ICPS }
            });

            CommandList.Add(new Command
            {
                cmd = "autobandwidthstatus",
                CommandType = "set",
                CommandArgs = onoffArgs,
                ShowOnHelp = useNewHelpText,
                HelpText = BuildHelpText("Turns on or off Auto Bandwidth"),
                OptionsText = "[on/off]",
                ProductMode = new List<int> { (int)Constants.ProductMode.ICM, (int)Constants.ProductMode.ICPS }
            });

            // Takes two operands, download then upload in Mbps. They are described only by
            // OptionsText, since CommandArgs is null.
            CommandList.Add(new Command
            {
                cmd = "bandwidthlimit",
                CommandType = "set",
                CommandArgs = null,
                ShowOnHelp = useNewHelpText,
                HelpText = BuildHelpText("Sets download and upload bandwidth limits in Mbps"),
                OptionsText = "[<DownloadMbps> <UploadMbps>]",
                ProductMode = new List<int> { (int)Constants.ProductMode.ICM, (int)Constants.ProductMode.ICPS }
            });

            // Uses the flag computed once above, so the set and get vrmode entries are either both
            // present or both absent.
            if (showVRmodeCommand)
            {
                CommandList.Add(new Command
                {
                    cmd = "vrmode",
                    CommandType = "set",
                    CommandArgs = onoffArgs,
                    ShowOnHelp = true,
                    HelpText = BuildHelpText("Turns VR mode to on or off"),
                    OptionsText = "[on/off]",
                    ProductMode = new List<int> { (int)Constants.ProductMode.ICM, (int)Constants.ProductMode.ICPS }
                });
            }

            // Getting the status of different settings
            CommandList.Add(new Command
            {
                cmd = "enableuserchanges",
                CommandType = "get",
                CommandArgs = null,
                ShowOnHelp = true,
                HelpText = BuildHelpText("Returns current setting of Allows user to change settings"),
                OptionsText = null,
                ProductMode = new List<int> { (int)Constants.ProductMode.ICM, (int)Constants.ProductMode.ICPS }
            });

            // Get commands that take an operand list plain strings in CommandArgs instead of
            // SetCommandArg objects. Here the single operand is the BSSID to test.
            CommandList.Add(new Command
            {
                cmd = "is_mld",
                CommandType = "get",
                CommandArgs = new List<string> { "bssid" },
                ShowOnHelp = true,
                HelpText = BuildHelpText("Returns whether the given MAC address (BSSID) represents an MLD AP or not."),
                OptionsText = null,
                ProductMode = new List<int> { (int)Constants.ProductMode.ICPS }
            });

            // The get entries from here through primary_interface take no operands and belong only
            // to ICPS.
            CommandList.Add(new Command
            {
                cmd = "suggested_better_network",
                CommandType = "get",
                CommandArgs = null,
                ShowOnHelp = true,
                HelpText = BuildHelpText("Returns the network characteristics of the network that ICPS shows as Better Network."),
                OptionsText = null,
                ProductMode = new List<int> { (int)Constants.ProductMode.ICPS }
            });

            CommandList.Add(new Command
            {
                cmd = "secondary_interface",
                CommandType = "get",
                CommandArgs = null,
                ShowOnHelp = true,
                HelpText = BuildHelpText("Returns the scondary interface through which traffic other than high priority traffic is routed over when ACM is operated."),
                OptionsText = null,
                ProductMode = new List<int> { (int)Constants.ProductMode.ICPS }
            });

            CommandList.Add(new Command
            {
                cmd = "primary_interface",
                CommandType = "get",
                CommandArgs = null,
                ShowOnHelp = true,
                HelpText = BuildHelpText("Returns the primary interface through which the high priority traffic is routed over when ACM is operated."),
                OptionsText = null,
                ProductMode = new List<int>() { (int)Constants.ProductMode.ICPS }
            });

            // Every on/off set entry above has a matching get entry like this one. Each has null
            // CommandArgs and reports the current value.
            CommandList.Add(new Command
            {
                cmd = "apselection",
                CommandType = "get",
                CommandArgs = null,
                ShowOnHelp = true,
                HelpText = BuildHelpText("Returns current setting of APSelection (On or Off)"),
                OptionsText = null,
                ProductMode = new List<int> { (int)Constants.ProductMode.ICPS }
            });

            CommandList.Add(new Command
            {
                cmd = "notifications",
                CommandType = "get",
                CommandArgs = null,
                ShowOnHelp = true,
                HelpText = BuildHelpText("Returns current setting of notification popups (On or Off)"),
                OptionsText = null,
                ProductMode = new List<int> { (int)Constants.ProductMode.ICPS }
            });

            CommandList.Add(new Command
            {
                cmd = "betternetwork",
                CommandType = "get",
                CommandArgs = null,
                ShowOnHelp = true,
                HelpText = BuildHelpText("Returns current setting of “Always Select Better Network” (On or Off)"),
                OptionsText = null,
                ProductMode = new List<int> { (int)Constants.ProductMode.ICPS }
            });

            CommandList.Add(new Command
            {
                cmd = "vpnapselection",
                CommandType = "get",
                CommandArgs = null,
            ShowOnHelp = true,
                HelpText = BuildHelpText("Returns current setting of “Allow AP Selection when VPN is active” (On or Off)"),
                OptionsText = null,
                ProductMode = new List<int> { (int)Constants.ProductMode.ICPS }
            });

            // Its help text names Manual among the reported modes, while the set acm entry leaves
            // Manual out of its second arguments.
            CommandList.Add(new Command
            {
                cmd = "acm",
                CommandType = "get",
                CommandArgs = null,
                ShowOnHelp = true,
                HelpText = BuildHelpText("Returns current setting of ACM (Manual, Auto, MAX or Off)"),
                OptionsText = null,
                ProductMode = new List<int> { (int)Constants.ProductMode.ICPS }
            });

            CommandList.Add(new Command
            {
                cmd = "acmcorp",
                CommandType = "get",
                CommandArgs = null,
                ShowOnHelp = true,
                HelpText = BuildHelpText("Returns whether ACM is enabled on corporate networks(On or Off)"),
                OptionsText = null,
                ProductMode = new List<int> { (int)Constants.ProductMode.ICPS }
            });

            CommandList.Add(new Command
            {
                cmd = "displaygames",
                CommandType = "get",
                CommandArgs = null,
                ShowOnHelp = true,
                HelpText = BuildHelpText("Returns status of display games (On or Off)"),
                OptionsText = null,
                ProductMode = new List<int> { (int)Constants.ProductMode.ICM, (int)Constants.ProductMode.ICPS }
            });

            // Unlike the set and del rule entries, this one lists a single operand string in
            // CommandArgs.
            CommandList.Add(new Command
            {
                cmd = "rule",
                CommandType = "get",
                CommandArgs = new List<string> { "proxydomainprocess" },
                ShowOnHelp = true,
                HelpText = BuildHelpText("Return the priority of the website or .EXE"),
                OptionsText = "[website domain/.exe]",
                ProductMode = new List<int> { (int)Constants.ProductMode.ICM, (int)Constants.ProductMode.ICPS }
            });

            // The operands are the same Constants strings that InterfaceInfoUtility uses as
            // interface type descriptions, plus Constants.All for the unfiltered list described in
            // the help text.
            CommandList.Add(new Command
            {
                cmd = "connectedinterfaces",
                CommandType = "get",
                CommandArgs = new List<string> { Constants.WWAN, Constants.WiFi, Constants.Ethernet, Constants.All },
                ShowOnHelp = useNewHelpText,
                HelpText = BuildHelpText("Return list of all connected interfaces or of specific type - Ethernet, WWAN, WiFi"),
                OptionsText = "[all/ethernet/wwan/wifi]",
                ProductMode = new List<int> { (int)Constants.ProductMode.ICPS }
            });

            // Takes the same operands as connectedinterfaces, but ShowOnHelp is false. The entry
            // is kept in the list yet flagged as hidden from help.
            CommandList.Add(new Command
            {
                cmd = "interfaces",
                CommandType = "get",
                CommandArgs = new List<string> { Constants.WWAN, Constants.WiFi, Constants.Ethernet, Constants.All },
                ShowOnHelp = false,
                HelpText = BuildHelpText("Return list of all interfaces or of specific type - Ethernet, WWAN, WiFi"),
                OptionsText = "[all/ethernet/wwan/wifi]",
                ProductMode = new List<int> { (int)Constants.ProductMode.ICPS }
            });

            // The operands choose access points by authorization state, or all of them.
            CommandList.Add(new Command
            {
                cmd = "aplist",
                CommandType = "get",
                CommandArgs = new List<string> { Constants.Authorized, Constants.Unauthorized, Constants.All },
                ShowOnHelp = useNewHelpText,
                HelpText = BuildHelpText("Return list of all wifi access points or based on authorization - authorized or unauthorized"),
                OptionsText = "[all/authorized/unauthorized]",
                ProductMode = new List<int> { (int)Constants.ProductMode.ICPS }
            });

            CommandList.Add(new Command
            {
                cmd = "prioritization",
                CommandType = "get",
                CommandArgs = null,
                ShowOnHelp = useNewHelpText,
                HelpText = BuildHelpText("Return prioritization status and mode"),
                OptionsText = null,
                ProductMode = new List<int> { (int)Constants.ProductMode.ICM, (int)Constants.ProductMode.ICPS }
            });

            // The output is described as one InterfaceName=MAC address pair per interface.
            CommandList.Add(new Command
            {
                cmd = "interfacelist",
                CommandType = "get",
                CommandArgs = null,
                ShowOnHelp = useNewHelpText,
                HelpText = BuildHelpText("Return list of interfaces", "output: list of InterfaceName=MAC address"),
                OptionsText = null,
                ProductMode = new List<int> { (int)Constants.ProductMode.ICPS }
            });

            // Read side of manualacm. Its extra text says it reports up to four category=MAC
            // pairs, matching the limit on the set entry.
            CommandList.Add(new Command
            {
                cmd = "manualacm",
                CommandType = "get",
                CommandArgs = null,
                ShowOnHelp = useNewHelpText,
                HelpText = BuildHelpText("Return acm configuration settings in manual mode",
                    "output: comma separated list of 'voicevideo/streamingproductivity/games/downloads=MACaddress' (supports upto 4)"),
                OptionsText = null,
                ProductMode = new List<int> { (int)Constants.ProductMode.ICPS }
            });

            CommandList.Add(new Command
            {
                cmd = "autobandwidthstatus",
                CommandType = "get",
                CommandArgs = null,
                ShowOnHelp = useNewHelpText,
                HelpText = BuildHelpText("Returns current setting of Auto Bandwidth (On or Off)"),
                OptionsText = null,
                ProductMode = new List<int> { (int)Constants.ProductMode.ICM, (int)Constants.ProductMode.ICPS }
            });

            CommandList.Add(new Command
            {
                cmd = "bandwidthlimit",
                CommandType = "get",
                CommandArgs = null,
                ShowOnHelp = useNewHelpText,
                HelpText = BuildHelpText("Returns current download and upload bandwidth limits"),
                OptionsText = null,
                ProductMode = new List<int> { (int)Constants.ProductMode.ICM, (int)Constants.ProductMode.ICPS }
            });

            // The two KAPS status commands take ShowOnHelp from hideKapsCommands, which is false,
            // and belong only to ICPS.
            CommandList.Add(new Command
            {
                cmd = "iskapsready",
                CommandType = "get",
                CommandArgs = null,
                ShowOnHelp = hideKapsCommands,
                HelpText = BuildHelpText("Returns value if KAPS is ready"),
                OptionsText = null,
                ProductMode = new List<int> { (int)Constants.ProductMode.ICPS }
            });

            CommandList.Add(new Command
            {
                cmd = "iskapspiperunning",
                CommandType = "get",
                CommandArgs = null,
                ShowOnHelp = hideKapsCommands,
                HelpText = BuildHelpText("Returns value if KAPS pipe is running"),
                OptionsText = null,
                ProductMode = new List<int> { (int)Constants.ProductMode.ICPS }
            });

            // Second use of the same flag as the set vrmode entry, which keeps the get and set
            // entries in step.
            if (showVRmodeCommand)
            {
                CommandList.Add(new Command
                {
                    cmd = "vrmode",
                    CommandType = "get",
                    CommandArgs = null,
                    ShowOnHelp = true,
                    HelpText = BuildHelpText("Returns current VR mode [On/Off]"),
                    OptionsText = null,
                    ProductMode = new List<int> { (int)Constants.ProductMode.ICM, (int)Constants.ProductMode.ICPS }
                });
            }

            // Keeps an entry only if its ProductMode contains productMode. With
            // (int)Constants.ProductMode.ICM, enableuserchanges and displaygames stay, while
            // apselection and acm are dropped. A mode found in no entry's list gives an empty
            // result, which is stored but rebuilt on the next call.
            _commandListFiltered = CommandList.Where(i => i.ProductMode.Contains(productMode)).ToList();
            // Returns the cached list object itself. A caller that modifies it changes what later
            // calls receive.
            return _commandListFiltered;
        }

        /// <summary>
        /// Builds the global options.
        /// </summary>
        public static List<Command> BuildGlobalOptions()
        {
            // Built fresh on every call and never filtered or cached. These entries have a null
            // CommandType and no ProductMode assigned, which sets them apart from the set, get and
            // del commands.
            List<Common.Command> GlobalCommandOptions = new List<Common.Command>
            {
                    new Command
                    {
                        // OptionsText lists the spellings shown for this option. The help option
                        // below also lists a slash form.
                        cmd = "version",
                        CommandType = null,
                        CommandArgs = null,
                        ShowOnHelp = true,
                        HelpText = BuildHelpText("Display ICPSCMD version"),
                        OptionsText = "--version, --v, -version, -v"
                    },

                     new Command
                    {
                        cmd = "help",
                        CommandType = null,
                        CommandArgs = null,
                        ShowOnHelp = true,
                        HelpText = BuildHelpText("Display help documentation"),
                        OptionsText = "--help, --h, -help, -h, /h"
                    }
            };
            return GlobalCommandOptions;
        }

        /// <summary>
        /// Gets the allowed arguments of the acm command
        /// </summary>
        public static List<SetCommandArg> AcmArgs
        {
            // Each read builds new lists, so no two callers receive the same instance.
            get
            { 
                // A bare CMDHelper is enough here. GetMultiInterfaceModes only calls Enum.GetNames
                // and does not touch the dependencies set by InitializeDependencies.
                CMDHelper helper = new CMDHelper();
                // Names are compared before lowercasing, so Manual is removed only by an exact,
                // case-sensitive match. The remaining names are then lowercased to match the
                // lowercase forms in OptionsText.
                var manual = UIUtils.ServiceHelper.MyMultiInterfaceMode.Manual.ToString();
                var arrAcmModes = helper.GetMultiInterfaceModes().Where(i => i != manual).Select(j => j.ToLower()).ToList();
                return new List<SetCommandArg>()
                {
                    new SetCommandArg()
                    {
                        FirstArg = "on",
                        AllowedSecondArgs = arrAcmModes
                    },
                    new SetCommandArg
                    {
                        FirstArg = "off"
                    }
                };
            }
        }

        /// <summary>
        /// Gets the allowed arguments of the prioritization command
        /// </summary>
        public static List<SetCommandArg> PrioritizationArgs
        {
            get
            {
                // Copies the keys of Constants.cmdToMode, in that dictionary's enumeration order,
                // as the modes accepted after on.
                var arrPriorityModes = new List<string>(Constants.cmdToMode.Keys);
                return new List<SetCommandArg>()
                {
                    new SetCommandArg()
                    {
                        FirstArg = "on",
                        AllowedSecondArgs = arrPriorityModes
                    },
                    new SetCommandArg
                    {
                        FirstArg = "off"
                    }
                };
            }
        }

        /// <summary>
        /// extraText defaults to an empty string. Calls with one argument therefore get an empty
        /// ExtraHelpText rather than null.
        /// </summary>
        static HelpText BuildHelpText(string description, string extraText = "")
        {
            return new HelpText
            {
                Description = description,
                ExtraHelpText = extraText
            };
        }
    }
}
