/*
 * Turns a parsed command-line command into a Result by validating it against the command list for
 * the current product mode and then dispatching on the command name to one handler per setting or
 * query. Each handler reads the request's CommandType ("get", "set" or "del") and its CommandArgs,
 * calls the matching operation on the shared IServiceHelper, and writes text into Output and, for
 * some setters, WarningMsg. All handlers fill the same Result instance held by this object, which
 * ProcessCommand hands back to its caller. Missing arguments surface as CustomException types
 * rather than as error text, while an unknown command sets GenericErrorMessage.
 */
using System;
using System.Collections.Generic;
using System.Linq;
using System.Text;
using UIUtils;
using KillerService;
using ICPSCMDUtil.Common;
using ICPSCMDUtil.Interfaces;
using static ICPSCMDUtil.Common.Constants;
using static UIUtils.ServiceHelper;
using System.Reflection;

namespace ICPSCMDUtil
{
    /// <summary>
    /// Command dispatcher: ProcessCommand validates and routes a command, and the public handler
    /// methods do the service work for each command name.
    /// </summary>
    public class BusinessLogic: IBusinessLogic
    {
        /// <summary>
        /// Static, so every BusinessLogic instance shares one helper and each new constructor call
        /// replaces it for all of them; every handler checks it for null before use.
        /// </summary>
        private static IServiceHelper _iServiceHelper;
        /// <summary>
        /// The single Result that every handler writes into and returns; fields a call does not set
        /// keep whatever an earlier call on the same object left there.
        /// </summary>
        Result result = new Result();
        /// <summary>
        /// Stores the helper in the static field; passing null makes most handlers return the
        /// Result without calling the service.
        /// </summary>
        public BusinessLogic(IServiceHelper iServiceHelper)
        {
            _iServiceHelper = iServiceHelper;
        }

        /// <summary>
        /// Fills CommandInfo and the default display name first so even the "Invalid Command" path
        /// returns them, then checks the command against the product mode's list before switching
        /// on its name.
        /// </summary>
        public Result ProcessCommand(CommandObject commandInfo, int productMode)
        {
            result.CommandInfo = commandInfo;
            result.OutputDisplayName = "Result";

            Common.Command actualCommand = commandInfo.Command;
            // Rejects a name/type pair that is neither in BuildCommandList for this product mode
            // nor a global option, so the switch below only sees commands the mode allows.
            if (!IsValidCommand(actualCommand, productMode))
            {
                result.GenericErrorMessage = "Invalid Command";
                return result;
            }

            // Dispatch is by name only; each handler then branches on CommandType itself, and a
            // type a handler does not handle leaves Output unchanged.
            switch (actualCommand.cmd)
            {
                case "primary_interface":
                    PrimaryInterfacesCommand(commandInfo);
                    break;
                case "is_mld":
                    IsMLD(commandInfo);
                    break;
                case "suggested_better_network":
                    SuggestedNetworkCommand(commandInfo);
                    break;
                case "secondary_interface":
                    SecondaryInterfacesCommand(commandInfo);
                    break;
                case "apselection":
                    APSelectionCommand(commandInfo);
                    break;
                case "notifications":
                    NotificationsCommand(commandInfo);
                    break;
                case "betternetwork":
                    BetterNetworkCommand(commandInfo);
                    break;
                case "vpnapselection":
                    VPNAPSelectionCommand(commandInfo);
                    break;
                case "acm":
                    ACMCommand(commandInfo);
                    break;
                case "acmcorp":
                    ACMCorpCommand(commandInfo);
                    break;
                case "defaults":
                    DefaultsCommand(commandInfo, productMode);
                    break;
                case "rule":
                    RuleCommand(commandInfo);
                    break;
                case "enableuserchanges":
                    EnableUserChangesCommand(commandInfo);
                    break;
                case "displaygames":
                    DisplayGamesCommand(commandInfo);
                    break;
                case "help":
                    DisplayHelpCommand(productMode);
                    break;
                case "version":
                    DisplayVersionCommand();
                    break;
                case "contractid":
                    DisplayContractIDCommand();
                    break;
                case "productmode":
                    DisplayProductModeCommand(productMode);
                    break;
                case "connectedinterfaces":
                    ConnectedInterfacesCommand(commandInfo);
                    break;
                case "interfaces":
                    AllInterfacesCommand(commandInfo);
                    break;
                case "aplist":
                    WifiAPlistCommand(commandInfo);
                    break;
                case "prioritization":
                    PrioritizationCommand(commandInfo);
                    break;
                case "interfacelist":
                    InterfaceListManualACMCommand(commandInfo); 
                    break;
                case "manualacm":
                    ManualACMCommand(commandInfo);
                    break;
                case "autobandwidthstatus":
                    AutoBandwidthEnableCommand(commandInfo);
                    break;
                case "bandwidthlimit":
                    BandwidthLimitCommand(commandInfo);
                    break;
                case "vrmode":
                    VRModeCommand(commandInfo);
                    break;
                case "iskapsready":
                    IsKapsReadyCommand(commandInfo);
                    break;
                case "iskapspiperunning":
                    IsKapsPipeRunningCommand(commandInfo);
                    break;
                // Reached when a name passes IsValidCommand but has no handler here, such as a
                // listed command or global option without a case.
                default:
                    result.GenericErrorMessage = "Invalid Command";
                    break;
            }

            return result;
        }

