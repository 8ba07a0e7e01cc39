/*
 * Static access layer for the mail data store, covering contact groups, contacts, an email
 * blacklist, and the inbox, outbox, draft and trash mail records. Each method builds its own
 * IMailDAL from the caller's ConnInfo, using its Conn and DbContext, then forwards its arguments
 * unchanged to the method of the same name. No state is kept between calls, and the caller chooses
 * the connection for every call. Most methods return the data layer's DataTable or int exactly as
 * received. Only IsExitGroup and GetServerUID reshape the result, into a bool and a list of
 * strings.
 */
using System.Collections.Generic;
using System.Data;
using DMS.DBCommon;
using DMS.Entity;
using DMS.IDAL;
using DMS.DBFactory;

namespace DMS.Utility
{
    /// <summary>
    /// Has no fields and only static members, so callers never create or share an instance.
    /// </summary>
    public class MailOpts
    {
        #region 联系人相关函数

        /// <summary>  
        /// 获取所有联系人组信息 
        /// </summary> 
        public static DataTable GetContactsGroup( ConnInfo cnnInfo )
        {
            // A new data access object is created on every call from the connection and context
            // carried by cnnInfo, so nothing is cached across calls.
            IMailDAL mail = DataAccess.CreateMailDAL( cnnInfo.Conn , cnnInfo.DbContext );

            // The table is returned as the data layer produced it, with no null check or filtering
            // at this level.
            return mail.GetContactsGroup( );
        }

        /// <summary>  
        /// 删除联系人组
        /// </summary> 
        public static void DeleteContactsGroup( ConnInfo cnnInfo , string id )
        {
            IMailDAL mail = DataAccess.CreateMailDAL( cnnInfo.Conn , cnnInfo.DbContext );

            // The id stays a string and is not parsed or checked here.
            mail.DeleteContactsGroup( id );
        }

        /// <summary>  
        /// 有指定id的联系人列表
        /// </summary> 
        public static DataTable GetContacts( ConnInfo cnnInfo , int groupid )
        {
            IMailDAL mail = DataAccess.CreateMailDAL( cnnInfo.Conn , cnnInfo.DbContext );

            // Here the group id is an int, while SaveContacts and the five-argument
            // GetContactsByWhere take group ids as strings, so callers convert as needed.
            return mail.GetContacts( groupid );
        }

        /// <summary>  
        /// 有指定条件的联系人列表
        /// </summary> 
        public static DataTable GetContactsByWhere( ConnInfo cnnInfo , int level , string id )
        {
            IMailDAL mail = DataAccess.CreateMailDAL( cnnInfo.Conn , cnnInfo.DbContext );

            // This overload filters by a level and an id, and the data layer alone decides how
            // level is read.
            return mail.GetContactsByWhere( level , id );
        }

        /// <summary>  
        /// 有指定条件的联系人列表
        /// </summary> 
        public static DataTable GetContactsByWhere( ConnInfo cnnInfo , string id , string groupid , string displayname , string email , string phone )
        {
            IMailDAL mail = DataAccess.CreateMailDAL( cnnInfo.Conn , cnnInfo.DbContext );

            // The compiler picks this overload over the level one by its five string arguments
            // after cnnInfo.
            return mail.GetContactsByWhere( id , groupid , displayname , email , phone );
        }

        /// <summary>  
        /// 检查联系人组是否存在
        /// </summary> 
        public static bool IsExitGroup( ConnInfo cnnInfo , string groupname )
        {
            IMailDAL mail = DataAccess.CreateMailDAL( cnnInfo.Conn , cnnInfo.DbContext );

            // The data layer returns matching rows rather than a flag, so existence is derived
            // from the row count below.
            DataTable dt = mail.IsExitGroup( groupname );

            // A null table and an empty table both count as not found; for example, one matching
            // row gives true, while zero rows or null gives false.
            if ( dt != null && dt.Rows.Count > 0 )
                return true;

            return false;
        }
        /// <summary>   
        /// 保存联系人组
        /// </summary> 
        public static void SaveGroup( ConnInfo cnnInfo , string groupname , string sortid , string type )
        {
            IMailDAL mail = DataAccess.CreateMailDAL( cnnInfo.Conn , cnnInfo.DbContext );

            // The sort id and type are forwarded as strings without conversion.
            mail.SaveGroup( groupname , sortid , type );
        }

