namespace BrireTo.Order.Manager
{
    /// <summary>
    /// Status codes are stored as strings, so compare against these constants rather than numbers.
    /// </summary>
    public class DjHandle
    {
        /// <summary>
        /// 0保存
        /// </summary>
        public const string DJ_Save = "0";

        /// <summary>
        /// 删除 -1
        /// </summary>
        public const string DJ_Del = "-1";


        /// <summary>
        ///1 审核 
        /// </summary>
        public const string DJ_Exec = "1";

        /// <summary>
        /// 启动 2
        /// </summary>
        public const string DJ_Qd = "2";


        /// <summary>
        /// 终止 3
        /// </summary>
        public const string DJ_Zz = "3";

    }
}
