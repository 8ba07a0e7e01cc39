/*
 * Implements IDmsDAL on one SQLite connection string, sending parameterised SQL through
 * SQLiteHelper so each call opens and closes its own connection. Reads return DataTables or entity
 * lists filled by List<T>, which matches column names to property names, hence aliases such as
 * FolderName AS Name. Inserts return the new row id through last_insert_rowid(), and the folder
 * and DMS_ZSTX trees are walked with the recursive query from Tree. Multi-step deletes remove
 * dependent rows first, each step as its own command.
 */
using System;
using System.Collections;
using System.Collections.Generic;
using System.Data;
using DMS.DBCommon;
using DMS.Entity;
using DMS.IDAL;
using Microsoft.Data.Sqlite;

namespace DMS.SQLiteDAL
{
    /// <summary>
    /// IDmsDAL on one SQLite store, the Conn or the ConnFile one.
    /// </summary>
    public class DmsDAL : IDmsDAL
    {
        /// <summary>
        /// Spliced into the SQL text, not bound, so SQLite evaluates it per statement and stores
        /// local time as 'YYYY-MM-DD HH:MM:SS' text.
        /// </summary>
        private const string Now = "datetime('now','localtime')";
        private const string LinkPair = " WHERE (FileID1=@a AND FileID2=@b) OR (FileID1=@b AND FileID2=@a)";
        /// <summary>
        /// Each query text is shared by a list read and a table read, so both return the same rows
        /// in ID order.
        /// </summary>
        private const string NoteQuery = "SELECT * FROM DMS_Note WHERE NoteBookID=@id ORDER BY ID";
        private const string PlanListQuery = "SELECT * FROM DMS_PlanList WHERE PlanID=@id ORDER BY ID";
        /// <summary>
        /// The only state; every helper call builds a new connection from it, so nothing stays open
        /// between calls.
        /// </summary>
        private readonly string conn;

        public DmsDAL(string conn)
        {
            this.conn = conn;
        }

        #region 用户、语句、文件类型

        public DataTable GetUserInfo()
        {
            return Table("SELECT ID, UserName, RealName FROM DMS_User");
        }

        public DMS_User login(string user, string pwd)
        {
            // Name and password must both match; First yields null when no row does.
            return First(List<DMS_User>("SELECT * FROM DMS_User WHERE UserName=@u AND Password=@p", P("@u", user), P("@p", pwd)));
        }

        public int PasswordChange(int uid, string oldpwd, string newpwd)
        {
            // The old password sits in the WHERE clause, so a wrong one updates no row; the count
            // after that tells a wrong password (-1) from a missing user (0).
            if (Execute("UPDATE DMS_User SET Password=@new WHERE ID=@id AND Password=@old", P("@new", newpwd), P("@id", uid), P("@old", oldpwd)) > 0)
                return 1;
            // 0: there is no such user.
            return Convert.ToInt32(Scalar("SELECT COUNT(*) FROM DMS_User WHERE ID=@id", P("@id", uid))) > 0 ? -1 : 0;
        }

        public bool ExecSql(string sqlstr)
        {
            // Only SqliteException becomes false; other exceptions still propagate.
            try
            {
                Execute(sqlstr);
                return true;
            }
            catch (SqliteException)
            {
                return false;
            }
        }

        /// <summary>
        /// Unlike ExecSql, returns the changed row count and lets SQL errors through.
        /// </summary>
        public int dms_Message(string sqlstr)
        {
            return Execute(sqlstr);
        }

        public DataSet GetFileType()
        {
            return Set(Table("SELECT * FROM DMS_FileType"));
        }

        public string GetFileType(string type1)
        {
            // No matching row gives null and a NULL TypeName gives DBNull; both end as an empty
            // string.
            return Scalar("SELECT TypeName FROM DMS_FileType WHERE ID=@id", P("@id", type1))?.ToString() ?? "";
        }

        #endregion

        #region 本地比较表

