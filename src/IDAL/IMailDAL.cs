/*
 * Declares the mail-store calls behind MailOpts, by signature: contact groups and contacts,
 * blacklist entries, adding inbox, sent and draft mail, looking up mail ids and details per box,
 * deleting by id list, listing server UIDs and setting a mail's four flags.
 * DataAccess.CreateMailDAL returns an instance for a connection string when the kind is "SQLite"
 * and throws NotSupportedException for any other kind.
 */
using System.Data;

namespace DMS.IDAL
{
    /// <summary>
    /// Data access behind MailOpts; each member answers the facade call of the same name.
    /// </summary>
    public interface IMailDAL
    {
        DataTable GetContactsGroup();
        DataTable IsExitGroup(string groupname);
        void SaveGroup(string groupname, string sortid, string type);
        void DeleteContactsGroup(string id);
        void UpdateContactsGroupID(string oldGroupid);
        DataTable GetContacts(int groupid);
        DataTable GetContactsByWhere(int level, string id);
        DataTable GetContactsByWhere(string id, string groupid, string displayname, string email, string phone);
        void SaveContacts(string id, string groupid, string displayname, string email, string phone);

        /// <summary>
        /// Entries are added one email at a time but removed by an id-list string.
        /// </summary>
        void AddBlackList(string email);
        DataTable GetBlackList(string email);
        void DeleteBlackList(string idList);

        /// <summary>
        /// The four char flags run in the same order as in SetEmailInfoState; the example program
        /// passes '0' for each and intoTime as "yyyy-MM-dd HH:mm:ss" text.
        /// </summary>
        int InsertInboxMailInfo(string EmailFrom, string EmailTo, string EmailSubject, string EmailBody, string EmailAttach, char IsReaded, char IsReply, char IsForward, char IsAttach, string UID, string intoTime);
        int InsertSentMailInfo(string EmailFrom, string EmailTo, string EmailSubject, string EmailBody, string EmailAttach, char IsReaded, char IsReply, char IsForward, char IsAttach, string SendState, string errorMsg);
        int InsertDraftMailInfo(string EmailFrom, string EmailTo, string EmailSubject, string EmailBody, string EmailAttach, char IsReaded, char IsReply, char IsForward, char IsAttach);
        DataTable GetEmailIDByInboxCondition(bool isMax, string condition);
        DataTable GetEmailIDByOutboxCondition(bool isMax, string condition);
        DataTable GetEmailIDByDraftCondition(bool isMax, string condition);
        DataTable GetEmailInfoByInboxCondition(int id, string isReaded, string isReply, string isForward, string haveAttach, string anotherCondition);
        DataTable GetEmailInfoByOutboxCondition(int id, string haveAttach, string sendState);
        DataTable GetEmailInfoByDraftCondition(int id, string haveAttach);
        DataTable GetEmailInfoByTrashCondition(int id, string isreaded, string haveAttach);
        /// <summary>
        /// Each takes its ids as one string rather than a collection.
        /// </summary>
        int DeleteDrafts(string idList);
        int DeleteOutboxs(string idList);
        int DeleteTrash(string idList);
        DataTable GetServerUID();
        int SetEmailInfoState(string id, char IsReaded, char IsReply, char IsForward, char IsAttach);
    }
}
