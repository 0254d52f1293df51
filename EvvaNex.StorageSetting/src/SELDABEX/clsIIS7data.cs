/*
 * Keeps the program's settings in one XML document whose root element is named by RootName, loaded
 * from BasePath + FileName and stored encoded through ClsSecurity with Pwd and pwdIv. The
 * constructor reads the file, renames tags in the legacy layout or otherwise decodes, wraps the
 * text in a root element, parses it, and starts a FileSystemWatcher that raises evDbChange.
 * Readers go through GetNode and GetNodeString on direct children of the root, and writers go
 * through SaveNode, which sets the text and calls Save. Save compares the serialized document with
 * the static xmlString snapshot, skips the write when nothing changed and the file exists, and
 * uses saveLock so writes never overlap.
 */
using System;
using System.Collections.Generic;
using System.Windows.Forms;
using System.IO;
using System.Xml;
using System.Text;
using NLog;
using EvvaNex.Common;
namespace SELDABEX
{
    /// <summary>
    /// 主程序配置文件操作类
    /// </summary>
    public class ClsIIS7Data
    {
         public static ClsIIS7Data DB; 
     
        /// <summary>
        /// When true, Save passes the text through ClsSecurity.Encode before writing; the
        /// constructor also checks it before its second Save call.
        /// </summary>
        protected bool isEncrypt = true;//是否加密 
        /// <summary>
        /// FileName is appended to this value without a separator, so any separator must come from
        /// the resource string.
        /// </summary>
        string BasePath = (AppDomain.CurrentDomain.BaseDirectory + GetString(2538)).Replace("\\", "/");
        string FileName = "SELDABEX.data";
        /// <summary>
        /// LoadDb reads this bare name, which resolves against the process's current directory, not
        /// BasePath.
        /// </summary>
        protected string DbFullName = "SELDABEX.data"; //存储用户数据的加密文件
        protected string Pwd = "";
        protected string pwdIv = "";//加密解密向量
        protected string RootName = "Set";//根节点名称

        bool userDataFileIsChanged = false; //用户数据文件被修改的标志
        protected System.Text.Encoding mEncoding = System.Text.Encoding.GetEncoding("utf-8");
        protected XmlDocument xml = new XmlDocument();
        /// <summary>
        /// Static, so every instance compares against the same snapshot: the OuterXml from the last
        /// successful load or write, which Save uses to detect unsaved edits.
        /// </summary>
        static string xmlString = "";//xml字符串
        private System.IO.FileSystemWatcher userConfigWatcher = new System.IO.FileSystemWatcher();//用户配置文件监视器
        /// <summary>
        /// Flips between 0 and 1 on each watcher notification; see userWatcher_Change.
        /// </summary>
        int changeToggle = 0;
        private readonly object saveLock = new object();//保存文件时使用的锁
        string FtpHost_key = GetString(2610);//ftp服务器地址节点名称
        string Ftptask_key = GetString(2640);//任务节点名称
        string user_data = GetString(2660);//用户最后选新的备份服务器和任务信息
        string FtpSetting_key = GetString(2682);//Ftp备份设置
        string FtpTask_key = GetString(2708);//ftp任务参数设置