        /// <summary>
        /// Access point selection switch: "get" reports GetKAPSEnabled as on/off text, "set"
        /// converts the first argument with ToBoolOnOff and passes it to SetKAPSEnabled.
        /// </summary>
        public Result APSelectionCommand(CommandObject commandObj)
        {
            if (_iServiceHelper != null)
            {
                switch (commandObj.Command.CommandType)
                {
                    case "get":
                        result.Output = _iServiceHelper.GetKAPSEnabled().ToOnOffString();
                        break;

                    case "set":
                        // For plain on/off setters CommandArgs holds a List of strings; a
                        // different runtime type makes this cast throw InvalidCastException.
                        List<string> args = (List<string>)commandObj.Command.CommandArgs;
                        if (args.Any())
                        {
                            _iServiceHelper.SetKAPSEnabled(args.First().ToBoolOnOff());
                            result.Output = "Command successful.";
                        }
                        else
                        {
                            // An empty argument list is reported by exception rather than by an
                            // error message in the Result.
                            throw new CustomException.NoArgumentException();
                        }

                        break;
                }
            }

            return result;
        }
        /// <summary>
        /// Answers whether the BSSID given as the first argument belongs to an access point whose
        /// mldstatus is "1" or "2", using the full Wi-Fi AP list (null filter). Only "get" is
        /// handled, and it reads args[0], so one argument is expected.
        /// </summary>
        public Result IsMLD(CommandObject commandObj)
        {
            if (_iServiceHelper != null)
            { 
                if (commandObj.Command.CommandType == "get")
                {
                    // Null asks for the unfiltered list, the same value WifiAPlistCommand sends
                    // when the argument is Constants.All.
                    List<APInfo> apList =  _iServiceHelper.GetWifiAPlist(null);
                    List<string> args= (List<string>)commandObj.Command.CommandArgs;
                    // In debug mode the whole AP list is written to the log, one line per AP with
                    // SSID, BSSID and MLD fields, tagged with the queried BSSID.
                    if (commandObj.isDebug)
                    {
                        String apListText = "";
                        foreach (APInfo item in apList)
                        {
                            apListText += "ssid:" + item.SSID + "|BSSID: " + item.BSSID + "| mldbsid:" + item.mldbssid + "|mldstatus:" + item.mldstatus + Environment.NewLine;
                        }
                        ICPSCMDLog.LogInfo("is_mld(" + args[0] + ")AP LIst = " + apListText);                       
                    }

                    // An empty AP list gives a distinct "False" text with an explanation instead
                    // of the plain "False".
                    if (apList.Count > 0)
                    {
                        // Normalises dash-separated input to colons, e.g. "AA-BB-CC-DD-EE-FF"
                        // becomes "AA:BB:CC:DD:EE:FF"; the test is IndexOf > 0, so a string that
                        // has no dash or starts with one is left as typed.
                        string formattedBssidIn = args[0].IndexOf('-') > 0 ? args[0].Replace('-', ':') : args[0];
                        // AP BSSIDs get the same dash-to-colon rewrite and are compared ignoring
                        // case, so "aa:bb:..." matches "AA-BB-..."; entries with a null BSSID are
                        // skipped and the first match wins.
                        APInfo foundAP = apList.Find(ap => ap.BSSID != null && string.Equals(ap.BSSID.Replace('-', ':'), formattedBssidIn, StringComparison.InvariantCultureIgnoreCase));
                        // "True" only when a matching AP exists and its mldstatus string is
                        // exactly "1" or "2"; no match or any other status gives "False".
                        result.Output = foundAP != null && (foundAP.mldstatus == "1" || foundAP.mldstatus == "2") ? "True" : "False";
                    }
                    else
                    {
                        // Only the empty-list case reaches here; a non-empty list with no matching
                        // BSSID yields plain "False" above.
                        result.Output = "False, (No MLD BSSID found)";
                    }
                }                        
            }

            return result;
        }

        /// <summary>
        /// "get" describes the AP returned by GetSuggestedAP, "set" turns suggestions on or off
        /// from the first argument via SetSuggestedAP.
        /// </summary>
        public Result SuggestedNetworkCommand(CommandObject commandObj)
        {
            if (_iServiceHelper != null)
            {
                switch (commandObj.Command.CommandType)
                {
                    case "get":
                        NotificationInfo notificationInfo = _iServiceHelper.GetSuggestedAP();
                        // Both the notification and its apinfo must be present; otherwise a fixed
                        // "No Suggested Network Available" line is returned.
                        if (notificationInfo != null && notificationInfo.apinfo != null)
                        {
                            // Interface Type and Secured are fixed text here, while name, BSSID
                            // (dashes shown as colons), score and the isCurrent flag come from the
                            // suggested AP.
                            result.Output = "Network Name: " + notificationInfo.apinfo.SSID + " " + Environment.NewLine + " Interface Type: WiFi " + Environment.NewLine + " MAC Address: " + notificationInfo.apinfo.BSSID.Replace('-', ':') + Environment.NewLine + "WiFi Score: " + notificationInfo.apinfo.score + Environment.NewLine +
                                " Secured: Yes" + Environment.NewLine + "Connected: " + notificationInfo.apinfo.isCurrent.ToString();
                                 
                        }
                        else
                        {
                            result.Output = "No Suggested Network Available " + Environment.NewLine;
                        }

                        break;
                    case "set":
                        // As in the other on/off setters, only the first argument is read; any
                        // extra arguments are ignored.
                        List<string> args = (List<string>)commandObj.Command.CommandArgs;
                        if (args.Any())
                        {
                            bool enabled = args[0].ToBoolOnOff();
                            _iServiceHelper.SetSuggestedAP(enabled);
                            result.Output = "Command successful.";

                        }
                        else
                        {
                            throw new CustomException.NoArgumentException();
                        }
                        break;
                }
            }

            return result;
        }

        /// <summary>
        /// Better-network switch: "get" reports GetBetterNetworkEnabled as on/off text, "set"
        /// applies the first argument through SetBetterNetworkEnabled.
        /// </summary>
        public Result BetterNetworkCommand(CommandObject commandObj)
        {
            if (_iServiceHelper != null)
            {
                switch (commandObj.Command.CommandType)
                {
                    case "get":
                        result.Output = _iServiceHelper.GetBetterNetworkEnabled().ToOnOffString();
                        break;

                    case "set":
                        List<string> args = (List<string>)commandObj.Command.CommandArgs;
                        if (args.Any())
                        {
                            _iServiceHelper.SetBetterNetworkEnabled(args[0].ToBoolOnOff());

                            result.Output = "Command successful.";
                        }
                        else
                        {
                            throw new CustomException.NoArgumentException();
                        }

                        break;
                }
            }

            return result;
        }

        /// <summary>
        /// Notifications switch: "get" reports GetNotificationsEnabled, "set" applies the first
        /// argument's on/off value through SetNotificationsEnabled.
        /// </summary>
        public Result NotificationsCommand(CommandObject commandObj)
        {
            if (_iServiceHelper != null)
            {
                switch (commandObj.Command.CommandType)
                {
                    case "get":
                        result.Output = _iServiceHelper.GetNotificationsEnabled().ToOnOffString();
                        break;

                    case "set":
                        List<string> args = (List<string>)commandObj.Command.CommandArgs;
                        if (args.Any())
                        {
                            _iServiceHelper.SetNotificationsEnabled(args.First().ToBoolOnOff());
                            result.Output = "Command successful.";
                        }
                        else
                        {
                            throw new CustomException.NoArgumentException();
                        }
                        break;
                }
            }

            return result;
        }

