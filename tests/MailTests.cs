/*
 * Checks MailOpts contact groups, contacts, blacklist and mail boxes against the store reached
 * through Db. Inbox, Draft and Sent insert one message into their box and return its ID, which
 * later asserts compare as text with the ID column; Column joins one column of a table so row
 * order is checked too.
 */
using System.Data;
using System.Linq;
using DMS.Utility;

namespace DMS.Tests
{
    public class MailTests : Stores
    {
        private static string Column(DataTable table, string column) => string.Join(",", table.Rows.Cast<DataRow>().Select(r => r[column]));

        private int Inbox(string uid, char readed = '0', char attach = '0') =>
            MailOpts.InsertInboxMailInfo(Db, "a@x", "me@x", "s" + uid, "b", "", readed, '0', '0', attach, uid, "2026-12-13 10:00:00");

        private int Draft() => MailOpts.InsertDraftMailInfo(Db, "me@x", "a@x", "d", "b", "", '0', '0', '0', '1');

        /// <summary>
        /// A send state of "1" carries no error message; any other state carries one.
        /// </summary>
        private int Sent(string state) => MailOpts.InsertSentMailInfo(Db, "me@x", "a@x", "s", "b", "", '1', '0', '0', '0', state, state == "1" ? "" : "refused");

        [Fact]
        public void ContactGroupsAreSavedFoundAndEmptiedOnDelete()
        {
            MailOpts.SaveGroup(Db, "friends", "2", "0");
            MailOpts.SaveGroup(Db, "work", "1", "0");
            // Groups come back in SortID order, not insert order.
            Assert.Equal("work,friends", Column(MailOpts.GetContactsGroup(Db), "GroupName"));
            Assert.True(MailOpts.IsExitGroup(Db, "work"));
            Assert.False(MailOpts.IsExitGroup(Db, "wor"));
            string id = MailOpts.GetContactsGroup(Db).Rows[0]["ID"].ToString();
            MailOpts.SaveContacts(Db, "", id, "Li", "li@x", "1");
            // The contact is moved to group 0 before its group goes, so GetContacts(0) still finds
            // it.
            MailOpts.UpdateContactsGroupID(Db, id);
            MailOpts.DeleteContactsGroup(Db, id);
            Assert.False(MailOpts.IsExitGroup(Db, "work"));
            Assert.Equal("Li", Column(MailOpts.GetContacts(Db, 0), "DisplayName"));
        }

        [Fact]
        public void ContactsAreSavedAndNarrowedByEachValue()
        {
            MailOpts.SaveContacts(Db, "", "1", "Li Lei", "li@x", "123");
            // Null and empty IDs both insert; the ID "2" then updates the second contact instead
            // of adding one.
            MailOpts.SaveContacts(Db, null, "2", "Han", "han@y", "456");
            MailOpts.SaveContacts(Db, "2", "2", "Han Mei", "han@y", "456");
            Assert.Equal("Li Lei", Column(MailOpts.GetContacts(Db, 1), "DisplayName"));
            // Level 0 applies no filter.
            Assert.Equal(2, MailOpts.GetContactsByWhere(Db, 0, "").Rows.Count);
            Assert.Equal("Han Mei", Column(MailOpts.GetContactsByWhere(Db, 1, "2"), "DisplayName"));
            Assert.Equal("Li Lei", Column(MailOpts.GetContactsByWhere(Db, 2, "1"), "DisplayName"));
            Assert.Equal(2, MailOpts.GetContactsByWhere(Db, "", "", "", "", "").Rows.Count);
            // All three substring filters must hold at once.
            Assert.Equal("Han Mei", Column(MailOpts.GetContactsByWhere(Db, "", "", "Mei", "@y", "45"), "DisplayName"));
            Assert.Equal("Li Lei", Column(MailOpts.GetContactsByWhere(Db, "1", "1", null, null, null), "DisplayName"));
            // An ID whose contact is in another group matches nothing.
            Assert.Empty(MailOpts.GetContactsByWhere(Db, "1", "2", "", "", "").Rows);
        }

        [Fact]
        public void BlackList()
        {
            MailOpts.AddBlackList(Db, "spam@x");
            MailOpts.AddBlackList(Db, "ads@y");
            MailOpts.AddBlackList(Db, "junk@x");
            Assert.Equal(3, MailOpts.GetBlackList(Db, "").Rows.Count);
            Assert.Equal("spam@x,junk@x", Column(MailOpts.GetBlackList(Db, "@x"), "Email"));
            // IDs 1 and 3 assume these three inserts are the table's first rows.
            MailOpts.DeleteBlackList(Db, "1,3");
            Assert.Equal("ads@y", Column(MailOpts.GetBlackList(Db, ""), "Email"));
        }

