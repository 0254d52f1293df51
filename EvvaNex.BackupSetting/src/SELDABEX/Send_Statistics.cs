/*
 * Reports usage statistics. The first SendData overload builds a StatisticsModel from the static
 * UserInfo and AppGlobals state plus the caller's description, type, product id and total, then
 * passes it to the second overload, either on a new thread or on the caller's thread. The second
 * overload adds machine and network details and the operation time, serializes the model to JSON,
 * rewrites it with GetUnicode and posts it as text. All literal text comes from LookupString.
 */
namespace SELDABEX
{
    using Nancy.Json;
    using EvvaNex.Common;
    using System;
    using System.Text.RegularExpressions;
    using System.Threading;
    using WebScraping;
    public class Send_Statistics
    {
        /// <summary>
        /// With useThread true the call returns as soon as the thread starts, so the caller never
        /// sees a failure; with false the same work runs inline. Both branches build the same
        /// model.
        /// </summary>
        public static void SendData(string scription, StatisticsType tp, int Product_ID = -1, int aTotal = 0, bool useThread = true)
        {
            if (useThread)
            {
                Thread thread = new Thread(delegate ()
                {
                    // On the threaded path, UserInfo and AppGlobals are read when the thread runs,
                    // not when SendData was called.
                    var model = new StatisticsModel
                    {
                        Atotal = aTotal,
                        UserId = UserInfo.UserId,
                        UserName = UserInfo.UserName,
                        UserLevel = UserInfo.UserLevel,
                        StartAppDate = AppGlobals.StartTime,
                        ApplictionId = Product_ID,
                        De_scription = LookupString(7688) + AppGlobals.VerSion + LookupString(4420) + scription,
                        Type = tp
                    };
                    SendData(model);
                });
                thread.Start();
            }
            else
            {
                var model = new StatisticsModel
                {
                    Atotal = aTotal,
                    UserId = UserInfo.UserId,
                    UserName = UserInfo.UserName,
                    UserLevel = UserInfo.UserLevel,
                    StartAppDate = AppGlobals.StartTime,
                    ApplictionId = Product_ID,
                    De_scription = LookupString(7688) + AppGlobals.VerSion + LookupString(4420) + scription,
                    Type = tp
                };
                SendData(model);
            }
        }

        /// <summary>
        /// Never throws; any failure is logged. step shows how far it got: 0 reading machine and
        /// network details, 1 filling the model, 2 serializing, 3 posting. url and body stay
        /// empty in the log if it failed before they were set.
        /// </summary>
        public static void SendData(StatisticsModel mod)
        {
            string url = "";
            string body = "";
            int step = 0;
            try
            {
                PageScraper.ScrapedEntry entry = PageScraper.ScrapeEntry();
                string computerId = LocalComputer.ComputerId;
                string ipAddress = LocalComputer.IpAddress;
                // step is raised just before each phase, so the log in the catch names the phase
                // that threw.
                step = 1;
                JavaScriptSerializer javaScriptSerializer = new JavaScriptSerializer();
                mod.InternalIp = ipAddress;
                mod.InternetIp = entry.Key;
                mod.Identification = computerId;
                // The second part of the scraped entry is appended to whatever description the
                // model already had.
                mod.De_scription = mod.De_scription + LookupString(7702) + entry.Value;
                // Set again here so that models from any caller carry the same start time.
                mod.StartAppDate = AppGlobals.StartTime;
                mod.OperationDate = DateTime.Now;
                mod.AgentCode = UserInfo.LoadConfigPath();
                step = 2;
                // The JSON is rewritten in order: one looked-up substring is replaced, then the
                // pattern matches are removed, then every character outside printable ASCII is
                // escaped.
                body = javaScriptSerializer.Serialize(mod).Replace(LookupString(4544), LookupString(4420));
                body = Regex.Replace(body, LookupString(4508), "");
                body = GetUnicode(body);
                step = 3;
                url = NetHelper.get_FastUrl(10) + LookupString(7714);
                NetHelper.HttpPostText(url, LookupString(7778) + body);
            }
            catch (Exception ex)
            {
                AppGlobals.AppendAppLog(LookupString(7798) + string.Format(LookupString(7818), url, body, step) + ex.Message, true);
            }
        }

        /// <summary>
        /// Keeps only characters from '!' (0x21) to '~' (0x7E); every other character, including
        /// space, is replaced by a looked-up format string applied to its numeric code. For "a é"
        /// the 'a' stays, the space is formatted with 32 and 'é' with 233. Empty input gives "".
        /// </summary>
        protected static string GetUnicode(string text)
        {
            string result = "";
            int i = 0;
            while (i < text.Length)
            {
                if (text[i] > ' ' && text[i] < '\u007f')
                {
                    result += text[i].ToString();
                }
                else
                {
                    result += string.Format(LookupString(7864), (int)text[i]);
                }
                i++;
            }
            return result;
        }

        /// <summary>
        /// Every literal in this class is fetched by numeric id through this call.
        /// </summary>
        internal static string LookupString(int id)
        {
            return StringTable.StringTable.GetString(id);
        }
    }
}