        /// <summary>
        /// VPN access point selection switch, following the same get/set pattern with
        /// GetVPNAPSelectionEnabled and SetVPNAPSelectionEnabled.
        /// </summary>
        public Result VPNAPSelectionCommand(CommandObject commandObj)
        {
            if (_iServiceHelper != null)
            {
                switch (commandObj.Command.CommandType)
                {
                    case "get":
                        result.Output = _iServiceHelper.GetVPNAPSelectionEnabled().ToOnOffString();
                        break;

                    case "set":
                        List<string> args = (List<string>)commandObj.Command.CommandArgs;
                        if (args.Any())
                        {
                            _iServiceHelper.SetVPNAPSelectionEnabled(args.First().ToBoolOnOff());
                            result.Output = "Command successful.";
                        }
                        else
                        {
                            throw new CustomException.NoArgumentException();
                        }
                        break;
                }
            }

            return result;
        }

        /// <summary>
        /// Advanced Connection Manager setting: "get" shows the active mode name when enabled,
        /// "set" takes an on/off flag plus, when turning on, a mode name as the second argument.
        /// </summary>
        public Result ACMCommand(CommandObject commandObj)
        {
            if (_iServiceHelper != null)
            {
                switch (commandObj.Command.CommandType)
                {
                    case "get":
                        // GetACMSetting returns the enabled flag and hands back the mode through
                        // the out parameter.
                        bool enabled = _iServiceHelper.GetACMSetting(out MyMultiInterfaceMode? mode);
                        // Enabled prints the mode's enum name; disabled prints the off text from
                        // ToOnOffString instead of a mode.
                        result.Output = enabled ? mode.ToString() : enabled.ToOnOffString();
                        break;

                    case "set":
                        List<string> args = (List<string>)commandObj.Command.CommandArgs;
                        if (args.Any())
                        { 
                            // When this first argument reads as off, the mode stays null and
                            // args[1] is never read, so "set acm off" needs only one argument.
                            bool acmEnable = args[0].ToBoolOnOff();
                            MyMultiInterfaceMode? acmMode = null;
                            if (acmEnable)
                            {
                                // Case-insensitive enum parse of the second argument, so "auto"
                                // and "AUTO" both match a member named Auto; an unknown name makes
                                // Enum.Parse throw ArgumentException and a missing second argument
                                // throws on the index.
                                acmMode = (MyMultiInterfaceMode)Enum.Parse(typeof(MyMultiInterfaceMode), args[1], true);
                            }
                            // The service reports through the out flag whether enabling ACM also
                            // changed prioritization, which drives the warning below.
                            _iServiceHelper.SetACMSetting(acmEnable, acmMode, out bool warning);
                            result.Output = "Command successful.";
                            // Set to null when there is no warning, clearing any warning an
                            // earlier command left in the shared Result.
                            result.WarningMsg = warning ? "Enabling Advanced Connection Manager will enable Prioritization" : null;
                        }
                        else
                        {
                            throw new CustomException.NoArgumentException();
                        }

                        break;
                }
            }

            return result;
        }

        /// <summary>
        /// Restores default settings; it returns nothing and writes only into the shared Result,
        /// which ProcessCommand then returns.
        /// </summary>
        public void DefaultsCommand(CommandObject commandObj, int ProductMode)
        {
            if (_iServiceHelper != null)
            {
                // Only "set" does anything; "get defaults" leaves Output untouched.
                if (commandObj.Command.CommandType == "set")
                {
                    List<string> args = (List<string>)commandObj.Command.CommandArgs;
                    // Unlike the other setters, defaults takes no arguments: an empty list resets,
                    // and a non-empty one throws NoArgumentException.
                    if (!args.Any() && commandObj.Command.CommandType == "set")
                    {
                        // Only the ICPS and ICM product modes reset anything. Any other mode still
                        // prints "Command successful." without calling the service.
                        if(ProductMode == (int)Constants.ProductMode.ICPS)
                            _iServiceHelper.SetDefaultsCommand();
                        else if(ProductMode == (int)Constants.ProductMode.ICM)
                            _iServiceHelper.SetDefaultsCommandICM();

                        result.Output = "Command successful.";
                    }
                    else
                    {
                        throw new CustomException.NoArgumentException();
                    }
                }
            }
        }

        /// <summary>
        /// Per-process or per-domain rules: "del" removes one, "get" reads its priority, "set"
        /// stores one; isDomain on the command object tells the service whether the first argument
        /// is a domain or a process.
        /// </summary>
        public Result RuleCommand(CommandObject commandObj)
        {
            if (_iServiceHelper != null)
            {
                switch (commandObj.Command.CommandType)
                {
                    case "del":
                        // Delete and set receive parsed SetCommandArg objects, while get receives
                        // plain strings, so each branch casts CommandArgs to a different list
                        // type.
                        List<SetCommandArg> delArgs = (List<SetCommandArg>)commandObj.Command.CommandArgs;
                        if (delArgs.Any())
                        {
                            // Only the first SetCommandArg is used; RemoveRule's false return is
                            // reported as "No Rule" rather than as an error.
                            if (_iServiceHelper.RemoveRule(delArgs.First()?.FirstArg, commandObj.isDomain))
                            {
                                result.Output = "Rule for " + delArgs.First()?.FirstArg + " successfully deleted";
                            }
                            else
                            {
                                result.Output = "No Rule";
                            }
                        }
                        else
                        {
                            throw new CustomException.NoArgumentException();
                        }
                        break;

                    case "get":
                        // GetRule returns false when no rule exists, and the priority out value is
                        // shown only on true, e.g. "Priority = 3".
                        List<string> getArgs = (List<string>)commandObj.Command.CommandArgs;
                        if (getArgs.Any())
                        {
                            int priority;
                            if (_iServiceHelper.GetRule(getArgs.First(), out priority))
                            {
                                result.Output = $"Priority = {priority}";
                            }
                            else
                            {
                                result.Output = "No Rule";
                            }
                        }
                        else
                        {
                            throw new CustomException.NoArgumentException();
                        }
                        break;

                    case "set":
                        // Only the first SetCommandArg is used even if more were parsed.
                        List<SetCommandArg> setArgs = (List<SetCommandArg>)commandObj.Command.CommandArgs;
                        if (setArgs.Any())
                        {
                            SetCommandArg arg = setArgs.First();
                            // Builds the three-element array SetRule takes: the target name, then
                            // the first entry of AllowedSecondArgs and of AllowedThirdArgs; empty
                            // lists there make First() throw InvalidOperationException.
                            var argsToSet = new[]
                                {arg.FirstArg, arg.AllowedSecondArgs.First(), arg.AllowedThirdArgs.First()};

                            _iServiceHelper.SetRule(argsToSet, commandObj.isDomain);
                            result.Output = "Command successful.";
                        }
                        else
                        {
                            throw new CustomException.NoArgumentException();
                        }

                        break;

                }
            }

            return result;
        }

