/*
 * Wraps every data operation of the document-management program (user login and passwords,
 * folders, indicator-system folders, files and their versions, locks and links, a temporary store,
 * notebooks, notes and plans) in static methods that hold no state of their own. Each method asks
 * DataAccess.CreateDmsDAL for a fresh IDmsDAL, built from one of the two connection strings
 * carried by ConnInfo together with its DbContext, makes one call on it and returns its result
 * unchanged. User, SQL, file-type, message and temp-table-matching methods use ConnInfo.Conn.
 * Folder, file, note and plan methods, plus ExecFileSql, use ConnInfo.ConnFile. Nothing is cached
 * between calls, so no call order is required here beyond what the data itself needs.
 */
using DMS.DBCommon;
using DMS.DBFactory;
using DMS.IDAL;
using System.Collections;
using System.Collections.Generic;
using System.Data;
using DMS.Entity;

namespace DMS.Utility
{
    /// <summary>
    /// Static facade between callers and IDmsDAL: callers pass the connection details on every call
    /// instead of holding a DAL, and the class has no fields, so concurrent calls share nothing at
    /// this level.
    /// </summary>
    public class DmsOpts
    {

        /// <summary>
        /// 获取用户信息
        /// </summary>
        public static DataTable getDataSource(ConnInfo cnnInfo)
        {
            // A new DAL is created per call from Conn, the user-side connection, rather than
            // ConnFile, so user data is read from that store.
            IDmsDAL dal = DataAccess.CreateDmsDAL(cnnInfo.Conn,cnnInfo.DbContext);
            return dal.GetUserInfo();
        }

        /// <summary>
        /// 执行无返回TSQL语句
        /// </summary>
        /// <param name="sqlstr">TSQL</param>
        /// <returns></returns>
        public static bool ExecSql(ConnInfo cnnInfo, string sqlstr)
        {
            // Uses Conn; the statement text is handed to the DAL exactly as the caller built it,
            // with no parameters or changes added here, and the DAL's bool result is returned as
            // is.
            IDmsDAL dal = DataAccess.CreateDmsDAL(cnnInfo.Conn, cnnInfo.DbContext);
            return dal.ExecSql(sqlstr);
        }

        /// <summary>
        /// Same as ExecSql but built on ConnFile, so the statement runs against the store behind
        /// that connection instead of the one behind Conn.
        /// </summary>
        public static bool ExecFileSql(ConnInfo cnnInfo, string sqlstr)
        {
            // Only the connection string differs from ExecSql; the DAL method called is the same.
            IDmsDAL dal = DataAccess.CreateDmsDAL(cnnInfo.ConnFile, cnnInfo.DbContext);
            return dal.ExecSql(sqlstr);
        }

        /// <summary>
        /// Builds the DAL on Conn and returns whatever DMS_User the DAL's login produces; user and
        /// pwd are forwarded in that order without any change or checks in this layer.
        /// </summary>
        public static DMS_User login(ConnInfo cnnInfo,string user, string pwd)
        {
            IDmsDAL dal = DataAccess.CreateDmsDAL(cnnInfo.Conn, cnnInfo.DbContext);
            return dal.login(user, pwd);
        }

        /// <summary>
        /// 修改密码
        /// </summary>
        /// <param name="uid"></param>
        /// <param name="oldpwd"></param>
        /// <param name="newpwd"></param>
        /// <returns>1 成功0 失败 -1 原密码不对</returns>
        public static int PasswordChange(ConnInfo cnnInfo, int uid, string oldpwd, string newpwd)
        {
            // Uses Conn like login, so the password change applies to the same user store that
            // login reads; the int code from the DAL is returned untouched.
            IDmsDAL dal = DataAccess.CreateDmsDAL(cnnInfo.Conn, cnnInfo.DbContext);
            return dal.PasswordChange(uid, oldpwd, newpwd);
        }

        /// <summary>
        /// Overload without an ID returns the whole file-type set as a DataSet; it and the string
        /// overload below both use Conn, not ConnFile, even though files themselves are reached
        /// through ConnFile.
        /// </summary>
        public static DataSet GetFileType(ConnInfo cnnInfo)
        {
            IDmsDAL dal = DataAccess.CreateDmsDAL(cnnInfo.Conn, cnnInfo.DbContext);
            return dal.GetFileType();
        }

        /// <summary>
        /// 根据ID把名称返回
        /// </summary>
        /// <param name="type1">ID</param>
        /// <returns></returns>
        public static string GetFileType(ConnInfo cnnInfo,string type1)
        {
            // Resolved by the extra string argument: GetFileType(cnnInfo) yields a DataSet,
            // GetFileType(cnnInfo, "3") yields a single string from the DAL.
            IDmsDAL dal = DataAccess.CreateDmsDAL(cnnInfo.Conn, cnnInfo.DbContext);
            return dal.GetFileType(type1);
        }

