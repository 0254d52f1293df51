namespace SELDABEX
{
    public enum StatisticsType
    {
        /// <summary>
        /// Implicit values 0 to 6 shift if members are reordered or inserted.
        /// </summary>
        OpenApply,//打开申请
        Login,//登录
        Logout,//退出
        CloseApply,//申请断开关机监听
        Error,//错误
        RemoteOpen,//远程开机
        OverflowDay,
        install = 100,//安装
        Uninstall = 200,//卸载
        unkown = 900,
    }
    
}
