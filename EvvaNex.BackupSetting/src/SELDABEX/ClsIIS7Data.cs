using SELDABEX;
using System;
using System.Collections.Generic;
using System.IO;
using System.Text;
using System.Xml;

namespace SELDABEX
{

    /// <summary>
    /// 
    ///(方法名称)目标 <Method Name> Target
    ///    ::GetUSER_data()获取配置账号 
    ///    ::SaveUSER_data(string Ftptx)保存配置账号账号
    ///(系统参数)查找路径 <Global Variable > Find Path
    ///    ::SetNode(string NodeName, string parentName, string Value)更新结点
    ///    ::Save()保存至当前指定的配置文件CONFIGPATH
    ///(简要说明)功能摘要<Function Summary>
    ///获取FTP/SFTP授权数据
    ///    Get ftp host        GetFtpHost()
    ///    Save ftp host SaveFtpHost()
    /// </summary>
    /// 
    public class ClsIIS7Data
    {
        /// <summary>
        /// Created on first use of the type, so the constructor's file read, old-layout conversion,
        /// first-run save and watcher start all happen at that moment.
        /// </summary>
        public static ClsIIS7Data Default = new ClsIIS7Data();

        /// <summary>
        /// 数据文件变化时发生 
        /// </summary>
        public event EventHandler evDbChange;
        //是否需要加密数据库
        protected bool isEncrypt = true;

        //配置文件CONFIG目录
        string _configPath = AppDomain.CurrentDomain.BaseDirectory + "CONFIG";

        string _configXmlName = "NodeGetSetconfig.xml";
        protected string DbFullName = "NodeGetSetconfig.xml";
        //数据库密码
        protected string Pwd = "PASSWORD_PLACEHOLDER";
        //IV密码
        protected string pwdIv = "IV_PLACEHOLDER";
        //根结点名称
        protected string RootName = "root";
        bool HasByte = false;
        //文本编码
        protected Encoding mEncoding = Encoding.GetEncoding("utf-8");
        //保存正文的XML文档
        protected XmlDocument xml = new XmlDocument();

        /// <summary>
        /// Static, so all instances share it; Save compares against it to skip writing a document
        /// that has not changed since it was last loaded or saved.
        /// </summary>
        static string LastXML = "";
        FileSystemWatcher fileWatcher = new FileSystemWatcher();
        /// <summary>
        /// Toggles between 0 and 1, so evDbChange is raised on the first, third, fifth and later
        /// odd Changed notifications only; a single write can produce more than one notification.
        /// </summary>
        int changeToggle = 0;
        readonly object locker = new object();

        /// <summary>
        /// 配置文件
        /// </summary>
        string _Ftp_Host_key = "Ftp_Host_key";
        /// <summary>
        /// FTP服务器及授权信息
        /// </summary>
        string _Ftp_Setting_key = "Ftp_Setting_key";

        //旧版配置文件的结点标签
        string _OldHostOpenTag = "<OldFtpHost>";
        string _OldHostCloseTag = "</OldFtpHost>";
        string _OldSettingOpenTag = "<OldFtpSetting>";
        string _OldSettingCloseTag = "</OldFtpSetting>";


        /// <summary>
        /// 读取FTP主机地址
        /// </summary>
        /// <returns>The ftp host 字符串 返回文本</returns>
        ///  GetFtpHostList
        public string GetFtpHost()
        {
            return GetNodeString(_Ftp_Host_key);
        }
        /// <summary>
        /// This key differs from _Ftptask_key below, so GetFtptask/Ftptask and
        /// GetFtpTask/SaveFtpTask read and write separate entries.
        /// </summary>
        string _Ftp_task_key = "Ftp_task_key";
        public string GetFtptask()
        {
            return GetNodeString(_Ftp_task_key);
        }


        /// <summary>
        /// 读取FTP主机地址
        /// </summary>
        /// <returns>The ftp host 字符串列表</returns>
        public List<string> GetFtpHostList()
        {
            return GetList(_Ftp_Host_key);
        }
        /// <summary>
        /// 保存FTP主机地址
        /// </summary>
        /// <returns>保存是否成功</returns>
        /// <param name="Ftptxt">FTP完整地址</param>
        public bool SaveFtpHost(string Ftptxt)
        {
            return SaveNode(_Ftp_Host_key, Ftptxt);
        }