        /// <summary>
        /// 查询资料库所有父文件
        /// </summary>
        /// <returns></returns>
        public static IList SelectFolder(ConnInfo cnnInfo)
        {
            // From here most folder and file operations switch to ConnFile; the untyped IList is
            // returned exactly as the DAL builds it.
            IDmsDAL dal = DataAccess.CreateDmsDAL(cnnInfo.ConnFile, cnnInfo.DbContext);
            return dal.SelectFolder();
        }

        /// <summary>
        /// 查询指定文件夹下所有子文件夹
        /// </summary>
        /// <param name="folderID">ID</param>
        /// <returns></returns>
        public static List<DMS_FolderTree> SelectChildFolder(ConnInfo cnnInfo, int folderID)
        {
            // Takes a folder ID and returns the typed List<DMS_FolderTree> the DAL builds, unlike
            // SelectFolder, which returns an untyped IList.
            IDmsDAL dal = DataAccess.CreateDmsDAL(cnnInfo.ConnFile, cnnInfo.DbContext);
            return dal.SelectChildFolder(folderID);
        }

        /// <summary>
        /// 添加新文件夹
        /// </summary>
        /// <param name="parentid">父ID</param>
        /// <param name="folderName">文件夹名称</param>
        /// <returns></returns>
        public static int dms_AddFolder(ConnInfo cnnInfo, int parentid, string folderName, string remarks)
        {
            // The int the DAL returns is passed back unchanged; parentid, folderName and remarks
            // reach the DAL in the same order.
            IDmsDAL dal = DataAccess.CreateDmsDAL(cnnInfo.ConnFile, cnnInfo.DbContext);
            return dal.dms_AddFolder(parentid, folderName, remarks);
        }

        /// <summary>
        /// 重命名文件夹
        /// </summary>
        /// <param name="id">ID</param>
        /// <param name="folderName">文件夹名称</param>
        /// <param name="remarks">备注</param>
        /// <param name="changetype">1 修改name   2修改note</param>
        /// <returns></returns>
        public static bool dms_RenameFolder(ConnInfo cnnInfo, int id, string folderName, string remarks, int changetype)
        {
            // Returns bool, whereas the indicator-system rename further down returns int, so
            // callers must not assume one result convention across the two folder trees.
            IDmsDAL dal = DataAccess.CreateDmsDAL(cnnInfo.ConnFile, cnnInfo.DbContext);
            return dal.dms_RenameFolder(id, folderName, remarks, changetype);
        }

        /// <summary>
        /// 移动文件夹
        /// </summary>
        /// <param name="id"></param>
        /// <param name="parentID"></param>
        /// <returns></returns>
        public static bool dms_FolderMove(ConnInfo cnnInfo, int id, int parentID)
        {
            // id is the folder being moved and parentID its new parent; both are ints, so swapping
            // them compiles and is only caught by the DAL or the data.
            IDmsDAL dal = DataAccess.CreateDmsDAL(cnnInfo.ConnFile, cnnInfo.DbContext);
            return dal.dms_FolderMove(id, parentID);
        }

        /// <summary>
        /// 删除文件夹
        /// </summary>
        /// <param name="id"></param>
        /// <param name="delfolder">是否删除文件夹，true文件夹一起删除，false只删除空文件夹</param>
        /// <returns>-1 来源服务器查询失败  0 来源服务器删除失败</returns>
        public static int dms_delFolder(ConnInfo cnnInfo, int id, bool delfolder)
        {
            // The int status codes come straight from the DAL; delfolder is forwarded unchanged
            // and this method adds no checks of its own.
            IDmsDAL dal = DataAccess.CreateDmsDAL(cnnInfo.ConnFile, cnnInfo.DbContext);
            return dal.dms_delFolder(id, delfolder);
        }

        /// <summary>
        /// 根据文件夹ID获取文件信息
        /// </summary>
        /// <param name="folderid"></param>
        /// <returns></returns>
        public static DataSet getFolderInfo(ConnInfo cnnInfo, int folderid)
        {
            // Returns the DAL's DataSet for one folder ID; no conversion to entity types happens
            // here.
            IDmsDAL dal = DataAccess.CreateDmsDAL(cnnInfo.ConnFile, cnnInfo.DbContext);
            return dal.getFolderInfo(folderid);
        }

