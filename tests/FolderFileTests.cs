/*
 * Checks DmsOpts folders, files, ZSTX nodes, the temporary-file table, file links and name search
 * against the store reached through Db. AddFile creates a file and reads its ID back by folder and
 * name, and Names joins tree-node names or file names into one comma string so content and order
 * are asserted in one comparison.
 */
using System.Collections.Generic;
using System.Data;
using System.Linq;
using DMS.Entity;
using DMS.Utility;

namespace DMS.Tests
{
    public class FolderFileTests : Stores
    {
        private int AddFile(int folder, string name, string type = "1")
        {
            Assert.True(DmsOpts.dms_filecreate(Db, folder, name, 10, type, "li", "md5", "/p/" + name));
            return DmsOpts.getFolderFile(Db, folder, name).FileID;
        }

        /// <summary>
        /// Anything that is not a DMS_FolderTree is cast to DMS_FileList, so other item types
        /// throw.
        /// </summary>
        private static string Names(IEnumerable<object> items) => string.Join(",", items.Select(i => i is DMS_FolderTree t ? t.Name : ((DMS_FileList)i).FileName));

        [Fact]
        public void FolderTreeIsBuiltRenamedAndMoved()
        {
            int top = DmsOpts.dms_AddFolder(Db, 0, "top", "r");
            int child = DmsOpts.dms_AddFolder(Db, top, "child", "");
            // SelectFolder is expected to list top-level folders only, so the child is absent.
            Assert.Equal("top", Names(DmsOpts.SelectFolder(Db).Cast<object>()));
            Assert.Equal(top, DmsOpts.SelectChildFolder(Db, top).Single().ParentID);
            // Mode 1 renames and ignores the remark, mode 2 sets the remark and ignores the name,
            // and mode 3 returns false.
            Assert.True(DmsOpts.dms_RenameFolder(Db, top, "renamed", "ignored", 1));
            Assert.True(DmsOpts.dms_RenameFolder(Db, top, "ignored", "note", 2));
            Assert.False(DmsOpts.dms_RenameFolder(Db, top, "x", "x", 3));
            DMS_FolderTree t = (DMS_FolderTree)DmsOpts.SelectFolder(Db)[0];
            Assert.Equal(("renamed", "note"), (t.Name, t.Remarks));
            // Moving to parent 0 makes the child a top-level folder, listed after the existing
            // one.
            Assert.True(DmsOpts.dms_FolderMove(Db, child, 0));
            Assert.Equal("renamed,child", Names(DmsOpts.SelectFolder(Db).Cast<object>()));
        }

        [Fact]
        public void DeletingAFolderHonoursItsContents()
        {
            int top = DmsOpts.dms_AddFolder(Db, 0, "top", "");
            int child = DmsOpts.dms_AddFolder(Db, top, "child", "");
            int file = AddFile(child, "a.dwg");
            int other = DmsOpts.dms_AddFolder(Db, 0, "other", "");
            AddFile(other, "b.dwg");
            // Expected codes: -1 for a missing folder, 0 when the folder or a subfolder holds a
            // file and the flag is false, 1 when it is deleted with its subfolders and files.
            Assert.Equal(-1, DmsOpts.dms_delFolder(Db, 99, true));
            Assert.Equal(0, DmsOpts.dms_delFolder(Db, top, false));
            Assert.Equal(0, DmsOpts.dms_delFolder(Db, child, false));
            Assert.Equal(1, DmsOpts.dms_delFolder(Db, top, true));
            Assert.Equal("other", Names(DmsOpts.SelectFolder(Db).Cast<object>()));
            Assert.Empty(DmsOpts.SelectChildFolder(Db, top));
            Assert.Null(DmsOpts.getFileInfo(Db, file));
            // An empty folder is deleted even without the flag.
            Assert.Equal(1, DmsOpts.dms_delFolder(Db, DmsOpts.dms_AddFolder(Db, 0, "empty", ""), false));
            // The unrelated folder keeps its file.
            Assert.Single(DmsOpts.getFolderInfo(Db, other).Tables[0].Rows);
        }

