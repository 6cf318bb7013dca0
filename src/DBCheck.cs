/*
 * Brings the local SQL Server Compact database to the current layout each time DBCreate runs.
 * DBCreate first moves an older-named data file into place or creates an empty file, then tries to
 * open it. If opening fails, the old contents are dumped to a backtick-separated text backup, the
 * file is recreated, and the dump is replayed once the tables exist. Creation of tables, indexes
 * and settings runs in one transaction and tolerates objects that already exist, so repeated runs
 * leave data in place. DBCreateCorp runs last, on its own connection and transaction, to add the
 * song_tj and song_ky tables.
 */
using System;
using System.Text;
using System.Data.SqlServerCe;
using System.IO;

namespace BestSinger
{
    class DBCheck
    {
        // DB Model v2

        /// <summary>
        /// DataBase 체크, 생성, 변경
        /// </summary>
        public static void DBCreate()
        {
            // isReady is true when the existing file could not be opened and its data has to be
            // migrated, or when a backup is left from a replay that did not finish (it is deleted
            // only once every line is in); it then skips the default album and triggers the
            // replay of the backup.
            bool isReady = File.Exists(Common.ProgramPath + @"\bsbackup.bak");

            string conn = Common.ConnectionString;

            // Song.sdf 확인 (v2 이전 버전 이름)
            if (System.IO.File.Exists(Common.ProgramPath + @"\Song.sdf"))
            {
                // An older-named Song.sdf takes priority over any file already under the current
                // name; that file is deleted first because File.Move fails when the target exists.
                if (System.IO.File.Exists(Common.ProgramPath + @"\" + Common.DataFileName))
                {
                    System.IO.File.Delete(Common.ProgramPath + @"\" + Common.DataFileName);
                }

                System.IO.File.Move(Common.ProgramPath + @"\Song.sdf", Common.ProgramPath + @"\" + Common.DataFileName);
            }
            else
            {
                // 디비파일 없음 (최초 생성)
                if (!System.IO.File.Exists(Common.ProgramPath + @"\" + Common.DataFileName))
                {
                    // Only on first run: CreateDatabase makes an empty file here, and the tables
                    // are added further down.
                    SqlCeEngine eng = new SqlCeEngine(conn);
                    eng.CreateDatabase();
                }
            }

            SqlCeConnection con = new SqlCeConnection(Common.ConnectionString);
            SqlCeCommand cmd = null;

            // DB Connection
            try
            {
                // A failed Open is treated as the sign of the older layout, so the catch block
                // migrates; any other cause of the failure also lands there.
                con.Open();
                cmd = new SqlCeCommand();
                cmd.Connection = con;
            }
            catch (Exception)
            {
                isReady = true;
                // Common.DBVersion is set to "1" before Common.ConnectionString is read again for
                // this reopen, and to "2" before the following one.
                Common.DBVersion = "1";
                con = new SqlCeConnection(Common.ConnectionString);
                con.Open();
                cmd = new SqlCeCommand();
                cmd.Connection = con;

                // DB BackUp file remove
                if (File.Exists(Common.ProgramPath + @"\bsbackup.bak"))
                {
                    File.Delete(Common.ProgramPath + @"\bsbackup.bak");
                }

                // The backup holds one line per record: "A`title" for each album, then
                // "S`title`singer`lyric`type`tj`ky`memo" for each of its songs, with fields
                // trimmed. It is written in the system default encoding, which the reader below
                // also uses.
                FileStream fsw = File.Create(Common.ProgramPath + @"\bsbackup.bak");
                StreamWriter sw = new StreamWriter(fsw, Encoding.Default);

                // (S) : 노래, (A) : 앨범
                cmd.CommandText = "SELECT code, title FROM album";
                SqlCeDataReader drAlbum = cmd.ExecuteReader();
                while (drAlbum.Read())
                {
                    sw.WriteLine("A`{0}", drAlbum[1]);
                    // Songs are fetched per album through the old album_code column while the
                    // album reader stays open on the same connection; the new song table calls
                    // this column albumCode.
                    cmd.CommandText = string.Format("SELECT title, singer, lyric, type, tj, ky, memo FROM song WHERE album_code = {0}", drAlbum[0]);
                    SqlCeDataReader drSong = cmd.ExecuteReader();
                    while (drSong.Read())
                    {
                        // Line breaks in memo become "//" so each song stays on a single line, and
                        // the restore loop turns "//" back into "\r\n"; for example, a memo
                        // "a\r\nb" is stored as "a//b".
                        sw.WriteLine("S`{0}`{1}`{2}`{3}`{4}`{5}`{6}", drSong[0].ToString().Trim(), drSong[1].ToString().Trim(), drSong[2].ToString().Trim(), drSong[3].ToString().Trim(), drSong[4].ToString().Trim(), drSong[5].ToString().Trim(), drSong[6].ToString().Trim().Replace("\r\n", "//"));
                    }
                    drSong.Close();
                }
                drAlbum.Close();

                sw.Close();
                fsw.Close();

                // The connection is closed here because the file is deleted and recreated next.
                con.Close();

                // DB Delete
                File.Delete(Common.ProgramPath + @"\" + Common.DataFileName);

                Common.DBVersion = "2";

                // DB Create
                SqlCeEngine eng = new SqlCeEngine(Common.ConnectionString);
                // The recreated file is empty, and the shared creation steps below add its tables,
                // so the replay has to come after them.
                eng.CreateDatabase();

                con = new SqlCeConnection(Common.ConnectionString);
                con.Open();
                cmd = new SqlCeCommand();
                cmd.Connection = con;
            }

            // Everything from here to the Commit, including the replay of the backup, runs in this
            // one transaction.
            SqlCeTransaction tran = con.BeginTransaction();
            cmd.Transaction = tran;

            // Config TableCreate
            try
            {
                // Each try block stops at its first failing statement and drops the error, so when
                // the table already exists, its index statement is not run either.
                cmd.CommandText = "CREATE TABLE config("
                    + "code nchar(20) NOT NULL,"
                    + "value nvarchar(50)"
                    + ")";
                cmd.ExecuteNonQuery();

                cmd.CommandText = "CREATE INDEX ix_search_code ON config(code)";
                cmd.ExecuteNonQuery();
            }
            catch { } // 에러 무시

            // Config Insert
            string[,] InsertData = {
                { "SongUpdateDate", "" },
                { "DBVersion", "2" },
                { "SongCountTJ", "0" },
                { "SongCountKY", "0" },
                { "SongSearchType", "left" },
                { "SearchAddTabMove", "Y" },
                { "SongNumNullView", "N" },
                { "SearchOnlineType", "all" },
            };

            // A setting is inserted only when its code is missing, so values the user has changed
            // survive, and entries added to this array are filled in on existing databases.
            for(int i=0; i<InsertData.GetLength(0); i++)
            {
                cmd.CommandText = string.Format("SELECT TOP (1) code FROM config WHERE code = '{0}'", InsertData[i, 0]);
                SqlCeDataReader dr = cmd.ExecuteReader();

                if (!dr.Read())
                {
                    cmd.CommandText = string.Format("INSERT INTO config VALUES('{0}', '{1}')", InsertData[i, 0], InsertData[i, 1]);
                    cmd.ExecuteNonQuery();
                }

                dr.Close();
            }

            // Song TableCreate            
            try
            {
                // The four flag columns default to 'N', and albumCode ties each song to an album
                // row's code.
                cmd.CommandText = "CREATE TABLE song("
                    + "code int NOT NULL IDENTITY(1,1),"
                    + "title nvarchar(170) NOT NULL,"
                    + "singer nvarchar(110) NULL, "
                    + "type nchar(5) NULL,"
                    + "lyric nvarchar(100) NULL,"
                    + "tj int NULL,"
                    + "ky int NULL,"
                    + "isReserve nchar(1) NOT NULL DEFAULT ('N'),"
                    + "isClear nchar(1) NOT NULL DEFAULT ('N'),"
                    + "isMemorize nchar(1) NOT NULL DEFAULT ('N'),"
                    + "isPrefer nchar(1) NOT NULL DEFAULT ('N'),"
                    + "memo ntext NULL,"
                    + "albumCode int NOT NULL, "
                    + "CONSTRAINT pk_song PRIMARY KEY (code) "
                    + ")";
                cmd.ExecuteNonQuery();

                cmd.CommandText = "CREATE INDEX ix_search_title ON song(title)";
                cmd.ExecuteNonQuery();

                cmd.CommandText = "CREATE INDEX ix_search_singer ON song(singer)";
                cmd.ExecuteNonQuery();

                cmd.CommandText = "CREATE INDEX ix_search_all ON song(title, singer)";
                cmd.ExecuteNonQuery();

                cmd.CommandText = "CREATE INDEX ix_search_album ON song(albumCode)";
                cmd.ExecuteNonQuery();

                cmd.CommandText = "CREATE INDEX ix_select_isReserve ON song(isReserve)";
                cmd.ExecuteNonQuery();

                cmd.CommandText = "CREATE INDEX ix_select_isClear ON song(isClear)";
                cmd.ExecuteNonQuery();

                cmd.CommandText = "CREATE INDEX ix_select_isMemorize ON song(isMemorize)";
                cmd.ExecuteNonQuery();

                cmd.CommandText = "CREATE INDEX ix_select_isPrefer ON song(isPrefer)";
                cmd.ExecuteNonQuery();
            }
            catch { } // 에러 무시

            // Album TableCreate     
            try
            {
                cmd.CommandText = "CREATE TABLE album("
                    + "code int NOT NULL IDENTITY(1,1),"
                    + "title nvarchar(30) NOT NULL,"
                    + "countTJ int NOT NULL DEFAULT (0),"
                    + "countKY int NOT NULL DEFAULT (0), "
                    + "CONSTRAINT pk_album PRIMARY KEY (code) "
                    + ")";
                cmd.ExecuteNonQuery();

                cmd.CommandText = "CREATE INDEX ix_search_code ON album(code)";
                cmd.ExecuteNonQuery();

                cmd.CommandText = "CREATE INDEX ix_search_title ON album(title)";
                cmd.ExecuteNonQuery();
            }
            catch { } // 에러 무시

            // Album Insert (Default Album)
            if (!isReady)
            {
                // The default album is added only when the album table is empty and no migration
                // is running; after a migration the albums come from the backup instead.
                cmd.CommandText = "SELECT TOP (1) * FROM album";
                SqlCeDataReader dr = cmd.ExecuteReader();
                if (!dr.Read())
                {
                    cmd.CommandText = "INSERT INTO album(title) VALUES('내 앨범')";
                    cmd.ExecuteNonQuery();
                }
                dr.Close();
            }

            // TableRemove : Index table
            try
            {
                // Each DROP has its own try, so a missing song_tj_index does not stop
                // song_ky_index from being removed.
                cmd.CommandText = "DROP TABLE song_tj_index";
                cmd.ExecuteNonQuery();
            }
            catch { } // 에러 무시

            try
            {
                cmd.CommandText = "DROP TABLE song_ky_index";
                cmd.ExecuteNonQuery();
            }
            catch { } // 에러 무시

            // The replay runs only after a migration, inside the same transaction and after every
            // table has been created.
            if (isReady)
            {
                // DB BackUp file Read
                FileStream fsr = File.OpenRead(Common.ProgramPath + @"\bsbackup.bak");
                StreamReader sr = new StreamReader(fsr, Encoding.Default);
                string albumCode = "";
                string[] divStr;

                while (!sr.EndOfStream)
                {
                    // Splitting on the backtick puts the record kind in divStr[0]; for an S line,
                    // indexes 1 to 7 follow the order title, singer, lyric, type, tj, ky, memo
                    // that the dump wrote.
                    divStr = sr.ReadLine().Split('`');

                    if (divStr[0] == "A")
                    {   // Album
                        // Single quotes are doubled because the value is placed inside a quoted
                        // SQL literal.
                        divStr[1] = divStr[1].Replace("'", "''").Trim();

                        // Album : Insert
                        cmd.CommandText = string.Format("INSERT INTO album(title) VALUES('{0}')", divStr[1]);
                        cmd.ExecuteNonQuery();

                        // Album : last-Album Select
                        cmd.CommandText = string.Format("SELECT TOP (1) code FROM album WHERE title = '{0}' ORDER BY code DESC", divStr[1]);
                        // The new album's code, the highest of those with its title, is kept in
                        // albumCode, which every following S line uses until the next A line.
                        SqlCeDataReader dr = cmd.ExecuteReader();
                        if (dr.Read())
                        {
                            albumCode = dr[0].ToString();
                        }
                        dr.Close();
                    }
                    else if (divStr[0] == "S")
                    {
                        // escape 단독처리 제거
                        divStr[1] = divStr[1].Replace("'", "''").Trim();
                        divStr[2] = divStr[2].Replace("'", "''").Trim();
                        divStr[3] = divStr[3].Replace("'", "''").Trim();
                        // An empty tj or ky becomes the bare literal null, because these int
                        // values are placed without quotes; for example, tj "" and ky "123" are
                        // inserted as null, 123.
                        if (divStr[5] == "") divStr[5] = "null";
                        if (divStr[6] == "") divStr[6] = "null";
                        divStr[7] = divStr[7].Replace("'", "''").Replace("//", "\r\n").Trim();

                        // Song
                        cmd.CommandText = string.Format("INSERT INTO song(title, singer, lyric, type, tj, ky, memo, albumCode) " +
                            "VALUES('{0}', '{1}', '{2}', '{3}', {4}, {5}, '{6}', {7})",
                            divStr[1], divStr[2], divStr[3], divStr[4], divStr[5], divStr[6], divStr[7], albumCode);
                        // divStr values are placed in INSERT column order, with albumCode as the
                        // last value.
                        cmd.ExecuteNonQuery();
                    }
                }

                // The backup is deleted only after every line has been read and inserted.
                sr.Close();
                fsr.Close();

                // DB BackUp file remove
                File.Delete(Common.ProgramPath + @"\bsbackup.bak");
            }

            // Commit makes the new tables, settings and replayed data visible together; an
            // exception before this point leaves them uncommitted.
            tran.Commit();
            con.Close();

            // DBCreateCorp opens its own connection, so it runs after this one is closed.
            DBCreateCorp();
        }

        /// <summary>
        /// antherTable Create
        /// </summary>
        public static void DBCreateCorp()
        {
            // Works on its own connection and transaction, independent of DBCreate.
            SqlCeConnection con = new SqlCeConnection(Common.ConnectionString);
            con.Open();
            SqlCeCommand cmd = new SqlCeCommand();
            cmd.Connection = con;

            SqlCeTransaction tran = con.BeginTransaction();
            cmd.Transaction = tran;

            // DBCorp TableCreate         - TJ
            try
            {
                // song_tj and song_ky share one column layout, song fields plus a num column. Each
                // table's block stops at its first failing statement and ignores the error, so a
                // table that already exists is left as it is.
                cmd.CommandText = "CREATE TABLE song_tj ("
                    + "code int NOT NULL IDENTITY(1,1), "
                    + "title nvarchar(170) NOT NULL, "
                    + "singer nvarchar(110) NULL, "
                    + "type nchar(5) NULL, "
                    + "lyric nvarchar(100) NULL, "
                    + "num int NULL, "
                    + "CONSTRAINT pk_song_tj PRIMARY KEY (code) "
                    + ")";
                cmd.ExecuteNonQuery();

                cmd.CommandText = "CREATE INDEX ix_song_tj ON song_tj(code)";
                cmd.ExecuteNonQuery();

                cmd.CommandText = "CREATE INDEX ix_song_tj_title ON song_tj(title)";
                cmd.ExecuteNonQuery();

                cmd.CommandText = "CREATE INDEX ix_song_tj_singer ON song_tj(singer)";
                cmd.ExecuteNonQuery();

                cmd.CommandText = "CREATE INDEX ix_song_tj_num ON song_tj(num)";
                cmd.ExecuteNonQuery();
            }
            catch { } // 에러 무시

            // DBCorp TableCreate         - KY
            try
            {
                cmd.CommandText = "CREATE TABLE song_ky("
                    + "code int NOT NULL IDENTITY(1,1), "
                    + "title nvarchar(170) NOT NULL, "
                    + "singer nvarchar(110) NULL, "
                    + "type nchar(5) NULL, "
                    + "lyric nvarchar(100) NULL, "
                    + "num int NULL, "
                    + "CONSTRAINT pk_song_ky PRIMARY KEY (code) "
                    + ")";
                cmd.ExecuteNonQuery();

                cmd.CommandText = "CREATE INDEX ix_song_ky ON song_ky(code)";
                cmd.ExecuteNonQuery();

                cmd.CommandText = "CREATE INDEX ix_song_ky_title ON song_ky(title)";
                cmd.ExecuteNonQuery();

                cmd.CommandText = "CREATE INDEX ix_song_ky_singer ON song_ky(singer)";
                cmd.ExecuteNonQuery();

                cmd.CommandText = "CREATE INDEX ix_song_ky_num ON song_ky(num)";
                cmd.ExecuteNonQuery();
            }
            catch { } // 에러 무시

            tran.Commit();
            con.Close();
        }
    }
}
