/*
 * Keeps mail contacts, contact groups, a blacklist and messages in SQLite; every message lives in
 * MailInfo, with its Box column marking the folder. Each public method runs one parameterised
 * statement through the SQLiteHelper methods with the stored connection string, and the per-box
 * methods pass a fixed box number into shared private helpers. Deleting drafts or sent mail only
 * sets Box to 4; rows leave MailInfo only through DeleteTrash.
 */
using System;
using System.Data;
using DMS.IDAL;
using Microsoft.Data.Sqlite;
using static DMS.DBCommon.SQLiteHelper;

namespace DMS.SQLiteDAL
{
    /// <summary>
    /// IMailDAL on the SQLite Conn store. Box: 1 inbox, 2 sent, 3 drafts, 4 trash.
    /// </summary>
    public class MailDAL : IMailDAL
    {
        private const string InIdList = " AND ',' || @ids || ',' LIKE '%,' || ID || ',%'";
        /// <summary>
        /// Connection string handed to every helper call.
        /// </summary>
        private readonly string conn;

        public MailDAL(string conn)
        {
            this.conn = conn;
        }

        #region 联系人

        public DataTable GetContactsGroup()
        {
            return ExecuteDataTable(conn, "SELECT * FROM MailContactsGroup ORDER BY SortID");
        }

        /// <summary>
        /// Exact name match; a partial name gives an empty table.
        /// </summary>
        public DataTable IsExitGroup(string groupname)
        {
            return ExecuteDataTable(conn, "SELECT * FROM MailContactsGroup WHERE GroupName=@n", P("@n", groupname));
        }

        public void SaveGroup(string groupname, string sortid, string type)
        {
            ExecuteNonQuery(conn, "INSERT INTO MailContactsGroup (GroupName, SortID, Type) VALUES (@n, @s, @t)", P("@n", groupname), P("@s", sortid), P("@t", type));
        }

        /// <summary>
        /// Removes only the group row; run UpdateContactsGroupID first or its contacts keep the old
        /// GroupID.
        /// </summary>
        public void DeleteContactsGroup(string id)
        {
            ExecuteNonQuery(conn, "DELETE FROM MailContactsGroup WHERE ID=@id", P("@id", id));
        }

        /// <summary>
        /// Moves the group's contacts to GroupID 0, where GetContacts(0) finds them.
        /// </summary>
        public void UpdateContactsGroupID(string oldGroupid)
        {
            ExecuteNonQuery(conn, "UPDATE MailContacts SET GroupID=0 WHERE GroupID=@g", P("@g", oldGroupid));
        }

        public DataTable GetContacts(int groupid)
        {
            return ExecuteDataTable(conn, "SELECT * FROM MailContacts WHERE GroupID=@g", P("@g", groupid));
        }

        public DataTable GetContactsByWhere(int level, string id)
        {
            // Level 1 filters by group, level 2 by contact ID, and any other level returns all
            // contacts.
            return ExecuteDataTable(conn, "SELECT * FROM MailContacts" + (level == 1 ? " WHERE GroupID=@id" : level == 2 ? " WHERE ID=@id" : ""), P("@id", id));
        }

        public DataTable GetContactsByWhere(string id, string groupid, string displayname, string email, string phone)
        {
            // A null or empty value drops its filter: IFNULL maps null to '' and instr(column, '')
            // is 1. Text filters are case-sensitive substring matches, and a null column only
            // passes an empty filter.
            return ExecuteDataTable(conn, "SELECT * FROM MailContacts WHERE (IFNULL(@id,'')='' OR ID=@id) AND (IFNULL(@g,'')='' OR GroupID=@g)"
                + " AND instr(IFNULL(DisplayName,''), IFNULL(@d,'')) > 0 AND instr(IFNULL(Email,''), IFNULL(@e,'')) > 0 AND instr(IFNULL(Phone,''), IFNULL(@p,'')) > 0",
                P("@id", id), P("@g", groupid), P("@d", displayname), P("@e", email), P("@p", phone));
        }