        /// <summary>
        /// Corporate ACM setting switch, following the same get/set on/off pattern with
        /// GetACMCorpSetting and SetACMCorpSetting.
        /// </summary>
        public Result ACMCorpCommand(CommandObject commandObj)
        {
            if (_iServiceHelper != null)
            {
                switch (commandObj.Command.CommandType)
                {
                    case "get":
                        result.Output = _iServiceHelper.GetACMCorpSetting().ToOnOffString();
                        break;

                    case "set":
                        List<string> args = (List<string>)commandObj.Command.CommandArgs;
                        if (args.Any())
                        {
                            _iServiceHelper.SetACMCorpSetting(args.First().ToBoolOnOff());
                            result.Output = "Command successful.";
                        }
                        else
                        {
                            throw new CustomException.NoArgumentException();
                        }

                        break;
                }
            }

            return result;
        }

        /// <summary>
        /// User-changes switch: "get" reports GetEnableUserChanges, "set" applies the first
        /// argument through SetEnableUserChanges.
        /// </summary>
        public Result EnableUserChangesCommand(CommandObject commandObj)
        {
            if (_iServiceHelper != null)
            {
                switch (commandObj.Command.CommandType)
                {
                    case "get":
                        bool userChangesEnabled = _iServiceHelper.GetEnableUserChanges();
                        result.Output = userChangesEnabled.ToOnOffString();
                        break;

                    case "set":
                        List<string> args = (List<string>)commandObj.Command.CommandArgs;
                        if (args.Any())
                        {
                            _iServiceHelper.SetEnableUserChanges(args.First().ToBoolOnOff());
                            result.Output = "Command successful.";
                        }
                        else
                        {
                            throw new CustomException.NoArgumentException();
                        }

                        break;
                }
            }

            return result;
        }

        /// <summary>
        /// Display-games switch: "get" reports GetDisplayGames, "set" applies the first argument
        /// through SetDisplayGames.
        /// </summary>
        public Result DisplayGamesCommand(CommandObject commandObj)
        {
            if (_iServiceHelper != null)
            {
                switch (commandObj.Command.CommandType)
                {
                    case "get":
                        bool displayGamesEnabled = _iServiceHelper.GetDisplayGames();
                        result.Output = displayGamesEnabled.ToOnOffString();
                        break;

                    case "set":
                        List<string> args = (List<string>)commandObj.Command.CommandArgs;
                        if (args.Any())
                        {
                            _iServiceHelper.SetDisplayGames(args.First().ToBoolOnOff());
                            result.Output = "Command successful.";
                        }
                        else
                        {
                            throw new CustomException.NoArgumentException();
                        }

                        break;
                }
            }

            return result;
        }
                     
        /// <summary>
        /// Reports the interface in the last position of the multi-interface priority list, after
        /// merging each priority entry with live interface, adapter and Wi-Fi AP data; runs only
        /// for "get" while GetACMSetting returns true, otherwise Output is left as it was.
        /// </summary>
        public Result SecondaryInterfacesCommand(CommandObject commandObj)
        {
            if (_iServiceHelper != null)
            {
                // The ACM check is a second condition of the same if, so with ACM off the handler
                // returns without touching Output.
                if (commandObj.Command.CommandType == "get" && _iServiceHelper.GetACMSetting(out MyMultiInterfaceMode? mode))
                {
                     List<IMultiInterfacePriority> prios = _iServiceHelper.GetMultiInterfacePriorities();
                     List<IfaceInfo> connectedInterfaces = _iServiceHelper.GetAllInterfacesWithScores();
                     List<INetworkInterfaceInfo> networkInterfaceInfos = _iServiceHelper.AllInterfaces();
                     List<APInfo> apInfos = _iServiceHelper.GetWifiAPlist(null);
                     
                     // One map entry per priority entry, in priority order; the interface details
                     // start null and are filled by the loop below.
                     List<InterfacePrioMapEntry> prioMapList = prios.Select(intfPrio => new InterfacePrioMapEntry
                    {
                        interfacePriority = intfPrio,
                        networkInterfaceInfo = null,
                        ifaceInfo = null
                    }).ToList();

                    if (prioMapList == null)
                    {
                        throw new CustomException.CommandFailureException("Unexpected failure. Please restart/retry");
                    }
                    else if (prioMapList.Count <= 0)
                    {
                        // An empty priority list is reported by exception, since there would be no
                        // last entry to index.
                        throw new CustomException.CommandFailureException("Interface Priority map is empty. Please set it up.");
                    }
                    
                    for(int i = 0; i < prioMapList.Count; i++)
                    {
                        var prioMap = prioMapList[i];

                        // Matches the priority entry to a scored interface by MAC, rewriting the
                        // interface MAC's dashes to colons and ignoring case; if none matches,
                        // ifaceInfo stays null.
                        prioMap.ifaceInfo = connectedInterfaces.Find(ifaceInfo => string.Equals(ifaceInfo.mac.Replace('-', ':'), prioMap.interfacePriority.MACAddress, StringComparison.OrdinalIgnoreCase));
                        // Looks up the adapter record using the matched interface's normalised
                        // MAC; when ifaceInfo is null the comparison is against null and only an
                        // adapter with a null MACAddress would match.
                        prioMap.networkInterfaceInfo = networkInterfaceInfos.Find(intfc => string.Equals(intfc.MACAddress, prioMap.ifaceInfo?.mac.Replace('-', ':'), StringComparison.OrdinalIgnoreCase));
                    
                        // AP data is looked up only for Wi-Fi interfaces, by SSID equal to the
                        // interface's NetworkName (case-insensitive) and marked current.
                        if (prioMap.ifaceInfo?.ifType == (int)IFType.ProbedType_WIFI)
                        {
                             prioMap.aPInfo = apInfos.Find(ap => string.Equals(ap.SSID, prioMap.ifaceInfo.NetworkName, StringComparison.OrdinalIgnoreCase) && ap.isCurrent);
                        }
                    }
                    // Last list position; with a single priority entry this is the same entry
                    // PrimaryInterfacesCommand reports.
                    var lastPrioMap = prioMapList[prioMapList.Count-1];

                    // Null-conditional reads print blank values when the entry has no matching
                    // interface; Type prints the numeric ifType value.
                    result.Output = "Name: " + lastPrioMap?.ifaceInfo?.adapter_Description + " " +  Environment.NewLine + " Type:"+ lastPrioMap?.ifaceInfo?.ifType + Environment.NewLine + $"Connected:{lastPrioMap?.ifaceInfo?.connected} {Environment.NewLine}" + "Secured:" + lastPrioMap?.ifaceInfo?.securityLevel + Environment.NewLine;

                    // Wi-Fi entries get SSID, score and band of the current AP appended after a
                    // comma; these are blank if no current AP matched.
                    if (lastPrioMap?.ifaceInfo?.ifType == (int)IFType.ProbedType_WIFI)
                    {
                        result.Output += ",WiFi AP:" + lastPrioMap.aPInfo?.SSID + Environment.NewLine + " APScore: " + lastPrioMap.aPInfo?.score + Environment.NewLine + " Band: " + lastPrioMap.aPInfo?.band;
                    }
                }
            }

            return result;
        }

