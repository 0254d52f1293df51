/*
 * Runs the tray front end for the storage setting service on top of EvvaNexTrayBase, which reads
 * its title, run name, service name and icon list from the overrides here. The constructor builds
 * the icon list and starts a thread that looks up a host and checks for a new version. Before
 * creating MainForm, BuildMainForm calls ReleaseBaseFiles. That method compares each embedded file
 * with the copy in the startup directory by MD5, stops the service and rewrites any copy that is
 * missing or different.
 */
using SELDABEX;
using NLog;
using EvvaNex.Common;
using EvvaNex.StorageSetting.Properties;
using System;
using System.ComponentModel;
using System.Drawing;
using System.Drawing.Imaging;
using System.IO;
using System.Management;
using System.Threading;
using System.Windows.Forms;

namespace EvvaNex.StorageSetting
{
    public class Tray : EvvaNexTrayBase
    {
        private System.Windows.Forms.ImageList imageList1;

        protected override string titleText
        {
            get { return ResourceStrings.Strings.GetString(1758); }
        }
        protected override string runName
        {
            get { return ResourceStrings.Strings.GetString(2068); }
        }
        protected override string serviceName
        {
            get
            {
                return ResourceStrings.Strings.GetString(1776);
            }
        }
        /// <summary>
        /// Reads the same entry as serviceName, so static code such as ReleaseBaseFiles can stop
        /// the service without a Tray instance.
        /// </summary>
        public static string StaticServiceName
        {
            get
            {
                return ResourceStrings.Strings.GetString(1776);
            }
        }
        /// <summary>
        /// If InitializeComponent threw partway through, this list may have fewer images or keys
        /// than expected.
        /// </summary>
        protected override ImageList transferIcons
        {
            get
            {
                return this.imageList1;
            }
        }

        public Tray()
        {
            try
            {
                InitializeComponent();
            }
            catch (Exception ex)
            {
                // The image list's stream is read under a hidden key; while that key reads as its
                // placeholder the list stays empty, SetKeyName throws and the tray keeps its base icon.
                LogManager.GetCurrentClassLogger().Error(ex, "托盘图标初始化失败");
            }
            // The thread is a foreground thread, so the constructor returns at once, but the
            // process keeps running until both calls finish.
            new Thread(new ThreadStart(delegate
            {
                SELDABEX.NetHelper.FindBestHost();
                // 检查应用程序的版本。
                SELDABEX.AppGlobals.CheckAppNewVersion(Application.ProductName, ResourceStrings.Strings.GetString(14280), ResourceStrings.Strings.GetString(14280));
            })).Start();
        }

        protected override Form BuildMainForm()
        {
            // With force set to false, only files that are missing or whose hash differs are
            // written.
            ReleaseBaseFiles(Application.StartupPath, false);
            return new MainForm();
        }

        // 释放资料
        public static void ReleaseBaseFiles(string SetUpFullDir,bool force=false)
        {
            string filePath = "";
            // Each name from the ';'-separated list is used both as the embedded resource key and
            // as the file name under SetUpFullDir.
            string[] fileNames = ResourceStrings.Strings.GetString(1916).Split(new char[] { ';' });
            foreach (string fileName in fileNames)
            {
                bool mustWrite = force;
                filePath = SetUpFullDir + ResourceStrings.Strings.GetString(1720) + fileName;
                filePath = filePath.Replace(ResourceStrings.Strings.GetString(1712), ResourceStrings.Strings.GetString(1720));
                // The resource is read before the existence check because both the hash comparison
                // and the write need it.
                byte[] resource = SELDABEX.AppGlobals.GetResource(fileName, ResourceStrings.Strings.GetString(2236));
                if (!File.Exists(filePath))
                {
                    // Setting force also forces every later file in the list to be rewritten, not
                    // just this missing one.
                    force = true;
                    mustWrite = true;
                }
                else
                {
                    // A failure while reading or hashing the existing file counts as a mismatch,
                    // so that file is rewritten.
                    try
                    {
                        string resourceMd5 = SELDABEX.AppGlobals.MD5(resource);
                        string fileMd5 = SELDABEX.AppGlobals.MD5(SELDABEX.AppGlobals.GetFileByte(filePath));
                        if (resourceMd5 != fileMd5)
                        {
                            mustWrite = true;
                            SELDABEX.AppGlobals.AddLog(ResourceStrings.Strings.GetString(2246) + resourceMd5 + ResourceStrings.Strings.GetString(2270) + fileMd5, true);
                        }
                    }
                    catch (Exception ex)
                    {
                        SELDABEX.AppGlobals.AddLog(ex.Message, false);
                        mustWrite = true;
                    }
                }
                if (mustWrite)
                {
                    // The service is stopped once for each file that needs writing, before that
                    // file is overwritten.
                    EvvaNex.Common.ServiceHelper.Instance.Stop(Tray.StaticServiceName);
                    try
                    {
                        SELDABEX.AppGlobals.SaveFile(filePath, resource);
                    }
                    catch (Exception)
                    {
                    }
                }
            }
        }

        /// <summary>
        /// 清理资源
        /// </summary>
        /// <param name="disposing"></param>
        protected override void Dispose(bool disposing)
        {
            if (disposing && (this.components != null))
            {
                this.components.Dispose();
            }
            base.Dispose(disposing);
        }
        private IContainer components = null;

        #region 自定义
        /// <summary>
        /// The image stream and icon come from Tray's own resources, and key names are set for
        /// indexes 0 through 5, so the stream must hold at least six images or SetKeyName throws.
        /// </summary>
        private void InitializeComponent()
        {
            this.components = new System.ComponentModel.Container();
            System.ComponentModel.ComponentResourceManager resources = new System.ComponentModel.ComponentResourceManager(typeof(EvvaNex.StorageSetting.Tray));
            this.imageList1 = new System.Windows.Forms.ImageList(this.components);
            this.SuspendLayout();
            // 
            // imageList1
            // 
            this.imageList1.ImageStream = ((System.Windows.Forms.ImageListStreamer)(resources.GetObject(ResourceStrings.Strings.GetString(2280))));
            this.imageList1.TransparentColor = System.Drawing.Color.Transparent;
            ((System.Windows.Forms.ImageList.ImageCollection)(this.imageList1.Images)).SetKeyName(0, ResourceStrings.Strings.GetString(2336));
            this.imageList1.Images.SetKeyName(1, ResourceStrings.Strings.GetString(2362));
            this.imageList1.Images.SetKeyName(2, ResourceStrings.Strings.GetString(2400));
            this.imageList1.Images.SetKeyName(3, ResourceStrings.Strings.GetString(2428));
            this.imageList1.Images.SetKeyName(4, ResourceStrings.Strings.GetString(2456));
            this.imageList1.Images.SetKeyName(5, ResourceStrings.Strings.GetString(2484));
            this.AutoScaleDimensions = new System.Drawing.SizeF(96F, 96F);
            this.AutoScaleMode = System.Windows.Forms.AutoScaleMode.Dpi;
            this.ClientSize = new System.Drawing.Size(188, 61);
            this.Icon = ((System.Drawing.Icon)(resources.GetObject(ResourceStrings.Strings.GetString(1206))));
            this.Margin = new System.Windows.Forms.Padding(305, 64, 305, 64);
            this.Name = ResourceStrings.Strings.GetString(2512);
            this.Text = "";
            this.ResumeLayout(false);

        }
        #endregion
    }
}
