/*
 * One note row of DMS_Note; FileID, FileName and LinkType tie it to a file, and unlinking resets
 * them to 0, null and 0.
 */
namespace DMS.Entity
{
    /// <summary>
    /// 笔记
    /// </summary>
    public class DMS_NoteList
    {
        public int ID { get; set; }

        public int NoteBookID { get; set; }

        public string NoteTitle { get; set; }

        public string NoteText { get; set; }

        public string NoteDate { get; set; }

        public int FileID { get; set; }

        public string FileName { get; set; }

        public int LinkType { get; set; }
    }
}
