/*
 * Tests start-up behaviour. The tests cover creating the data file the first time, keeping it
 * later, and renaming an old data file. They also cover moving an old table layout into the
 * current one through a backup file, finishing a move that stopped partway, closing the program,
 * and which tab each window opens on. Each test starts the program on a fresh folder from
 * NewFolder, and Start with the same folder restarts on the same data.
 */
using System.Data.SqlServerCe;
using System.IO;
using System.Linq;
using System.Windows.Forms;
using Xunit;
using static BestSinger.Tests.App;

namespace BestSinger.Tests
{
    public class StartTests
    {
        [Fact]
        public void FirstStartCreatesTheDataAndALaterStartKeepsIt()
        {
            string folder = NewFolder();
            // A leftover multicab.exe is removed at start.
            File.WriteAllText(Path.Combine(folder, "multicab.exe"), "setup");
            Main main = Start(folder);

            Assert.Equal(Common.ProgramsTitle, main.Text);
            Assert.Equal(new[] { "내 앨범" }, Rows(Get<ListView>(main, "lsvAlbumList")).Select(r => r[0]));
            // A first start writes 8 config rows, one album and empty download tables. The second
            // start adds no album or config rows and lists the song inserted in between.
            Assert.Equal(8, Rows("SELECT code FROM config").Count);
            Assert.Equal("0", Scalar("SELECT count(*) FROM song_tj"));
            Assert.Equal("0", Scalar("SELECT count(*) FROM song_ky"));
            Assert.False(File.Exists(Path.Combine(folder, "multicab.exe")));

            Rows("INSERT INTO song(title, tj, albumCode) VALUES('남는 노래', 7, 1)");
            main = Start(folder);
            Assert.Single(Rows(Get<ListView>(main, "lsvAlbumList")));
            Assert.Equal("남는 노래", Rows(Get<ListView>(main, "lsvSongList")).Single()[1]);
            Assert.Equal(8, Rows("SELECT code FROM config").Count);
        }

        [Fact]
        public void AnOldNamedDataFileIsMovedToTheCurrentName()
        {
            string old = NewFolder();
            Start(old);
            Rows("INSERT INTO album(title) VALUES('옛 앨범')");
            string folder = NewFolder();
            // The data file is moved under the old name Song.sdf, and the next start renames it
            // and keeps its albums.
            File.Move(Path.Combine(old, Common.DataFileName), Path.Combine(folder, "Song.sdf"));

            Main main = Start(folder);

            Assert.False(File.Exists(Path.Combine(folder, "Song.sdf")));
            Assert.Equal(new[] { "내 앨범", "옛 앨범" }, Rows(Get<ListView>(main, "lsvAlbumList")).Select(r => r[0]));
        }

        [Fact]
        public void AnOldLayoutIsDumpedAndReplayedIntoTheNewOne()
        {
            string folder = NewFolder();
            string v1 = "Data Source=" + folder + "\\" + Common.DataFileName;
            new SqlCeEngine(v1).CreateDatabase();
            SqlCeConnection con = new SqlCeConnection(v1);
            con.Open();
            SqlCeCommand cmd = new SqlCeCommand { Connection = con };
            // The old layout names the album column album_code. Two albums share the title 발라드
            // with codes 1 and 3, and the replay keeps them apart.
            foreach (string sql in new[] {
                "CREATE TABLE album(code int NOT NULL IDENTITY(1,1), title nvarchar(30) NOT NULL, CONSTRAINT pk_album PRIMARY KEY (code))",
                "CREATE TABLE song(code int NOT NULL IDENTITY(1,1), title nvarchar(170) NOT NULL, singer nvarchar(110), lyric nvarchar(100), type nchar(5), tj int, ky int, memo ntext, album_code int NOT NULL, CONSTRAINT pk_song PRIMARY KEY (code))",
                "INSERT INTO album(title) VALUES('발라드')",
                "INSERT INTO album(title) VALUES('댄스')",
                "INSERT INTO album(title) VALUES('발라드')",
                "INSERT INTO song(title, singer, lyric, type, tj, ky, memo, album_code) VALUES('첫 노래', '가수', '가사', '발라드', 123, 456, 'a\r\nb', 1)",
                "INSERT INTO song(title, singer, lyric, type, tj, ky, memo, album_code) VALUES('둘째 노래', '가수2', '', '', 789, NULL, '', 2)",
                "INSERT INTO song(title, tj, album_code) VALUES('셋째 노래', 5, 3)" })
            {
                cmd.CommandText = sql;
                cmd.ExecuteNonQuery();
            }
            con.Close();

            Start(folder);

            Assert.False(File.Exists(Path.Combine(folder, "bsbackup.bak")));
            Assert.Equal("2", Common.DBVersion);
            // Album codes survive the replay: 셋째 노래 stays in album 3 rather than in album 1 with
            // the same title. NULL numbers and empty memos come back as empty fields.
            Assert.Equal(new[] { "1|발라드|첫 노래|123|456|a\r\nb", "2|댄스|둘째 노래|789||", "3|발라드|셋째 노래|5||" },
                Rows("SELECT a.code, a.title, s.title, s.tj, s.ky, s.memo FROM song s JOIN album a ON a.code = s.albumCode ORDER BY s.code").Select(r => string.Join("|", r)));
            // After the move, the plain connection string used to build the old file can no longer
            // open it.
            Assert.Throws<System.InvalidOperationException>(() => new SqlCeConnection(v1).Open());
        }