        /// <summary>
        /// 根据文件夹ID获取文件列表
        /// </summary>
        /// <param name="folderid">ID</param>
        /// <param name="fileType">文件类型1*.dwg|2*.xls;xlsx|3*.doc;docx|4*.日文本;gb|5*.zip;rar</param>
        /// <returns></returns>
        public static List<DMS_FileList> getFolderFile(ConnInfo cnnInfo, int folderid, int fileType)
        {
            // This overload is picked by an int third argument (a file-type code); passing a
            // string picks the single-file overload below instead.
            IDmsDAL dal = DataAccess.CreateDmsDAL(cnnInfo.ConnFile, cnnInfo.DbContext);
            return dal.getFolderFile(folderid, fileType);
        }

        /// <summary>
        /// 根据文件夹ID查询指定文件详细信息
        /// </summary>
        /// <param name="folderid">ID</param>
        /// <param name="filename">文件名</param>
        /// <returns></returns>
        public static DMS_FileList getFolderFile(ConnInfo cnnInfo, int folderid, string filename)
        {
            // Same name as the list overload but a string filename selects this one, which returns
            // one DMS_FileList rather than a list.
            IDmsDAL dal = DataAccess.CreateDmsDAL(cnnInfo.ConnFile, cnnInfo.DbContext);
            return dal.getFolderFile(folderid, filename);
        }

        /// <summary>
        /// 查询资料库指标体系父文件夹
        /// </summary>
        /// <returns></returns>
        public static IList SelectZSTX(ConnInfo cnnInfo)
        {
            // Indicator-system folders use ConnFile like ordinary folders but go through their own
            // DAL methods.
            IDmsDAL dal = DataAccess.CreateDmsDAL(cnnInfo.ConnFile, cnnInfo.DbContext);
            return dal.SelectZSTX();
        }

        /// <summary>
        /// 查询指定ID下所有指标体系子文件夹
        /// </summary>
        /// <param name="ZSTXID"></param>
        /// <returns></returns>
        public static List<DMS_FolderTree> SelectChildZSTX(ConnInfo cnnInfo, int ZSTXID)
        {
            // Typed child list for one indicator-system folder ID, mirroring SelectChildFolder.
            IDmsDAL dal = DataAccess.CreateDmsDAL(cnnInfo.ConnFile, cnnInfo.DbContext);
            return dal.SelectChildZSTX(ZSTXID);
        }

        /// <summary>
        /// 添加指标体系文件夹
        /// </summary>
        /// <param name="parentid">父ID</param>
        /// <param name="zstxName">指标名称</param>
        /// <param name="remarks">备注</param>
        /// <returns></returns>
        public static int dms_AddZSTX(ConnInfo cnnInfo, int parentid, string zstxName, string remarks)
        {
            // Same argument order as dms_AddFolder (parent, name, remarks), forwarded to the
            // indicator-system counterpart.
            IDmsDAL dal = DataAccess.CreateDmsDAL(cnnInfo.ConnFile, cnnInfo.DbContext);
            return dal.dms_AddZSTX(parentid, zstxName, remarks);
        }

        /// <summary>
        /// 重命名指标
        /// </summary>
        /// <param name="id"></param>
        /// <param name="zstxname"></param>
        /// <param name="remarks"></param>
        /// <returns></returns>
        public static int dms_renameZSTX(ConnInfo cnnInfo, int id, string zstxname, string remarks)
        {
            // Unlike dms_RenameFolder there is no changetype argument here, and the result is an
            // int rather than a bool.
            IDmsDAL dal = DataAccess.CreateDmsDAL(cnnInfo.ConnFile, cnnInfo.DbContext);
            return dal.dms_renameZSTX(id, zstxname, remarks);
        }

        /// <summary>
        /// 移动指标文件夹
        /// </summary>
        /// <param name="id"></param>
        /// <param name="parentID"></param>
        /// <returns></returns>
        public static int dms_ZSTXMove(ConnInfo cnnInfo, int id, int parentID)
        {
            // Returns int where dms_FolderMove returns bool; id and parentID are forwarded in the
            // same order.
            IDmsDAL dal = DataAccess.CreateDmsDAL(cnnInfo.ConnFile, cnnInfo.DbContext);
            return dal.dms_ZSTXMove(id, parentID);
        }

        /// <summary>
        /// 删除指标体系文件夹
        /// </summary>
        /// <param name="id"></param>
        /// <returns></returns>
        public static int dms_delZSTX(ConnInfo cnnInfo, int id)
        {
            // Takes only the ID; unlike dms_delFolder there is no flag here to choose whether
            // non-empty folders are removed.
            IDmsDAL dal = DataAccess.CreateDmsDAL(cnnInfo.ConnFile, cnnInfo.DbContext);
            return dal.dms_delZSTX(id);
        }

        /// <summary>
        /// 根据指标体系文件夹获取文件信息
        /// </summary>
        /// <param name="zstxID"></param>
        /// <returns></returns>
        public static List<DMS_FileList> getZSTXFile(ConnInfo cnnInfo, int zstxID)
        {
            // Returns the DAL's typed file list for one indicator-system folder.
            IDmsDAL dal = DataAccess.CreateDmsDAL(cnnInfo.ConnFile, cnnInfo.DbContext);
            return dal.getZSTXFile(zstxID);
        }

