/*
 * Drives the program's online jobs, the song search and the song download, against a local Python
 * song server. Serve picks a free port, starts the server on it and points the process-wide
 * default web proxy at it, so every WebRequest the program makes goes there. Dispose kills that
 * server after each test. Find and Update wrap the clicks and waits that a search or a download
 * needs. Each test then reads its results from the list views, from the message boxes Dialogs
 * records and from the database. One test runs the program in a separate shell process and passes
 * it the proxy and data folder through environment variables.
 */
using System;
using System.Diagnostics;
using System.IO;
using System.Linq;
using System.Net;
using System.Net.Sockets;
using System.Windows.Forms;
using Xunit;
using static BestSinger.Tests.App;

namespace BestSinger.Tests
{
    /// <summary>
    /// The online jobs against the song server stand-in, reached through a proxy setting as the
    /// program reaches it through http_proxy.
    /// </summary>
    public class OnlineTests : IDisposable
    {
        /// <summary>
        /// The server process of the current test; it stays null when a test never calls Serve, and
        /// Dispose allows for that.
        /// </summary>
        Process server;

        /// <summary>
        /// Walks up from the test output folder one parent at a time until it reaches a folder
        /// holding stubs/songserver.py, then returns that stubs folder.
        /// </summary>
        static string Stubs()
        {
            string dir = AppDomain.CurrentDomain.BaseDirectory;
            while (!File.Exists(Path.Combine(dir, "stubs", "songserver.py")))
                dir = Path.GetDirectoryName(dir);
            return Path.Combine(dir, "stubs");
        }

        /// <summary>
        /// Binding to port 0 lets the system pick an unused loopback port. The listener is stopped
        /// at once so the port is free for the server, or, in the no-server test, has nothing
        /// listening on it.
        /// </summary>
        static int FreePort()
        {
            TcpListener listener = new TcpListener(IPAddress.Loopback, 0);
            listener.Start();
            int port = ((IPEndPoint)listener.LocalEndpoint).Port;
            listener.Stop();
            return port;
        }

        void Serve(string songs = null)
        {
            int port = FreePort();
            // The songs file path is quoted and passed only when given, so the server receives
            // either the port alone or the port and a file.
            server = Process.Start(new ProcessStartInfo("python3", string.Format("\"{0}\" {1} {2}", Path.Combine(Stubs(), "songserver.py"), port, songs == null ? "" : "\"" + songs + "\"")) { UseShellExecute = false });
            // Retries a TCP connect until the server accepts, so the program sends no request
            // before the server listens; 10 is the limit passed to WaitFor.
            WaitFor(() => { try { new TcpClient("127.0.0.1", port).Close(); return true; } catch (SocketException) { return false; } }, 10);
            // Set only after the server is up. The test that starts a separate process reads this
            // address back to build its http_proxy.
            WebRequest.DefaultWebProxy = new WebProxy("http://127.0.0.1:" + port);
        }

        public void Dispose()
        {
            if (server != null && !server.HasExited)
                server.Kill();
        }

        /// <summary>
        /// Returns column 1 of each result row, which the online test compares with song titles.
        /// </summary>
        static string[] Find(Main main, string type, string text)
        {
            Get<ComboBox>(main, "cbbSearchSearchType").Text = type;
            Text(main, "txtSearchSearchText", text);
            Click(main, "btnSearchSearch_Click");
            return Rows(Get<ListView>(main, "lsvSearchSearchList")).Select(r => r[1]).ToArray();
        }

        /// <summary>노래방 자료 받아오기, waiting until the update has ended; stop is pressed once the progress shows.</summary>
        static void Update(Form f, bool stop = false)
        {
            Label date = Get<Label>(f, "lblUpdateDate");
            // The question mark is a marker that the label loses only when the job writes a new
            // date or status.
            date.Text = "?";
            Click(f, "btnUpdate_Click");
            if (stop)
            {
                // The exit button appears once progress shows, so the stop is pressed while the
                // download is running.
                WaitFor(() => Get<Button>(f, "btnSongUpdateExit").Visible);
                Click(f, "btnSongUpdateExit_Click");
            }
            // Both conditions are needed: the label changes when the job reports, and a disabled
            // timer shows the job has stopped polling.
            WaitFor(() => date.Text != "?" && !Get<Timer>(f, "timer").Enabled);
        }