        public void SaveContacts(string id, string groupid, string displayname, string email, string phone)
        {
            // A null or empty id inserts; any other id updates that row, and an id with no row
            // changes nothing.
            string sql = string.IsNullOrEmpty(id) ? "INSERT INTO MailContacts (GroupID, DisplayName, Email, Phone) VALUES (@g, @d, @e, @p)"
                : "UPDATE MailContacts SET GroupID=@g, DisplayName=@d, Email=@e, Phone=@p WHERE ID=@id";
            ExecuteNonQuery(conn, sql, P("@id", id), P("@g", groupid), P("@d", displayname), P("@e", email), P("@p", phone));
        }

        #endregion

        #region 黑名单

        public void AddBlackList(string email)
        {
            ExecuteNonQuery(conn, "INSERT INTO MailBlackList (Email) VALUES (@e)", P("@e", email));
        }

        public DataTable GetBlackList(string email)
        {
            // Substring match, so "@x" finds every address containing it; an empty filter returns
            // every row with a non-null Email.
            return ExecuteDataTable(conn, "SELECT * FROM MailBlackList WHERE instr(Email, IFNULL(@e,'')) > 0", P("@e", email));
        }

        public void DeleteBlackList(string idList)
        {
            // 1=1 lets the InIdList fragment, which begins with AND, follow.
            ExecuteNonQuery(conn, "DELETE FROM MailBlackList WHERE 1=1" + InIdList, P("@ids", idList));
        }

        #endregion

        #region 邮件

        /// <summary>
        /// Only inbox mail carries UID and arrival time, and only sent mail carries send state and
        /// error; the other inserts pass null for them.
        /// </summary>
        public int InsertInboxMailInfo(string EmailFrom, string EmailTo, string EmailSubject, string EmailBody, string EmailAttach, char IsReaded, char IsReply, char IsForward, char IsAttach, string UID, string intoTime)
        {
            return InsertMail(1, EmailFrom, EmailTo, EmailSubject, EmailBody, EmailAttach, IsReaded, IsReply, IsForward, IsAttach, UID, intoTime, null, null);
        }

        public int InsertSentMailInfo(string EmailFrom, string EmailTo, string EmailSubject, string EmailBody, string EmailAttach, char IsReaded, char IsReply, char IsForward, char IsAttach, string SendState, string errorMsg)
        {
            return InsertMail(2, EmailFrom, EmailTo, EmailSubject, EmailBody, EmailAttach, IsReaded, IsReply, IsForward, IsAttach, null, null, SendState, errorMsg);
        }

        public int InsertDraftMailInfo(string EmailFrom, string EmailTo, string EmailSubject, string EmailBody, string EmailAttach, char IsReaded, char IsReply, char IsForward, char IsAttach)
        {
            return InsertMail(3, EmailFrom, EmailTo, EmailSubject, EmailBody, EmailAttach, IsReaded, IsReply, IsForward, IsAttach, null, null, null, null);
        }

        public DataTable GetEmailIDByInboxCondition(bool isMax, string condition)
        {
            return MailID(1, isMax, condition);
        }

        public DataTable GetEmailIDByOutboxCondition(bool isMax, string condition)
        {
            return MailID(2, isMax, condition);
        }

        public DataTable GetEmailIDByDraftCondition(bool isMax, string condition)
        {
            return MailID(3, isMax, condition);
        }

        public DataTable GetEmailInfoByInboxCondition(int id, string isReaded, string isReply, string isForward, string haveAttach, string anotherCondition)
        {
            return MailInfo(1, id, isReaded, isReply, isForward, haveAttach, null, anotherCondition);
        }

        public DataTable GetEmailInfoByOutboxCondition(int id, string haveAttach, string sendState)
        {
            return MailInfo(2, id, null, null, null, haveAttach, sendState, null);
        }

        public DataTable GetEmailInfoByDraftCondition(int id, string haveAttach)
        {
            return MailInfo(3, id, null, null, null, haveAttach, null, null);
        }

        public DataTable GetEmailInfoByTrashCondition(int id, string isreaded, string haveAttach)
        {
            return MailInfo(4, id, isreaded, null, null, haveAttach, null, null);
        }

        public int DeleteDrafts(string idList)
        {
            return ToTrash(3, idList);
        }

        public int DeleteOutboxs(string idList)
        {
            return ToTrash(2, idList);
        }

        public int DeleteTrash(string idList)
        {
            // Deletes for good, but only listed rows already in the trash.
            return ExecuteNonQuery(conn, "DELETE FROM MailInfo WHERE Box=4" + InIdList, P("@ids", idList));
        }