        /// <summary>
        /// 指标体系附件上传下载
        /// </summary>
        /// <param name="fileid"></param>
        /// <param name="zstxId"></param>
        /// <param name="operType">1 下载FTP上传 2 删除</param>
        /// <returns></returns>
        public static bool dms_zstxfile(ConnInfo cnnInfo, int fileid, int zstxId, int operType)
        {
            // fileid, zstxId and operType are all ints, so argument order matters and is not
            // checked by the compiler; they are forwarded in that order.
            IDmsDAL dal = DataAccess.CreateDmsDAL(cnnInfo.ConnFile, cnnInfo.DbContext);
            return dal.dms_zstxfile(fileid, zstxId, operType);
        }

        /// <summary>
        /// 临时仓库操作 
        /// </summary>
        /// <param name="filename"></param>
        /// <param name="trantype"></param>
        /// <param name="VaildDate"></param>
        /// <returns>1 操作成功 -1 已存在   </returns>
        public static int tempFileTran(ConnInfo cnnInfo, string filename, int trantype, string VaildDate)
        {
            // Uses ConnFile; the validity date is passed as a string, so any date formatting or
            // parsing happens in the caller or the DAL, not here.
            IDmsDAL dal = DataAccess.CreateDmsDAL(cnnInfo.ConnFile, cnnInfo.DbContext);
            return dal.tempFileTran(filename, trantype, VaildDate);
        }

        /// <summary>
        /// 查询 临时仓库内容
        /// </summary>
        /// <param name="Isall">是否全部，否则查询1天内数据</param>
        /// <returns></returns>
        public static List<DMS_FileList> getTempFile(ConnInfo cnnInfo, int Isall)
        {
            // Isall is an int passed straight through; its meaning is decided by the DAL.
            IDmsDAL dal = DataAccess.CreateDmsDAL(cnnInfo.ConnFile, cnnInfo.DbContext);
            return dal.getTempFile(Isall);
        }

        /// <summary>
        /// 按文件ID这到文件基本信息
        /// </summary>
        /// <param name="fileID"></param>
        /// <returns></returns>
        public static DMS_FileList getFileInfo(ConnInfo cnnInfo, int fileID)
        {
            // Looks up one file by ID on ConnFile and returns the DAL's DMS_FileList.
            IDmsDAL dal = DataAccess.CreateDmsDAL(cnnInfo.ConnFile, cnnInfo.DbContext);
            return dal.getFileInfo(fileID);
        }

        /// <summary>
        /// 获取指定字段列表
        /// </summary>
        /// <param name="fileID"></param>
        /// <param name="fieldName"></param>
        /// <returns></returns>
        public static DMS_FileList getFileInfo(ConnInfo cnnInfo, int fileID, string fieldName)
        {
            // Builds its own DAL on ConnFile and returns the DMS_FileList from dal.getFileInfo
            // called with fileID.
            IDmsDAL dal = DataAccess.CreateDmsDAL(cnnInfo.ConnFile, cnnInfo.DbContext);
            return dal.getFileInfo(fileID);
        }

        /// <summary>
        /// 上传新文件
        /// </summary>
        /// <param name="folderID">文件夹ID</param>
        /// <param name="fileName">文件名</param>
        /// <param name="filesize">文件大小</param>
        /// <param name="FileCreateBy">操作人</param>
        /// <returns></returns>
        public static bool dms_filecreate(ConnInfo cnnInfo, int folderID, string fileName, double filesize, string filetype, string FileCreateBy, string FileMD5, string FilePath)
        {
            // filetype, FileCreateBy, FileMD5 and FilePath are four adjacent strings forwarded in
            // this exact order, so a swap at a call site compiles silently.
            IDmsDAL dal = DataAccess.CreateDmsDAL(cnnInfo.ConnFile, cnnInfo.DbContext);
            return dal.dms_filecreate(folderID, fileName, filesize, filetype, FileCreateBy, FileMD5, FilePath);
        }
        /// <summary>
        /// 上传新文件版本
        /// </summary>
        /// <param name="fileID">文件ID</param>
        /// <param name="fileName">文件名</param>
        /// <param name="filesize">文件大小</param>
        /// <param name="oldFileCreateBy">原操作人</param>
        /// <param name="FileVerDate">新版本时间</param>
        /// <returns></returns>
        public static bool dms_fileUpdate(ConnInfo cnnInfo, int fileID, int fileVer, string fileName, double filesize, string oldFileCreateBy, string FileCreateBy, string FileVerDate, string filemd5, string FilePath)
        {
            // Nine arguments pass straight through in the same order; oldFileCreateBy,
            // FileCreateBy, FileVerDate, filemd5 and FilePath include five adjacent strings, so
            // keep call sites aligned with this order.
            IDmsDAL dal = DataAccess.CreateDmsDAL(cnnInfo.ConnFile, cnnInfo.DbContext);
            return dal.dms_fileUpdate(fileID, fileVer, fileName, filesize, oldFileCreateBy, FileCreateBy, FileVerDate, filemd5, FilePath);
        }
        /// <summary>
        /// 文件加解锁
        /// </summary>
        /// <param name="fileID"></param>
        /// <param name="isLock"></param>
        /// <returns></returns>
        public static bool dms_fileLock(ConnInfo cnnInfo, int fileID, bool isLock)
        {
            // isLock is forwarded as given; the bool result comes from the DAL.
            IDmsDAL dal = DataAccess.CreateDmsDAL(cnnInfo.ConnFile, cnnInfo.DbContext);
            return dal.dms_fileLock(fileID, isLock);
        }