        [Fact]
        public void FolderContentsByTypeAndName()
        {
            int folder = DmsOpts.dms_AddFolder(Db, 0, "f", "");
            AddFile(folder, "a.dwg", "1");
            AddFile(folder, "b.doc", "3");
            AddFile(DmsOpts.dms_AddFolder(Db, 0, "g", ""), "c.dwg", "1");
            // Files in the other folder are not counted; type filter 1 keeps only the .dwg file,
            // and a name lookup is limited to the given folder.
            Assert.Equal(2, DmsOpts.getFolderInfo(Db, folder).Tables[0].Rows.Count);
            Assert.Equal("a.dwg", DmsOpts.getFolderFile(Db, folder, 1).Single().FileName);
            Assert.Null(DmsOpts.getFolderFile(Db, folder, "c.dwg"));
        }

        [Fact]
        public void IndexSystemTreeAndAttachments()
        {
            int top = DmsOpts.dms_AddZSTX(Db, 0, "top", "");
            int child = DmsOpts.dms_AddZSTX(Db, top, "child", "");
            int keep = DmsOpts.dms_AddZSTX(Db, 0, "keep", "");
            Assert.Equal(1, DmsOpts.dms_renameZSTX(Db, top, "renamed", "note"));
            Assert.Equal("renamed,keep", Names(DmsOpts.SelectZSTX(Db).Cast<object>()));
            Assert.Equal("child", Names(DmsOpts.SelectChildZSTX(Db, top)));
            // keep is moved under top, so deleting top later removes three nodes.
            Assert.Equal(1, DmsOpts.dms_ZSTXMove(Db, keep, top));
            int file = AddFile(DmsOpts.dms_AddFolder(Db, 0, "f", ""), "a.dwg");
            // Mode 1 attaches a file to a node and mode 2 detaches it.
            Assert.True(DmsOpts.dms_zstxfile(Db, file, child, 1));
            Assert.True(DmsOpts.dms_zstxfile(Db, file, keep, 1));
            Assert.Equal("a.dwg", Names(DmsOpts.getZSTXFile(Db, child)));
            Assert.True(DmsOpts.dms_zstxfile(Db, file, keep, 2));
            Assert.Empty(DmsOpts.getZSTXFile(Db, keep));
            // Three nodes go: top, child and the moved keep.
            Assert.Equal(3, DmsOpts.dms_delZSTX(Db, top));
            Assert.Empty(DmsOpts.SelectZSTX(Db));
            // Attaching still succeeds after the target node was deleted.
            Assert.True(DmsOpts.dms_zstxfile(Db, file, child, 1));
        }

        [Fact]
        public void TemporaryRepository()
        {
            // Mode 1 adds a name once and returns -1 for a duplicate; mode 2 removes it, returning
            // 0 when nothing is left to remove.
            Assert.Equal(1, DmsOpts.tempFileTran(Db, "a.dwg", 1, "2026-12-31"));
            Assert.Equal(-1, DmsOpts.tempFileTran(Db, "a.dwg", 1, "2026-12-31"));
            Assert.True(DmsOpts.ExecFileSql(Db, "INSERT INTO DMS_TempFile (FileName, VaildDate, TranDate) VALUES ('old.dwg', '2020-01-01', '2020-01-01 00:00:00')"));
            // Filter 0 leaves out the row with old dates while filter 1 returns every row; the
            // valid date comes back in FileVerDate.
            DMS_FileList recent = DmsOpts.getTempFile(Db, 0).Single();
            Assert.Equal(("a.dwg", "2026-12-31"), (recent.FileName, recent.FileVerDate));
            Assert.Equal(2, DmsOpts.getTempFile(Db, 1).Count);
            Assert.Equal(1, DmsOpts.tempFileTran(Db, "a.dwg", 2, ""));
            Assert.Equal(0, DmsOpts.tempFileTran(Db, "a.dwg", 2, ""));
        }