        [Fact]
        public void TheOnlineSearchFindsPageByPageAndAFoundSongIsSaved()
        {
            Serve();
            Main main = Start();
            // Index 1 switches the search to online, where the type box offers two choices.
            Get<ComboBox>(main, "cbbSearchOnoff").SelectedIndex = 1;
            Assert.Equal(2, Get<ComboBox>(main, "cbbSearchSearchType").Items.Count);

            // The first page holds 10 titles and turns the more button on. One more page brings
            // the distinct titles to 12 and turns the button off.
            Assert.Equal(10, Find(main, "제목", "사랑의").Length);
            Assert.True(Get<Button>(main, "btnNewlist").Enabled);
            Click(main, "btnNewlist_Click");
            Assert.Equal(12, Rows(Get<ListView>(main, "lsvSearchSearchList")).Select(r => r[1]).Distinct().Count());
            Assert.False(Get<Button>(main, "btnNewlist").Enabled);

            string[] found = Find(main, "가수", "하늘밴드");
            Assert.Equal(6, found.Length);
            Assert.Contains("나의 봄날", found);
            // SearchOnlineType and SongSearchType are static settings that each search reads. With
            // 'site', 기억 finds one title; with 'all' for both settings, it finds three.
            Common.SearchOnlineType = "site";
            Assert.Equal(new[] { "기억 이야기" }, Find(main, "제목", "기억"));
            Common.SearchOnlineType = "all";
            Common.SongSearchType = "all";
            Assert.Equal(new[] { "기억 이야기", "나의 기억", "사랑의 기억" }, Find(main, "제목", "기억"));

            Find(main, "제목", "사랑의 여행");
            Pick(main, "lsvSearchSearchList", 1, "사랑의 여행");
            // The picked row's memo is shown with its CRLF line break. Saving stores that memo
            // together with the title and both companies' numbers.
            Assert.Equal("2절 반복\r\n후렴 두 번", Get<TextBox>(main, "txtSearchSongMemo").Text);
            Click(main, "btnSearchAddSong_Click");
            Assert.Equal("사랑의 여행|31003|81003|2절 반복\r\n후렴 두 번", string.Join("|", Rows("SELECT title, tj, ky, memo FROM song").Single()));
        }

        [Fact]
        public void TheDownloadTakesAllSongsThenOnlyTheNewerOnes()
        {
            string songs = Path.Combine(NewFolder(), "songs.txt");
            // Each line holds data, date, TJ number, KY number, title, singer, lyric and genre.
            // All 12 rows get TJ numbers 101 to 112, but only even rows get a KY number (902, 904
            // ... 912). The first download therefore counts 12 + 6 = 18, which is the progress
            // maximum.
            File.WriteAllLines(songs, Enumerable.Range(1, 12).Select(i => string.Format("data\t20100301120000\t{0}\t{1}\t노래 {0}\t가수\t가사\t발라드\t", 100 + i, i % 2 == 0 ? (900 + i).ToString() : "")));
            Serve(songs);
            Main main = Start();
            int max = 0;

            var seen = Dialogs(() => Click(main, "mniSongUpdate_Click"), f =>
            {
                Update(f);
                max = Get<ProgressBar>(f, "pgbSongUpdate").Maximum;
                // The appended row is dated a day ahead, so it is newer than the stored update
                // date, and it has only a TJ number. The second download counts 1, and the totals
                // become 13 and 6.
                File.AppendAllText(songs, string.Format("data\t{0}\t200\t\t새 노래\t가수\t가사\t댄스\t\n", DateTime.Now.AddDays(1).ToString("yyyyMMddHHmmss")));
                Update(f);
                f.Close();
            }, Ok, Ok);

            // The first recorded dialog is skipped; the two after it are the completion messages
            // that the two Ok handlers answer.
            Assert.Equal(new[] { "총 18개를 받아왔습니다.", "총 1개를 받아왔습니다." }, seen.Skip(1));
            Assert.Equal(18, max);
            Assert.Equal("13|6", Scalar("SELECT count(*) FROM song_tj") + "|" + Scalar("SELECT count(*) FROM song_ky"));
            // The highest code belongs to the row inserted last, which is the newly added song.
            Assert.Equal("새 노래|200|댄스", string.Join("|", Rows("SELECT title, num, type FROM song_tj ORDER BY code DESC").First()));
            Assert.Equal("13|6", Common.getConfigValue("SongCountTJ") + "|" + Common.getConfigValue("SongCountKY"));
            Assert.Equal(Common.SongUpdateDate, Common.getConfigValue("SongUpdateDate"));
            Assert.NotEqual("", Common.SongUpdateDate);
        }

        [Fact]
        public void AStoppedDownloadStoresNothing()
        {
            string songs = Path.Combine(NewFolder(), "songs.txt");
            // 5000 rows keep the download running long enough for the stop press to land partway
            // through.
            File.WriteAllLines(songs, Enumerable.Range(1, 5000).Select(i => string.Format("data\t20100301120000\t{0}\t{0}\t노래 {0}\t가수\t\t\t", i)));
            Serve(songs);
            Main main = Start();

            var seen = Dialogs(() => Click(main, "mniSongUpdate_Click"), f => { Update(f, true); f.Close(); });

            // Only one dialog is seen because a stopped download shows no completion message, and
            // the tables, date and counts stay empty.
            Assert.Single(seen);
            Assert.Equal("0|0", Scalar("SELECT count(*) FROM song_tj") + "|" + Scalar("SELECT count(*) FROM song_ky"));
            Assert.Equal("|0", Common.getConfigValue("SongUpdateDate") + "|" + Common.getConfigValue("SongCountTJ"));
        }