        public ClsIIS7Data()
        {
            // Both must be set before the file is read, since the decode below and every Save use
            // them.
            Pwd = GetString(2728);
            pwdIv = GetString(2756);
            string str = "";
            bool needSave = false;//内容被转换后需要重新保存
            //判断文件是否存在
            if (File.Exists(BasePath + FileName))
            {
                //首次读取用户数据文件内容
                str = File.ReadAllText(BasePath + FileName, mEncoding).Trim();
            }
            // Only this branch sets needSave, and legacy text skips the decode step in the else
            // branch.
            if (str.Contains(GetString(2776)))
            {
                //旧格式的文件：替换为新的节点名称并加上根节点
                str = str.Replace(GetString(2776), "<" + FtpHost_key + ">").Replace(GetString(2802), GetString(2818) + FtpHost_key + ">");
                str = str.Replace(GetString(2826), "<" + FtpSetting_key + ">").Replace(GetString(2844), GetString(2818) + FtpSetting_key + ">");
                str = "<" + RootName + ">" + str + GetString(2818) + RootName + ">";
                needSave = true;
            }
            else
            {
                //内容中没有明文节点则视为加密内容，先解密
                if (str.Length > 10 && str.Contains("<" + FtpHost_key + ">") == false)
                {
                    // Text of 10 characters or fewer is never decoded, so an empty or missing file
                    // stays an empty string and becomes an empty root element below.
                    str = ClsSecurity.DeCode(str, Pwd, pwdIv);
                }
                if (str.Length > 10 && str.Contains("<" + FtpHost_key + ">"))
                {
                    userDataFileIsChanged = false;
                }
            }
            // A parse failure is swallowed: xml keeps whatever it held, which is nothing at
            // construction, and xmlString is not updated.
            try
            {
                //没有根节点则加上根节点
                if (str.Contains("<" + RootName + ">") == false)
                {
                    str = "<" + RootName + ">" + str + GetString(2818) + RootName + ">";
                }
                xml.LoadXml(str);
                // Taken right after loading, so the document counts as unchanged until SaveNode or
                // SetNode edits it.
                xmlString = xml.OuterXml;
            }
            catch
            {
            }
            // Each of these Save calls follows Save's rule: nothing is written while the document
            // equals the xmlString snapshot and the file exists.
            if (needSave)
            {
                Save();
            }
            else if (isEncrypt && userDataFileIsChanged == false)
            {
                Save();
            }
            //如果文件不存在，先创建一个默认文件
            if (File.Exists(BasePath + FileName) == false)
            {
                // Writing the file here also creates BasePath when it is missing, which the
                // watcher below needs as its Path.
                Save();
            }
            // Any failure here, such as an unusable Path, is only logged, and the object keeps
            // working without change notifications.
            try
            {
                //为文件设置了监控Watcher 
                userConfigWatcher.Path = BasePath;
                //只监视用户数据文件
                userConfigWatcher.Filter = FileName;
                //使其开启监视
                userConfigWatcher.EnableRaisingEvents = true;
                //只监视文件的修改动作
                userConfigWatcher.NotifyFilter = System.IO.NotifyFilters.LastWrite;
                userConfigWatcher.IncludeSubdirectories = false;
                //注册对文件的修改事件
                userConfigWatcher.Changed += new FileSystemEventHandler(userWatcher_Change);
            }
            catch (Exception ex)
            {
                //记录错误日志
                AppGlobals.AppendAppLog("ClsIIS7Data.userConfigPath:" + ex.Message, true);
            }
        }

        /// <summary>
        /// onchange 事件的委托
        /// </summary>
        public event EventHandler evDbChange;

        /// <summary>
        /// 用户数据文件被修改时触发
        /// </summary>
        private void userWatcher_Change(object sender, FileSystemEventArgs e)
        {
            // Nothing is counted while no handler is attached, so the toggle only advances while
            // someone is subscribed.
            if (evDbChange != null)
            {
                //每两次修改通知只触发一次事件
                changeToggle = 1 - changeToggle;
                // With a handler attached, the first notification sets the toggle to 1 and raises
                // the event, the second sets it back to 0 and is dropped, so notifications 1, 3, 5
                // raise it.
                if (changeToggle == 1)
                {
                    // With no SynchronizingObject set, the watcher raises this on a thread pool
                    // thread, so a WinForms handler must marshal to the UI thread itself.
                    evDbChange(sender, e);
                }
            }
        }

        /// <summary>
        /// 加载数据库文件
        /// </summary>
        protected virtual void LoadDb()
        {
            try
            {
                // Reads DbFullName rather than BasePath + FileName and always decodes, without the
                // constructor's plaintext or legacy checks; any failure leaves xml as it was.
                string str = File.ReadAllText(this.DbFullName, this.mEncoding);
                str = ClsSecurity.DeCode(str, Pwd, pwdIv);
                this.xml.LoadXml(str);
            }
            catch
            {
            }
        }

        /// <summary>
        /// 加载根节点
        /// </summary>
        protected void LoadRoot()
        {
            // Replaces the whole document with an empty root element; SaveNode calls this when the
            // document has no nodes at all.
            string str = "<" + this.RootName + "></" + this.RootName + ">";
            this.xml.LoadXml(str);
        }

        /// <summary>
        /// 根节点的字符串
        /// </summary>
        /// <param name="NodeName"></param>
        /// <returns></returns>
        public string GetNodeString(string NodeName)
        {
            // A missing node yields an empty string, so callers can't tell an absent node from an
            // empty one; InnerText joins the text of all descendants.
            XmlNode xNode = GetNode(NodeName, this.RootName);
            string str;
            if (xNode == null)
            {
                str = "";
            }
            else
            {
                str = xNode.InnerText;
            }
            return str;
        }