        /// <summary>
        /// 保存FTP任务信息是否成功
        /// </summary>
        /// <returns>保存是否成功</returns>
        /// <param name="Ftptxt">FTP完整地址</param>
        public bool Ftptask(string Ftptxt)
        {
            return SaveNode(_Ftp_task_key, Ftptxt);
        }

        /// <summary>
        /// 读取设置账号
        /// </summary>
        /// <returns>The USER_data 配置账号字符串 返回文本</returns>
        public string GetUSER_data()
        {
            return GetNodeString(_UserData_key);

        }
        /// <summary>
        /// 保存配置账号
        /// </summary>
        /// <returns>保存是否成功</returns>
        /// <param name="Ftptx">FTP完整地址</param>
        public bool SaveUSER_data(string Ftptx)
        {
            return SaveNode(_UserData_key, Ftptx);
        }
        string _UserData_key = "_UserData_key";

        /// <summary>
        /// 保存ftp配置账号
        /// </summary>
        /// <returns>保存是否成功</returns>
        /// <param name="ftps">FTP目录及账号信息</param>
        /// <param name="splitChar">ftp分隔</param>
        public bool SaveFtpHost(List<string> ftps, string splitChar = "\r")
        {
            // Joined with "\r" to match GetList's default separator; empty items do not survive
            // the round trip.
            return SaveNode(_Ftp_Host_key, string.Join(splitChar, ftps.ToArray()));
        }
        /// <summary>
        /// 读取FTP/SFTP配置
        /// </summary>
        /// <returns>The ftp setting 对应ftp的FTP主机地址 返回文本</returns>
        public string GetFtpSetting()
        {
            return GetNodeString(_Ftp_Setting_key);
        }
        /// <summary>
        /// 保存FTP主机地址
        /// </summary>
        /// <returns>保存是否成功</returns>
        /// <param name="Ftpsettingtxt">FTPSETTING保存配置的账号信息</param>
        public bool SaveFtpSetting(string Ftpsettingtxt)
        {
            return SaveNode(_Ftp_Setting_key, Ftpsettingtxt);
        }
        /// <summary>
        /// 保存ftp setting 配置信息
        /// </summary>
        /// <returns>保存是否成功</returns>
        /// <param name="ftps">FTP账号信息</param>
        /// <param name="splitChar">ftp账号信息文本分割</param>
        public bool SaveFtpSetting(List<string> ftps, string splitChar = "\r")
        {
            return SaveNode(_Ftp_Setting_key, string.Join(splitChar, ftps.ToArray()));
        }


        string _Ftptask_key = "_Ftptask_key";
        /// <summary>
        /// Ftpes/Ftps账号信息
        /// </summary>
        /// <returns>The ftp task账号信息字符串 返回文本</returns>
        public string GetFtpTask()
        {
            return GetNodeString(_Ftptask_key);
        }
        /// <summary>
        /// 保存Ftpes/Ftps账号信息
        /// </summary>
        /// <returns>保存是否成功</returns>
        /// <param name="Ftptxt">FTP账号信息</param>
        public bool SaveFtpTask(string Ftptxt)
        {
            return SaveNode(_Ftptask_key, Ftptxt);
        }