        /// <summary>
        /// Same merge as SecondaryInterfacesCommand, but reports the first priority entry; output
        /// requires "get" and ACM enabled, and an empty priority list throws
        /// CommandFailureException.
        /// </summary>
        public Result PrimaryInterfacesCommand(CommandObject commandObj)
        {
            if (_iServiceHelper != null)
            {
                // With ACM off, the handler returns the Result without touching Output.
                if (commandObj.Command.CommandType == "get" && _iServiceHelper.GetACMSetting(out MyMultiInterfaceMode? mode))
                {
                    List<IMultiInterfacePriority> prios = _iServiceHelper.GetMultiInterfacePriorities();
                    List<IfaceInfo> connectedInterfaces = _iServiceHelper.GetAllInterfacesWithScores();
                    List<INetworkInterfaceInfo> networkInterfaceInfos = _iServiceHelper.AllInterfaces();
                    List<APInfo> apInfos = _iServiceHelper.GetWifiAPlist(null);
                    
                    List<InterfacePrioMapEntry> prioMapList = prios.Select(intfPrio => new InterfacePrioMapEntry
                    {
                        interfacePriority = intfPrio,
                        networkInterfaceInfo = null,
                        ifaceInfo = null
                    }).ToList();

                    if (prioMapList == null)
                    {
                        throw new CustomException.CommandFailureException("Unexpected failure. Please restart/retry");
                    }
                    else if (prioMapList.Count <= 0)
                    {
                        throw new CustomException.CommandFailureException("Interface Priority map is empty. Please set it up.");
                    }

                    // iterate through the priority map and merge it to connected interfaces.
                    for (int i = 0; i < prioMapList.Count; i++)
                    {
                        var prioMap = prioMapList[i];

                        // MAC match ignores case and dash-versus-colon differences on the
                        // interface side only; the priority MACAddress is compared as stored.
                        prioMap.ifaceInfo = connectedInterfaces.Find(ifaceInfo => string.Equals(ifaceInfo.mac.Replace('-', ':'), prioMap.interfacePriority.MACAddress, StringComparison.OrdinalIgnoreCase));
                        // The adapter record is informational here; the output below reads only
                        // ifaceInfo and aPInfo.
                        prioMap.networkInterfaceInfo = networkInterfaceInfos.Find(intfc => string.Equals(intfc.MACAddress, prioMap.ifaceInfo?.mac.Replace('-', ':'), StringComparison.OrdinalIgnoreCase));

                        if (prioMap.ifaceInfo?.ifType == (int)IFType.ProbedType_WIFI)
                        {
                            prioMap.aPInfo = apInfos.Find(ap => string.Equals(ap.SSID, prioMap.ifaceInfo.NetworkName, StringComparison.OrdinalIgnoreCase) && ap.isCurrent);
                        }
                    }
                    // The primary interface is the first entry in the priority list.
                    var firstPrioMap = prioMapList[0];

                    // Missing interface data prints as empty values, so an unmatched priority
                    // entry still yields the label lines.
                    result.Output = "Name: " + firstPrioMap?.ifaceInfo?.adapter_Description + " " + Environment.NewLine + " Type:" + firstPrioMap?.ifaceInfo?.ifType + " " + Environment.NewLine + $"Connected:{firstPrioMap?.ifaceInfo?.connected} {Environment.NewLine}" + "Secured:" + firstPrioMap?.ifaceInfo?.securityLevel + " " + Environment.NewLine;

                    if (firstPrioMap?.ifaceInfo?.ifType == (int)IFType.ProbedType_WIFI)
                    {
                        result.Output += ",WiFi AP:" + firstPrioMap.aPInfo?.SSID + Environment.NewLine + " APScore: " + firstPrioMap.aPInfo?.score + Environment.NewLine + " Band: " + firstPrioMap.aPInfo?.band + " " + Environment.NewLine;
                    }
                }
            }

            return result;
        }
    
        /// <summary>
        /// Lists connected interfaces with scores for the interface type named in the first
        /// argument, serialised by InterfaceInfoUtility.SerializeIFList.
        /// </summary>
        public Result ConnectedInterfacesCommand(CommandObject commandObj)
        {
            if (_iServiceHelper != null)
            {
                if (commandObj.Command.CommandType == "get")
                {
                    List<string> args = (List<string>)commandObj.Command.CommandArgs;
                    if (args.Any())
                    {
                        // Constants.All maps to a null type filter, which is passed to the service
                        // unchanged; any other text is passed on as the type name.
                        string interfaceType = args.First() == Constants.All ? null : args.First();

                        List<IfaceInfo> ifaces = _iServiceHelper.ConnectedInterfacesWithScores(interfaceType);
                        result.Output = InterfaceInfoUtility.SerializeIFList(ifaces);
                    }
                    else
                    {
                        throw new CustomException.NoArgumentException();
                    }
                }
            }

            return result;
        }

