/*
 * Gives each derived test class its own two SQLite database files in a new temp folder, builds
 * them with schema scripts in the constructor, and deletes the folder on Dispose. A script that
 * fails fails the test during setup.
 */
using System;
using System.IO;
using DMS.DBCommon;
using DMS.Utility;
using Microsoft.Data.Sqlite;

namespace DMS.Tests
{
    /// <summary>
    /// Two new SQLite stores in a temp folder, with the three scripts applied.
    /// </summary>
    public abstract class Stores : IDisposable
    {
        private readonly string dir = Directory.CreateTempSubdirectory("dms").FullName;
        protected readonly ConnInfo Db;

        protected Stores()
        {
            Db = new ConnInfo { Conn = "Data Source=" + Path.Combine(dir, "conn.db"), ConnFile = "Data Source=" + Path.Combine(dir, "file.db"), DbContext = "SQLite" };
            Assert.True(DmsOpts.ExecSql(Db, Script("Conn.sql")));
            Assert.True(DmsOpts.ExecSql(Db, Script("Mail.sql")));
            Assert.True(DmsOpts.ExecFileSql(Db, Script("ConnFile.sql")));
        }

        /// <summary>
        /// Scripts are read from a sql folder beside the test binaries, so they must be copied to
        /// the build output.
        /// </summary>
        private static string Script(string name) => File.ReadAllText(Path.Combine(AppContext.BaseDirectory, "sql", name));

        public void Dispose()
        {
            // Pooled connections can keep the database files open; clearing the pools first lets
            // the recursive delete remove them.
            SqliteConnection.ClearAllPools();
            Directory.Delete(dir, true);
        }
    }
}
