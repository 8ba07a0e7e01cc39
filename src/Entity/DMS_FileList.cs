/*
 * One file row, filled by DmsDAL by matching column names to these property names; temp-store and
 * compare-table rows reuse it, temp rows putting their valid date in FileVerDate.
 */
namespace DMS.Entity
{
    /// <summary>
    /// 文件
    /// </summary>
    public class DMS_FileList
    {
        public int FileID { get; set; }

        public int FolderID { get; set; }

        public string FileName { get; set; }

        public double FileSize { get; set; }

        public string FileType { get; set; }

        public int FileVer { get; set; }

        public string FileCreateBy { get; set; }

        public string FileVerDate { get; set; }

        public string FileMD5 { get; set; }

        public string FilePath { get; set; }

        public bool IsLock { get; set; }

        public string Remark { get; set; }
    }
}