        /// <summary>
        /// Same shape as ConnectedInterfacesCommand, but asks
        /// AllInterfacesWithScoresByInterfaceType so disconnected interfaces are included.
        /// </summary>
        public Result AllInterfacesCommand(CommandObject commandObj)
        {
            if (_iServiceHelper != null)
            {
                if (commandObj.Command.CommandType == "get")
                {
                    List<string> args = (List<string>)commandObj.Command.CommandArgs;
                    if (args.Any())
                    {
                        // Constants.All becomes a null type filter here too.
                        String interfaceType = args.First() == Constants.All ? null : args.First();

                        List<IfaceInfo> ifaces = _iServiceHelper.AllInterfacesWithScoresByInterfaceType(interfaceType);
                        result.Output = InterfaceInfoUtility.SerializeIFList(ifaces);
                    }
                    else
                    {
                        throw new CustomException.NoArgumentException();
                    }
                }
            }

            return result;
        }

        /// <summary>
        /// Lists Wi-Fi access points filtered by the first argument and serialises them with
        /// AccessPointUtility.SerializeAPList.
        /// </summary>
        public Result WifiAPlistCommand(CommandObject commandObj)
        {
            if (_iServiceHelper != null)
            {
                if (commandObj.Command.CommandType == "get")
                {
                    List<string> args = (List<string>)commandObj.Command.CommandArgs;
                    if (args.Any())
                    {
                        // Three-way filter: null for Constants.All, true for Constants.Authorized,
                        // false for any other text.
                        bool? whitelist = null;
                        if (args.First() != Constants.All)
                        {
                            // Any value other than Constants.All and Constants.Authorized selects
                            // false, so an unrecognised word behaves like the non-authorized
                            // filter.
                            whitelist = args.First() == Constants.Authorized;
                        }
                        List<APInfo> aps = _iServiceHelper.GetWifiAPlist(whitelist);
                        result.Output = AccessPointUtility.SerializeAPList(aps);
                    }
                    else
                    {
                        throw new CustomException.NoArgumentException();
                    }
                }
            }

            return result;
        }

        /// <summary>
        /// Prioritization status and mode: "get" reverse-maps the current ModeID to its command
        /// word, "set" takes on/off plus a mode word when turning on.
        /// </summary>
        public Result PrioritizationCommand(CommandObject commandObj)
        {
            if (_iServiceHelper != null)
            {
                switch (commandObj.Command.CommandType)
                {
                    case "get":
                        // GetPrioritization returns the enabled flag and supplies the mode through
                        // the out parameter, which may be null.
                        bool enabled = _iServiceHelper.GetPrioritization(out ModeID? mode);
                        if (mode != null)
                        {
                            // Reverse lookup in cmdToMode by value; if no word maps to the mode,
                            // FirstOrDefault yields a default key and the Mode text is blank.
                            result.Output = "Status = " + enabled.ToOnOffString() + ", Mode = " + Common.Constants.cmdToMode.FirstOrDefault(x => x.Value == mode.Value).Key;
                        }
                        else
                        {
                            result.Output = "Status = " + enabled.ToOnOffString();
                        }
                        break;

                    case "set":
                        List<string> args = (List<string>)commandObj.Command.CommandArgs;
                        if (args.Any())
                        {
                            bool prioritize = args[0].ToBoolOnOff();
                            ModeID? newMode = null;
                            if (prioritize)
                            {
                                // Forward dictionary lookup of the second argument; a word not in
                                // cmdToMode throws KeyNotFoundException, and the lookup only
                                // happens when prioritize is true.
                                newMode = Common.Constants.cmdToMode[args[1]];
                            }

                            // Two out flags report side effects on ACM: one for being reset to
                            // auto mode, one for being enabled or disabled along with
                            // prioritization.
                            _iServiceHelper.SetPrioritization(prioritize, newMode, out bool isACMAutoModeProcessed, out bool isACMEnableProcessed);
                            result.Output = "Command successful.";
                            if (isACMAutoModeProcessed)
                            {
                                result.WarningMsg = "Setting a Boost Prioritization will reset your Advanced Connection Manager settings to default (Auto Mode).";
                            }

                            if (isACMEnableProcessed)
                            {
                                // Uses += so this text is appended to whatever WarningMsg already
                                // holds, including the auto-mode warning from the step above when
                                // both flags are true.
                                result.WarningMsg += "Disabling Prioritization will disable Advanced Connection Manager";
                            }
                        }
                        else
                        {
                            throw new CustomException.NoArgumentException();
                        }

                        break;
                }

            }

            return result;
        }
        /// <summary>
        /// Manual interface priority order for ACM: "get" serialises the current priority list,
        /// "set" builds a new list from the SetCommandArg entries and sends it to the service.
        /// </summary>
        public Result ManualACMCommand(CommandObject commandObj)
        {
            if (_iServiceHelper != null)
            {
                switch (commandObj.Command.CommandType)
                {
                    case "get":
                        // ShowGames is passed so the serialiser knows whether games are hidden.
                        List<IMultiInterfacePriority> prios = _iServiceHelper.GetMultiInterfacePriorities();
                        result.Output = ACMUtility.SerializeMultiInterfacePrioList(prios, ShowGames());
                        break;

                    case "set":
                        List<SetCommandArg> args = (List<SetCommandArg>)commandObj.Command.CommandArgs;
                        if (args.Any())
                        {
                            List<InterfacePriority> interfacePriorities = new List<InterfacePriority>();
                            foreach (SetCommandArg setCommandArg in args)
                            {
                                // Reverse lookup: finds the category whose command word equals
                                // FirstArg, so the category key drives the default priority below.
                                var cat = Common.Constants.categoryToCmd.FirstOrDefault(x => x.Value == setCommandArg.FirstArg).Key;

                                InterfacePriority prio = new InterfacePriority();
                                // The interface MAC is the first allowed second argument of each
                                // entry; list order follows the argument order.
                                prio.MacAddress = setCommandArg.AllowedSecondArgs.First();
                                // Priority is not read from the command but taken from
                                // config_default for the category.
                                prio.priority = UIUtils.ServiceHelper.config_default[cat];

                                interfacePriorities.Add(prio);
                            }

                            // The out flag tells whether applying manual order also reset
                            // prioritization, which produces the warning below.
                            _iServiceHelper.SetMultiInterfacePriority(interfacePriorities, out bool warning);

                            result.Output = "Command successful.";
                            result.WarningMsg = warning ? "Selecting Manual configuration will set your prioritization to default mode" : null;
                        }
                        else
                        {
                            throw new CustomException.NoArgumentException();
                        }
                        break;
                }
            }

            return result;
        }