        public ClsIIS7Data()
        {
            string temp = "";
            bool isOldFormat = false;
            if (File.Exists(Path.Combine(_configPath, _configXmlName)))
                temp = File.ReadAllText(Path.Combine(_configPath, _configXmlName), mEncoding).Trim();
            // Old layout is plain text with OldFtpHost/OldFtpSetting tags and no root; the tags
            // are renamed to the current keys, wrapped in the root and later saved in the current
            // format.
            if (temp.Contains(_OldHostOpenTag))
            {
                //旧版格式转换
                temp = temp.Replace(_OldHostOpenTag, "<" + _Ftp_Host_key + ">").Replace(_OldHostCloseTag, "</" + _Ftp_Host_key + ">");
                temp = temp.Replace(_OldSettingOpenTag, "<" + _Ftp_Setting_key + ">").Replace(_OldSettingCloseTag, "</" + _Ftp_Setting_key + ">");
                temp = "<" + this.RootName + ">" + temp + "</" + this.RootName + ">";
                isOldFormat = true;
            }
            else
            {
                // Text longer than 10 characters without a plain host tag is taken as encrypted
                // and decoded; shorter text, such as an empty or missing file, is parsed as is and
                // gets only the root added.
                if (temp.Length > 10 && !temp.Contains("<" + _Ftp_Host_key + ">"))//加密时，有一定字节数
                    temp = ClsSecurity.DeCode(temp, Pwd, this.pwdIv);
                if (temp.Length > 10 && temp.Contains("<" + _Ftp_Host_key + ">"))
                    HasByte = false;
            }
            // A parse failure is swallowed and leaves the document empty; SaveNode then starts
            // from a bare root.
            try
            {
                //增加根结点
                if (!temp.Contains("<" + this.RootName + ">"))
                    temp = "<" + this.RootName + ">" + temp + "</" + this.RootName + ">";
                xml.LoadXml(temp);
                LastXML = xml.OuterXml;
            }
            catch { }
            if (isOldFormat)
            {
                Save();
            }
            else if (isEncrypt && !HasByte)
            {
                // LastXML was just set from this document, so this call writes only when the file
                // does not exist yet.
                Save();
            }
            // First run: creates the file, and the CONFIG directory if needed, so the watcher has
            // something to watch.
            if (!File.Exists(Path.Combine(_configPath, _configXmlName)))
            {
                Save();
            }
            try
            {
                fileWatcher.Path = _configPath;				//需要检查的文件目录
                fileWatcher.Filter = _configXmlName;
                fileWatcher.Changed += new FileSystemEventHandler(FileChanged);
                fileWatcher.EnableRaisingEvents = true;
                fileWatcher.NotifyFilter = NotifyFilters.LastWrite;
                fileWatcher.IncludeSubdirectories = false;
            }
            catch (Exception exc)
            {
                // Watcher setup errors, such as a watched directory that does not exist, are
                // logged and not thrown, so the settings still load without change notifications.
                AppGlobals.AppendAppLog("文件侦听服务启动失败:" + exc.Message, true);
            }

        }
        private void FileChanged(Object source, FileSystemEventArgs e)
        {
            if (evDbChange != null)
            {
                changeToggle = 1 - changeToggle;
                if (changeToggle == 1)
                    evDbChange(source, e);
            }
        }

        /// <summary>
        /// 加载
        /// </summary>
        protected virtual void LoadDb()
        {
            try
            {
                // Reads DbFullName rather than the CONFIG path and always decodes the text; any
                // failure leaves the current document unchanged.
                var temp = System.IO.File.ReadAllText(DbFullName, this.mEncoding);
                temp = ClsSecurity.DeCode(temp, Pwd, this.pwdIv);
                xml.LoadXml(temp);
            }
            catch
            {
            }
        }//end function 

        protected void LoadRoot()
        {
            string txt = "<" + this.RootName + "></" + this.RootName + ">";
            xml.LoadXml(txt);
        }

        /// <summary>
        /// 读取结点文本
        /// </summary>
        /// <returns>structure 返回文本</returns>
        /// <param name="NodeName">结点名称 支持标签</param>
        public string GetNodeString(string NodeName)
        {
            string str;
            XmlNode node = this.GetNode(NodeName);
            if (node == null)
                str = "";
            else
                str = node.InnerText;
            return str;
        }

        /// <summary>
        /// 获取结点文件
        /// </summary>
        /// <param name="NodeName">结点名称 支持标签</param>
        public System.Xml.XmlNode GetNode(string NodeName)
        {
            return this.GetNode(NodeName, RootName);
        }

        /// <summary>
        /// 获取子结点文件
        /// </summary>
        /// <returns>返回指定子结点文件</returns>
        /// <param name="NodeName">指定子结点名称 支持标签</param>
        /// <param name="parentName">指定子结点默认结点</param>
        public System.Xml.XmlNode GetNode(string NodeName, string parentName)
        {
            XmlNode result = null;
            XmlNode parent = null;
            // Only the top-level element named parentName is searched, and then only its direct
            // children; the first exact name match wins, and null means not found.
            foreach (XmlNode item in xml.ChildNodes)
            {
                if (item.Name == parentName)
                {
                    parent = item;
                    break;
                }
            }
            if (parent != null)
            {
                foreach (XmlNode item1 in parent.ChildNodes)
                {
                    if (item1.Name == NodeName)
                    {
                        result = item1;
                        break;
                    }
                }
            }
            return result;
        }
        /// <summary>
        /// 更新结点
        /// </summary>
        /// <returns>反应更新值</returns>
        /// <param name="NodeName">指定结点名称 支持标签</param>
        /// <param name="parentName">指定子结点默认结点</param>
        /// <param name="Value">更新值</param>
        public bool SetNode(string NodeName, string parentName, string Value)
        {
            bool result = false;
            // Only document-level nodes are examined, so a match needs parentName equal to the
            // document's own name; this method changes memory only and does not call Save.
            foreach (XmlNode n in xml.ChildNodes)
            {
                if (n.Name == NodeName && n.ParentNode.Name == parentName)
                {
                    n.InnerText = Value;
                    result = true;
                    break;
                }
            }
            return result;
        }