        /// <summary>   
        /// 保存联系人
        /// </summary> 
        public static void SaveContacts( ConnInfo cnnInfo , string id , string groupid , string displayname , string email , string phone )
        {
            IMailDAL mail = DataAccess.CreateMailDAL( cnnInfo.Conn , cnnInfo.DbContext );

            // All identifiers and contact fields pass through as given, and this method does not
            // itself choose between insert and update.
            mail.SaveContacts( id , groupid , displayname , email , phone );
        }

        /// <summary>   
        /// 改变联系人信息所属组
        /// </summary> 
        public static void UpdateContactsGroupID( ConnInfo cnnInfo , string oldGroupid )
        {
            IMailDAL mail = DataAccess.CreateMailDAL( cnnInfo.Conn , cnnInfo.DbContext );

            // Only the old group id is supplied, so the group that contacts move to is not chosen
            // at this level.
            mail.UpdateContactsGroupID( oldGroupid );
        }
        #endregion

        #region 黑名单
        /// <summary>  
        /// 删除黑名单
        /// </summary> 
        public static void DeleteBlackList( ConnInfo cnnInfo , string idList )
        {
            IMailDAL mail = DataAccess.CreateMailDAL( cnnInfo.Conn , cnnInfo.DbContext );

            // The ids arrive as one string and are handed over without splitting.
            mail.DeleteBlackList( idList );
        }
        /// <summary> 
        /// 黑名单中添加邮箱
        /// </summary> 
        public static void AddBlackList( ConnInfo cnnInfo , string email )
        {
            IMailDAL mail = DataAccess.CreateMailDAL( cnnInfo.Conn , cnnInfo.DbContext );

            // No duplicate check is made here before the address is added.
            mail.AddBlackList( email );
        }
        /// <summary>   
        /// 黑名单中获取邮箱列表
        /// </summary> 
        public static DataTable GetBlackList( ConnInfo cnnInfo , string email )
        {
            IMailDAL mail = DataAccess.CreateMailDAL( cnnInfo.Conn , cnnInfo.DbContext );

            // The email argument is forwarded as the lookup value.
            return mail.GetBlackList( email );
        }
        #endregion

        #region 邮件相关
        /// <summary>   
        /// 收件箱中添加邮件信息
        /// </summary> 
        /// <param name="EmailFrom">对方邮箱</param>
        /// <param name="EmailTo">我方邮箱</param>
        /// <param name="EmailSubject">邮件标题</param>
        /// <param name="EmailBody">邮件正文</param>
        /// <param name="EmailAttach">附件路径</param>
        /// <param name="IsReaded">是否已读 0,1</param>
        /// <param name="IsReply">是否回复 0,1</param>
        /// <param name="IsForward">是否转发 0,1</param>
        /// <param name="IsAttach">是否有附件 0,1</param>
        /// <param name="UID">邮件唯一编号</param>
        /// <param name="intoTime">接受邮件时间</param>
        public static int InsertInboxMailInfo( ConnInfo cnnInfo , string EmailFrom , string EmailTo , string EmailSubject , string EmailBody , string EmailAttach , char IsReaded , char IsReply , char IsForward , char IsAttach , string UID , string intoTime )
        {
            IMailDAL mail = DataAccess.CreateMailDAL( cnnInfo.Conn , cnnInfo.DbContext );

            // The flag characters are meant to be '0' or '1', as the parameter notes say, and the
            // data layer's int result is returned unchanged.
            return mail.InsertInboxMailInfo( EmailFrom , EmailTo , EmailSubject , EmailBody , EmailAttach , IsReaded , IsReply , IsForward , IsAttach , UID , intoTime );
        }

        /// <summary>   
        /// 发件箱中添加邮件信息
        /// </summary> 
        /// <param name="EmailFrom">我方邮箱</param>
        /// <param name="EmailTo">对方邮箱</param>
        /// <param name="EmailSubject">邮件标题</param>
        /// <param name="EmailBody">邮件正文</param>
        /// <param name="EmailAttach">附件路径</param>
        /// <param name="IsReaded">是否已读 0,1</param>
        /// <param name="IsReply">是否回复 0,1</param>
        /// <param name="IsForward">是否转发 0,1</param>
        /// <param name="IsAttach">是否有附件 0,1</param>
        /// <param name="SendState">发送状态</param>
        /// <param name="errorMsg">错误原因</param>
        public static int InsertSentMailInfo( ConnInfo cnnInfo , string EmailFrom , string EmailTo , string EmailSubject , string EmailBody , string EmailAttach , char IsReaded , char IsReply , char IsForward , char IsAttach , string SendState , string errorMsg )
        {
            IMailDAL mail = DataAccess.CreateMailDAL( cnnInfo.Conn , cnnInfo.DbContext );

            // Takes the same mail fields and flags as the inbox insert, but a send state and error
            // text replace its UID and receive time.
            return mail.InsertSentMailInfo( EmailFrom , EmailTo , EmailSubject , EmailBody , EmailAttach , IsReaded , IsReply , IsForward , IsAttach , SendState , errorMsg );
        }

