/*
 * Drives the album list of a freshly started Main through its own menu and button handlers, then
 * checks both the list's first column and the rows on disk. Together the tests cover default names
 * for new albums, renaming and the refusal of an empty name, deleting with and without
 * confirmation, the rule that one album must remain, and saving an album to a file and loading it
 * back in both file formats.
 */
using System.IO;
using System.Linq;
using System.Windows.Forms;
using Xunit;
using static BestSinger.Tests.App;

namespace BestSinger.Tests
{
    public class AlbumTests
    {
        /// <summary>
        /// Returns the first column of each row, in the list's order.
        /// </summary>
        static string[] Albums(Main main)
        {
            return Rows(Get<ListView>(main, "lsvAlbumList")).Select(r => r[0]).ToArray();
        }

        [Fact]
        public void NewAlbumsAreNumberedAndRenamedButNeverEmpty()
        {
            Main main = Start();
            Click(main, "mniCAlbumAdd_Click");
            Click(main, "mniCAlbumAdd_Click");
            // A new data file starts with the album 내 앨범; albums added after it are named 새앨범,
            // then 새앨범2.
            Assert.Equal(new[] { "내 앨범", "새앨범", "새앨범2" }, Albums(main));

            Pick(main, "lsvAlbumList", 0, "새앨범2");
            var seen = Dialogs(() => Click(main, "mniCAlbumEdit_Click"), f => { Text(f, "txtTitle", "트로트"); Click(f, "mniOk_Click"); });
            // The edit form's caption shows the album's current name.
            Assert.Equal(new[] { "새앨범2" }, seen);
            Assert.Equal(new[] { "내 앨범", "새앨범", "트로트" }, Albums(main));

            Pick(main, "lsvAlbumList", 0, "트로트");
            // An empty name brings up a message box, which is answered Ok, and the old name is
            // kept.
            seen = Dialogs(() => Click(main, "mniCAlbumEdit_Click"), f => { Text(f, "txtTitle", ""); Click(f, "mniOk_Click"); }, Ok);
            Assert.Equal(new[] { "트로트", "이름을 입력해주셔야 합니다." }, seen);
            Assert.Equal(new[] { "내 앨범", "새앨범", "트로트" }, Albums(main));

            Pick(main, "lsvAlbumList", 0, "새앨범");
            // The album is deleted without the list knowing. The edit then saves nothing that
            // shows, and the refreshed list no longer includes the album.
            Rows("DELETE FROM album WHERE title = '새앨범'");
            Dialogs(() => Click(main, "mniCAlbumEdit_Click"), f => { Text(f, "txtTitle", "발라드"); Click(f, "mniOk_Click"); });
            Assert.Equal(new[] { "내 앨범", "트로트" }, Albums(main));
        }

        [Fact]
        public void DeletingAnAlbumTakesItsSongsAndTheLastOneStays()
        {
            Main main = Start();
            Click(main, "mniCAlbumAdd_Click");
            // One song in album 1 (내 앨범) and one in album 2 (새앨범) show that a deletion takes only
            // the deleted album's songs.
            Rows("INSERT INTO song(title, tj, albumCode) VALUES('남을 노래', 1, 1), ('지울 노래', 2, 2)");

            Pick(main, "lsvAlbumList", 0, "새앨범");
            // Answering No to the confirmation keeps both albums.
            Dialogs(() => Click(main, "mniCAlbumDel_Click"), No);
            Assert.Equal(2, Albums(main).Length);

            Dialogs(() => Click(main, "mniCAlbumDel_Click"), Yes);
            Assert.Equal(new[] { "내 앨범" }, Albums(main));
            Assert.Equal(new[] { "남을 노래" }, Rows("SELECT title FROM song").Select(r => r[0]));

            Pick(main, "lsvAlbumList", 0, "내 앨범");
            // When only one album is left, deleting it is refused with a message.
            var seen = Dialogs(() => Click(main, "mniCAlbumDel_Click"), Ok);
            Assert.Equal(new[] { "앨범이 하나는 남아있어야 합니다." }, seen);
            Assert.Equal(new[] { "내 앨범" }, Albums(main));
        }

        [Fact]
        public void AnAlbumSavedToAFileLoadsBackAsANewAlbum()
        {
            Main main = Start();
            Rows("INSERT INTO song(title, singer, lyric, type, tj, ky, memo, albumCode) VALUES"
                + "('하나', '가수A', '첫 가사', '발라드', 100, 200, '첫줄\r\n둘째줄', 1), ('둘', '가수B', '', '', NULL, 300, '', 1)");
            string file = Path.Combine(Common.ProgramPath, "mine.bsf");

            Pick(main, "lsvAlbumList", 0, "내 앨범");
            Dialogs(() => Click(main, "btnAlbumSave_Click"), Choose(Get<SaveFileDialog>(main, "saveAlbumDialog"), file));
            // The song text must not appear in the file as written, because each record is
            // enciphered line by line.
            Assert.DoesNotContain("하나", File.ReadAllText(file));

            // Loading adds a new album, 내 앨범2 with code 2, instead of filling the existing one.
            Dialogs(() => Click(main, "btnAlbumLoad_Click"), Choose(Get<OpenFileDialog>(main, "openAlbumDialog"), file));

            Assert.Equal(new[] { "내 앨범", "내 앨범2" }, Albums(main));
            // The NULL tj of 둘 reads back as an empty field, and the memo's line break survives
            // the round trip.
            Assert.Equal(new[] { "하나|가수A|첫 가사|발라드|100|200|첫줄\r\n둘째줄", "둘|가수B||||300|" },
                Rows("SELECT title, singer, lyric, type, tj, ky, memo FROM song WHERE albumCode = 2 ORDER BY code").Select(r => string.Join("|", r)));
        }

        [Fact]
        public void AMssFileLoadsThroughTheSecondFilter()
        {
            Main main = Start();
            string file = Path.Combine(Common.ProgramPath, "old.mss");
            File.WriteAllLines(file, new[] { "1##미사 앨범", "2##제목##가수######1##123##456##첫줄//둘째줄", "2##번호없음##가수2############", "1##미사 앨범", "2##둘째 앨범 노래##가수3############" });
            OpenFileDialog dialog = Get<OpenFileDialog>(main, "openAlbumDialog");
            // Setting FilterIndex to 2 picks the second file type.
            dialog.FilterIndex = 2;

            Dialogs(() => Click(main, "btnAlbumLoad_Click"), Choose(dialog, file));

            Assert.Equal(new[] { "내 앨범", "미사 앨범" }, Albums(main).Take(2));
            // A line starting with 1## opens an album, and each line starting with 2## adds a song
            // to it. The // in the last field becomes a line break, and the lyric is expected to
            // read 첫줄.
            Assert.Equal(new[] { "제목|가수|첫줄|123|456|첫줄\r\n둘째줄", "번호없음|가수2||||" },
                Rows("SELECT title, singer, lyric, tj, ky, memo FROM song WHERE albumCode = 2 ORDER BY code").Select(r => string.Join("|", r)));
            // The repeated 1## line opens a further album, code 3, instead of reusing the first
            // one.
            Assert.Equal("둘째 앨범 노래", Scalar("SELECT title FROM song WHERE albumCode = 3"));
        }
    }
}
