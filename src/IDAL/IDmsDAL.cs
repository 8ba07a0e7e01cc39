/*
 * Declares the document-store operations behind the facade: users and raw SQL, file types, the
 * local compare table, folders, DMS_ZSTX nodes, the temp store, files and their links, notebooks
 * with notes, and plans with tasks. DataAccess.CreateDmsDAL builds the SQLite implementation,
 * bound to one connection string.
 */
using System.Collections;
using System.Collections.Generic;
using System.Data;
using DMS.Entity;

namespace DMS.IDAL
{
    /// <summary>
    /// Data access behind DmsOpts; each member answers the facade call of the same name.
    /// </summary>
    public interface IDmsDAL
    {
        DataTable GetUserInfo();
        DMS_User login(string user, string pwd);
        /// <summary>
        /// 1 when changed, -1 when the old password is wrong, 0 when no such user exists.
        /// </summary>
        int PasswordChange(int uid, string oldpwd, string newpwd);
        bool ExecSql(string sqlstr);
        int dms_Message(string sqlstr);
        DataSet GetFileType();
        string GetFileType(string type1);

        bool dms_fileTranClear();
        int dms_fileTranInsert(DMS_FileList filelist, string LeftText, string RightText, string FileMD5);
        /// <summary>
        /// After inserts that store the local hash beside the server one, these three split the
        /// table: FileID above 0 with equal hashes, FileID above 0 with differing ones, and FileID
        /// 0.
        /// </summary>
        List<DMS_FileList> dms_fileTranlikeQuery();
        List<DMS_FileList> dms_fileTranAlikeQuery();
        List<DMS_FileList> dms_fileTrannotlikeQuery();

        IList SelectFolder();
        List<DMS_FolderTree> SelectChildFolder(int folderID);
        int dms_AddFolder(int parentid, string folderName, string remarks);
        /// <summary>
        /// changetype 1 writes the name, 2 the remarks; anything else returns false.
        /// </summary>
        bool dms_RenameFolder(int id, string folderName, string remarks, int changetype);
        bool dms_FolderMove(int id, int parentID);
        /// <summary>
        /// -1 for a missing folder, 0 if it has content and delfolder is false, else 1 after
        /// removing the whole subtree with its files.
        /// </summary>
        int dms_delFolder(int id, bool delfolder);
        DataSet getFolderInfo(int folderid);
        List<DMS_FileList> getFolderFile(int folderid, int fileType);
        DMS_FileList getFolderFile(int folderid, string filename);

        IList SelectZSTX();
        List<DMS_FolderTree> SelectChildZSTX(int ZSTXID);
        int dms_AddZSTX(int parentid, string zstxName, string remarks);
        int dms_renameZSTX(int id, string zstxname, string remarks);
        int dms_ZSTXMove(int id, int parentID);
        int dms_delZSTX(int id);
        List<DMS_FileList> getZSTXFile(int zstxID);
        bool dms_zstxfile(int fileid, int zstxId, int operType);

        /// <summary>
        /// trantype 1 adds (1, or -1 if no row was added), 2 removes (1, or 0 if none); other codes
        /// give 0.
        /// </summary>
        int tempFileTran(string filename, int trantype, string VaildDate);
        /// <summary>
        /// Isall 1 lists all rows; other values list only rows added within the last day.
        /// </summary>
        List<DMS_FileList> getTempFile(int Isall);

        DMS_FileList getFileInfo(int fileID);
        bool dms_filecreate(int folderID, string fileName, double filesize, string filetype, string FileCreateBy, string FileMD5, string FilePath);
        bool dms_fileUpdate(int fileID, int fileVer, string fileName, double filesize, string oldFileCreateBy, string FileCreateBy, string FileVerDate, string filemd5, string FilePath);
        bool dms_fileLock(int fileID, bool isLock);
        bool dms_fileRename(int fileID, string newFileName);
        int dms_filedelete(int fileID, int deletetype);
        int dms_fileremark(int fileid, string remark);
        int dms_fileLinkfileAdd(int fileID1, int fileID2);
        int dms_fileLinkfiledel(int fileID1, int fileID2);
        List<DMS_FileList> dms_fileLinkfileQuery(int fileID);
        List<DMS_FileList> dms_fileFind(string findtext, int FindType);

        IList SelectNoteBook();
        int dms_AddNoteBook(string NoteBookName, string remarks);
        /// <summary>
        /// Here changetype 2 writes the name and 4 the remarks.
        /// </summary>
        int dms_RenameNoteBook(int NoteBookID, string NoteBookName, string remarks, int changetype);
        int dms_delNoteBook(int ID);
        List<DMS_NoteList> SelectNote(int NoteBookID);
        DataTable SelectNoteTable(int NoteBookID);
        int dms_AddNote(DMS_NoteList notelist);
        int dms_EditNoteBookList(DMS_NoteList notelist);
        int dms_delNote(int ID);
        /// <summary>
        /// operType 2 unlinks only a note that is linked to fileid.
        /// </summary>
        int dms_filelinkNote(int fileid, string filename, int noteID, int linktype, int operType);

        IList SelectPlan();
        int dms_AddPlan(string PlanName, string remarks);
        int dms_RenamePlan(int PlanID, string PlanName, string remarks, int changetype);
        int dms_delPlan(int ID);
        List<DMS_PlanList> SelectPlanList(int PlanID);
        DataTable SelectPlanListTable(int PlanID);
        DataTable SelectWaitPlanListTable();
        DataTable SelectValidatePlanList();
        int dms_AddPlanlist(DMS_PlanList Planlist);
        int dms_EditPlanlist(DMS_PlanList Planlist);
        int dms_delPlanList(int ID);
    }
}
