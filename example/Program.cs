/*
 * Creates two SQLite stores in a new temp folder and builds their tables from the sql scripts
 * beside the program. It then takes one walk through the facades: a user signs in, a folder gets a
 * file that is then listed, and an inbox mail is stored.
 */
using System;
using System.IO;
using DMS.DBCommon;
using DMS.Entity;
using DMS.Utility;

// Two new SQLite stores in a temp folder, created from the schema scripts.
string dir = Directory.CreateTempSubdirectory("dms-example").FullName;
ConnInfo db = new ConnInfo { Conn = "Data Source=" + Path.Combine(dir, "conn.db"), ConnFile = "Data Source=" + Path.Combine(dir, "file.db"), DbContext = "SQLite" };
string Script(string name) => File.ReadAllText(Path.Combine(AppContext.BaseDirectory, "sql", name));
Console.WriteLine($"stores in {dir}: {DmsOpts.ExecSql(db, Script("Conn.sql"))} {DmsOpts.ExecSql(db, Script("Mail.sql"))} {DmsOpts.ExecFileSql(db, Script("ConnFile.sql"))}");

DmsOpts.ExecSql(db, "INSERT INTO DMS_User (UserName, Password, RealName) VALUES ('admin', 'secret', 'Administrator')");
// Signs in with the row inserted just above; DmsDAL.login yields null when no row matches both
// name and password.
DMS_User user = DmsOpts.login(db, "admin", "secret");
Console.WriteLine($"signed in: {user.ID} {user.UserName} ({user.RealName})");

// Parent 0 makes it a top-level folder, the level SelectFolder lists.
int folder = DmsOpts.dms_AddFolder(db, 0, "Drawings", "");
DmsOpts.dms_filecreate(db, folder, "plan.dwg", 2048, "1", user.UserName, "9e107d9d372bb6826bd81d3542a419d6", "/drawings/plan.dwg");
foreach (DMS_FileList file in DmsOpts.getFolderFile(db, folder, 1))
    Console.WriteLine($"folder {folder} holds: {file.FileName}, version {file.FileVer}, {file.FileSize} bytes, by {file.FileCreateBy}");

int mail = MailOpts.InsertInboxMailInfo(db, "friend@example.com", "admin@example.com", "Hello", "Body", "", '0', '0', '0', '0', "UID-0001", DateTime.Now.ToString("yyyy-MM-dd HH:mm:ss"));
Console.WriteLine($"inbox mail {mail}, server UIDs: {string.Join(", ", MailOpts.GetServerUID(db))}");
