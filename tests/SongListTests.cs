/*
 * Tests the main window's song list over the managed song table. The tests cover which company's
 * number is shown, the null-number setting, title and singer search, column sorting, reservation
 * marks and deletion. StartWithSongs adds a second album and three songs, then runs a search to
 * fill the list. One song has both numbers, one has only a TJ number and sits in album 2, and one
 * has only a KY number. Songs reads each row as 'number title', and Sorted orders rows by title so
 * the checks do not depend on the list's own order.
 */
using System.Drawing;
using System.Linq;
using System.Windows.Forms;
using Xunit;
using static BestSinger.Tests.App;

namespace BestSinger.Tests
{
    public class SongListTests
    {
        static Main StartWithSongs()
        {
            Main main = Start();
            Click(main, "mniCAlbumAdd_Click");
            Rows("INSERT INTO song(title, singer, tj, ky, albumCode) VALUES"
                + "('가을 편지', '김 가수', 100, 900, 1), ('봄 노래', '이가수', 200, NULL, 2), ('겨울', '박가수', NULL, 800, 1)");
            Click(main, "btnSongSearch_Click");
            return main;
        }

        static string[] Songs(Main main)
        {
            return Rows(Get<ListView>(main, "lsvSongList")).Select(r => r[0] + " " + r[1]).ToArray();
        }

        static string[] Sorted(Main main)
        {
            // The substring from the first space is the title with its leading space. For a row
            // with no number, such as ' 겨울', the index is 0, so the whole string is used.
            return Songs(main).OrderBy(s => s.Substring(s.IndexOf(' '))).ToArray();
        }

        static string[] Search(Main main, string type, string text)
        {
            Get<ComboBox>(main, "cbbSongSearchType").Text = type;
            Text(main, "txtSongSearchText", text);
            Click(main, "btnSongSearch_Click");
            return Sorted(main);
        }

        [Fact]
        public void TheListShowsAllSongsOrOneAlbumsWithTheChosenCompanysNumber()
        {
            Main main = StartWithSongs();
            // With TJ chosen, 겨울 is left out because it has no TJ number; with KY chosen, 봄 노래 is
            // left out for the same reason.
            Assert.Equal(new[] { "100 가을 편지", "200 봄 노래" }, Sorted(main));

            Get<ComboBox>(main, "cbbSongSearchCorp").SelectedIndex = 1;
            Assert.Equal(new[] { "900 가을 편지", "800 겨울" }, Sorted(main));

            Get<ComboBox>(main, "cbbSongSearchCorp").SelectedIndex = 0;
            // Album 새앨범 holds only 봄 노래, and the title label names the album.
            Pick(main, "lsvAlbumList", 0, "새앨범");
            Click(main, "lsvAlbumList_ItemActivate");
            Assert.Equal(new[] { "200 봄 노래" }, Songs(main));
            Assert.Equal("노래목록 - 새앨범", Get<Label>(main, "lblSongListTitle").Text);
        }

        [Fact]
        public void SongsWithoutANumberShowOnlyWhenTheSettingSaysSo()
        {
            Main main = StartWithSongs();
            Common.SongNumNullView = "Y";
            Click(main, "btnSongSearch_Click");
            // With the setting at Y, 겨울 is listed with an empty number.
            Assert.Equal(new[] { "100 가을 편지", " 겨울", "200 봄 노래" }, Sorted(main));
        }

        [Fact]
        public void SearchFindsByTitleOrSingerFromTheStartOrAnywhere()
        {
            Main main = StartWithSongs();
            // By default, a title search matches from the start and ignores spaces. 가을편 finds 가을
            // 편지, but 편지 finds nothing, and 김가 finds the singer 김 가수.
            Assert.Equal(new[] { "100 가을 편지" }, Search(main, "제목", "가을편"));
            Assert.Empty(Search(main, "제목", "편지"));
            Assert.Equal(new[] { "100 가을 편지" }, Search(main, "가수", "김가"));
            Assert.Equal("노래목록 - 검색(가수):김가", Get<Label>(main, "lblSongListTitle").Text);

            Common.SongSearchType = "all";
            Assert.Equal(new[] { "100 가을 편지" }, Search(main, "제목", "편지"));
            // With 'all', 가수 matches anywhere in a singer's name, but 박가수's song still stays out
            // because it has no TJ number.
            Assert.Equal(new[] { "100 가을 편지", "200 봄 노래" }, Search(main, "가수", "가수"));
        }