        /// <summary>
        /// A worker thread's unhandled exception ends the program but not this test host, whose
        /// runtime is set to let it pass: so the program runs in a process of its own (see
        /// ClosingProgram). A long song file keeps each page slow, so the window is gone before
        /// the worker sees the stop.
        /// </summary>
        [Fact]
        public void ClosingTheWindowDuringADownloadStopsItAndTheProgramGoesOn()
        {
            string songs = Path.Combine(NewFolder(), "songs.txt");
            File.WriteAllLines(songs, Enumerable.Range(1, 20000).Select(i => string.Format("data\t20100301120000\t{0}\t{0}\t노래 {0}\t가수\t\t\t", i)));
            Serve(songs);
            string folder = NewFolder();
            // The csharp shell references the test assembly and evaluates ClosingProgram.Run. A
            // crash in the program's worker thread therefore ends that process and not the test
            // host.
            ProcessStartInfo start = new ProcessStartInfo("csharp", string.Format("-r:\"{0}\" -e \"BestSinger.Tests.ClosingProgram.Run();\"", Path.Combine(AppDomain.CurrentDomain.BaseDirectory, "BestSinger.Tests.dll"))) { UseShellExecute = false, RedirectStandardOutput = true };
            start.EnvironmentVariables["http_proxy"] = ((WebProxy)WebRequest.DefaultWebProxy).Address.ToString();
            start.EnvironmentVariables["BESTSINGER_FOLDER"] = folder;
            Process program = Process.Start(start);
            // Standard output is read to the end before WaitForExit, so the child never stalls on
            // a full pipe while the parent waits for it.
            string output = program.StandardOutput.ReadToEnd();
            program.WaitForExit();

            // Exit code 0 shows that the child ran CloseWhileReceiving to its end; if not, the
            // child's output becomes the failure message.
            Assert.True(program.ExitCode == 0, output.Trim());
            Common.ProgramPath = folder;
            // Two albums mean the album added after the close went through, and zero songs mean
            // the cancelled download stored nothing.
            Assert.Equal("2", Scalar("SELECT count(*) FROM album"));
            Assert.Equal("0|0", Scalar("SELECT count(*) FROM song_tj") + "|" + Scalar("SELECT count(*) FROM song_ky"));
        }

        [Fact]
        public void WithoutTheServerBothJobsSayItAndTheProgramGoesOn()
        {
            // A free port with nothing listening makes every request through the proxy fail to
            // connect.
            WebRequest.DefaultWebProxy = new WebProxy("http://127.0.0.1:" + FreePort());
            Main main = Start();
            Get<ComboBox>(main, "cbbSearchOnoff").SelectedIndex = 1;

            var seen = Dialogs(() => Find(main, "제목", "사랑"), Ok);
            Assert.Equal(new[] { "인터넷이 가능한 상태여야 합니다. 싱크상태에서도 가능합니다." }, seen);
            // The search button is enabled again after the failure, so a later search is still
            // possible.
            Assert.True(Get<Button>(main, "btnSearchSearch").Enabled);

            seen = Dialogs(() => Click(main, "mniSongUpdate_Click"), f => { Update(f); f.Close(); }, Ok);
            Assert.Equal(2, seen.Count);
            Assert.Equal("0", Scalar("SELECT count(*) FROM song_tj"));
        }
    }

    /// <summary>
    /// Run by the C# shell, with http_proxy set, for the test that closes 정보/설정 during a download.
    /// </summary>
    public static class ClosingProgram
    {
        /// <summary>Loads the program with the test assembly's .config (its binding redirects), as the program's own .config does.</summary>
        public static void Run()
        {
            // The new application domain uses the test assembly's folder as its base and that
            // assembly's .config file, then runs CloseWhileReceiving inside it.
            string dll = typeof(ClosingProgram).Assembly.Location;
            AppDomain.CreateDomain("BestSinger", null, new AppDomainSetup { ApplicationBase = Path.GetDirectoryName(dll), ConfigurationFile = dll + ".config" }).DoCallBack(CloseWhileReceiving);
        }

        /// <summary>취소 while the songs come in, then 새앨범추가 on the main window.</summary>
        static void CloseWhileReceiving()
        {
            Main main = Start(Environment.GetEnvironmentVariable("BESTSINGER_FOLDER"));
            Dialogs(() => Click(main, "mniSongUpdate_Click"), f =>
            {
                Click(f, "btnUpdate_Click");
                WaitFor(() => Get<Button>(f, "btnSongUpdateExit").Visible);
                // The cancel menu closes the update window while the download is still running.
                Click(f, "mniCancel_Click");
            });
            // Two seconds give the worker time to notice the stop. Only then is the main window
            // used again, and only if it is still open.
            DateTime end = DateTime.Now.AddSeconds(2);
            WaitFor(() => DateTime.Now > end);
            if (!main.IsDisposed)
                Click(main, "mniCAlbumAdd_Click");
        }
    }
}