        /// <summary>
        /// Lists connected network adapters for manual ACM setup through GetConnectedInterfaces and
        /// NetworkInterfaceUtil.SerializeIFList; only "get" is handled.
        /// </summary>
        public Result InterfaceListManualACMCommand(CommandObject commandObj)
        {
            if (_iServiceHelper != null)
            {
                if (commandObj.Command.CommandType == "get")
                {
                    // Uses the helper's ConnectedInterfaces list, not the scored interface list
                    // other handlers use.
                    List<INetworkInterfaceInfo> ifaces = GetConnectedInterfaces();
                    result.Output = NetworkInterfaceUtil.SerializeIFList(ifaces);
                }
            }

            return result;
        }

        /// <summary>
        /// Automatic bandwidth switch, same get/set on/off pattern with
        /// GetAutoBandwidthEnabledSetting and SetAutoBandwidthEnabled.
        /// </summary>
        public Result AutoBandwidthEnableCommand(CommandObject commandObj)
        {
            if (_iServiceHelper != null)
            {
                switch (commandObj.Command.CommandType)
                {
                    case "get":
                        result.Output = _iServiceHelper.GetAutoBandwidthEnabledSetting().ToOnOffString();
                        break;

                    case "set":
                        List<string> args = (List<string>)commandObj.Command.CommandArgs;
                        if (args.Any())
                        {
                            _iServiceHelper.SetAutoBandwidthEnabled(args[0].ToBoolOnOff());
                            result.Output = "Command successful.";
                        }
                        else
                        {
                            throw new CustomException.NoArgumentException();
                        }

                        break;
                }
            }

            return result;
        }

        /// <summary>
        /// VR mode switch, guarded so it works only when IsVRLegacyMode does not return 1.
        /// </summary>
        public Result VRModeCommand(CommandObject commandObj)
        {
            // The else branch below is also taken when the helper is null, so this handler throws
            // rather than returning an empty Result in that case.
            if (_iServiceHelper != null && _iServiceHelper.IsVRLegacyMode() != 1)
            {
                switch (commandObj.Command.CommandType)
                {
                    case "get":
                        bool vrModeEnabled = _iServiceHelper.GetVRMode();
                        result.Output = vrModeEnabled.ToOnOffString();
                        break;

                    case "set":
                        List<string> args = (List<string>)commandObj.Command.CommandArgs;
                        if (args.Any())
                        {
                            _iServiceHelper.SetVRMode(args.First().ToBoolOnOff());
                            result.Output = "Command successful.";
                        }
                        else
                        {
                            throw new CustomException.NoArgumentException();
                        }

                        break;
                }
            }
            else
            {
                // Reported as a command failure, so callers see the same exception type as for
                // other handler failures.
                throw new CustomException.CommandFailureException("VR Mode command is only available when it is not VR Legacy Mode.");
            }

            return result;
        }

        /// <summary>
        /// Bandwidth caps in Mbps: "get" prints download and upload limits, "set" parses both from
        /// one SetCommandArg.
        /// </summary>
        public Result BandwidthLimitCommand(CommandObject commandObj)
        {
            if (_iServiceHelper != null)
            {
                switch (commandObj.Command.CommandType)
                {
                    case "get":
                        // False from the service means no limits are stored; the limit values are
                        // printed only on true.
                        if (_iServiceHelper.GetBandwidthLimit(out decimal bwDlLimit, out decimal bwUlLimit))
                        {
                            result.Output = string.Format("BWDownloadLimit(Mbps) = {0}, BWUploadLimit(Mbps) = {1}", bwDlLimit, bwUlLimit);
                        }
                        else
                        {
                            result.Output = "Bandwidth Limits not found";
                        }
                        break;

                    case "set":
                        List<SetCommandArg> args = (List<SetCommandArg>)commandObj.Command.CommandArgs;
                        if (args.Any())
                        {
                            var arg = args.First();
                            // FirstArg is the download limit and the first allowed second argument
                            // the upload limit, e.g. "50" and "10" set 50 Mbps down and 10 Mbps
                            // up; decimal.Parse follows the current culture and throws
                            // FormatException on non-numeric text.
                            _iServiceHelper.SetBandwidthLimit(decimal.Parse(arg.FirstArg), decimal.Parse(arg.AllowedSecondArgs.First()));
                            result.Output = "Command successful.";
                        }
                        else
                        {
                            throw new CustomException.NoArgumentException();
                        }

                        break;
                }

            }

            return result;
        }

        /// <summary>
        /// No null guard here, unlike the handlers; InterfaceListManualACMCommand calls it only
        /// after its own check.
        /// </summary>
        public List<INetworkInterfaceInfo> GetConnectedInterfaces()
        {
            return _iServiceHelper.ConnectedInterfaces();
        }

        /// <summary>
        /// Reports whether arg is a key in the service's process/domain list; isDomain is true for
        /// a PD_Domain entry, false for other types, and null when the key is missing or its entry
        /// is null.
        /// </summary>
        public bool IsValidProcessDomain(string arg, out bool? isDomain)
        {
            bool isValid = false;
            isDomain = null;
            if (_iServiceHelper != null)
            {
                try
                {
                    // Fetched fresh on each call, so validation reflects the service's current
                    // list.
                    Dictionary<string, IProcessDomainInfo> pdList = _iServiceHelper.GetProcessDomainList();

                    // check for key
                    if (pdList.ContainsKey(arg))
                    {
                        // A present key counts as valid even if its stored entry is null.
                        isValid = true;
                        // check for value and compare
                        IProcessDomainInfo pd = pdList[arg];
                        if (pd != null)
                        {
                            // Lets callers such as RuleCommand tell whether a name is a domain or
                            // a process.
                            isDomain = pd.Type == ProcessDomainType.PD_Domain;
                        }
                    }
                }
                catch (Exception e)
                {
                    // Any failure while reading the list, including a null arg passed to
                    // ContainsKey, is rethrown as InputValidationException with the original as
                    // inner exception.
                    throw new CustomException.InputValidationException("Exception occured while validating the user input.", e);
                }
            }

            return isValid;
        }

