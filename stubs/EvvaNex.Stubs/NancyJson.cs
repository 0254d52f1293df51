// Stand-in for Nancy's Nancy.Json.JavaScriptSerializer (Nancy is not served): Serialize and
// Deserialize hand on to System.Web.Script.Serialization.JavaScriptSerializer (System.Web.Extensions).

namespace Nancy.Json
{
    public class JavaScriptSerializer
    {
        private readonly System.Web.Script.Serialization.JavaScriptSerializer serializer = new System.Web.Script.Serialization.JavaScriptSerializer();

        public string Serialize(object obj) => serializer.Serialize(obj);

        public T Deserialize<T>(string input) => serializer.Deserialize<T>(input);
    }
}