        /// <summary>
        /// 文件重命名
        /// </summary>
        /// <param name="fileID">文件ID</param>
        /// <param name="newFileName">文件名</param>
        /// <returns></returns>
        public static bool dms_fileRename(ConnInfo cnnInfo, int fileID, string newFileName)
        {
            // Passes the new name unchanged; no validation of the file name happens in this layer.
            IDmsDAL dal = DataAccess.CreateDmsDAL(cnnInfo.ConnFile, cnnInfo.DbContext);
            return dal.dms_fileRename(fileID, newFileName);
        }

        /// <summary>
        /// deletetype is an int whose meaning is decided by the DAL; the int result is returned as
        /// the DAL gives it.
        /// </summary>
        public static int dms_filedelete(ConnInfo cnnInfo, int fileID, int deletetype)
        {
            IDmsDAL dal = DataAccess.CreateDmsDAL(cnnInfo.ConnFile, cnnInfo.DbContext);
            return dal.dms_filedelete(fileID, deletetype);
        }
        /// <summary>
        /// 文件备注编辑
        /// </summary>
        /// <param name="fileid"></param>
        /// <param name="remark"></param>
        /// <returns></returns>
        public static int dms_fileremark(ConnInfo cnnInfo, int fileid, string remark)
        {
            // Overwrites or sets a file's remark through ConnFile and returns the DAL's int.
            IDmsDAL dal = DataAccess.CreateDmsDAL(cnnInfo.ConnFile, cnnInfo.DbContext);
            return dal.dms_fileremark(fileid, remark);
        }

        /// <summary>
        /// 清空本地临时表
        /// </summary>
        /// <returns></returns>
        public static bool dms_fileTranClear(ConnInfo cnnInfo)
        {
            // Temp-table work uses Conn, not ConnFile, like the insert and the three match queries
            // below, so all of them reach the same connection.
            IDmsDAL dal = DataAccess.CreateDmsDAL(cnnInfo.Conn, cnnInfo.DbContext);
            return dal.dms_fileTranClear();
        }

        /// <summary>
        /// 插入一条临时表数据
        /// </summary>
        /// <param name="filelist"></param>
        /// <param name="LeftText"></param>
        /// <param name="RightText"></param>
        /// <param name="FileMD5"></param>
        /// <returns></returns>
        public static int dms_fileTranInsert(ConnInfo cnnInfo, DMS_FileList filelist, string LeftText, string RightText, string FileMD5)
        {
            // Uses Conn like dms_fileTranClear, so inserted rows go through the same connection
            // the clear and the match queries use; the entity and three strings are passed
            // unchanged.
            IDmsDAL dal = DataAccess.CreateDmsDAL(cnnInfo.Conn, cnnInfo.DbContext);
            return dal.dms_fileTranInsert(filelist, LeftText, RightText, FileMD5);
        }

        /// <summary>
        /// 获取模糊匹配结果文件列表
        /// </summary>
        /// <returns></returns>
        public static List<DMS_FileList> dms_fileTranAlikeQuery(ConnInfo cnnInfo)
        {
            // Reads through Conn, the connection dms_fileTranInsert writes through; the list is
            // returned exactly as the DAL builds it.
            IDmsDAL dal = DataAccess.CreateDmsDAL(cnnInfo.Conn, cnnInfo.DbContext);
            return dal.dms_fileTranAlikeQuery();
        }
        /// <summary>
        /// 获取模糊匹配结果
        /// </summary>
        /// <returns></returns>
        public static List<DMS_FileList> dms_fileTranlikeQuery(ConnInfo cnnInfo)
        {
            // Same connection and same return type as the neighbouring queries; only the DAL
            // method chosen differs.
            IDmsDAL dal = DataAccess.CreateDmsDAL(cnnInfo.Conn, cnnInfo.DbContext);
            return dal.dms_fileTranlikeQuery();
        }

