/*
 * Formats manual ACM assignments as category=MAC text, where each assignment is an interface
 * priority entry with a MAC address. The category comes from a reverse lookup. The priority number
 * is matched against the values of UIUtils.ServiceHelper.config_default, and the matching key is
 * translated through Constants.categoryToCmd. SerializeMultiInterfacePrioList keeps one entry per
 * category and can leave out Games. It then writes a header followed by the comma-joined pairs.
 */
using KillerService;
using System.Collections.Generic;
using System.Text;
using UIUtils;
using static ICPSCMDUtil.CustomException;
using System.Linq;
using ICPSCMDUtil.Common;
using Constants = ICPSCMDUtil.Common.Constants;

namespace ICPSCMDUtil
{
    public static class ACMUtility
    {
        /// <summary>
        /// Shows the multi interface.
        /// </summary>
        /// <param name="ifPrio">The if prio.</param>
        public static string ToStringExtended(this IMultiInterfacePriority ifPrio)
        {
            // FirstOrDefault takes the first entry whose value equals the priority number. If none
            // matches, it yields the element type's default, and the next line reads its Key from
            // that default.
            var kvp = UIUtils.ServiceHelper.config_default.FirstOrDefault(x => x.Value == ifPrio.PriorityNumber);
            var category = Constants.categoryToCmd[kvp.Key];
            StringBuilder str = new StringBuilder();
            // For a category string c and a MAC m, the result is exactly c=m, with no spaces
            // around the equals sign.
            str.Append($"{category}={ifPrio.MACAddress}");
            return str.ToString();
        }

        /// <summary>
        /// Serializes the multi interface priority list.
        /// </summary>
        /// <param name="listMultiInterfacePrio">The list multi interface prio.</param>
        /// <param name="showGames">to visible Games category or not</param>
        /// <exception cref="CustomException.CommandFailureException">Exception occured while parsing Manual ACM configuration</exception>
        public static string SerializeMultiInterfacePrioList(List<IMultiInterfacePriority> listMultiInterfacePrio, bool showGames=true)
        {
            var str = new StringBuilder();
            List<IMultiInterfacePriority> finalList = new List<IMultiInterfacePriority>();
            // Keyed by the command string, not by the category ID, so two IDs that map to the same
            // string count as one category.
            HashSet<string> seenCategories = new HashSet<string>();

            try
            {
                foreach (var ifPrio in listMultiInterfacePrio)
                {
                    var kvp = UIUtils.ServiceHelper.config_default.FirstOrDefault(x => x.Value == ifPrio.PriorityNumber);
                    var category = Constants.categoryToCmd[kvp.Key];
                    // The first entry for a category wins and later ones are skipped. For entries
                    // in the order Games A, X B, Games C with showGames false, only B reaches
                    // finalList.
                    if(!seenCategories.Contains(category))
                    {
                        seenCategories.Add(category);
                        if (kvp.Key == UIUtils.ServiceHelper.CategoryID.Games)
                        {
                            if(showGames)
                            {
                                finalList.Add(ifPrio);
                            }
                        }
                        else
                        {
                            finalList.Add(ifPrio);
                        }

                    }
                }

                // The header is chosen from the count after filtering. A list holding only Games
                // entries with showGames false therefore produces the not-found message.
                BuildHeader(str, finalList.Count);

                bool first = true;
                foreach (IMultiInterfacePriority item in finalList)
                {
                    // Commas go only between pairs, so there is none before the first pair or
                    // after the last.
                    if (!first)
                    {
                        str.Append(",");
                    }
                    str.Append(item.ToStringExtended());
                    first = false;

                }
            }
            catch (System.Exception e)
            {
                // Any failure inside the try, such as a failed category lookup or a null list,
                // surfaces as CommandFailureException with the original as its inner exception.
                throw new CommandFailureException("Exception occured while parsing Manual ACM configuration", e);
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
            if (interfaceCount > 0)
            {
                // The dashes line ends with a newline, so the first pair starts on its own line.
                // The not-found message has no trailing newline.
                sb.Append("ACM Manual Configuration").AppendLine();
                sb.Append("Category = MacAddress").AppendLine();
                sb.Append("-------------------------------").AppendLine();
            }
            else
            {
                sb.Append("ACM Manual configuration not found");
            }
        }
    }
}