        /// <summary>   
        /// 草稿箱中添加邮件信息
        /// </summary> 
        public static int InsertDraftMailInfo( ConnInfo cnnInfo , string EmailFrom , string EmailTo , string EmailSubject , string EmailBody , string EmailAttach , char IsReaded , char IsReply , char IsForward , char IsAttach )
        {
            IMailDAL mail = DataAccess.CreateMailDAL( cnnInfo.Conn , cnnInfo.DbContext );

            // Drafts carry only the shared mail fields and flags, with no UID, receive time or
            // send state.
            return mail.InsertDraftMailInfo( EmailFrom , EmailTo , EmailSubject , EmailBody , EmailAttach , IsReaded , IsReply , IsForward , IsAttach );
        }

        /// <summary>  
        /// 获取收件箱中指定条件的最大（最小邮件）
        /// </summary> 
        /// <param name="isMax">true 查询当前条件下最大id的邮件</param>
        /// <param name="condition">指定条件的邮箱sql 语句部分</param>
        public static DataTable GetEmailIDByInboxCondition( ConnInfo cnnInfo , bool isMax , string condition )
        {
            IMailDAL mail = DataAccess.CreateMailDAL( cnnInfo.Conn , cnnInfo.DbContext );

            // The condition is SQL text that the caller composes and that is passed straight
            // through, and isMax chooses between the largest and smallest id.
            return mail.GetEmailIDByInboxCondition( isMax , condition );
        }

        /// <summary>  
        /// 获取发件箱中指定条件的最大（最小邮件）
        /// </summary> 
        /// <param name="isMax">true 查询当前条件下最大id的邮件</param>
        /// <param name="condition">指定条件的邮箱sql 语句部分</param>
        public static DataTable GetEmailIDByOutboxCondition( ConnInfo cnnInfo , bool isMax , string condition )
        {
            IMailDAL mail = DataAccess.CreateMailDAL( cnnInfo.Conn , cnnInfo.DbContext );

            // Same pattern as the inbox lookup, applied to the outbox.
            return mail.GetEmailIDByOutboxCondition( isMax , condition );
        }

        /// <summary>
        /// 获取草稿箱中指定条件的最大（最小邮件）
        /// </summary>
        /// <param name="isMax">是否获取最大id（即：最近）邮件</param>
        /// <param name="condition">指定条件</param>
        public static DataTable GetEmailIDByDraftCondition( ConnInfo cnnInfo , bool isMax , string condition )
        {
            IMailDAL mail = DataAccess.CreateMailDAL( cnnInfo.Conn , cnnInfo.DbContext );

            // Same pattern as the inbox lookup, applied to the draft box.
            return mail.GetEmailIDByDraftCondition( isMax , condition );
        }

        /// <summary> GetEmailInfoByInboxCondition  
        /// 获取收件箱中当前id 指定条件的邮件信息
        /// </summary> 
        public static DataTable GetEmailInfoByInboxCondition( ConnInfo cnnInfo , int id , string isReaded , string isReply , string isForward , string haveAttach , string anotherCondition )
        {
            IMailDAL mail = DataAccess.CreateMailDAL( cnnInfo.Conn , cnnInfo.DbContext );

            // The flag filters are strings here, not the chars used by the insert methods, and
            // anotherCondition carries any extra filter.
            return mail.GetEmailInfoByInboxCondition( id , isReaded , isReply , isForward , haveAttach , anotherCondition );
        }

