/*
 * Turns a list of access point records into a text report, one line per access point with its
 * score rescaled to 0–100. SerializeAPList first finds the highest parsed score. It then stores
 * each entry's raw score in a static field that NormalizeScore reads, overwrites the entry's score
 * with the result, and appends the line built by ToStringExtended. Entries in the caller's list
 * are changed in place.
 */
using System;
using System.Collections.Generic;
using System.Text;
using UIUtils;
using ICPSCMDUtil.Common;

namespace ICPSCMDUtil
{
    public static class AccessPointUtility
    {
        private static KAPSHelper _helper = new KAPSHelper();
        /// <summary>
        /// Evaluated once, when the type is first used, and kept for every later call.
        /// </summary>
        private static bool _usingDriverScoring = _helper.UsingDriverScoring();
        /// <summary>
        /// Set by SerializeAPList just before each NormalizeScore call, which reads it instead of
        /// taking a parameter, so that order must be kept.
        /// </summary>
        private static double _rawScore = 0;
        /// <summary>
        /// The highest score in the list being serialized; reset at the start of each call.
        /// </summary>
        private static int _highestScore = 0;

        /// <summary>
        /// Only the code "1" reports "No"; any other value, including null, reports as secured.
        /// </summary>
        public static string SecuredStr(string security)
        {
            return security == "1" ? "No" : "Yes";
        }

        /// <summary>
        /// An empty SSID is replaced on the object itself and its band cleared, so the caller sees
        /// the change. Commas in the band become dashes so they are not read as field separators.
        /// </summary>
        public static string ToStringExtended(this APInfo ap)
        {
            if (string.IsNullOrEmpty(ap.SSID))
            {
                ap.SSID = "Hidden Network";
                ap.band = string.Empty;
            }

            StringBuilder sb = new StringBuilder();
            sb.Append(" Name:" + ap.SSID).Append(",");
            sb.Append(string.Format(" Score:{0}", ap.dscore)).Append(",");
            sb.Append(" Mac:" + ap.BSSID.Replace('-', ':').ToUpper()).Append(",");
            sb.Append(" Band:" + ap.band.Replace(',', '-')).Append(",");
            sb.Append(" Secured:" + SecuredStr(ap.security)).Append(",");
            sb.Append(string.Format(" Authorized:{0}", ap.hasProfile)).Append(",");
            sb.Append(string.Format(" Connected:{0}", ap.isCurrent)).Append(",");
            sb.Append(" InterfaceType:" + Constants.WiFi);
            return sb.ToString();
        }

        public static string SerializeAPList(List<APInfo> apList)
        {
            StringBuilder sv = new StringBuilder();
            int j = 0;
            _highestScore = 0;

            try
            {
                BuildHeader(sv, apList.Count);

                // Entries whose text score does not parse count as 0, so the highest stays 0 when
                // no positive score parses.
                foreach (APInfo ap in apList)
                {
                    int score = 0;
                    int.TryParse(ap.score, out score);
                    if (score > _highestScore)
                    {
                        _highestScore = score;
                    }
                }

                foreach (APInfo ap in apList)
                {
                    // The current dscore is kept as the raw score and then overwritten with the
                    // normalized value.
                    _rawScore = ap.dscore;
                    ap.dscore = NormalizeScore(_highestScore, true, _usingDriverScoring);
                    sv.Append(string.Format("|AP({0})", j));
                    sv.Append(ap.ToStringExtended()).Append("|").AppendLine();
                    j++;
                }
            }
            catch (Exception e)
            {
                throw new CustomException.CommandFailureException("Exception occured while parsing Interface information", e);
            }

            return sv.ToString();
        }

        /// <summary>
        /// Without driver scoring the divisor is at least 66: raw 33 with highest 50 gives 33 / 66
        /// * 100 = 50. Results above 100 are capped, and all results are truncated to int.
        /// </summary>
        internal static int NormalizeScore(double highest_score, bool toNormalize, bool usingDriverScores)
        {
            if (toNormalize)
            {
                double score = 0;
                if (usingDriverScores)
                {
                    score = getDriverScore(_rawScore, highest_score);
                }
                else
                {
                    score = (_rawScore / (Math.Max(66, highest_score))) * 100;
                }

                if (score > 100)
                {
                    score = 100;
                }
                return (int)score;
            }

            return (int)_rawScore;
        }

        /// <summary>
        /// Maps the raw score by bands, reaching 40, 70, 95 and 100 at the band limits 20000,
        /// 200000, 1000000 and 2000000. For raw 100000: 100000 / 200000 * 30 + 40 = 55. Above
        /// 2000000 the score is scaled against the highest score.
        /// </summary>
        private static double getDriverScore(double raw_score, double highest_score)
        {
            string msg = "DRIVER SCORE - raw = " + raw_score.ToString() + " highest = " + highest_score.ToString() + " ";
            double score = 0;
            if (raw_score < 20000)
            {
                score = (raw_score / 20000) * 40;
                msg += "(raw_score / 20000) * 40";
            }
            else if (raw_score < 200000)
            {
                score = ((raw_score / 200000) * 30) + 40;
                msg += "((raw_score / 200000) * 30) + 40";
            }
            else if (raw_score < 1000000)
            {
                score = ((raw_score / 1000000) * 25) + 70;
                msg += "((raw_score / 1000000) * 25) + 70";
            }
            else if (raw_score < 2000000)
            {
                score = ((raw_score / 2000000) * 5) + 95;
                msg += "((raw_score / 2000000) * 5) + 95";
            }
            else
            {
                score = ((raw_score / highest_score) * 5) + 95;
                msg += "((raw_score / highest_score) * 5) + 95";
            }

            msg += " = [" + score.ToString() + "]";

            return score;
        }

        private static void BuildHeader(StringBuilder sb, int interfaceCount)
        {
            if (interfaceCount > 0)
            {
                sb.Append("AP List").AppendLine();
                sb.Append("---------------------").AppendLine();
            }
            else
            {
                // An empty list gets only this text, with no line break after it.
                sb.Append("No APs found");
            }
        }
    }
}