        [Fact]
        public void FileRecordsAndVersions()
        {
            int id = AddFile(DmsOpts.dms_AddFolder(Db, 0, "f", ""), "a.dwg");
            DMS_FileList f = DmsOpts.getFileInfo(Db, id);
            // A new file starts at version 1, unlocked, with its creator recorded.
            Assert.Equal((1, "li", false), (f.FileVer, f.FileCreateBy, f.IsLock));
            Assert.True(DmsOpts.dms_fileUpdate(Db, id, 2, "a2.dwg", 20, "li", "wang", "2026-12-13 10:00:00", "md5b", "/p2"));
            Assert.True(DmsOpts.dms_fileLock(Db, id, true));
            Assert.Equal(1, DmsOpts.dms_fileremark(Db, id, "note"));
            f = DmsOpts.getFileInfo(Db, id, "FileName");
            Assert.Equal((2, "a2.dwg", 20.0, "wang", "2026-12-13 10:00:00", "md5b", "/p2", true, "note"),
                (f.FileVer, f.FileName, f.FileSize, f.FileCreateBy, f.FileVerDate, f.FileMD5, f.FilePath, f.IsLock, f.Remark));
            Assert.True(DmsOpts.dms_fileRename(Db, id, "b.dwg"));
            Assert.Equal("b.dwg", DmsOpts.getFileInfo(Db, id).FileName);
        }

        [Fact]
        public void LinksCountInEitherOrderAndGoWithTheFile()
        {
            int folder = DmsOpts.dms_AddFolder(Db, 0, "f", "");
            int a = AddFile(folder, "a"), b = AddFile(folder, "b"), c = AddFile(folder, "c");
            // Links are unordered: adding b to a after a to b returns 0, a query returns the other
            // file whichever side it was stored on, and deleting with the files reversed still
            // removes the link.
            Assert.Equal(1, DmsOpts.dms_fileLinkfileAdd(Db, a, b));
            Assert.Equal(0, DmsOpts.dms_fileLinkfileAdd(Db, b, a));
            Assert.Equal(1, DmsOpts.dms_fileLinkfileAdd(Db, c, a));
            Assert.Equal("b,c", Names(DmsOpts.dms_fileLinkfileQuery(Db, a)));
            Assert.Equal("a", Names(DmsOpts.dms_fileLinkfileQuery(Db, b)));
            Assert.Equal(1, DmsOpts.dms_fileLinkfiledel(Db, b, a));
            int zstx = DmsOpts.dms_AddZSTX(Db, 0, "z", "");
            DmsOpts.dms_zstxfile(Db, a, zstx, 1);
            // Deleting a file also removes its links and node attachments; deleting it again
            // returns 0.
            Assert.Equal(1, DmsOpts.dms_filedelete(Db, a, 0));
            Assert.Empty(DmsOpts.dms_fileLinkfileQuery(Db, c));
            Assert.Empty(DmsOpts.getZSTXFile(Db, zstx));
            Assert.Equal(0, DmsOpts.dms_filedelete(Db, a, 0));
        }

        [Fact]
        public void SearchByWholeNameOrPart()
        {
            int folder = DmsOpts.dms_AddFolder(Db, 0, "f", "");
            AddFile(folder, "plan.dwg");
            AddFile(folder, "plan.dwg.bak");
            // Mode 1 matches the whole name and mode 2 any part, so the .bak copy is found only by
            // mode 2.
            Assert.Equal("plan.dwg", Names(DmsOpts.dms_fileFind(Db, "plan.dwg", 1)));
            Assert.Equal(2, DmsOpts.dms_fileFind(Db, "an.dw", 2).Count);
        }
    }
}