        public bool dms_fileTranClear()
        {
            // Returns true or throws; it never reports false.
            Execute("DELETE FROM DMS_FileTran");
            return true;
        }

        public int dms_fileTranInsert(DMS_FileList filelist, string LeftText, string RightText, string FileMD5)
        {
            // LocalMD5 takes the caller's FileMD5, set beside the server values copied from
            // filelist; returns the new row id.
            return Insert("INSERT INTO DMS_FileTran (FileID, FolderID, FileName, FileSize, FileMD5, FilePath, LeftText, RightText, LocalMD5) VALUES (@id, @folder, @name, @size, @md5, @path, @left, @right, @local)",
                P("@id", filelist.FileID), P("@folder", filelist.FolderID), P("@name", filelist.FileName), P("@size", filelist.FileSize),
                P("@md5", filelist.FileMD5), P("@path", filelist.FilePath), P("@left", LeftText), P("@right", RightText), P("@local", FileMD5));
        }

        public List<DMS_FileList> dms_fileTranlikeQuery()
        {
            // This and the next two split the table: FileID above 0 with equal or differing
            // hashes, and FileID 0. A row with a NULL hash fits neither comparison, since NULL
            // compares as unknown. Columns with no DMS_FileList property, such as LocalMD5, are
            // dropped.
            return List<DMS_FileList>("SELECT * FROM DMS_FileTran WHERE FileID > 0 AND FileMD5 = LocalMD5");
        }

        public List<DMS_FileList> dms_fileTranAlikeQuery()
        {
            return List<DMS_FileList>("SELECT * FROM DMS_FileTran WHERE FileID > 0 AND FileMD5 <> LocalMD5");
        }

        public List<DMS_FileList> dms_fileTrannotlikeQuery()
        {
            return List<DMS_FileList>("SELECT * FROM DMS_FileTran WHERE FileID = 0");
        }

        #endregion

        #region 文件夹

        public IList SelectFolder()
        {
            return SelectChildFolder(0);
        }

        public List<DMS_FolderTree> SelectChildFolder(int folderID)
        {
            // ParentID 0 marks the top level, so SelectFolder lists only the first level;
            // FolderName is aliased so List<T> fills Name.
            return List<DMS_FolderTree>("SELECT ID, ParentID, FolderName AS Name, Remarks FROM DMS_Folder WHERE ParentID=@id ORDER BY ID", P("@id", folderID));
        }

        public int dms_AddFolder(int parentid, string folderName, string remarks)
        {
            return Insert("INSERT INTO DMS_Folder (ParentID, FolderName, Remarks) VALUES (@p, @n, @r)", P("@p", parentid), P("@n", folderName), P("@r", remarks));
        }

        public bool dms_RenameFolder(int id, string folderName, string remarks, int changetype)
        {
            // changetype 1 writes FolderName, 2 writes Remarks; other codes write nothing and give
            // false, as does an id with no row.
            return changetype == 1 ? Update("DMS_Folder", "FolderName", folderName, id) > 0
                : changetype == 2 && Update("DMS_Folder", "Remarks", remarks, id) > 0;
        }

        public bool dms_FolderMove(int id, int parentID)
        {
            return Update("DMS_Folder", "ParentID", parentID, id) > 0;
        }

        public int dms_delFolder(int id, bool delfolder)
        {
            // -1 for a folder that does not exist, checked before anything else.
            if (Convert.ToInt32(Scalar("SELECT COUNT(*) FROM DMS_Folder WHERE ID=@id", P("@id", id))) == 0)
                return -1;
            // Counts direct subfolders plus direct files; e.g. 2 subfolders and 1 file sum to 3,
            // so with delfolder false nothing is deleted and 0 comes back.
            if (!delfolder && Convert.ToInt32(Scalar("SELECT (SELECT COUNT(*) FROM DMS_Folder WHERE ParentID=@id) + (SELECT COUNT(*) FROM DMS_File WHERE FolderID=@id)", P("@id", id))) > 0)
                return 0;
            // An empty folder is its own whole tree, so one path serves both cases.
            Execute(Tree("DMS_Folder") + "DELETE FROM DMS_File WHERE FolderID IN t", P("@id", id));
            // Must follow the file delete, whose subtree query finds the files through the folder
            // rows removed here.
            Execute(Tree("DMS_Folder") + "DELETE FROM DMS_Folder WHERE ID IN t", P("@id", id));
            return 1;
        }

