/*
 * Checks DmsOpts user, password, raw-SQL, file-type and file-comparison operations against the
 * store reached through Db, each test adding the rows it asserts on.
 */
using System.Data;
using System.Linq;
using DMS.Entity;
using DMS.Utility;

namespace DMS.Tests
{
    public class ConnStoreTests : Stores
    {
        private void AddUser() => Assert.True(DmsOpts.ExecSql(Db, "INSERT INTO DMS_User (UserName, Password, RealName) VALUES ('li', 'pw', 'Li Lei')"));

        [Fact]
        public void UsersAreListedAndSignIn()
        {
            AddUser();
            DataRow row = DmsOpts.getDataSource(Db).Rows.Cast<DataRow>().Single();
            Assert.Equal("li", row["UserName"]);
            // The listing is expected to hide the Password column.
            Assert.False(row.Table.Columns.Contains("Password"));
            Assert.Equal("Li Lei", DmsOpts.login(Db, "li", "pw").RealName);
            Assert.Null(DmsOpts.login(Db, "li", "wrong"));
        }

        [Fact]
        public void PasswordChangeChecksTheOldPassword()
        {
            AddUser();
            int id = DmsOpts.login(Db, "li", "pw").ID;
            // Expected codes: -1 for a wrong old password, 1 after a change, 0 for an unknown user
            // ID.
            Assert.Equal(-1, DmsOpts.PasswordChange(Db, id, "wrong", "new"));
            Assert.Equal(1, DmsOpts.PasswordChange(Db, id, "pw", "new"));
            Assert.NotNull(DmsOpts.login(Db, "li", "new"));
            Assert.Equal(0, DmsOpts.PasswordChange(Db, 99, "new", "x"));
        }

        [Fact]
        public void RawStatementsRunOnTheirStore()
        {
            Assert.Equal(1, DmsOpts.dms_Message(Db, "INSERT INTO DMS_Message (UserID, MsgText, MsgDate) VALUES (1, 'hi', '2026-12-13 10:00:00')"));
            // Both runners report a failed statement as false rather than an exception, as the NOT
            // SQL line also shows.
            Assert.False(DmsOpts.ExecSql(Db, "INSERT INTO DMS_Folder (FolderName) VALUES ('x')"));
            Assert.True(DmsOpts.ExecFileSql(Db, "INSERT INTO DMS_Folder (ParentID, FolderName) VALUES (0, 'x')"));
            Assert.False(DmsOpts.ExecSql(Db, "NOT SQL"));
        }

        [Fact]
        public void FileTypesAreSeeded()
        {
            Assert.Equal(5, DmsOpts.GetFileType(Db).Tables[0].Rows.Count);
            // Type code 1 maps to its pattern; an unknown code gives an empty string.
            Assert.Equal("*.dwg", DmsOpts.GetFileType(Db, "1"));
            Assert.Equal("", DmsOpts.GetFileType(Db, "9"));
        }

        [Fact]
        public void ComparisonSortsPairsByContent()
        {
            DMS_FileList Repo(int id, string md5) => new DMS_FileList { FileID = id, FolderID = 2, FileName = "f" + id, FileSize = 1.5, FileMD5 = md5, FilePath = "/p" };
            // The three pairs agree on names and MD5, on names only, and not at all against an
            // empty record, so each of the three queries returns exactly one of them.
            DmsOpts.dms_fileTranInsert(Db, Repo(1, "a"), "f1", "f1", "a");
            int alike = DmsOpts.dms_fileTranInsert(Db, Repo(2, "b"), "f2", "f2", "c");
            DmsOpts.dms_fileTranInsert(Db, new DMS_FileList(), "local", "", "d");
            Assert.Equal(1, DmsOpts.dms_fileTranlikeQuery(Db).Single().FileID);
            DMS_FileList other = DmsOpts.dms_fileTranAlikeQuery(Db).Single();
            Assert.Equal((2, 2, "f2", 1.5, "b"), (other.FileID, other.FolderID, other.FileName, other.FileSize, other.FileMD5));
            Assert.Single(DmsOpts.dms_fileTrannotlikeQuery(Db));
            // The second insert's result is expected to exceed 1.
            Assert.True(alike > 1);
            // Clearing empties the comparison table.
            Assert.True(DmsOpts.dms_fileTranClear(Db));
            Assert.Empty(DmsOpts.dms_fileTranlikeQuery(Db));
        }
    }
}
