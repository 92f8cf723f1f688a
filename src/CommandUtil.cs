/*
 * Recognizes global options such as help or version anywhere in the argument list, comparing
 * case-insensitively.
 */
using System;
using System.Collections.Generic;
using System.Linq;

namespace ICPSCMDUtil
{
    public static class CommandUtil
    {
        /// <summary>
        /// Each group is checked in turn, and a later match overwrites cmd, so arguments holding
        /// both "-h" and "-v" yield "version". When nothing matches, cmd stays empty and the result
        /// is false.
        /// </summary>
        public static bool IsGlobalOption(IEnumerable<string> args, out string cmd)
        {
            cmd = string.Empty;
            bool isGlobal = false;
            if (CheckCommand(args, new string[] { "--help", "help", "-help", "-h", "/h", "--h" }))
            {
                cmd = "help";
                isGlobal = true;
            }

            if (CheckCommand(args, new string[] { "-version", "-v", "--version", "version", "--v" }))
            {
                cmd = "version";
                isGlobal = true;
            }

            if (CheckCommand(args, new string[] { "contractid" }))
            {
                cmd = "contractid";
                isGlobal = true;
            }

            if (CheckCommand(args, new string[] { "productmode" }))
            {
                cmd = "productmode";
                isGlobal = true;
            }

            return isGlobal;
        }

        private static bool CheckCommand(IEnumerable<string> args, string[] cmds)
        {
            // Only the arguments are lowercased, so the option lists must be written in lowercase.
            return args.Select(s => s.ToLowerInvariant()).Intersect(cmds).Any();
        }
    }
}
