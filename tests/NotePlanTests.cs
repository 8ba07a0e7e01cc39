/*
 * Checks DmsOpts notebooks, notes, note file links, plans and plan tasks against the store reached
 * through Db. Task dates are built relative to today through Today, so the waiting and
 * current-task filters give the same result on any day the tests run.
 */
using System;
using System.Data;
using System.Linq;
using DMS.Entity;
using DMS.Utility;

namespace DMS.Tests
{
    public class NotePlanTests : Stores
    {
        /// <summary>
        /// Date the given number of days from today, as yyyy-MM-dd text.
        /// </summary>
        private static string Today(int days) => DateTime.Today.AddDays(days).ToString("yyyy-MM-dd");

        private int AddTask(int plan, string text, int start, int end, int finish = 0) =>
            DmsOpts.dms_AddPlanlist(Db, new DMS_PlanList { PlanID = plan, PlanText = text, StartDate = Today(start), EndDate = Today(end), IsFinish = finish });

        private static string Texts(DataTable table) => string.Join(",", table.Rows.Cast<DataRow>().Select(r => r["PlanText"]));

        [Fact]
        public void NotebooksAreRenamedByCode()
        {
            int book = DmsOpts.dms_AddNoteBook(Db, "book", "r");
            // For notebooks, code 2 renames and code 4 sets the remark, each ignoring the other
            // text; code 1 changes nothing and returns 0.
            Assert.Equal(1, DmsOpts.dms_RenameNoteBook(Db, book, "renamed", "ignored", 2));
            Assert.Equal(1, DmsOpts.dms_RenameNoteBook(Db, book, "ignored", "note", 4));
            Assert.Equal(0, DmsOpts.dms_RenameNoteBook(Db, book, "x", "x", 1));
            DMS_FolderTree t = (DMS_FolderTree)DmsOpts.SelectNoteBook(Db)[0];
            // Notebooks are expected to be flat, with ParentID 0.
            Assert.Equal((book, 0, "renamed", "note"), (t.ID, t.ParentID, t.Name, t.Remarks));
        }

        [Fact]
        public void NotesAreWrittenEditedAndGoWithTheirNotebook()
        {
            int book = DmsOpts.dms_AddNoteBook(Db, "book", "");
            int other = DmsOpts.dms_AddNoteBook(Db, "other", "");
            int note = DmsOpts.dms_AddNote(Db, new DMS_NoteList { NoteBookID = book, NoteTitle = "t", NoteText = "x" });
            int gone = DmsOpts.dms_AddNote(Db, new DMS_NoteList { NoteBookID = book, NoteTitle = "u" });
            int kept = DmsOpts.dms_AddNote(Db, new DMS_NoteList { NoteBookID = other, NoteTitle = "k" });
            // The note date is filled in on insert and begins with today's date.
            Assert.StartsWith(DateTime.Today.ToString("yyyy-MM-dd"), DmsOpts.SelectNote(Db, book)[0].NoteDate);
            Assert.Equal(1, DmsOpts.dms_EditNoteBookList(Db, new DMS_NoteList { ID = note, NoteBookID = book, NoteTitle = "t2", NoteText = "y" }));
            Assert.Equal("t2", DmsOpts.SelectNoteTable(Db, book).Rows[0]["NoteTitle"]);
            Assert.Equal(1, DmsOpts.dms_delNote(Db, gone));
            Assert.Equal("y", DmsOpts.SelectNote(Db, book).Single().NoteText);
            // Deleting a notebook removes its notes but not those of another notebook.
            Assert.Equal(1, DmsOpts.dms_delNoteBook(Db, book));
            Assert.Empty(DmsOpts.SelectNote(Db, book));
            Assert.Equal(kept, DmsOpts.SelectNote(Db, other).Single().ID);
        }

