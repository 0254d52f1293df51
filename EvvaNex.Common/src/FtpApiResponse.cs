/*
 * Holder that pairs a status code and message with an untyped data object; ToString joins code and
 * message, so 404 and "Not Found" give "404 Not Found".
 */
namespace EvvaNex.Common
{
    public class FtpApiResponse<TReturn>
    {
        public int StatusCode { get; set; } // 用于HTTP状态码
        public string Message { get; set; }  // 响应消息
        public object Data { get; set; }  // 返回的数据

        public FtpApiResponse(int statusCode, string message, object data = null)
        {
            StatusCode = statusCode;
            Message = message;
            Data = data;
        }

        public override string ToString()
        {
            return $"{StatusCode} {Message}";
        }
    }
}