        public DataSet getFolderInfo(int folderid)
        {
            // Returns the file rows directly in the folder, not the folder row; files in
            // subfolders are not included.
            return Set(Table("SELECT * FROM DMS_File WHERE FolderID=@id", P("@id", folderid)));
        }

        public List<DMS_FileList> getFolderFile(int folderid, int fileType)
        {
            // The type is bound as text, e.g. 1 as "1", matching the string dms_filecreate stores.
            return List<DMS_FileList>("SELECT * FROM DMS_File WHERE FolderID=@id AND FileType=@t", P("@id", folderid), P("@t", fileType.ToString()));
        }

        public DMS_FileList getFolderFile(int folderid, string filename)
        {
            return First(List<DMS_FileList>("SELECT * FROM DMS_File WHERE FolderID=@id AND FileName=@n", P("@id", folderid), P("@n", filename)));
        }

        #endregion

        #region 指标体系

        public IList SelectZSTX()
        {
            return SelectChildZSTX(0);
        }

        public List<DMS_FolderTree> SelectChildZSTX(int ZSTXID)
        {
            return List<DMS_FolderTree>("SELECT ID, ParentID, ZSTXName AS Name, Remarks FROM DMS_ZSTX WHERE ParentID=@id ORDER BY ID", P("@id", ZSTXID));
        }

        public int dms_AddZSTX(int parentid, string zstxName, string remarks)
        {
            return Insert("INSERT INTO DMS_ZSTX (ParentID, ZSTXName, Remarks) VALUES (@p, @n, @r)", P("@p", parentid), P("@n", zstxName), P("@r", remarks));
        }

        public int dms_renameZSTX(int id, string zstxname, string remarks)
        {
            // Unlike folders, writes name and remarks together and returns the row count.
            return Execute("UPDATE DMS_ZSTX SET ZSTXName=@n, Remarks=@r WHERE ID=@id", P("@n", zstxname), P("@r", remarks), P("@id", id));
        }

        public int dms_ZSTXMove(int id, int parentID)
        {
            return Update("DMS_ZSTX", "ParentID", parentID, id);
        }

        public int dms_delZSTX(int id)
        {
            // Links of the whole subtree go first, while the node rows the query walks still
            // exist. The result counts deleted nodes, e.g. 3 for a node with two children, and 0
            // for an unknown id.
            Execute(Tree("DMS_ZSTX") + "DELETE FROM DMS_ZSTXFile WHERE ZSTXID IN t", P("@id", id));
            return Execute(Tree("DMS_ZSTX") + "DELETE FROM DMS_ZSTX WHERE ID IN t", P("@id", id));
        }

        public List<DMS_FileList> getZSTXFile(int zstxID)
        {
            return List<DMS_FileList>("SELECT f.* FROM DMS_File f JOIN DMS_ZSTXFile z ON z.FileID = f.FileID WHERE z.ZSTXID=@id", P("@id", zstxID));
        }

        public bool dms_zstxfile(int fileid, int zstxId, int operType)
        {
            // 1 inserts the pair, 2 deletes it, other codes run nothing and give false; an insert
            // that IGNORE skips also gives false.
            string sql = operType == 1 ? "INSERT OR IGNORE INTO DMS_ZSTXFile (ZSTXID, FileID) VALUES (@z, @f)"
                : operType == 2 ? "DELETE FROM DMS_ZSTXFile WHERE ZSTXID=@z AND FileID=@f" : null;
            return sql != null && Execute(sql, P("@z", zstxId), P("@f", fileid)) > 0;
        }