        [Fact]
        public void MailIsStoredInItsBox()
        {
            int a = Inbox("u1");
            Inbox("u2");
            int sent = Sent("0");
            int draft = Draft();
            // Only inbox UIDs are returned; sent mail and drafts are left out.
            Assert.Equal(new[] { "u1", "u2" }, MailOpts.GetServerUID(Db));
            Assert.Equal("refused", Column(MailOpts.GetEmailInfoByOutboxCondition(Db, sent, "", "0"), "ErrorMsg"));
            Assert.Equal("1", Column(MailOpts.GetEmailInfoByDraftCondition(Db, draft, "1"), "IsAttach"));
            // A sent mail's ID finds nothing through the inbox query because the box must match
            // too.
            Assert.Empty(MailOpts.GetEmailInfoByInboxCondition(Db, sent, "", "", "", "", "").Rows);
            Assert.Equal("a@x", Column(MailOpts.GetEmailInfoByInboxCondition(Db, a, "", "", "", "", ""), "EmailFrom"));
        }

        [Fact]
        public void MailIDsAreTheLargestOrSmallestThatMatch()
        {
            int a = Inbox("u1"), b = Inbox("u2"), c = Inbox("u3");
            int d = Draft();
            // With no condition, true and false give the newest and oldest inbox IDs; null and
            // empty conditions behave alike.
            Assert.Equal(c.ToString(), Column(MailOpts.GetEmailIDByInboxCondition(Db, true, ""), "ID"));
            Assert.Equal(a.ToString(), Column(MailOpts.GetEmailIDByInboxCondition(Db, false, null), "ID"));
            // The raw condition narrows first, so "ID < c" with the largest option gives b, and
            // "ID < a" gives an empty table.
            Assert.Equal(b.ToString(), Column(MailOpts.GetEmailIDByInboxCondition(Db, true, "ID < " + c), "ID"));
            Assert.Empty(MailOpts.GetEmailIDByInboxCondition(Db, true, "ID < " + a).Rows);
            int s1 = Sent("1"), s2 = Sent("0");
            Assert.Equal(s1.ToString(), Column(MailOpts.GetEmailIDByOutboxCondition(Db, false, ""), "ID"));
            Assert.Equal(s2.ToString(), Column(MailOpts.GetEmailIDByOutboxCondition(Db, true, "SendState = '0'"), "ID"));
            Assert.Equal(d.ToString(), Column(MailOpts.GetEmailIDByDraftCondition(Db, true, ""), "ID"));
        }

        [Fact]
        public void FlagsNarrowOnlyWhenSetAndAreWrittenTogether()
        {
            int id = Inbox("u1", '0', '1');
            // Set flags must match and empty ones are ignored; anotherCondition adds raw SQL on
            // top.
            Assert.Single(MailOpts.GetEmailInfoByInboxCondition(Db, id, "0", "", "", "1", "UID = 'u1'").Rows);
            Assert.Empty(MailOpts.GetEmailInfoByInboxCondition(Db, id, "1", "", "", "", "").Rows);
            Assert.Empty(MailOpts.GetEmailInfoByInboxCondition(Db, id, "", "", "", "", "UID = 'u2'").Rows);
            // Writing all four flags changes the one affected row.
            Assert.Equal(1, MailOpts.SetEmailInfoState(Db, id.ToString(), '1', '1', '0', '0'));
            DataRow row = MailOpts.GetEmailInfoByInboxCondition(Db, id, "1", "1", "0", "0", "").Rows[0];
            Assert.Equal(("1", "1", "0", "0"), (row["IsReaded"], row["IsReply"], row["IsForward"], row["IsAttach"]));
        }

        [Fact]
        public void DeletedMailGoesThroughTheTrash()
        {
            int inbox = Inbox("u1");
            int d1 = Draft(), d2 = Draft();
            int sent = Sent("1");
            // Only the two drafts move and the inbox ID in the list is skipped; the next call
            // likewise moves only the sent mail.
            Assert.Equal(2, MailOpts.DeleteDrafts(Db, $"{d1},{d2},{inbox}"));
            Assert.Equal(1, MailOpts.DeleteOutboxs(Db, $"{sent},{inbox}"));
            Assert.Single(MailOpts.GetEmailInfoByInboxCondition(Db, inbox, "", "", "", "", "").Rows);
            Assert.Empty(MailOpts.GetEmailInfoByDraftCondition(Db, d1, "").Rows);
            // A trashed draft keeps its flags, so its attachment flag still matches.
            Assert.Single(MailOpts.GetEmailInfoByTrashCondition(Db, d1, "0", "1").Rows);
            Assert.Empty(MailOpts.GetEmailInfoByTrashCondition(Db, sent, "0", "").Rows);
            // Of the three listed IDs only the two trashed ones are deleted, and the inbox mail
            // stays.
            Assert.Equal(2, MailOpts.DeleteTrash(Db, $"{d1},{sent},{inbox}"));
            Assert.Empty(MailOpts.GetEmailInfoByTrashCondition(Db, d1, "", "").Rows);
            Assert.Single(MailOpts.GetEmailInfoByTrashCondition(Db, d2, "", "").Rows);
        }
    }
}
