/*
 * Folder, DMS_ZSTX, notebook and plan rows, each query aliasing its name column to Name.
 */
namespace DMS.Entity
{
    /// <summary>
    /// 文件夹、指标体系、笔记本或计划
    /// </summary>
    public class DMS_FolderTree
    {
        public int ID { get; set; }

        public int ParentID { get; set; }

        public string Name { get; set; }

        public string Remarks { get; set; }
    }
}
