/*
 * Tests the song edit window, opened both for a new song and for an existing one. Fill types the
 * fields, always with the singer 가수, and picks the album whose item text matches. Song reads back
 * the single stored song joined to its album title.
 */
using System.Linq;
using System.Windows.Forms;
using Xunit;
using static BestSinger.Tests.App;

namespace BestSinger.Tests
{
    public class SongTests
    {
        static void Fill(Form f, string title, string tj, string ky, string memo, string album)
        {
            Text(f, "txtTitle", title);
            Text(f, "txtSinger", "가수");
            Text(f, "txtTJ", tj);
            Text(f, "txtKY", ky);
            Text(f, "txtMemo", memo);
            ComboBox albums = Get<ComboBox>(f, "cbbAlbum");
            // First throws if no album item has that text, which fails the test at once.
            albums.SelectedItem = albums.Items.Cast<ItemObject>().First(i => i.Text == album);
        }

        static string Song()
        {
            return string.Join("|", Rows("SELECT s.title, s.singer, s.tj, s.ky, s.memo, a.title FROM song s JOIN album a ON a.code = s.albumCode").Single());
        }

        [Fact]
        public void ANewSongIsSavedAndAnEditChangesItAndMovesItsAlbum()
        {
            Main main = Start();
            Click(main, "mniCAlbumAdd_Click");
            Dialogs(() => Click(main, "mniNew_Click"), f => { Fill(f, "새 노래", "321", "654", "첫줄\r\n둘째줄", "내 앨범"); Click(f, "mniOk_Click"); });
            Assert.Equal("새 노래|가수|321|654|첫줄\r\n둘째줄|내 앨범", Song());
            Assert.Equal("321", Rows(Get<ListView>(main, "lsvSongList")).Single(r => r[1] == "새 노래")[0]);

            Pick(main, "lsvSongList", 1, "새 노래");
            string loaded = null;
            Dialogs(() => Click(main, "mniCSongEdit_Click"), f =>
            {
                // The edit window loads the stored memo with its line break, along with the song's
                // current album.
                loaded = Get<TextBox>(f, "txtMemo").Text + "|" + Get<ComboBox>(f, "cbbAlbum").Text;
                Fill(f, "고친 노래", "999", "", "첫줄\r\n둘째줄", "새앨범");
                Click(f, "mniOk_Click");
            });
            Assert.Equal("첫줄\r\n둘째줄|내 앨범", loaded);
            // An empty KY box stores no number, which reads back as an empty field, and the song
            // moves to 새앨범.
            Assert.Equal("고친 노래|가수|999||첫줄\r\n둘째줄|새앨범", Song());
            Assert.Equal("999", Rows(Get<ListView>(main, "lsvSongList")).Single(r => r[1] == "고친 노래")[0]);
        }

        [Fact]
        public void AnEmptyTitleIsRefusedAndCancelWritesNothing()
        {
            Main main = Start();
            // A blank title is refused with the message recorded second. Cancel closes the window
            // without saving, so the table stays empty.
            var seen = Dialogs(() => Click(main, "mniNew_Click"), f => { Fill(f, " ", "1", "2", "", "내 앨범"); Click(f, "mniOk_Click"); }, Ok);
            Assert.Equal("제목을 입력해주셔야 합니다.", seen[1]);
            Dialogs(() => Click(main, "mniNew_Click"), f => { Fill(f, "취소할 노래", "1", "2", "", "내 앨범"); Click(f, "mniCancel_Click"); });
            Assert.Equal("0", Scalar("SELECT count(*) FROM song"));
        }
    }
}