        /// <summary>
        /// 获取配置文件中根节点下的节点
        /// </summary>
        /// <param name="NodeName"></param>
        /// <returns></returns>
        public XmlNode GetNode(string NodeName)
        {
            XmlNode xmlNode = null;
            // The loop body runs exactly once.
            while (true)
            {
                xmlNode = GetNode(NodeName, this.RootName);
                break;
            }
            return xmlNode;
        }

        /// <summary>
        /// 获取配置文件中的指定节点值
        /// </summary>
        /// <param name="NodeName">节点名称</param>
        /// <param name="parentName">指定父节点名称</param>
        /// <returns>指定节点的值</returns>
        public XmlNode GetNode(string NodeName, string parentName)
        {
            XmlNode parentNode = null;
            //查找父节点
            foreach (XmlNode node in xml.ChildNodes)
            {
                if (node.Name == parentName)
                {
                    parentNode = node;
                    break;
                }
            }
            //在父节点下查找子节点
            if (parentNode != null)
            {
                // Only direct children are matched, and the first with the name wins, so later
                // duplicates can't be reached through this method.
                foreach (System.Xml.XmlNode xn in parentNode.ChildNodes)
                {
                    if (xn.Name == NodeName)
                    {
                        return xn;
                    }
                }
            }
            return null;
        }

        /// <summary>
        /// 更新节点值
        /// </summary>
        /// <param name="NodeName"></param>
        /// <param name="parentName"></param>
        /// <param name="Value"></param>
        /// <returns></returns>
        public bool SetNode(String NodeName, String parentName, String Value)
        {

            bool change = false;
            //修改节点值
            foreach (System.Xml.XmlNode xn in xml.GetElementsByTagName(NodeName))
            {
                if (xn.Name == NodeName && xn.ParentNode.Name == parentName)
                {
                    xn.InnerText = Value;
                    change = true;
                    break;
                }
            }
            return change;
        }

        public List<string> GetList(string NodeName, string splitChar = "\r")
        {
            // Each character of splitChar is a separator and empty pieces are dropped: "a\r\rb"
            // gives [a, b], but with the default "\r", text joined by "\r\n" keeps a leading "\n"
            // on every item after the first.
            string[] ss = GetNodeString(NodeName).Split(splitChar.ToCharArray(), StringSplitOptions.RemoveEmptyEntries);
            List<string> l = new List<string>();
            l.AddRange(ss);
            return l;
        }

        /// <summary>
        /// 保存节点
        /// </summary>
        /// <param name="nodeName"></param>
        /// <param name="Innertext"></param>
        /// <returns></returns>
        public bool SaveNode(string nodeName, string Innertext,bool AutoAdd = true)
        {
            bool change = false;
            XmlNode theNode;
            //没有任何节点时先加载根节点
            if (xml.ChildNodes.Count < 1)
            {
                LoadRoot();
            }
            theNode = GetNode(nodeName, this.RootName);
            if (theNode == null && AutoAdd == false)
            {
                return false;
            }
            if (theNode == null && AutoAdd == true)
            {
                theNode = xml.CreateElement(nodeName);
                // ChildNodes[0] is the root element as long as the document has no declaration or
                // other leading node before it.
                xml.ChildNodes[0].AppendChild(theNode);
            }
            theNode.InnerText = Innertext;
            // Every call tries to save; the write is skipped only when the whole document is
            // unchanged and the file exists. A failed write returns false.
            change = Save();
            return change;
        }

        /// <summary>
        /// 返回当前配置的xml内容
        /// </summary>
        public string Toxml()
        {
            // Returns the in-memory document, including edits that have not been written yet.
            string str = xml.OuterXml;
            return str;
        }

        /// <summary>
        /// 保存文件到硬盘，内容没有变化且文件存在时不写入
        /// </summary>
        public bool Save()
        {
            string filename = (BasePath + FileName).Replace("\\", "/");
            //两次保存不能同时进行，否则提示：另一个程序正在使用此文件，进程无法访问。
            lock (saveLock)
            {
                //将Xml转成一个字符串
                string str = xml.OuterXml;
                // A missing file forces a write even when nothing changed, which is how the
                // constructor creates a default file.
                if (xmlString == xml.OuterXml && File.Exists(filename))
                {
                    return true;
                }
                if (isEncrypt)
                {
                    // The snapshot records the plain OuterXml; only the file content is encoded.
                    str = ClsSecurity.Encode(str, Pwd, pwdIv); //生成加密内容
                }
                if (System.IO.Directory.Exists(BasePath) == false)
                {
                    // This runs outside the try, so a directory creation error reaches the caller
                    // instead of making Save return false.
                    System.IO.Directory.CreateDirectory(BasePath);
                }
                try
                {
                    File.WriteAllText(filename, str, this.mEncoding);
                }
                catch
                {
                    return false;
                }
                // Updated only once the write above succeeded, so a failed write is tried again by
                // the next Save.
                xmlString = xml.OuterXml;
            }
            return true;
        }