        #endregion

        #region 临时仓库

        public int tempFileTran(string filename, int trantype, string VaildDate)
        {
            // Zero inserted rows, as when INSERT OR IGNORE skips the row, maps to -1.
            if (trantype == 1)
                return Execute("INSERT OR IGNORE INTO DMS_TempFile (FileName, VaildDate, TranDate) VALUES (@n, @v, " + Now + ")", P("@n", filename), P("@v", VaildDate)) > 0 ? 1 : -1;
            // Deletes all rows of that name: 1 if any, else 0.
            if (trantype == 2)
                return Execute("DELETE FROM DMS_TempFile WHERE FileName=@n", P("@n", filename)) > 0 ? 1 : 0;
            return 0;
        }

        public List<DMS_FileList> getTempFile(int Isall)
        {
            // Aliases fit DMS_FileList: ID to FileID, VaildDate to FileVerDate. Any Isall but 1
            // keeps rows whose TranDate lies within the last 24 hours of local time, compared as
            // datetime text.
            return List<DMS_FileList>("SELECT ID AS FileID, FileName, VaildDate AS FileVerDate FROM DMS_TempFile"
                + (Isall == 1 ? "" : " WHERE TranDate >= datetime('now','localtime','-1 day')"));
        }

        #endregion

        #region 文件

        public DMS_FileList getFileInfo(int fileID)
        {
            return First(List<DMS_FileList>("SELECT * FROM DMS_File WHERE FileID=@id", P("@id", fileID)));
        }

        public bool dms_filecreate(int folderID, string fileName, double filesize, string filetype, string FileCreateBy, string FileMD5, string FilePath)
        {
            // New files start at version 1 dated by the store clock; returns success rather than
            // the new id.
            return Execute("INSERT INTO DMS_File (FolderID, FileName, FileSize, FileType, FileVer, FileCreateBy, FileVerDate, FileMD5, FilePath) VALUES (@folder, @name, @size, @type, 1, @by, " + Now + ", @md5, @path)",
                P("@folder", folderID), P("@name", fileName), P("@size", filesize), P("@type", filetype), P("@by", FileCreateBy), P("@md5", FileMD5), P("@path", FilePath)) > 0;
        }

        public bool dms_fileUpdate(int fileID, int fileVer, string fileName, double filesize, string oldFileCreateBy, string FileCreateBy, string FileVerDate, string filemd5, string FilePath)
        {
            // fileVer and FileVerDate are written as passed, so the caller counts versions and
            // dates them, unlike dms_filecreate.
            return Execute("UPDATE DMS_File SET FileVer=@ver, FileName=@name, FileSize=@size, FileCreateBy=@by, FileVerDate=@date, FileMD5=@md5, FilePath=@path WHERE FileID=@id",
                P("@ver", fileVer), P("@name", fileName), P("@size", filesize), P("@by", FileCreateBy), P("@date", FileVerDate), P("@md5", filemd5), P("@path", FilePath), P("@id", fileID)) > 0;
        }

        public bool dms_fileLock(int fileID, bool isLock)
        {
            // Keyed on FileID, not the default ID; the bool is stored as 1 or 0 and List<T> reads
            // it back as bool.
            return Update("DMS_File", "IsLock", isLock, fileID, "FileID") > 0;
        }

        public bool dms_fileRename(int fileID, string newFileName)
        {
            return Update("DMS_File", "FileName", newFileName, fileID, "FileID") > 0;
        }

        public int dms_filedelete(int fileID, int deletetype)
        {
            // Link rows on either side and DMS_ZSTX links go first, as two statements in one
            // command; the result counts only file rows, so 0 means no such file.
            Execute("DELETE FROM DMS_FileLink WHERE FileID1=@id OR FileID2=@id; DELETE FROM DMS_ZSTXFile WHERE FileID=@id", P("@id", fileID));
            return Execute("DELETE FROM DMS_File WHERE FileID=@id", P("@id", fileID));
        }

