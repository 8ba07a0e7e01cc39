using System;
using DMS.IDAL;

namespace DMS.DBFactory
{
    /// <summary>
    /// Builds the data-access object for a connection string and database kind.
    /// </summary>
    public class DataAccess
    {
        /// <summary>
        /// 创建文档数据访问对象
        /// </summary>
        public static IDmsDAL CreateDmsDAL(string conn, string dbContext)
        {
            if (dbContext == "SQLite")
                return new DMS.SQLiteDAL.DmsDAL(conn);
            throw new NotSupportedException(dbContext);
        }

        /// <summary>
        /// 创建邮件数据访问对象
        /// </summary>
        public static IMailDAL CreateMailDAL(string conn, string dbContext)
        {
            if (dbContext == "SQLite")
                return new DMS.SQLiteDAL.MailDAL(conn);
            throw new NotSupportedException(dbContext);
        }
    }
}
