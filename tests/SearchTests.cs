/*
 * Tests the search over downloaded songs in song_tj and song_ky: paging, searching by title,
 * singer and number, and saving a found song into an album. Find sets the company, type and text,
 * clicks search and returns the number column of the results.
 */
using System.Linq;
using System.Windows.Forms;
using Xunit;
using static BestSinger.Tests.App;

namespace BestSinger.Tests
{
    public class SearchTests
    {
        static Main StartWithDownloadedSongs()
        {
            Main main = Start();
            // Adds 60 TJ rows numbered 1001 to 1060. Rows 50 to 52 all get the title 사랑 50, and
            // each singer is 가수 followed by i % 3, so 가수1 has 20 rows (i = 1, 4 ... 58).
            for (int i = 1; i <= 60; i++)
                Rows(string.Format("INSERT INTO song_tj(title, singer, num, type, lyric) VALUES('사랑 {0:D2}', '가수{1}', {2}, '발라드', '가사')", i >= 50 && i <= 52 ? 50 : i, i % 3, 1000 + i));
            Rows("INSERT INTO song_ky(title, singer, num, type, lyric) VALUES('사랑 01', '가수1', 7001, '발라드', '가사')");
            return main;
        }

        static string[] Find(Main main, string corp, string type, string text)
        {
            Get<ComboBox>(main, "cbbSearchSearchCorp").Text = corp;
            Get<ComboBox>(main, "cbbSearchSearchType").Text = type;
            Text(main, "txtSearchSearchText", text);
            Click(main, "btnSearchSearch_Click");
            return Rows(Get<ListView>(main, "lsvSearchSearchList")).Select(r => r[0]).ToArray();
        }

        [Fact]
        public void TheDeviceSearchFindsByTitleSingerAndNumberFiftyAtATime()
        {
            Main main = StartWithDownloadedSongs();
            Button more = Get<Button>(main, "btnNewlist");

            string[] found = Find(main, "태진", "제목", "사랑");
            // The first page shows 49 rows. The more button then brings in the rest, all 60
            // numbers, and turns itself off.
            Assert.Equal(49, found.Length);
            Assert.True(more.Enabled);
            Click(main, "btnNewlist_Click");
            found = Rows(Get<ListView>(main, "lsvSearchSearchList")).Select(r => r[0]).ToArray();
            // All numbers have four digits, so string order matches numeric order.
            Assert.Equal(Enumerable.Range(1001, 60).Select(n => n.ToString()), found.OrderBy(n => n));
            Assert.False(more.Enabled);

            Assert.Equal(20, Find(main, "태진", "가수", "가수1").Length);
            Assert.Equal(new[] { "1007" }, Find(main, "태진", "번호", "1007"));
            // 금영 searches song_ky, whose only row is 7001.
            Assert.Equal(new[] { "7001" }, Find(main, "금영", "제목", "사랑"));
        }

        [Fact]
        public void SavingAFoundSongAddsItToTheAlbumAndAsksBeforeAddingItTwice()
        {
            Main main = StartWithDownloadedSongs();
            Find(main, "태진", "번호", "1007");
            Pick(main, "lsvSearchSearchList", 0, "1007");

            Click(main, "btnSearchAddSong_Click");
            // The song goes into album 1 with its TJ number and no KY number, and the main tab
            // stays on index 0.
            Assert.Equal("사랑 07|1007|", string.Join("|", Rows("SELECT title, tj, ky FROM song WHERE albumCode = 1").Single()));
            Assert.Equal(0, Get<TabControl>(main, "tbcMain").SelectedIndex);

            // Adding the same song a second time asks first: No adds nothing, and Yes adds a
            // duplicate.
            var seen = Dialogs(() => Click(main, "btnSearchAddSong_Click"), No);
            Assert.Equal(new[] { "해당 앨범에 등록된 노래입니다. 등록하시겠습니까?" }, seen);
            Assert.Single(Rows("SELECT code FROM song"));
            Dialogs(() => Click(main, "btnSearchAddSong_Click"), Yes);
            Assert.Equal(2, Rows("SELECT code FROM song").Count);
        }
    }
}