        public int dms_fileremark(int fileid, string remark)
        {
            return Update("DMS_File", "Remark", remark, fileid, "FileID");
        }

        public int dms_fileLinkfileAdd(int fileID1, int fileID2)
        {
            // Inserts only if the pair is absent in both directions, so adding (7,3) after (3,7)
            // returns 0.
            return Execute("INSERT INTO DMS_FileLink (FileID1, FileID2) SELECT @a, @b WHERE NOT EXISTS (SELECT 1 FROM DMS_FileLink" + LinkPair + ")", P("@a", fileID1), P("@b", fileID2));
        }

        public int dms_fileLinkfiledel(int fileID1, int fileID2)
        {
            return Execute("DELETE FROM DMS_FileLink" + LinkPair, P("@a", fileID1), P("@b", fileID2));
        }

        public List<DMS_FileList> dms_fileLinkfileQuery(int fileID)
        {
            // Takes partners from both columns, since each link is stored in one direction only;
            // UNION drops repeats.
            return List<DMS_FileList>("SELECT * FROM DMS_File WHERE FileID IN (SELECT FileID2 FROM DMS_FileLink WHERE FileID1=@id UNION SELECT FileID1 FROM DMS_FileLink WHERE FileID2=@id)", P("@id", fileID));
        }

        public List<DMS_FileList> dms_fileFind(string findtext, int FindType)
        {
            // FindType 1 is an exact name match; any other value is a case-sensitive substring
            // search with instr, where % and _ have no special meaning.
            return List<DMS_FileList>("SELECT * FROM DMS_File WHERE " + (FindType == 1 ? "FileName = @t" : "instr(FileName, @t) > 0"), P("@t", findtext));
        }

        #endregion

        #region 笔记本

        public IList SelectNoteBook()
        {
            // Notebooks are flat: a constant ParentID of 0 fits them into DMS_FolderTree.
            return List<DMS_FolderTree>("SELECT ID, 0 AS ParentID, NoteBookName AS Name, Remarks FROM DMS_NoteBook ORDER BY ID");
        }

        public int dms_AddNoteBook(string NoteBookName, string remarks)
        {
            return Insert("INSERT INTO DMS_NoteBook (NoteBookName, Remarks) VALUES (@n, @r)", P("@n", NoteBookName), P("@r", remarks));
        }

        public int dms_RenameNoteBook(int NoteBookID, string NoteBookName, string remarks, int changetype)
        {
            return Rename("DMS_NoteBook", "NoteBookName", NoteBookID, NoteBookName, remarks, changetype);
        }

        public int dms_delNoteBook(int ID)
        {
            return DeleteWith("DMS_NoteBook", "DMS_Note", "NoteBookID", ID);
        }

        public List<DMS_NoteList> SelectNote(int NoteBookID)
        {
            return List<DMS_NoteList>(NoteQuery, P("@id", NoteBookID));
        }

        public DataTable SelectNoteTable(int NoteBookID)
        {
            return Table(NoteQuery, P("@id", NoteBookID));
        }

        public int dms_AddNote(DMS_NoteList notelist)
        {
            // NoteDate is set by the store clock rather than taken from notelist; returns the new
            // id.
            return Insert("INSERT INTO DMS_Note (NoteBookID, NoteTitle, NoteText, NoteDate, FileID, FileName, LinkType) VALUES (@book, @title, @text, " + Now + ", @file, @name, @link)",
                P("@book", notelist.NoteBookID), P("@title", notelist.NoteTitle), P("@text", notelist.NoteText), P("@file", notelist.FileID), P("@name", notelist.FileName), P("@link", notelist.LinkType));
        }

        public int dms_EditNoteBookList(DMS_NoteList notelist)
        {
            // Changing NoteBookID moves the note; its date and file link stay as they are.
            return Execute("UPDATE DMS_Note SET NoteBookID=@book, NoteTitle=@title, NoteText=@text WHERE ID=@id",
                P("@book", notelist.NoteBookID), P("@title", notelist.NoteTitle), P("@text", notelist.NoteText), P("@id", notelist.ID));
        }

