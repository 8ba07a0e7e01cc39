namespace DMS.DBCommon
{
    /// <summary>
    /// Connection strings of the two stores and the database kind.
    /// </summary>
    public class ConnInfo
    {
        /// <summary>
        /// 用户、文件类型、比较表、消息、邮件
        /// </summary>
        public string Conn { get; set; }

        /// <summary>
        /// 文件夹、文件、笔记本、计划
        /// </summary>
        public string ConnFile { get; set; }

        /// <summary>
        /// 数据库类型，如 "SQLite"
        /// </summary>
        public string DbContext { get; set; }
    }
}