        [Fact]
        public void FileIsLinkedToANoteAndUnlinked()
        {
            int book = DmsOpts.dms_AddNoteBook(Db, "b", "");
            int note = DmsOpts.dms_AddNote(Db, new DMS_NoteList { NoteBookID = book, NoteTitle = "t" });
            // Mode 1 links file 7 to the note.
            Assert.Equal(1, DmsOpts.dms_filelinkNote(Db, 7, "a.dwg", note, 1, 1));
            DMS_NoteList n = DmsOpts.SelectNote(Db, book).Single();
            Assert.Equal((7, "a.dwg", 1), (n.FileID, n.FileName, n.LinkType));
            // Mode 2 unlinks only when the file ID matches, so file 8 changes nothing and file 7
            // resets FileID to 0.
            Assert.Equal(0, DmsOpts.dms_filelinkNote(Db, 8, "", note, 1, 2));
            Assert.Equal(1, DmsOpts.dms_filelinkNote(Db, 7, "", note, 1, 2));
            Assert.Equal(0, DmsOpts.SelectNote(Db, book).Single().FileID);
        }

        [Fact]
        public void PlansAreRenamedAndGoWithTheirTasks()
        {
            int plan = DmsOpts.dms_AddPlan(Db, "plan", "");
            int other = DmsOpts.dms_AddPlan(Db, "other", "");
            // Plans use the same codes as notebooks: 2 renames, 4 sets the remark, and 3 returns
            // 0.
            Assert.Equal(1, DmsOpts.dms_RenamePlan(Db, plan, "renamed", "", 2));
            Assert.Equal(1, DmsOpts.dms_RenamePlan(Db, plan, "", "note", 4));
            Assert.Equal(0, DmsOpts.dms_RenamePlan(Db, plan, "x", "x", 3));
            Assert.Equal(("renamed", "note"), (((DMS_FolderTree)DmsOpts.SelectPlan(Db)[0]).Name, ((DMS_FolderTree)DmsOpts.SelectPlan(Db)[0]).Remarks));
            AddTask(plan, "a", 0, 0);
            AddTask(other, "b", 0, 0);
            // Deleting a plan removes its tasks while the other plan's task stays.
            Assert.Equal(1, DmsOpts.dms_delPlan(Db, plan));
            Assert.Empty(DmsOpts.SelectPlanList(Db, plan));
            Assert.Equal("other", ((DMS_FolderTree)DmsOpts.SelectPlan(Db).Cast<object>().Single()).Name);
            Assert.Single(DmsOpts.SelectPlanList(Db, other));
        }

        [Fact]
        public void TasksAreEditedAndFilteredByStateAndDate()
        {
            int plan = DmsOpts.dms_AddPlan(Db, "plan", "");
            // Around today: "now" spans yesterday to tomorrow, "past" ended yesterday, "done" is
            // finished today, and "later" starts tomorrow in another plan.
            int task = AddTask(plan, "now", -1, 1);
            AddTask(plan, "past", -5, -1);
            AddTask(plan, "done", 0, 0, 1);
            int gone = AddTask(DmsOpts.dms_AddPlan(Db, "other", ""), "later", 1, 3);
            Assert.Equal("now,past,done", Texts(DmsOpts.SelectPlanListTable(Db, plan)));
            // Waiting tasks are the unfinished ones across all plans.
            Assert.Equal("now,past,later", Texts(DmsOpts.SelectWaitPlanListTable(Db)));
            // Current tasks are those whose date range covers today, finished or not.
            Assert.Equal("now,done", Texts(DmsOpts.SelectValidatePlanList(Db)));
            DMS_PlanList edit = new DMS_PlanList { ID = task, PlanID = plan, PlanText = "now2", StartDate = Today(0), EndDate = Today(0), IsFinish = 1, FinishDate = Today(0), Remarks = "r" };
            // Every field of the edited task is written back and read unchanged.
            Assert.Equal(1, DmsOpts.dms_EditPlanlist(Db, edit));
            DMS_PlanList read = DmsOpts.SelectPlanList(Db, plan)[0];
            Assert.Equal((edit.PlanText, edit.StartDate, edit.EndDate, edit.IsFinish, edit.FinishDate, edit.Remarks), (read.PlanText, read.StartDate, read.EndDate, read.IsFinish, read.FinishDate, read.Remarks));
            Assert.Equal(1, DmsOpts.dms_delPlanList(Db, gone));
            // With "now" finished and "later" deleted, only "past" is still waiting.
            Assert.Equal("past", Texts(DmsOpts.SelectWaitPlanListTable(Db)));
        }
    }
}