        public int dms_delNote(int ID)
        {
            return Execute("DELETE FROM DMS_Note WHERE ID=@id", P("@id", ID));
        }

        public int dms_filelinkNote(int fileid, string filename, int noteID, int linktype, int operType)
        {
            // Unlinking resets FileID, FileName and LinkType only if the note is linked to fileid,
            // so a stale fileid changes nothing and returns 0; other codes return 0 without a
            // query.
            string sql = operType == 1 ? "UPDATE DMS_Note SET FileID=@f, FileName=@n, LinkType=@t WHERE ID=@id"
                : operType == 2 ? "UPDATE DMS_Note SET FileID=0, FileName=NULL, LinkType=0 WHERE ID=@id AND FileID=@f" : null;
            return sql == null ? 0 : Execute(sql, P("@f", fileid), P("@n", filename), P("@t", linktype), P("@id", noteID));
        }

        #endregion

        #region 计划

        public IList SelectPlan()
        {
            return List<DMS_FolderTree>("SELECT ID, 0 AS ParentID, PlanName AS Name, Remarks FROM DMS_Plan ORDER BY ID");
        }

        public int dms_AddPlan(string PlanName, string remarks)
        {
            return Insert("INSERT INTO DMS_Plan (PlanName, Remarks) VALUES (@n, @r)", P("@n", PlanName), P("@r", remarks));
        }

        public int dms_RenamePlan(int PlanID, string PlanName, string remarks, int changetype)
        {
            return Rename("DMS_Plan", "PlanName", PlanID, PlanName, remarks, changetype);
        }

        public int dms_delPlan(int ID)
        {
            return DeleteWith("DMS_Plan", "DMS_PlanList", "PlanID", ID);
        }

        public List<DMS_PlanList> SelectPlanList(int PlanID)
        {
            return List<DMS_PlanList>(PlanListQuery, P("@id", PlanID));
        }

        public DataTable SelectPlanListTable(int PlanID)
        {
            return Table(PlanListQuery, P("@id", PlanID));
        }

        public DataTable SelectWaitPlanListTable()
        {
            return Table("SELECT * FROM DMS_PlanList WHERE IsFinish = 0 ORDER BY ID");
        }

        public DataTable SelectValidatePlanList()
        {
            // Tasks whose span covers today by text comparison, so dates must be stored in
            // date()'s zero-padded form; an EndDate of today with a time part still counts, being
            // longer than the bare date.
            return Table("SELECT * FROM DMS_PlanList WHERE StartDate <= date('now','localtime') AND EndDate >= date('now','localtime') ORDER BY ID");
        }

        public int dms_AddPlanlist(DMS_PlanList Planlist)
        {
            return Insert("INSERT INTO DMS_PlanList (PlanID, PlanText, StartDate, EndDate, IsFinish, FinishDate, Remarks) VALUES (@plan, @text, @start, @end, @finish, @date, @r)", PlanParameters(Planlist));
        }

        public int dms_EditPlanlist(DMS_PlanList Planlist)
        {
            // Overwrites every column from Planlist, so a null field becomes NULL.
            return Execute("UPDATE DMS_PlanList SET PlanID=@plan, PlanText=@text, StartDate=@start, EndDate=@end, IsFinish=@finish, FinishDate=@date, Remarks=@r WHERE ID=@id", PlanParameters(Planlist));
        }

        public int dms_delPlanList(int ID)
        {
            return Execute("DELETE FROM DMS_PlanList WHERE ID=@id", P("@id", ID));
        }

        #endregion

        #region 辅助

