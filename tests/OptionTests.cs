/*
 * Checks the option window's saved settings and the song update window's file jobs against the
 * database. The tests cover settings that are saved and then read back at the next start, clearing
 * the downloaded tables, exporting to and restoring from song.asd, and a song.asd that cannot be
 * read. Config reads one config value by its code. Downloaded inserts song_tj or song_ky rows
 * straight into the database.
 */
using System.IO;
using System.Linq;
using System.Windows.Forms;
using Xunit;
using static BestSinger.Tests.App;

namespace BestSinger.Tests
{
    public class OptionTests
    {
        static string Config(string code)
        {
            return Scalar("SELECT value FROM config WHERE code = '" + code + "'");
        }

        static void Downloaded(params string[] songs)
        {
            foreach (string song in songs)
            {
                // Each entry is corp|title|singer|num|type|lyric, and string.Format takes the six
                // parts as its arguments. For example, 'tj|노래|가수|1|발라드|가사' inserts into song_tj
                // with num 1 left unquoted as a number.
                string[] v = song.Split('|');
                Rows(string.Format("INSERT INTO song_{0}(title, singer, num, type, lyric) VALUES('{1}', '{2}', {3}, '{4}', '{5}')", v));
            }
        }

        [Fact]
        public void SavedSettingsAreReadBackAtTheNextStartAndSearchesFollowThem()
        {
            Main main = Start();
            string folder = Common.ProgramPath;
            bool saveOnAbout = true;
            Dialogs(() => Click(main, "mniOption_Click"), f =>
            {
                // Read before any change: the window opens on its first tab with saving turned
                // off.
                saveOnAbout = Get<MenuItem>(f, "mniSave").Enabled;
                Get<TabControl>(f, "tbcMain").SelectedIndex = 1;
                // Index 1 of the search type is stored as 'all' and index 2 of the online type as
                // 'site', as the config assertion below confirms.
                Get<ComboBox>(f, "cbbSettingSearchType").SelectedIndex = 1;
                Get<CheckBox>(f, "chkSearchAddTabMove").Checked = false;
                Get<CheckBox>(f, "chkSongNumNullView").Checked = true;
                Get<ComboBox>(f, "cbbSearchOnlineType").SelectedIndex = 2;
                Assert.True(Get<MenuItem>(f, "mniSave").Enabled);
                Click(f, "mniSave_Click");
            });
            Assert.False(saveOnAbout);
            Assert.Equal("all|N|Y|site", string.Join("|", Config("SongSearchType"), Config("SearchAddTabMove"), Config("SongNumNullView"), Config("SearchOnlineType")));

            // Blanking the static settings makes the next check prove that the restart read them
            // from the config table.
            Common.SongSearchType = Common.SearchAddTabMove = Common.SongNumNullView = Common.SearchOnlineType = "";
            main = Start(folder);
            Assert.Equal("all|N|Y|site", string.Join("|", Common.SongSearchType, Common.SearchAddTabMove, Common.SongNumNullView, Common.SearchOnlineType));
            int[] shown = null;
            Dialogs(() => Click(main, "mniOption_Click"), f =>
            {
                shown = new[] { Get<ComboBox>(f, "cbbSettingSearchType").SelectedIndex, Get<ComboBox>(f, "cbbSearchOnlineType").SelectedIndex };
                f.Close();
            });
            Assert.Equal(new[] { 1, 2 }, shown);

            // With the search type 'all', searching for 편지 finds a title that contains it in the
            // middle.
            Rows("INSERT INTO song(title, albumCode) VALUES('가을 편지', 1)");
            Text(main, "txtSongSearchText", "편지");
            Click(main, "btnSongSearch_Click");
            Assert.Equal("가을 편지", Rows(Get<ListView>(main, "lsvSongList")).Single()[1]);
        }

        [Fact]
        public void ClearingRemovesOnlyTheDownloadedSongs()
        {
            Main main = Start();
            Downloaded("tj|노래|가수|1|발라드|가사", "ky|노래|가수|2|발라드|가사");
            Rows("INSERT INTO song(title, tj, albumCode) VALUES('내 노래', 1, 1)");
            // A non-empty date set before clearing shows that clearing resets it to empty.
            Rows("UPDATE config SET value = '20240101000000' WHERE code = 'SongUpdateDate'");

            // Yes answers the confirmation and Ok the result message, which is the third recorded
            // dialog.
            var seen = Dialogs(() => Click(main, "mniSongUpdate_Click"), f => { Click(f, "btnSongClear_Click"); f.Close(); }, Yes, Ok);

            Assert.Equal("받아온 노래를 모두 삭제하였습니다. 관리용 노래는 해당되지 않습니다.", seen[2]);
            Assert.Equal("0|0", Scalar("SELECT count(*) FROM song_tj") + "|" + Scalar("SELECT count(*) FROM song_ky"));
            Assert.Equal("|0|0", string.Join("|", Config("SongUpdateDate"), Config("SongCountTJ"), Config("SongCountKY")));
            // The managed song table and the album are left as they were.
            Assert.Equal("내 노래", Scalar("SELECT title FROM song"));
            Assert.Equal(new[] { "내 앨범" }, Rows("SELECT title FROM album").Select(r => r[0]));
        }

