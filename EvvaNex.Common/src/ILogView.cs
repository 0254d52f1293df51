namespace EvvaNex.Common
{
    /// <summary>
    /// Sink for log text; implementers decide threading and formatting.
    /// </summary>
    public interface ILogView
    {
        /// <summary>
        /// Log View
        /// </summary>
        /// <param name="log"></param>
        void Append(string log);
    }
}