        private static SqliteParameter[] PlanParameters(DMS_PlanList p)
        {
            // One set serves the insert and the update, so both SQL texts must use these names.
            return new[] { P("@plan", p.PlanID), P("@text", p.PlanText), P("@start", p.StartDate), P("@end", p.EndDate),
                P("@finish", p.IsFinish), P("@date", p.FinishDate), P("@r", p.Remarks), P("@id", p.ID) };
        }

        // Notebooks and plans share their codes: 2 writes the name, 4 the remarks.
        private int Rename(string table, string nameColumn, int id, string name, string remarks, int changetype)
        {
            // Any other code, folder code 1 among them, writes nothing and gives 0.
            return changetype == 2 ? Update(table, nameColumn, name, id)
                : changetype == 4 ? Update(table, "Remarks", remarks, id) : 0;
        }

        // Deletes the row and the rows that belong to it, returns the rows deleted of the table.
        private int DeleteWith(string table, string childTable, string childKey, int id)
        {
            // The table and column names are spliced into the text and come only from the literals
            // in this class; only id is bound.
            Execute("DELETE FROM " + childTable + " WHERE " + childKey + "=@id", P("@id", id));
            return Execute("DELETE FROM " + table + " WHERE ID=@id", P("@id", id));
        }

        // t: the row @id of a tree table and every row below it.
        private static string Tree(string table)
        {
            // Seeds t with @id, then adds rows whose ParentID is in t: with 5 under 2 and 9 under
            // 5, @id 2 gives 2, 5, 9. UNION drops repeats, which also ends a ParentID cycle. The
            // caller binds @id and appends a statement reading t.
            return "WITH RECURSIVE t(ID) AS (SELECT @id UNION SELECT c.ID FROM " + table + " c JOIN t ON c.ParentID = t.ID) ";
        }

        private static SqliteParameter P(string name, object value)
        {
            return new SqliteParameter(name, value);
        }

        private int Update(string table, string column, object value, int id, string key = "ID")
        {
            // Names are spliced, value and id are bound; the result is the changed row count, 0
            // when no row has that key.
            return Execute("UPDATE " + table + " SET " + column + "=@v WHERE " + key + "=@id", P("@v", value), P("@id", id));
        }

        private int Insert(string sql, params SqliteParameter[] parameters)
        {
            // Both statements share one connection, so last_insert_rowid() gives this insert's id,
            // and ExecuteScalar returns the SELECT's value.
            return Convert.ToInt32(Scalar(sql + "; SELECT last_insert_rowid()", parameters));
        }

        private int Execute(string sql, params SqliteParameter[] parameters)
        {
            return SQLiteHelper.ExecuteNonQuery(conn, sql, parameters);
        }

        private object Scalar(string sql, params SqliteParameter[] parameters)
        {
            return SQLiteHelper.ExecuteScalar(conn, sql, parameters);
        }

        private DataTable Table(string sql, params SqliteParameter[] parameters)
        {
            return SQLiteHelper.ExecuteDataTable(conn, sql, parameters);
        }

        private static DataSet Set(DataTable table)
        {
            DataSet ds = new DataSet();
            ds.Tables.Add(table);
            return ds;
        }

        // Each column fills the property of the same name.
        private List<T> List<T>(string sql, params SqliteParameter[] parameters) where T : new()
        {
            List<T> list = new List<T>();
            foreach (DataRow row in Table(sql, parameters).Rows)
            {
                T item = new T();
                foreach (DataColumn column in row.Table.Columns)
                {
                    // GetProperty is case-sensitive, so a column must match its property's
                    // spelling exactly.
                    var property = typeof(T).GetProperty(column.ColumnName);
                    // NULL leaves the property at its default, e.g. 0 for FileID; ChangeType turns
                    // SQLite's long values into int or bool.
                    if (property != null && row[column] != DBNull.Value)
                        property.SetValue(item, Convert.ChangeType(row[column], property.PropertyType));
                }
                list.Add(item);
            }
            return list;
        }

        private static T First<T>(List<T> list) where T : class
        {
            return list.Count > 0 ? list[0] : null;
        }

        #endregion
    }
}