        public DataTable GetServerUID()
        {
            // Inbox mail moved to the trash drops out of this UID list.
            return ExecuteDataTable(conn, "SELECT UID FROM MailInfo WHERE Box=1");
        }

        public int SetEmailInfoState(string id, char IsReaded, char IsReply, char IsForward, char IsAttach)
        {
            // All four flags are written together, so changing one needs the current values of the
            // others.
            return ExecuteNonQuery(conn, "UPDATE MailInfo SET IsReaded=@r, IsReply=@re, IsForward=@f, IsAttach=@a WHERE ID=@id",
                P("@r", IsReaded.ToString()), P("@re", IsReply.ToString()), P("@f", IsForward.ToString()), P("@a", IsAttach.ToString()), P("@id", id));
        }

        #endregion

        #region 辅助

        private int InsertMail(int box, string from, string to, string subject, string body, string attach, char isReaded, char isReply, char isForward, char isAttach, string uid, string intoTime, string sendState, string errorMsg)
        {
            // Insert and last_insert_rowid run in one command so the scalar is the new row's ID, a
            // 64-bit value narrowed to int; flag chars are stored as strings such as "0".
            return Convert.ToInt32(ExecuteScalar(conn, "INSERT INTO MailInfo (Box, EmailFrom, EmailTo, EmailSubject, EmailBody, EmailAttach, IsReaded, IsReply, IsForward, IsAttach, UID, IntoTime, SendState, ErrorMsg)"
                + " VALUES (@box, @from, @to, @subject, @body, @attach, @r, @re, @f, @a, @uid, @time, @state, @error); SELECT last_insert_rowid()",
                P("@box", box), P("@from", from), P("@to", to), P("@subject", subject), P("@body", body), P("@attach", attach),
                P("@r", isReaded.ToString()), P("@re", isReply.ToString()), P("@f", isForward.ToString()), P("@a", isAttach.ToString()),
                P("@uid", uid), P("@time", intoTime), P("@state", sendState), P("@error", errorMsg)));
        }

        private DataTable MailID(int box, bool isMax, string condition)
        {
            // Ordering by ID with LIMIT 1 gives the largest or smallest matching ID, or an empty
            // table. The raw condition "ID < 7" with isMax true finds the closest ID below 7 in
            // that box.
            return ExecuteDataTable(conn, "SELECT ID FROM MailInfo WHERE Box=@box" + And(condition) + " ORDER BY ID " + (isMax ? "DESC" : "ASC") + " LIMIT 1", P("@box", box));
        }

        // An empty flag does not narrow the result.
        private DataTable MailInfo(int box, int id, string isReaded, string isReply, string isForward, string haveAttach, string sendState, string anotherCondition)
        {
            // Box and ID must both match, so an ID from another box returns nothing.
            return ExecuteDataTable(conn, "SELECT * FROM MailInfo WHERE Box=@box AND ID=@id AND (IFNULL(@r,'')='' OR IsReaded=@r) AND (IFNULL(@re,'')='' OR IsReply=@re)"
                + " AND (IFNULL(@f,'')='' OR IsForward=@f) AND (IFNULL(@a,'')='' OR IsAttach=@a) AND (IFNULL(@s,'')='' OR SendState=@s)" + And(anotherCondition),
                P("@box", box), P("@id", id), P("@r", isReaded), P("@re", isReply), P("@f", isForward), P("@a", haveAttach), P("@s", sendState));
        }

        private int ToTrash(int box, string idList)
        {
            // Only rows in the given box move; listed IDs from other boxes are skipped and not
            // counted.
            return ExecuteNonQuery(conn, "UPDATE MailInfo SET Box=4 WHERE Box=@box" + InIdList, P("@box", box), P("@ids", idList));
        }

        private static string And(string condition)
        {
            // Parentheses stop an OR in the condition from escaping the Box filter; null or empty
            // adds nothing.
            return string.IsNullOrEmpty(condition) ? "" : " AND (" + condition + ")";
        }

        /// <summary>
        /// Every parameter in this class is built here, with no explicit type.
        /// </summary>
        private static SqliteParameter P(string name, object value)
        {
            return new SqliteParameter(name, value);
        }

        #endregion
    }
}
