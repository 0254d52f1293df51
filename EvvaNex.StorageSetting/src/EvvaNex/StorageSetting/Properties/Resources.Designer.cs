namespace EvvaNex.StorageSetting.Properties
{
    /// <summary>
    ///   一个强类型的资源类，用于查找本地化的字符串等。
    /// </summary>
    // 此类是由 StronglyTypedResourceBuilder
    // 类通过类似于 ResGen 或 Visual Studio 的工具自动生成的。
    // 若要添加或移除成员，请编辑 .ResX 文件，然后重新运行 ResGen
    // (以 /str 作为命令选项)，或重新生成 VS 项目。
    [global::System.CodeDom.Compiler.GeneratedCodeAttribute("System.Resources.Tools.StronglyTypedResourceBuilder", "17.0.0.0")]
    [global::System.Diagnostics.DebuggerNonUserCodeAttribute()]
    [global::System.Runtime.CompilerServices.CompilerGeneratedAttribute()]
    internal class Resources
    {
        private static global::System.Resources.ResourceManager resourceMan;

        private static global::System.Globalization.CultureInfo resourceCulture;

        [global::System.Diagnostics.CodeAnalysis.SuppressMessageAttribute("Microsoft.Performance", "CA1811:AvoidUncalledPrivateCode")]
        internal Resources()
        {
        }

        /// <summary>
        ///   返回此类使用的缓存的 ResourceManager 实例。
        /// </summary>
        [global::System.ComponentModel.EditorBrowsableAttribute(global::System.ComponentModel.EditorBrowsableState.Advanced)]
        internal static global::System.Resources.ResourceManager ResourceManager
        {
            get
            {
                global::System.Resources.ResourceManager temp = resourceMan;
                if (object.ReferenceEquals(temp, null))
                {
                    temp = new global::System.Resources.ResourceManager("EvvaNex.StorageSetting.Properties.Resources", typeof(Resources).Assembly);
                    resourceMan = temp;
                }
                return temp;
            }
        }

        /// <summary>
        ///   使用此强类型资源类，为所有资源查找
        ///   重写当前线程的 CurrentUICulture 属性。
        /// </summary>
        [global::System.ComponentModel.EditorBrowsableAttribute(global::System.ComponentModel.EditorBrowsableState.Advanced)]
        internal static global::System.Globalization.CultureInfo Culture
        {
            get
            {
                return resourceCulture;
            }
            set
            {
                resourceCulture = value;
            }
        }

        /// <summary>
        ///   查找类似 添加任务 的本地化字符串。
        /// </summary>
        internal static string AddTask
        {
            get
            {
                return ResourceManager.GetString("AddTask", resourceCulture);
            }
        }

        /// <summary>
        ///   查找类似 修改任务 的本地化字符串。
        /// </summary>
        internal static string EditTask
        {
            get
            {
                return ResourceManager.GetString("EditTask", resourceCulture);
            }
        }

        /// <summary>
        ///   查找类似 查看任务 的本地化字符串。
        /// </summary>
        internal static string ResetTask
        {
            get
            {
                return ResourceManager.GetString("ResetTask", resourceCulture);
            }
        }

        /// <summary>
        ///   查找类似 请选择本地备份文件夹 的本地化字符串。
        /// </summary>
        internal static string SelectDirectory
        {
            get
            {
                return ResourceManager.GetString("SelectDirectory", resourceCulture);
            }
        }

        /// <summary>
        ///   查找类似 {0}不存在或含有特殊字符，请重新选择 的本地化字符串。
        /// </summary>
        internal static string SpecialCharacters
        {
            get
            {
                return ResourceManager.GetString("SpecialCharacters", resourceCulture);
            }
        }

        /// <summary>
        ///   查找类似 提示 的本地化字符串。
        /// </summary>
        internal static string Dialog
        {
            get
            {
                return ResourceManager.GetString("Dialog", resourceCulture);
            }
        }

        /// <summary>
        ///   查找类似 执行前运行的程序不存在 的本地化字符串。
        /// </summary>
        internal static string NoCataloglog
        {
            get
            {
                return ResourceManager.GetString("NoCataloglog", resourceCulture);
            }
        }

        /// <summary>
        ///   查找类似 可执行程序(*.exe)|*.exe|所有文件(*.*)|*.* 的本地化字符串。
        /// </summary>
        internal static string ExeFile
        {
            get
            {
                return ResourceManager.GetString("ExeFile", resourceCulture);
            }
        }

        /// <summary>
        ///   查找类似 服务器地址无效，请按“IP:端口”输入 的本地化字符串。
        /// </summary>
        internal static string NoValidURL
        {
            get
            {
                return ResourceManager.GetString("NoValidURL", resourceCulture);
            }
        }

        /// <summary>
        ///   查找类似 请输入服务器密码 的本地化字符串。
        /// </summary>
        internal static string NoFolder
        {
            get
            {
                return ResourceManager.GetString("NoFolder", resourceCulture);
            }
        }

        /// <summary>
        ///   查找类似 无法获取服务器任务，请检查服务器地址和密码 的本地化字符串。
        /// </summary>
        internal static string SpecifyDirectory
        {
            get
            {
                return ResourceManager.GetString("SpecifyDirectory", resourceCulture);
            }
        }

    }
}