        [Fact]
        public void AColumnClickSortsAndASecondOneReverses()
        {
            Main main = StartWithSongs();
            Rows("INSERT INTO song(title, singer, tj, albumCode) VALUES('다른 노래', '가가수', 300, 1)");
            Click(main, "btnSongSearch_Click");
            Assert.Equal(new[] { "100 가을 편지", "300 다른 노래", "200 봄 노래" }, Songs(main));
            // Column 2 sorts by singer: 가가수, 김 가수, 이가수. A second click on it reverses that order,
            // a new search keeps the reversed order, and column 0 sorts by number.
            Call(main, "lsvSongList_ColumnClick", null, new ColumnClickEventArgs(2));
            Assert.Equal(new[] { "300 다른 노래", "100 가을 편지", "200 봄 노래" }, Songs(main));
            Call(main, "lsvSongList_ColumnClick", null, new ColumnClickEventArgs(2));
            Assert.Equal(new[] { "200 봄 노래", "100 가을 편지", "300 다른 노래" }, Songs(main));
            Click(main, "btnSongSearch_Click");
            Assert.Equal(new[] { "200 봄 노래", "100 가을 편지", "300 다른 노래" }, Songs(main));
            Call(main, "lsvSongList_ColumnClick", null, new ColumnClickEventArgs(0));
            Assert.Equal(new[] { "100 가을 편지", "200 봄 노래", "300 다른 노래" }, Songs(main));
        }

        [Fact]
        public void ReservedSongsAreMarkedUntilLeavingAndDeletedSongsGo()
        {
            Main main = StartWithSongs();
            Pick(main, "lsvSongList", 1, "가을 편지");
            Click(main, "mniSongReserve_Click");
            ListView list = Get<ListView>(main, "lsvSongList");
            // A reserved song moves below the others and gets a light blue background, and the
            // popup menu then offers to cancel the reservation.
            Assert.Equal(new[] { "200 봄 노래", "100 가을 편지" }, Songs(main));
            Assert.Equal(Color.LightBlue, list.Items[1].BackColor);
            Pick(main, "lsvSongList", 1, "가을 편지");
            Click(main, "cmnuSong_Popup");
            Assert.Equal("예약상태 취소", Get<MenuItem>(main, "mniSongReserve").Text);

            Click(main, "mniSongReserve_Click");
            Assert.Equal("N", Scalar("SELECT isReserve FROM song WHERE title = '가을 편지'"));

            Pick(main, "lsvSongList", 1, "봄 노래");
            Click(main, "mniSongReserve_Click");
            Pick(main, "lsvSongList", 1, "가을 편지");
            Click(main, "mniSongReserve_Click");
            Assert.Equal("2", Scalar("SELECT count(*) FROM song WHERE isReserve = 'Y'"));
            // Leaving clears every reservation in the database and every mark in the list.
            Click(main, "mniSongExit_Click");
            Assert.Equal("0", Scalar("SELECT count(*) FROM song WHERE isReserve = 'Y'"));
            Assert.All(list.Items.Cast<ListViewItem>(), i => Assert.NotEqual(Color.LightBlue, i.BackColor));

            Pick(main, "lsvSongList", 1, "봄 노래");
            Click(main, "mniCSongDelSong_Click");
            // Deleting 봄 노래 leaves two rows in the table, and only 가을 편지 has a TJ number to be
            // listed.
            Assert.Equal(new[] { "100 가을 편지" }, Songs(main));
            Assert.Equal("2", Scalar("SELECT count(*) FROM song"));
        }
    }
}