        /// <summary>A replay that failed leaves the recreated, empty data file and the backup beside it.</summary>
        [Fact]
        public void AReplayThatDidNotFinishIsTakenUpAtTheNextStart()
        {
            string folder = NewFolder();
            Common.ProgramPath = folder;
            Common.DBVersion = "2";
            // An empty data file in the current layout sits next to a backup, as a replay that
            // stopped would leave them. The backup lines are backtick-separated, with A for an
            // album and S for a song.
            new SqlCeEngine(Common.ConnectionString).CreateDatabase();
            File.WriteAllLines(Path.Combine(folder, "bsbackup.bak"), new[] { "A`발라드", "S`첫 노래`가수`가사`발라드`123`456`" }, System.Text.Encoding.Default);

            Main main = Start(folder);

            Assert.False(File.Exists(Path.Combine(folder, "bsbackup.bak")));
            Assert.Equal(new[] { "발라드" }, Rows(Get<ListView>(main, "lsvAlbumList")).Select(r => r[0]));
            Assert.Equal("첫 노래", Rows(Get<ListView>(main, "lsvSongList")).Single()[1]);
        }

        [Fact]
        public void CloseEndsTheProgram()
        {
            Main main = Start();
            // Application.Run blocks until the window closes, so a timer set up before it clicks
            // close 100 ms into the message loop. The tick stops the timer first so it fires only
            // once.
            Timer timer = new Timer { Interval = 100 };
            timer.Tick += (s, e) => { timer.Stop(); Click(main, "mniClose_Click"); };
            timer.Start();

            Application.Run(main);

            Assert.True(main.IsDisposed);
        }

        [Fact]
        public void InformationOpensOnItsFirstTabAndSongUpdateOnItsThird()
        {
            Main main = Start();
            int tab = -1;
            string version = null, history = null;
            bool logo = false;
            Dialogs(() => Click(main, "mniOption_Click"), f =>
            {
                tab = Get<TabControl>(f, "tbcMain").SelectedIndex;
                version = Get<Label>(f, "lblVersion").Text;
                history = Get<TextBox>(f, "txtHistory").Text;
                logo = Get<PictureBox>(f, "pictureBox1").Image != null;
                f.Close();
            });
            Assert.Equal(0, tab);
            // The version label joins the version and the build number.
            Assert.Equal("v" + Common.Version + " #" + Common.BuildNumber, version);
            Assert.Contains("v" + Common.Version, history);
            Assert.True(logo);

            Dialogs(() => Click(main, "mniSongUpdate_Click"), f => { tab = Get<TabControl>(f, "tbcMain").SelectedIndex; f.Close(); });
            // The song update window opens on tab index 2.
            Assert.Equal(2, tab);
        }
    }
}