        /// <summary>
        /// 获取不匹配文件列表
        /// </summary>
        /// <returns></returns>
        public static List<DMS_FileList> dms_fileTrannotlikeQuery(ConnInfo cnnInfo)
        {
            // Third of the temp-table match queries, also on Conn.
            IDmsDAL dal = DataAccess.CreateDmsDAL(cnnInfo.Conn, cnnInfo.DbContext);
            return dal.dms_fileTrannotlikeQuery();
        }

        /// <summary>
        /// 添加文件关联
        /// </summary>
        /// <param name="fileID1"></param>
        /// <param name="fileID2"></param>
        /// <returns></returns>
        public static int dms_fileLinkfileAdd(ConnInfo cnnInfo, int fileID1, int fileID2)
        {
            // Link operations return to ConnFile; fileID1 and fileID2 are forwarded in the order
            // given.
            IDmsDAL dal = DataAccess.CreateDmsDAL(cnnInfo.ConnFile, cnnInfo.DbContext);
            return dal.dms_fileLinkfileAdd(fileID1, fileID2);
        }

        /// <summary>
        /// 删除文件关联
        /// </summary>
        /// <returns></returns>
        public static int dms_fileLinkfiledel(ConnInfo cnnInfo, int fileID1, int fileID2)
        {
            // Removes a link between two file IDs on ConnFile, passing them in the order received;
            // whether the DAL treats the pair as ordered is decided there.
            IDmsDAL dal = DataAccess.CreateDmsDAL(cnnInfo.ConnFile, cnnInfo.DbContext);
            return dal.dms_fileLinkfiledel(fileID1, fileID2);
        }

        /// <summary>
        /// 查看文件关联
        /// </summary>
        /// <param name="fileID"></param>
        /// <returns></returns>
        public static List<DMS_FileList> dms_fileLinkfileQuery(ConnInfo cnnInfo, int fileID)
        {
            // Returns the DAL's list of files linked to the given file.
            IDmsDAL dal = DataAccess.CreateDmsDAL(cnnInfo.ConnFile, cnnInfo.DbContext);
            return dal.dms_fileLinkfileQuery(fileID);
        }

        /// <summary>
        /// 文件检索
        /// </summary>
        /// <returns></returns>
        public static List<DMS_FileList> dms_fileFind(ConnInfo cnnInfo, string findtext, int FindType)
        {
            // findtext and FindType are forwarded unchanged; how FindType selects the search is up
            // to the DAL.
            IDmsDAL dal = DataAccess.CreateDmsDAL(cnnInfo.ConnFile, cnnInfo.DbContext);
            return dal.dms_fileFind(findtext, FindType);
        }

        /// <summary>
        /// 查询全部笔记本
        /// </summary>
        /// <returns></returns>
        public static IList SelectNoteBook(ConnInfo cnnInfo)
        {
            // Notebook operations use ConnFile; the untyped IList is returned as built.
            IDmsDAL dal = DataAccess.CreateDmsDAL(cnnInfo.ConnFile, cnnInfo.DbContext);
            return dal.SelectNoteBook();
        }

        /// <summary>
        /// 添加笔记本
        /// </summary>
        /// <param name="NoteBookName"></param>
        /// <param name="remarks"></param>
        /// <returns></returns>
        public static int dms_AddNoteBook(ConnInfo cnnInfo, string NoteBookName, string remarks)
        {
            // Creates a notebook from a name and remarks and returns the DAL's int.
            IDmsDAL dal = DataAccess.CreateDmsDAL(cnnInfo.ConnFile, cnnInfo.DbContext);
            return dal.dms_AddNoteBook(NoteBookName, remarks);
        }

        /// <summary>
        /// 修改笔记本名称
        /// </summary>
        /// <param name="NoteBookID"></param>
        /// <param name="NoteBookName"></param>
        /// <param name="remarks"></param>
        /// <param name="changetype">2 修改名称 4 备注</param>
        /// <returns></returns>
        public static int dms_RenameNoteBook(ConnInfo cnnInfo, int NoteBookID, string NoteBookName, string remarks, int changetype)
        {
            // changetype is forwarded as an int; the documented codes differ from those of
            // dms_RenameFolder, so do not reuse one set for the other.
            IDmsDAL dal = DataAccess.CreateDmsDAL(cnnInfo.ConnFile, cnnInfo.DbContext);
            return dal.dms_RenameNoteBook(NoteBookID, NoteBookName, remarks, changetype);
        }