        /// <summary>
        /// Reports this assembly's four-part version (major.minor.build.revision) and sets the
        /// display name to "version".
        /// </summary>
        public Result DisplayVersionCommand()
        {
            result.Output = Assembly.GetExecutingAssembly().GetName().Version.ToString();
            result.OutputDisplayName = "version";

            return result;
        }

        public Result DisplayContractIDCommand()
        {
            // The contract ID is the fixed MAJOR.MINOR pair of ContractIdentifier, "1.3".
            result.Output = $"{(int)ContractIdentifier.MAJOR}.{(int)ContractIdentifier.MINOR}";
            result.OutputDisplayName = "contractid";

            return result;
        }

        /// <summary>
        /// Prints the name of the ProductMode member with this numeric value, so the text tracks
        /// the enum.
        /// </summary>
        public Result DisplayProductModeCommand(int productMode)
        {
            // Enum.GetName returns null when productMode matches no defined member, leaving Output
            // null.
            result.Output = Enum.GetName(typeof(Constants.ProductMode), productMode);
            result.OutputDisplayName = "productmode";

            return result;
        }

        /// <summary>
        /// Builds help text: global options, then "get" and "set" commands allowed in this product
        /// mode, each line padded into fixed-width columns.
        /// </summary>
        public Result DisplayHelpCommand(int productMode)
        {
            // Format "{0,-50}" left-aligns a value in a 50-character field, e.g. "  help" is
            // padded with spaces to 50 characters before the description.
            string optionSize = "{0,-50}";
            string descSize = "{0,-50}";

            StringBuilder strBuilder = new StringBuilder();
            strBuilder.Append(Environment.NewLine);
            strBuilder.AppendLine("ICPSCMD CLI");
            strBuilder.Append(Environment.NewLine);
            strBuilder.AppendLine("Usage");
            strBuilder.AppendLine("  ICPSCMD [Get/Set] [Command] [Arguments]");
            strBuilder.Append(Environment.NewLine);
            strBuilder.AppendLine("Global options");
            strBuilder.Append(Environment.NewLine);
            // Global options come from their own list and are listed regardless of product mode.
            foreach (Command command in CommandListBuilder.BuildGlobalOptions())
            {
                strBuilder.AppendFormat(optionSize, "  " +command.OptionsText);
                strBuilder.AppendFormat(descSize, command.HelpText.Description).AppendLine();
            }

            strBuilder.Append(Environment.NewLine);
            strBuilder.AppendLine("Available Commands");
            strBuilder.Append(Environment.NewLine);
            strBuilder.AppendLine("  Get Commands");
            strBuilder.AppendLine("  ------------");
            // Commands with ShowOnHelp false are still valid per IsValidCommand but are left out
            // of the help text.
            foreach (Command command in CommandListBuilder.BuildCommandList(productMode).Where(i => i.CommandType == "get"))
            {
                if (command.ShowOnHelp)
                {
                    strBuilder.Append("  ");
                    // When a command has options text it is shown after the name, e.g. "rule
                    // <name>", inside the same padded column.
                    if (!string.IsNullOrEmpty(command.OptionsText))
                    {
                        strBuilder.AppendFormat(optionSize, command.cmd + " " + command.OptionsText);
                    }
                    else
                    {
                        strBuilder.AppendFormat(optionSize, command.cmd);
                    }

                    strBuilder.AppendFormat(descSize, command.HelpText.Description).AppendLine();

                }
            }

            strBuilder.Append(Environment.NewLine);
            strBuilder.AppendLine("  Set Commands");
            strBuilder.AppendLine("  ------------");
            // Set commands repeat the get layout and, unlike get commands, may also print an extra
            // help line.
            foreach (Common.Command command in CommandListBuilder.BuildCommandList(productMode).Where(i => i.CommandType == "set"))
            {
                if (command.ShowOnHelp)
                {
                    strBuilder.Append("  ");
                    if (!string.IsNullOrEmpty(command.OptionsText))
                    {
                        strBuilder.AppendFormat(optionSize, command.cmd + " " + command.OptionsText);
                    }
                    else
                    {
                        strBuilder.AppendFormat(optionSize, command.cmd);
                    }

                    strBuilder.AppendFormat(descSize, command.HelpText.Description).AppendLine();
                    // Extra help goes on its own line, indented by the two-space prefix plus one
                    // blank option column so it sits under the description.
                    if (!string.IsNullOrEmpty(command.HelpText.ExtraHelpText))
                    {
                        strBuilder.Append("  ");
                        strBuilder.AppendFormat(optionSize, "  ");
                        strBuilder.AppendFormat(descSize, command.HelpText.ExtraHelpText).AppendLine();
                    }
                }
            }
            result.Output = strBuilder.ToString();

            // Empty display name so the help text is printed without a "Result" style label.
            result.OutputDisplayName = string.Empty;

            return result;
        }

        /// <summary>
        /// returns true when games are not hidden
        /// </summary>
        /// <returns></returns>
        public bool ShowGames()
        {
            // Used by the "get manualacm" path to pass the games visibility to the serialiser; no
            // null guard on the helper here.
            return !_iServiceHelper.HideGames();
        }

        /// <summary>
        /// A command is valid when this product mode's list has an entry with the same CommandType
        /// and an exactly equal (case-sensitive) name, or when its name is a global option.
        /// </summary>
        private bool IsValidCommand(Common.Command command, int productMode)
        {
            // The global-option check ignores CommandType, so global options pass whatever type
            // was parsed.
            return CommandListBuilder.BuildCommandList(productMode).Where(i => i.CommandType == command.CommandType).Any(i => i.cmd.Equals(command.cmd)) || CommandUtil.IsGlobalOption(new[] { command.cmd }, out _);
        }
        /// <summary>
        /// Turns the helper's numeric readiness code into text: 1 gives "Yes", any other value
        /// "No".
        /// </summary>
        public Result IsKapsReadyCommand(CommandObject commandObj)
        {
            if (_iServiceHelper != null)
            {
                result.Output = _iServiceHelper.IsKapsReady() == 1 ? "Yes" : "No";             
            }
            return result;
        }        
        /// <summary>
        /// Same 1-means-"Yes" mapping for whether the pipe is running; the command argument is not
        /// read.
        /// </summary>
        public Result IsKapsPipeRunningCommand(CommandObject commandObj)
        {
            if (_iServiceHelper != null)
            {
                result.Output = _iServiceHelper.IsKapsPipeRunning() == 1 ? "Yes" : "No";
            }
            return result;
        }
    }
}
