/*
 * Lets a FluentFTP client run a custom command whose argument and reply travel as JSON. The
 * command text is the name, a space and the serialized arguments, so command "X" with argument 5
 * is sent as "X 5". Only reply code "200" counts as success, and its message text is then
 * deserialized into the result. Any failure is logged and rethrown to the caller.
 */
using FluentFTP;
using Newtonsoft.Json;
using System;
using System.Threading.Tasks;

namespace EvvaNex.Common
{
    public static class FtpClientExtensions
    {
        private static readonly NLog.Logger logger = NLog.LogManager.GetCurrentClassLogger();

        public static async Task<TReturn> ExecuteCommand<TArguments, TReturn>(this AsyncFtpClient client, string command, TArguments arguments)
        {
            try
            {
                var json = Newtonsoft.Json.JsonConvert.SerializeObject(arguments);
                var response = await client.Execute(command + " " + json);
                logger.Trace("ExecuteCommand response: " + response.Code + " " + response.Message);
                if (response.Code != "200")
                {
                    throw new Exception("Failed to execute command " + command + " " + response.Message);
                }
                return Newtonsoft.Json.JsonConvert.DeserializeObject<TReturn>(response.Message);
            }
            catch (Exception ex)
            {
                logger.Error(ex, "ExecuteCommand " + command + " failed");
                throw;
            }

        }
    }
}
