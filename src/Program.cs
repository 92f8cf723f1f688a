/*
 * Runs one command per process: it drops the debug flag, reads the product mode from the registry,
 * requires both service clients to report a running service, turns the words into a CommandObject
 * checked against that mode's commands, and hands it to CMDHelper. The Result's fields go to
 * standard output and its status becomes the exit code. Every exception lands in one catch that
 * logs it, writes its message to standard error and maps its type to an exit code through
 * ExitStatus.
 */
using System;
using System.Collections.Generic;
using System.Linq;
using ICPSCMDUtil.Common;
using UIUtils;
using static ICPSCMDUtil.Common.Constants;
using static ICPSCMDUtil.CustomException;

namespace ICPSCMDUtil
{
    /// <summary>
    /// Runs one command a process: ICPSCMD [Get/Set] [Command] [Arguments].
    /// </summary>
    public static class Program
    {
        public static int Main(string[] args)
        {
            List<string> words = args.ToList();
            // Each word equal to DEBUG once lower-cased is removed wherever it stands, so it never
            // reaches Parse; isDebug lives outside the try so the catch can use it.
            bool isDebug = words.RemoveAll(a => a.ToLowerInvariant() == DEBUG) > 0;
            try
            {
                int productMode;
                try
                {
                    productMode = RegistryUtil.GetProductMode();
                }
                catch (Exception e)
                {
                    // Rewrapping lets ExitStatus report ReadRegistryFailure instead of the generic
                    // Failure.
                    throw new ReadRegistryException(e.Message);
                }

                // Services are checked before parsing, so while either is down even an empty or
                // malformed command line exits with NoService.
                if (!new KAPSHelper().IsServiceRunning()) throw new NoServiceException(KAPSNotFound);
                if (!new UIUtils.ServiceHelper().IsServiceRunning()) throw new NoServiceException(NetworkServiceNotFound);

                CMDHelper helper = new CMDHelper();
                helper.InitializeDependencies();
                CommandObject commandObject = Parse(words, productMode, helper);
                commandObject.isDebug = isDebug;
                Result result = helper.ProcessCommand(commandObject, productMode);

                // Each field prints only when present; a display name goes on its own line ending
                // in a colon.
                if (!string.IsNullOrEmpty(result.OutputDisplayName)) Console.WriteLine(result.OutputDisplayName + ":");
                if (result.Output != null) Console.WriteLine(result.Output);
                if (result.WarningMsg != null) Console.WriteLine("Warning: " + result.WarningMsg);
                if (result.GenericErrorMessage != null) Console.WriteLine(result.GenericErrorMessage);
                return (int)result.ExitStatusCode;
            }
            catch (Exception e)
            {
                ICPSCMDLog.LogError(e.ToString());
                // The log gets the whole exception; standard error gets the message, or CmdFail
                // when the message is empty.
                Console.Error.WriteLine(string.IsNullOrEmpty(e.Message) ? CmdFail : e.Message);
                if (isDebug) Console.Error.WriteLine(e.StackTrace);
                return (int)ExitStatus(e);
            }
        }

        /// <summary>
        /// Cases are tried in order, so if one listed type derives from another the earlier case
        /// wins; unlisted types give Failure.
        /// </summary>
        private static ExitStatusCode ExitStatus(Exception e)
        {
            switch (e)
            {
                case InvalidInputSyntaxException _: return ExitStatusCode.InvalidInputSyntax;
                case InvalidCommandException _: return ExitStatusCode.InvalidCommand;
                case InvalidArgumentException _: return ExitStatusCode.InvalidArgument;
                case InputValidationException _: return ExitStatusCode.InvalidArgument;
                case NoArgumentException _: return ExitStatusCode.NoArgument;
                case NoServiceException _: return ExitStatusCode.NoService;
                case ArgumentNullException _: return ExitStatusCode.ArgumentNull;
                case CommandFailureException _: return ExitStatusCode.CommandFailure;
                case ReadRegistryException _: return ExitStatusCode.ReadRegistryFailure;
                default: return ExitStatusCode.Failure;
            }
        }

        /// <summary>
        /// Turns the words of the command line into a CommandObject, checked against the commands
        /// that CommandListBuilder offers for the product mode.
        /// </summary>
        private static CommandObject Parse(List<string> args, int productMode, CMDHelper helper)
        {
            CommandObject commandObject = new CommandObject();
            if (args.Count == 0) throw new NoArgumentException();
            // A global option is recognised before the get, set or del word, and the object then
            // holds only cmd, without type or arguments.
            if (CommandUtil.IsGlobalOption(args, out string option))
            {
                commandObject.Command.cmd = option;
                return commandObject;
            }

            string type = args[0].ToLowerInvariant();
            // "get" alone fails here as a syntax error, not as NoArgument.
            if (args.Count < 2 || (type != Get && type != Set && type != Del))
            {
                throw new InvalidInputSyntaxException("Invalid syntax. Usage: ICPSCMD [Get/Set] [Command] [Arguments]");
            }

            string cmd = args[1].ToLowerInvariant();
            // Matching uses both type and lower-cased name, so one name can carry different
            // argument rules for get and set.
            Command definition = CommandListBuilder.BuildCommandList(productMode).FirstOrDefault(c => c.CommandType == type && c.cmd == cmd)
                ?? throw new InvalidCommandException("Invalid Command: " + args[1]);
            commandObject.Command.cmd = cmd;
            commandObject.Command.CommandType = type;
            commandObject.Command.CommandArgs = BuildArgs(definition, args.Skip(2).ToList(), commandObject, helper);
            return commandObject;
        }