        /// <summary>
        /// 获取文本列表
        /// </summary>
        /// <returns>string列表 列表值</returns>
        /// <param name="NodeName">列表结点名称</param>
        /// <param name="splitChar">列表值分割标签符</param>
        public List<string> GetList(string NodeName, string splitChar = "\r")
        {
            string txt = GetNodeString(NodeName);
            // Each character of splitChar is a separator and empty pieces are dropped; for example
            // "a\r\rb" gives ["a","b"], and a missing node gives an empty list.
            string[] sp = txt.Split(splitChar.ToCharArray(), StringSplitOptions.RemoveEmptyEntries);//blank element 无效元素
            List<string> list = new List<string>();
            list.AddRange(sp);
            return list;
        }
        /// <summary>
        /// 在当前配置文件新增或修改结点配置信息
        /// </summary>
        /// <returns>The node 保持是否成功</returns>
        /// <param name="nodeName">Node name 新增或修改结点名称</param>
        /// <param name="Innertext">Innertext 对应结点InnerText值</param>
        /// <param name="AutoAdd">If set to <c>true</c> 是否允许新增</param>
        public bool SaveNode(string nodeName, string Innertext, bool AutoAdd = true)
        {
            bool result = false;
            // A document with no children, for example after a failed load, gets a bare root so
            // that elements can be appended.
            int xcount = this.xml.ChildNodes.Count;
            if (xcount < 1)
            {
                this.LoadRoot();
            }
            XmlNode getnode = this.GetNode(nodeName, RootName);
            if (getnode == null && !AutoAdd)
            {
                // When AutoAdd is false, a missing node is not created and false is returned;
                // otherwise the method returns whether the file was written.
                return result;
            }
            if (getnode == null && AutoAdd)
            {
                getnode = xml.CreateElement(nodeName);
                // Assumes the first document child is the root element.
                xml.ChildNodes[0].AppendChild(getnode);

            }
            getnode.InnerText = Innertext;
            // Every successful set is written to disk at once, which also raises the file
            // watcher's event; a failed write returns false.
            result = this.Save();
            return result;
        }
        /// <summary>
        /// 寄存质检保存信息
        /// </summary>
        /// <returns>The xml 配置文件原始字符串</returns>
        public string Toxml()
        {
            return xml.OuterXml;
        }
        /// <summary>
        /// 重新生成配置文件
        /// </summary>
        /// <returns>false when the file could not be written</returns>
        public bool Save()
        {
            string temp;
            string sFullPath = Path.Combine(_configPath, _configXmlName);
            // The lock is per instance, while LastXML is shared across instances.
            lock (this.locker)
            {
                temp = xml.OuterXml;
                // Nothing is written when the text matches the last loaded or saved document and
                // the file already exists.
                if (LastXML == xml.OuterXml && System.IO.File.Exists(sFullPath))
                {
                    return true;
                }
                if (this.isEncrypt)//是否加密
                    temp = ClsSecurity.Encode(temp, this.Pwd, this.pwdIv);
                try
                {
                    if (!System.IO.Directory.Exists(_configPath))
                    {
                        System.IO.Directory.CreateDirectory(_configPath);
                    }
                    System.IO.File.WriteAllText(sFullPath, temp, mEncoding);
                }
                catch
                {
                    return false;
                }
                LastXML = xml.OuterXml;
            }
            return true;
        }


        /// <summary>
        /// As in GetList, every character of SplitChar splits and empty entries are removed; for
        /// example "a,,b" gives ["a","b"].
        /// </summary>
        public string[] GetArray(string txt, string SplitChar = ",")
        {
            return txt.Split(SplitChar.ToCharArray(), StringSplitOptions.RemoveEmptyEntries);
        }
    }//end class
}