        /// <summary>
        /// 删除笔记本，连同笔记一起删除
        /// </summary>
        /// <param name="ID">笔记本ID</param>
        /// <returns></returns>
        public static int dms_delNoteBook(ConnInfo cnnInfo, int ID)
        {
            // Only the notebook ID is sent; deleting its notes is the DAL's job, not this
            // method's.
            IDmsDAL dal = DataAccess.CreateDmsDAL(cnnInfo.ConnFile, cnnInfo.DbContext);
            return dal.dms_delNoteBook(ID);
        }

        /// <summary>
        /// 查询笔记本下全部笔记
        /// </summary>
        /// <param name="NoteBookID"></param>
        /// <returns></returns>
        public static List<DMS_NoteList> SelectNote(ConnInfo cnnInfo, int NoteBookID)
        {
            // Typed list of notes for one notebook.
            IDmsDAL dal = DataAccess.CreateDmsDAL(cnnInfo.ConnFile, cnnInfo.DbContext);
            return dal.SelectNote(NoteBookID);
        }

        /// <summary>
        /// Same query target as SelectNote but returns a DataTable, for callers that bind raw
        /// tables instead of DMS_NoteList objects.
        /// </summary>
        public static DataTable SelectNoteTable(ConnInfo cnnInfo, int NoteBookID)
        {
            IDmsDAL dal = DataAccess.CreateDmsDAL(cnnInfo.ConnFile, cnnInfo.DbContext);
            return dal.SelectNoteTable(NoteBookID);
        }

        /// <summary>
        /// 新建笔记
        /// </summary>
        /// <param name="notelist"></param>
        /// <returns></returns>
        public static int dms_AddNote(ConnInfo cnnInfo, DMS_NoteList notelist)
        {
            // The whole DMS_NoteList entity is passed to the DAL; which of its fields are used is
            // decided there.
            IDmsDAL dal = DataAccess.CreateDmsDAL(cnnInfo.ConnFile, cnnInfo.DbContext);
            return dal.dms_AddNote(notelist);
        }

        /// <summary>
        /// 修改笔记
        /// </summary>
        /// <param name="notelist"></param>
        /// <returns></returns>
        public static int dms_EditNoteBookList(ConnInfo cnnInfo, DMS_NoteList notelist)
        {
            // Edits a note by passing the entity; the DAL decides which record it targets.
            IDmsDAL dal = DataAccess.CreateDmsDAL(cnnInfo.ConnFile, cnnInfo.DbContext);
            return dal.dms_EditNoteBookList(notelist);
        }

       
        /// <summary>
        /// 删除笔记本笔记
        /// </summary>
        /// <param name="ID"></param>
        public static int dms_delNote(ConnInfo cnnInfo, int ID)
        {
            // Deletes one note by ID through ConnFile.
            IDmsDAL dal = DataAccess.CreateDmsDAL(cnnInfo.ConnFile, cnnInfo.DbContext);
            return dal.dms_delNote(ID);
        }

        /// <summary>
        /// 文件关联笔记
        /// </summary>
        /// <param name="noteID"></param>
        /// <param name="linktype">1 文件关联笔记 2 笔记关联文件 3 引用 4历史</param>
        /// <param name="operType"> 1 关联 2 取消关联</param>
        /// <returns></returns>
        public static int dms_filelinkNote(ConnInfo cnnInfo, int fileid,string filename, int noteID, int linktype, int operType)
        {
            // fileid, filename, noteID, linktype and operType pass through in this order; three of
            // them are adjacent ints, so the compiler will not catch a swap.
            IDmsDAL dal = DataAccess.CreateDmsDAL(cnnInfo.ConnFile, cnnInfo.DbContext);
            return dal.dms_filelinkNote(fileid,filename, noteID, linktype, operType);
        }

      

        /// <summary>
        /// 查询全部计划列表
        /// </summary>
        /// <returns></returns>
        public static IList SelectPlan(ConnInfo cnnInfo)
        {
            // Plan operations use ConnFile; returns the DAL's untyped IList.
            IDmsDAL dal = DataAccess.CreateDmsDAL(cnnInfo.ConnFile, cnnInfo.DbContext);
            return dal.SelectPlan();
        }

        /// <summary>
        /// 新建计划
        /// </summary>
        /// <param name="PlanName"></param>
        /// <param name="remarks"></param>
        /// <returns></returns>
        public static int dms_AddPlan(ConnInfo cnnInfo, string PlanName, string remarks)
        {
            // Creates a plan from a name and remarks and returns the DAL's int.
            IDmsDAL dal = DataAccess.CreateDmsDAL(cnnInfo.ConnFile, cnnInfo.DbContext);
            return dal.dms_AddPlan(PlanName, remarks);
        }

