/*
 * Three string constants for the stopped, waiting and running states.
 */
namespace EvvaNex.Common
{
    public class TrayStatus
    {
        public const string Stopped = "Stopped";
        public const string Waiting = "Waiting";
        public const string Running = "Running";
    }
}
