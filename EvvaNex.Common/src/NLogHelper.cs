/*
 * Rewrites the connection string held in an NLog XML config file located in the application's base
 * directory.
 */
using System;
using System.Xml;

namespace EvvaNex.Common
{
    public class NLogHelper
    {
        private static readonly NLog.Logger logger = NLog.LogManager.GetCurrentClassLogger();
        public static void UpdateNLogConnectionString(string configFileName,string connectionString)
        {
            try
            {
                string configFilePath = System.IO.Path.Combine(AppDomain.CurrentDomain.BaseDirectory, configFileName);

                XmlDocument xmlDoc = new XmlDocument();
                xmlDoc.Load(configFilePath);

                // The target node is found by position only: the second child of the document's
                // second child node. If that node or its value attribute is absent, the file is
                // saved with no change.
                XmlNode databaseTargetNode = xmlDoc.ChildNodes[1].ChildNodes[1];
                if (databaseTargetNode != null)
                {
                    XmlAttribute connectionStringAttribute = databaseTargetNode.Attributes["value"];
                    if (connectionStringAttribute != null)
                    {
                        connectionStringAttribute.Value = connectionString;
                    }
                }


                xmlDoc.Save(configFilePath);
            }
            catch (Exception ex)
            {
                // Failures such as a missing file or malformed XML are logged but not rethrown, so
                // callers can't tell whether the update happened.
                logger.Error(ex, "更新NLog配置文件中的数据库连接字符串失败");
            }
        }
    }
}