        /// <summary>
        /// 修改计划名称
        /// </summary>
        /// <param name="PlanID"></param>
        /// <param name="PlanName"></param>
        /// <param name="remarks"></param>
        /// <param name="changetype"></param>
        /// <returns></returns>
        public static int dms_RenamePlan(ConnInfo cnnInfo, int PlanID, string PlanName, string remarks, int changetype)
        {
            // changetype is forwarded as an int without checks here.
            IDmsDAL dal = DataAccess.CreateDmsDAL(cnnInfo.ConnFile, cnnInfo.DbContext);
            return dal.dms_RenamePlan(PlanID, PlanName, remarks, changetype);
        }

        /// <summary>
        /// 删除计划列表
        /// </summary>
        /// <param name="ID"></param>
        /// <returns></returns>
        public static int dms_delPlan(ConnInfo cnnInfo, int ID)
        {
            // Deletes a plan by ID through ConnFile.
            IDmsDAL dal = DataAccess.CreateDmsDAL(cnnInfo.ConnFile, cnnInfo.DbContext);
            return dal.dms_delPlan(ID);
        }

        /// <summary>
        ///按ID查询计划
        /// </summary>
        /// <param name="PlanID"></param>
        /// <returns></returns>
        public static List<DMS_PlanList> SelectPlanList(ConnInfo cnnInfo, int PlanID)
        {
            // Typed list of the tasks under one plan ID.
            IDmsDAL dal = DataAccess.CreateDmsDAL(cnnInfo.ConnFile, cnnInfo.DbContext);
            return dal.SelectPlanList(PlanID);
        }

        /// <summary>
        /// DataTable form of SelectPlanList for callers that need a raw table.
        /// </summary>
        public static DataTable SelectPlanListTable(ConnInfo cnnInfo, int PlanID)
        {
            IDmsDAL dal = DataAccess.CreateDmsDAL(cnnInfo.ConnFile, cnnInfo.DbContext);
            return dal.SelectPlanListTable(PlanID);
        }

        /// <summary>
        /// 查询所有未完成任务
        /// </summary>
        /// <returns></returns>
        public static DataTable SelectWaitPlanListTable(ConnInfo cnnInfo)
        {
            // Takes no filter argument; which tasks count as unfinished is decided by the DAL.
            IDmsDAL dal = DataAccess.CreateDmsDAL(cnnInfo.ConnFile, cnnInfo.DbContext);
            return dal.SelectWaitPlanListTable();
        }

        /// <summary>
        /// 查询当天有效所有任务
        /// </summary>
        /// <returns></returns>
        public static DataTable SelectValidatePlanList(ConnInfo cnnInfo)
        {
            // Takes no date argument; the day it filters on is decided by the DAL, not here.
            IDmsDAL dal = DataAccess.CreateDmsDAL(cnnInfo.ConnFile, cnnInfo.DbContext);
            return dal.SelectValidatePlanList();
        }

        /// <summary>
        /// 添加新完成计划处理
        /// </summary>
        /// <param name="Planlist"></param>
        /// <returns></returns>
        public static int dms_AddPlanlist(ConnInfo cnnInfo, DMS_PlanList Planlist)
        {
            // Passes a DMS_PlanList entity to the DAL and returns its int.
            IDmsDAL dal = DataAccess.CreateDmsDAL(cnnInfo.ConnFile, cnnInfo.DbContext);
            return dal.dms_AddPlanlist(Planlist);
        }

        /// <summary>
        /// 修改计划信息处理
        /// </summary>
        /// <param name="Planlist"></param>
        /// <returns></returns>
        public static int dms_EditPlanlist(ConnInfo cnnInfo, DMS_PlanList Planlist)
        {
            // Edits a plan entry by passing the entity; the DAL decides which record it targets.
            IDmsDAL dal = DataAccess.CreateDmsDAL(cnnInfo.ConnFile, cnnInfo.DbContext);
            return dal.dms_EditPlanlist(Planlist);
        }

        /// <summary>
        /// 删除计划任务
        /// </summary>
        /// <param name="ID"></param>
        /// <returns></returns>
        public static int dms_delPlanList(ConnInfo cnnInfo, int ID)
        {
            // Deletes one plan task by ID through ConnFile.
            IDmsDAL dal = DataAccess.CreateDmsDAL(cnnInfo.ConnFile, cnnInfo.DbContext);
            return dal.dms_delPlanList(ID);
        }

        /// <summary>
        /// Runs a caller-built statement like ExecSql but returns an int instead of a bool; it uses
        /// Conn, not ConnFile.
        /// </summary>
        public static int dms_Message(ConnInfo cnnInfo, string sqlstr)
        {
            // The statement text reaches the DAL unchanged; nothing in this method adds
            // parameters.
            IDmsDAL dal = DataAccess.CreateDmsDAL(cnnInfo.Conn, cnnInfo.DbContext);
            return dal.dms_Message(sqlstr);
        }
    }
}