        [Fact]
        public void ExportedSongsReplaceTheDownloadedOnesFromTheFile()
        {
            Main main = Start();
            Downloaded("tj|첫 노래|가수|100|발라드|가사 하나", "tj|둘째|가수2|101|댄스|", "ky|첫 노래|가수|900|발라드|가사 하나");
            Rows("UPDATE config SET value = '20240102030405' WHERE code = 'SongUpdateDate'");
            Common.SongUpdateDate = "20240102030405";
            string file = Path.Combine(Common.ProgramPath, "song.asd");
            bool hidden = false;

            var seen = Dialogs(() => Click(main, "mniSongUpdate_Click"), f =>
            {
                Button export = Get<Button>(f, "btnAllExport");
                TabControl tabs = Get<TabControl>(f, "tbcMain");
                hidden = !export.Visible;
                tabs.SelectedIndex = 0;
                // Three double-clicks on the logo, each followed by leaving and returning to the
                // first tab, make the export button visible on tab 2.
                for (int i = 0; i < 3; i++)
                {
                    Click(f, "pictureBox1_DoubleClick");
                    tabs.SelectedIndex = 1;
                    tabs.SelectedIndex = 0;
                }
                tabs.SelectedIndex = 2;
                Assert.True(export.Visible);
                Click(f, "btnAllExport_Click");

                // After the export, song_tj gets a different row so the restore can be told apart
                // from what was exported.
                Rows("DELETE FROM song_tj");
                Downloaded("tj|지워질 노래|가수|5|발라드|");
                Label date = Get<Label>(f, "lblUpdateDate");
                date.Text = "";
                Click(f, "btnUpdate_Click");
                // Waits until the label text starts with the prefix that the finished update
                // writes.
                WaitFor(() => date.Text.StartsWith("최근"));
                f.Close();
            }, Yes);

            Assert.True(hidden);
            Assert.Equal("업데이트 파일이 존재합니다. 파일을 이용하시겠습니까?", seen[1]);
            // The restore deletes song.asd, replaces the row added after the export with the two
            // exported TJ songs, and brings back the exported date and counts.
            Assert.False(File.Exists(file));
            Assert.Equal(new[] { "첫 노래|가수|100|발라드|가사 하나", "둘째|가수2|101|댄스|" }, Rows("SELECT title, singer, num, type, lyric FROM song_tj").Select(r => string.Join("|", r)));
            Assert.Equal("첫 노래|900", string.Join("|", Rows("SELECT title, num FROM song_ky").Single()));
            Assert.Equal("20240102030405|2|1", string.Join("|", Config("SongUpdateDate"), Config("SongCountTJ"), Config("SongCountKY")));
        }

        [Fact]
        public void ASongFileThatCannotBeReadIsReportedAndKept()
        {
            Main main = Start();
            string file = Path.Combine(Common.ProgramPath, "song.asd");
            // The first two lines are encrypted with the program's own key; the third is plain
            // text that does not decrypt.
            File.WriteAllLines(file, new[] { Common.EncryptString("count`2", Common.DBPasswordByte), Common.EncryptString("tj`노래`가수`1`발라드`가사", Common.DBPasswordByte), "깨진 줄" });

            var seen = Dialogs(() => Click(main, "mniSongUpdate_Click"), f =>
            {
                Label date = Get<Label>(f, "lblUpdateDate");
                date.Text = "?";
                Click(f, "btnUpdate_Click");
                WaitFor(() => date.Text != "?" && !Get<Timer>(f, "timer").Enabled);
                f.Close();
            }, Yes, Ok);

            Assert.Equal("업데이트 파일을 읽지 못했습니다. 다시 시도하시기 바랍니다.", seen[2]);
            // The file that failed to load is kept for another try, nothing is stored, and the
            // main window can still add an album.
            Assert.True(File.Exists(file));
            Assert.Equal("0", Scalar("SELECT count(*) FROM song_tj"));
            Click(main, "mniCAlbumAdd_Click");
            Assert.Equal("2", Scalar("SELECT count(*) FROM album"));
        }
    }
}