        /// <summary>  GetEmailInfoByOutboxCondition  
        /// 获取发件箱中当前id 指定条件（发件状态等）的邮件信息
        /// </summary> 
        public static DataTable GetEmailInfoByOutboxCondition( ConnInfo cnnInfo , int id , string haveAttach , string sendState )
        {
            IMailDAL mail = DataAccess.CreateMailDAL( cnnInfo.Conn , cnnInfo.DbContext );

            // Filters outbox mail by id, attachment state and send state only.
            return mail.GetEmailInfoByOutboxCondition( id , haveAttach , sendState );
        }

        /// <summary> GetEmailInfoByDraftCondition  
        /// 草稿箱中，当前id 指定条件（附件情况）的邮件信息
        /// </summary> 
        public static DataTable GetEmailInfoByDraftCondition( ConnInfo cnnInfo , int id , string haveAttach )
        {
            IMailDAL mail = DataAccess.CreateMailDAL( cnnInfo.Conn , cnnInfo.DbContext );

            // Drafts are filtered only by id and attachment state.
            return mail.GetEmailInfoByDraftCondition( id , haveAttach );
        }

        /// <summary> DeleteDrafts  
        /// 草稿箱中删除ID列表对应的邮件
        /// </summary> 
        public static int DeleteDrafts( ConnInfo cnnInfo , string idList )
        {
            IMailDAL mail = DataAccess.CreateMailDAL( cnnInfo.Conn , cnnInfo.DbContext );

            // The whole id list goes out in one call, and the int result is returned as is.
            return mail.DeleteDrafts( idList );
        }

        /// <summary>  GetEmailInfoByTrashCondition  
        /// 回收站中，当前id 指定条件（附件情况，阅读情况等）的邮件信息
        /// </summary> 
        public static DataTable GetEmailInfoByTrashCondition( ConnInfo cnnInfo , int id , string isreaded , string haveAttach )
        {
            IMailDAL mail = DataAccess.CreateMailDAL( cnnInfo.Conn , cnnInfo.DbContext );

            // Trash mail is filtered by id, read state and attachment state.
            return mail.GetEmailInfoByTrashCondition( id , isreaded , haveAttach );
        }

        /// <summary> DeleteTrash  
        /// 删除回收站中的ID列表对应的所有邮件信息
        /// </summary> 
        public static int DeleteTrash( ConnInfo cnnInfo , string idList )
        {
            IMailDAL mail = DataAccess.CreateMailDAL( cnnInfo.Conn , cnnInfo.DbContext );

            // Same id-list pattern as DeleteDrafts, applied to the trash.
            return mail.DeleteTrash( idList );
        }

        /// <summary> DeleteOutboxs 
        /// 删除发件箱中的ID列表对应的所有邮件信息
        /// </summary> 
        public static int DeleteOutboxs( ConnInfo cnnInfo , string idList )
        {
            IMailDAL mail = DataAccess.CreateMailDAL( cnnInfo.Conn , cnnInfo.DbContext );

            // Same id-list pattern as DeleteDrafts, applied to the outbox.
            return mail.DeleteOutboxs( idList );
        }
        
        /// <summary> GetServerUID  
        /// 在收件箱表中获取当前邮件对应的UID列表
        /// </summary> 
        public static List<string> GetServerUID( ConnInfo cnnInfo )
        {
            // The list is created before the query, so the method returns an empty list, never
            // null, when there are no UIDs.
            List<string> lstUID = new List<string>( );

            IMailDAL mail = DataAccess.CreateMailDAL( cnnInfo.Conn , cnnInfo.DbContext );

            DataTable dt = mail.GetServerUID( );

            // Checking for null before counting rows means a null table leaves the list empty
            // instead of throwing.
            if ( dt != null && dt.Rows.Count > 0 )
            {
                // Each row's UID column becomes one string in row order, so three inbox rows give
                // three items, and a DBNull value becomes an empty string through ToString.
                foreach ( DataRow row in dt.Rows )
                    lstUID.Add( row[ "UID" ].ToString( ) );
            }
            return lstUID;
        }

        /// <summary>  SetEmailInfoState  
        /// 设置邮件相关状态
        /// </summary> 
        public static int SetEmailInfoState( ConnInfo cnnInfo , string id , char IsReaded , char IsReply , char IsForward , char IsAttach )
        {
            IMailDAL mail = DataAccess.CreateMailDAL( cnnInfo.Conn , cnnInfo.DbContext );

            // The id is a string here, while the single-mail lookups take an int id.
            return mail.SetEmailInfoState( id , IsReaded , IsReply , IsForward , IsAttach );
        }
     
        #endregion
    }
}