        private static object BuildArgs(Command definition, List<string> rest, CommandObject commandObject, CMDHelper helper)
        {
            bool isSet = definition.CommandType == Set;
            // These three special cases come before the generic checks and return their own
            // shapes.
            if (definition.cmd == Rule)
            {
                // A set rule takes exactly three words (name, priority, bandwidth), get and del
                // take one; the name is validated for every type.
                Require(rest, isSet ? 3 : 1);
                if (!helper.ValidateProcessDomain(rest[0], out bool? isDomain)) throw InvalidArgument(rest[0]);
                commandObject.isDomain = isDomain;
                // Set and del get one SetCommandArg with the case kept: "set rule App.exe 2 50"
                // gives FirstArg "App.exe", second ["2"], third ["50"]; a del leaves both lists
                // empty.
                if (definition.CommandType == Get) return rest;
                return new List<SetCommandArg> { new SetCommandArg { FirstArg = rest[0], AllowedSecondArgs = rest.Skip(1).Take(1).ToList(), AllowedThirdArgs = rest.Skip(2).ToList() } };
            }

            if (isSet && definition.cmd == ManualACM)
            {
                Require(rest, 1);
                // The word is lower-cased first, so a MAC matches only if GetMacAddresses lists it
                // in lower case.
                return ManualACMArgs(rest[0].ToLowerInvariant(), helper);
            }

            if (isSet && definition.cmd == BandwidthLimit)
            {
                Require(rest, 2);
                return new List<SetCommandArg> { new SetCommandArg { FirstArg = rest[0], AllowedSecondArgs = new List<string> { rest[1] } } };
            }

            List<string> words = rest.Select(a => a.ToLowerInvariant()).ToList();
            // The first word picks an entry; with no second-word list exactly one word is allowed,
            // otherwise exactly two, with the second taken from that list.
            if (definition.CommandArgs is List<SetCommandArg> allowed)
            {
                if (words.Count == 0) throw new NoArgumentException();
                SetCommandArg entry = allowed.FirstOrDefault(a => a.FirstArg == words[0]) ?? throw InvalidArgument(rest[0]);
                Require(words, entry.AllowedSecondArgs == null ? 1 : 2);
                if (entry.AllowedSecondArgs != null && !entry.AllowedSecondArgs.Contains(words[1])) throw InvalidArgument(rest[1]);
            }
            else if (definition.CommandArgs is List<string> listed)
            {
                // Exactly one listed word is allowed, though IsMLD accepts any single word; the
                // final branch allows none.
                Require(words, 1);
                if (definition.cmd != IsMLD && !listed.Contains(words[0])) throw InvalidArgument(rest[0]);
            }
            else
            {
                Require(words, 0);
            }

            // All generic cases return the lower-cased words, never SetCommandArg entries.
            return words;
        }

        /// <summary>
        /// Reads "category=mac,category=mac": each category one that manual ACM offers, each MAC
        /// one of a connected interface.
        /// </summary>
        private static List<SetCommandArg> ManualACMArgs(string arg, CMDHelper helper)
        {
            string games = categoryToCmd[UIUtils.ServiceHelper.CategoryID.Games];
            List<string> categories = helper.GetManualACMCategories().Where(c => c != games || helper.IsGamesSupported()).ToList();
            List<string> macs = helper.GetMacAddresses();
            // Pairs are checked in order and the first bad one throws within this call because of
            // ToList; an empty word fails the format check, and repeated categories or MACs pass.
            return arg.Split(',').Select(pair =>
            {
                string[] parts = pair.Split('=');
                if (parts.Length != 2) throw new InvalidInputSyntaxException("Invalid syntax. Expected Argument format: category=macaddress,category=macaddress");
                if (!categories.Contains(parts[0])) throw InvalidArgument(parts[0]);
                if (!macs.Contains(parts[1])) throw InvalidArgument(parts[1]);
                return new SetCommandArg { FirstArg = parts[0], AllowedSecondArgs = new List<string> { parts[1] } };
            }).ToList();
        }

        /// <summary>
        /// Counts must match exactly: Require(["a","b","c"], 1) throws "Too many arguments: b c",
        /// and too few words throw NoArgumentException.
        /// </summary>
        private static void Require(List<string> args, int count)
        {
            if (args.Count < count) throw new NoArgumentException();
            if (args.Count > count) throw new InvalidInputSyntaxException("Too many arguments: " + string.Join(" ", args.Skip(count)));
        }

        private static InvalidArgumentException InvalidArgument(string arg) => new InvalidArgumentException("Invalid argument: " + arg);
    }
}