        /// <summary>
        /// Raw text of the FtpHost_key node; GetFtpHostList splits the same text into items.
        /// </summary>
        public string GetFtpHost()
        {
            string r = "";
            while (true)
            {
                r = GetNodeString(FtpHost_key);
                break;
            }
            return r;
        }
        public string GetFtptask()
        {
            string r = "";
            while (true)
            {
                r = GetNodeString(Ftptask_key);
                break;
            }
            return r;
        }
        public List<string> GetFtpHostList()
        {
            // The separator here comes from the resource table, while SaveFtpHost(List) joins with
            // "\r" by default, so both must match for the list to read back unchanged.
            return GetList(FtpHost_key, GetString(2898));
        }
        
        /// <summary>
        /// 更新Ftp服务器地址
        /// </summary>
        /// <param name="Ftptxt"></param>
        /// <returns></returns>
        public bool SaveFtpHost(string Ftptxt)
        {
            return SaveNode(FtpHost_key, Ftptxt);
        }
        /// <summary>
        /// Stores under Ftptask_key, not the FtpTask_key used by GetFtpTask and SaveFtpTask;
        /// GetFtptask reads this value back.
        /// </summary>
        public bool Ftptask(string Ftptxt)
        {
            while (true)
            {
                return SaveNode(Ftptask_key, Ftptxt);
            }
        }

        public string GetUSER_data()
        {
            string r = "";
            while (true)
            {
                r = GetNodeString(user_data);
                break;
            }
            return r;
        }
        public bool SaveUSER_data(string Ftptx)
        {
            while (true)
            {
                return SaveNode(user_data, Ftptx);
            }

        }
        /// <summary>
        /// Items are joined into one string with splitChar, so an item that contains a separator
        /// character comes back as several items when read.
        /// </summary>
        public bool SaveFtpHost(List<string> ftps, string splitChar = "\r")
        {
            return SaveNode(FtpHost_key, String.Join(splitChar, ftps.ToArray()));
        }
        public string GetFtpSetting()
        {
            string r = "";
            while (true)
            {
                r = GetNodeString(FtpSetting_key);
                break;
            }
            return r;
        }
        /// <summary>
        /// 更新Ftp备份设置
        /// </summary>
        /// <param name="Ftpsettingtxt"></param>
        /// <returns></returns>
        public bool SaveFtpSetting(string Ftpsettingtxt)
        {
            while (true)
            {
                return SaveNode(FtpSetting_key, Ftpsettingtxt);
            }
        }
        public bool SaveFtpSetting(List<string> ftps, string splitChar = "\r")
        {
            // Joins the same way as the list overload of SaveFtpHost, but under FtpSetting_key.
            return SaveNode(FtpSetting_key, String.Join(splitChar, ftps.ToArray()));
        }
        //******************************************备份文件ftp任务参数记录
        public string GetFtpTask()
        {
            string r = "";

            while (true)
            {
                r = GetNodeString(FtpTask_key);
                break;
            }
            return r;
        }
        /// <summary>
        /// 更新ftp任务参数
        /// </summary>
        /// <param name="Ftptxt"></param>
        /// <returns></returns>
        public bool SaveFtpTask(string Ftptxt)
        {
            while (true)
            {
                return SaveNode(FtpTask_key, Ftptxt);
            }
        }

   

        /// <summary>
        /// Does not touch the document: it splits txt on any character of SplitChar and drops empty
        /// pieces, so "a,,b" gives [a, b].
        /// </summary>
        public string[] GetArray(string txt, string SplitChar = ",")
        {
            string[] str;
            while (true)
            {
                str = txt.Split(SplitChar.ToCharArray(), StringSplitOptions.RemoveEmptyEntries);
                break;
            }
            return str;
        }

        /// <summary>
        /// 读取程序资源中的字符串
        /// </summary>
        private static string GetString(int id)
        {
            // Static so the field initializers above can call it before any constructor body runs.
            return ResourceStrings.Strings.GetString(id);
        }

    }
}
