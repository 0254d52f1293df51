using System;

namespace EvvaNex.Business
{
    /// <summary>
    /// One row of the logs tables, as read by DatabaseHelper.GetLogsList.
    /// </summary>
    public class Log
    {
        public int Id { get; set; }
        public DateTime Date { get; set; }
        public string Level { get; set; }
        public string Message { get; set; }
        public string Exception { get; set; }
    }
}
