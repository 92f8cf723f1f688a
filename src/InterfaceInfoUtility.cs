/*
 * Turns network interface records into readable text for command output. A table maps interface
 * type codes to the Ethernet, WiFi and WWAN description strings. GetIfTypeDescription and
 * IsDesiredIFType read that table in opposite directions. ToStringExtended uses them to decide
 * which fields apply to an interface. SerializeIFList adds a header, then writes one indexed,
 * pipe-delimited line per interface.
 */
using ICPSCMDUtil.Common;
using IOHelper;
using System;
using System.Collections.Generic;
using System.Linq;
using System.Text;
using UIUtils;

namespace ICPSCMDUtil
{
    public static class InterfaceInfoUtility
    {
        /// <summary>
        /// Several codes can share one description, as the two WWAN codes do. A lookup from
        /// description to code must therefore test every key.
        /// </summary>
        private static readonly Dictionary<int, string> ifTypeDescriptions = new Dictionary<int, string>
        {
            //dotnet core also needs IF_TYPE_IEEE80211=71; but we are not supporting on dotnet core
            { (int)IOHelpers.IF_TYPE_ETHERNET_CSMACD, Constants.Ethernet},
            { 71, Constants.WiFi },
            { (int)IOHelpers.IF_TYPE_WWANPP, Constants.WWAN},
            { (int)IOHelpers.IF_TYPE_WWANPP2, Constants.WWAN}
        };

        public static string GetIfTypeDescription(int IFType)
        {
            string typeDescription;
            // Any code missing from the table yields the literal Unknown rather than an exception.
            if (!ifTypeDescriptions.TryGetValue(IFType, out typeDescription)) return "Unknown";
            return typeDescription;
        }

        public static bool IsDesiredIFType(int IFType, string IFTypeDescription)
        {
            // True only when the code is one of those mapped to the given description. For WWAN
            // either of the two codes matches, and a description absent from the table gives
            // false.
            return ifTypeDescriptions.Where(i => i.Value == IFTypeDescription).Any(i => i.Key == IFType);
        }

        public static string SecuredStr(int SecurityLevel)
        {
            // Only 0 counts as unsecured. Any other level, negative values included, reads Yes.
            if (SecurityLevel == 0) return "No";
            return "Yes";
        }

        /// <summary>
        /// fetch the extended properties for the interface info like Interface Type, WiFi Security & Band and returns
        /// in formatted string 
        /// </summary>
        /// <param name="ifInfo">IfaceInfo object</param>
        public static string ToStringExtended(this IfaceInfo ifInfo)
        {
            // Band is replaced by na for Ethernet, and security is shown only for WiFi. An
            // interface of unknown type still shows its bandDescription and na for security.
            string band = IsDesiredIFType(ifInfo.ifType, Constants.Ethernet) ? "na" : ifInfo.bandDescription;
            string secured = IsDesiredIFType(ifInfo.ifType, Constants.WiFi) ? SecuredStr(ifInfo.securityLevel) : "na";

            StringBuilder builder = new StringBuilder();
            // Each field starts with a space and all but the last end with a comma. This gives
            // text like " Name: X, InterfaceType: WiFi, ... Connected: <value>".
            builder.Append($" Name: {ifInfo.adapter_Description}").Append(",");
            builder.Append($" InterfaceType: {GetIfTypeDescription(ifInfo.ifType)}").Append(",");
            builder.Append($" Score: {ifInfo.score}").Append(",");
            builder.Append($" Mac: {ifInfo.mac}").Append(",");
            builder.Append($" Band: {band}").Append(",");
            builder.Append($" Secured: {secured}").Append(",");
            builder.Append($" Connected: {ifInfo.connected}");
            return builder.ToString();
        }

        /// <summary>
        /// Serializes the interface list into string
        /// </summary>
        /// <param name="interfaces">The list of interfaces</param>
        public static string SerializeIFList(List<IfaceInfo> interfaces)
        {
            StringBuilder str = new StringBuilder();
            int index = 0;
            try
            {
                BuildHeader(str, interfaces.Count);
                foreach (IfaceInfo item in interfaces)
                {
                    // With two interfaces the lines read "|Interface(0) Name: ...|" and
                    // "|Interface(1) Name: ...|". Each ends in a newline, and index counts from 0.
                    str.Append(string.Format("|Interface({0})", index));
                    str.Append(item.ToStringExtended()).Append("|").AppendLine();
                    index++;
                }
            }
            catch (Exception e)
            {
                // A null list fails at interfaces.Count inside the try. It is therefore also
                // reported as CommandFailureException, with the original as the inner exception.
                throw new CustomException.CommandFailureException("Exception occured while parsing Interface information", e);
            }
            return str.ToString();
        }


        /// <summary>
        /// Builds the header for the output.
        /// </summary>
        /// <param name="sb">The sb.</param>
        /// <param name="interfaceCount">The interface count</param>
        private static void BuildHeader(StringBuilder sb, int interfaceCount)
        {
            // With no interfaces, the message has no trailing newline and the loop adds nothing
            // after it.
            if(interfaceCount > 0)
            {
                sb.Append("Interface List").AppendLine();
                sb.Append("-----------------").AppendLine();
            }
            else
            {
                sb.Append("No Interfaces found");
            }
        }
    }
}
