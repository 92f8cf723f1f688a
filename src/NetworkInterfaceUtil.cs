/*
 * Renders network interfaces as a text report: a header, then one line per interface with its
 * index, name and MAC address between pipe characters. Any failure while building is rethrown as
 * CommandFailureException, with the original as inner exception.
 */
using KillerService;
using System;
using System.Collections.Generic;
using System.Text;

namespace ICPSCMDUtil
{
    public static class NetworkInterfaceUtil
    {
        public static string ToStringExtended(this INetworkInterfaceInfo ifInfo)
        {
            StringBuilder sb = new StringBuilder();
            sb.Append("Name=" + ifInfo.Name).Append(",");
            sb.Append("MacAddress=" + ifInfo.MACAddress);
            return sb.ToString();
        }

        public static string SerializeIFList(List<INetworkInterfaceInfo> interfaces)
        {
            StringBuilder sv = new StringBuilder();
            int i = 0;

            try
            {
                BuildHeader(sv, interfaces.Count);
                foreach (INetworkInterfaceInfo item in interfaces)
                {
                    // The index counts from 0 in list order, giving lines such as
                    // "|Interface(0)Name=...,MacAddress=...|".
                    sv.Append(string.Format("|Interface({0})", i));
                    sv.Append(item.ToStringExtended()).Append("|").AppendLine();
                    i++;
                }
            }
            catch (Exception e)
            {
                throw new CustomException.CommandFailureException("Exception occured while parsing Interface information", e);
            }
            return sv.ToString();
        }

        private static void BuildHeader(StringBuilder sb, int interfaceCount)
        {
            if (interfaceCount > 0)
            {
                sb.Append("Interface List").AppendLine();
                sb.Append("-----------------").AppendLine();
            }
            else
            {
                // An empty list yields only this text, with no trailing line break.
                sb.Append("No Interfaces found");
            }
        }
    }
}
