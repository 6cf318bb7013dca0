/*
 * A modal dialog for one row of the song table. Open(main) shows it empty for a new song, and
 * Open(code, main) loads that song into it first. Closing it by any route except the cancel menu
 * item saves: a new song is inserted, an old one updated, and the calling Main form refreshes its
 * song list.
 */
using System;
using System.ComponentModel;
using System.Drawing;
using System.Windows.Forms;
using System.Data.SqlServerCe;
using Microsoft.WindowsCE.Forms;

namespace BestSinger
{
    /// <summary>
    /// Every way out of this dialog runs Song_Closed. The save field decides whether that handler
    /// writes the fields to the song table and refreshes Main's song list.
    /// </summary>
    public class Song : System.Windows.Forms.Form
    {
        private IContainer components = null;
        private MainMenu mainMenu;
        private MenuItem mniCancel;
        private MenuItem mniOk;
        private Label lblTitle;
        private TextBox txtTitle;
        private Label lblSinger;
        private TextBox txtSinger;
        private Label lblLyric;
        private TextBox txtLyric;
        private Label lblType;
        private TextBox txtType;
        private Label lblTJ;
        private TextBox txtTJ;
        private Label lblKY;
        private TextBox txtKY;
        private Label lblAlbum;
        private ComboBox cbbAlbum;
        private Label lblMemo;
        private TextBox txtMemo;
        private InputPanel inputPanel;

        protected override void Dispose(bool disposing)
        {
            if (disposing)
            {
                if (components != null)
                    components.Dispose();
            }
            base.Dispose(disposing);
        }

        #region Windows Form Designer generated code
        /// <summary>
        /// Lays the eight label and field pairs out as rows 46 pixels apart: row i puts its label
        /// at y = 14 + 46i and its field at y = 8 + 46i. The memo box (i = 7) starts at 330 and,
        /// once grown to 150 high, ends at 480, inside the 536-high client area. TabIndex runs 1 to
        /// 8 in row order.
        /// </summary>
        private void InitializeComponent()
        {
            this.components = new Container();
            this.mainMenu = new MainMenu();
            this.mniCancel = new MenuItem();
            this.mniOk = new MenuItem();
            this.lblTitle = new Label();
            this.txtTitle = new TextBox();
            this.lblSinger = new Label();
            this.txtSinger = new TextBox();
            this.lblLyric = new Label();
            this.txtLyric = new TextBox();
            this.lblType = new Label();
            this.txtType = new TextBox();
            this.lblTJ = new Label();
            this.txtTJ = new TextBox();
            this.lblKY = new Label();
            this.txtKY = new TextBox();
            this.lblAlbum = new Label();
            this.cbbAlbum = new ComboBox();
            this.lblMemo = new Label();
            this.txtMemo = new TextBox();
            this.inputPanel = new InputPanel(this.components);
            this.SuspendLayout();
            // 
            // Main Menu
            // 
            this.mainMenu.MenuItems.Add(this.mniCancel);
            this.mainMenu.MenuItems.Add(this.mniOk);
            this.mniCancel.Text = "취소";
            this.mniCancel.Click += new EventHandler(mniCancel_Click);
            this.mniOk.Text = "저장";
            this.mniOk.Click += new EventHandler(mniOk_Click);
            // 
            // Labels and fields, one row each
            // 
            Label[] labels = { lblTitle, lblSinger, lblLyric, lblType, lblTJ, lblKY, lblAlbum, lblMemo };
            string[] texts = { "제목", "가수", "첫줄가사", "장르", "태진", "금영", "앨범", "메모" };
            Control[] fields = { txtTitle, txtSinger, txtLyric, txtType, txtTJ, txtKY, cbbAlbum, txtMemo };
            for (int i = 0; i < labels.Length; i++)
            {
                labels[i].Location = new Point(12, 14 + i * 46);
                labels[i].Size = new Size(110, 40);
                labels[i].Text = texts[i];
                fields[i].Anchor = ((AnchorStyles)((AnchorStyles.Top | AnchorStyles.Left) | AnchorStyles.Right));
                fields[i].Location = new Point(128, 8 + i * 46);
                fields[i].Size = new Size(340, 41);
                fields[i].TabIndex = i + 1;
                this.Controls.Add(fields[i]);
                this.Controls.Add(labels[i]);
            }
            this.cbbAlbum.DropDownStyle = ComboBoxStyle.DropDownList;
            this.txtMemo.Multiline = true;
            this.txtMemo.ScrollBars = ScrollBars.Vertical;
            this.txtMemo.Size = new Size(340, 150);
            // 
            // inputPanel
            // 
            this.inputPanel.Enabled = true;
            // 
            // Song
            // 
            this.AutoScaleDimensions = new SizeF(192F, 192F);
            this.AutoScaleMode = AutoScaleMode.Dpi;
            this.AutoScroll = true;
            this.ClientSize = new Size(480, 536);
            this.KeyPreview = true;
            this.Location = new Point(0, 52);
            this.Menu = this.mainMenu;
            this.Name = "Song";
            this.Text = "새노래";
            this.Closed += new EventHandler(Song_Closed);
            this.ResumeLayout(false);

        }
        #endregion

        /// <summary>
        /// Code of the song being edited; null for a new song, which is then inserted.
        /// </summary>
        private string code;

        /// <summary>
        /// Cleared only by the cancel menu item; Song_Closed saves while it is still true.
        /// </summary>
        private bool save = true;

        /// <summary>
        /// Save hands new rows to this form through InsertSong, and Song_Closed refreshes its list
        /// through LastSongList. Each Open sets it before ShowDialog, so it is never null once the
        /// dialog can close.
        /// </summary>
        private Main main;

        public Song()
        {
            InitializeComponent();
        }

        /// <summary>
        /// New song: the fields start empty and the first album is chosen.
        /// </summary>
        public void Open(Main main)
        {
            this.main = main;
            // Null matches no album code, so AlbumList falls back to the first album by title.
            AlbumList(null);
            // ShowDialog returns only after the dialog has closed, and by then Song_Closed has
            // already saved or skipped.
            ShowDialog();
        }

        /// <summary>
        /// Loads the song with this code, then shows the dialog.
        /// </summary>
        public void Open(int code, Main main)
        {
            this.main = main;

            SqlCeConnection con = new SqlCeConnection(Common.ConnectionString);
            con.Open();
            SqlCeCommand cmd = new SqlCeCommand();
            cmd.Connection = con;
            // The int code is formatted straight into the SQL, and TOP (1) limits the read to one
            // row.
            cmd.CommandText = string.Format("SELECT TOP (1) title, singer, lyric, type, tj, ky, memo, albumCode FROM song WHERE code = {0}", code);
            SqlCeDataReader dr = cmd.ExecuteReader();
            string albumCode = null;
            // At most one row comes back. If no song has this code, the loop never runs: this.code
            // stays null, the fields stay empty, and a later save inserts a new song instead of
            // updating one.
            while (dr.Read())
            {
                this.code = code.ToString();
                this.txtTitle.Text = dr["title"].ToString();
                this.txtSinger.Text = dr["singer"].ToString();
                this.txtLyric.Text = dr["lyric"].ToString();
                this.txtType.Text = dr["type"].ToString().Trim();
                this.txtTJ.Text = dr["tj"].ToString();
                this.txtKY.Text = dr["ky"].ToString();
                this.txtMemo.Text = dr["memo"].ToString();
                albumCode = dr["albumCode"].ToString();
            }
            // Close also ends the reader opened above, because the connection closes every reader
            // it handed out.
            con.Close();

            // The caption changes from 새노래 to the loaded title; it is empty for an unknown code.
            this.Text = this.txtTitle.Text;
            AlbumList(albumCode);

            ShowDialog();
        }

        /// <summary>
        /// Fills the album combo as Main fills its own, and chooses the song's album.
        /// </summary>
        private void AlbumList(string albumCode)
        {
            SqlCeConnection con = new SqlCeConnection(Common.ConnectionString);
            con.Open();
            SqlCeCommand cmd = new SqlCeCommand();
            cmd.Connection = con;
            cmd.CommandText = "SELECT * FROM album order by title";
            SqlCeDataReader dr = cmd.ExecuteReader();
            while (dr.Read())
            {
                // Each entry shows the album title and keeps its code as text, and Save reads that
                // code back from SelectedItem.
                ItemObject obj = new ItemObject { Text = dr["title"].ToString(), Value = dr["code"].ToString() };
                this.cbbAlbum.Items.Add(obj);
                // The comparison is on strings, and a null albumCode never matches, so a new song
                // gets no selection here.
                if (obj.Value.Equals(albumCode))
                    this.cbbAlbum.SelectedItem = obj;
            }
            dr.Close();
            con.Close();

            // If nothing matched (a new song, or an album code that is no longer in the table),
            // the first album by title is chosen. If there are no albums at all, nothing is
            // selected.
            if (this.cbbAlbum.SelectedIndex < 0 && this.cbbAlbum.Items.Count > 0)
                this.cbbAlbum.SelectedIndex = 0;
        }

        /// <summary>
        /// Writes the form into the song table inside one transaction, and both paths commit it
        /// once. The title is trimmed and must not be empty after trimming; the memo is kept
        /// exactly as typed.
        /// </summary>
        private void Save()
        {
            // An empty title is refused with a message and nothing is written.
            if (this.txtTitle.Text.Trim().Length > 0)
            {
                SqlCeConnection con = new SqlCeConnection(Common.ConnectionString);
                con.Open();
                SqlCeCommand cmd = new SqlCeCommand();
                cmd.Connection = con;
                SqlCeTransaction tran = con.BeginTransaction();
                cmd.Transaction = tran;

                string albumCode = ((ItemObject)this.cbbAlbum.SelectedItem).Value.ToString();
                // A null code means the dialog opened empty or for a code that was not found. The
                // row is then added through Main.InsertSong on this same command and transaction,
                // with TJ and KY passed as typed.
                if (this.code == null)
                {
                    main.InsertSong(cmd, this.txtTitle.Text.Trim(), this.txtSinger.Text.Trim(), this.txtLyric.Text.Trim(), this.txtType.Text.Trim(),
                        this.txtTJ.Text, this.txtKY.Text, this.txtMemo.Text, albumCode);
                }
                else
                {
                    // For an existing row the code is formatted into the WHERE clause and
                    // everything else is bound as parameters; TJ and KY go through
                    // Main.NumberValue first.
                    cmd.CommandText = string.Format("UPDATE song SET title = @title, singer = @singer, lyric = @lyric, type = @type, tj = @tj, ky = @ky, memo = @memo, albumCode = @albumCode WHERE code = {0}", this.code);
                    cmd.Parameters.AddWithValue("@title", this.txtTitle.Text.Trim());
                    cmd.Parameters.AddWithValue("@singer", this.txtSinger.Text.Trim());
                    cmd.Parameters.AddWithValue("@lyric", this.txtLyric.Text.Trim());
                    cmd.Parameters.AddWithValue("@type", this.txtType.Text.Trim());
                    cmd.Parameters.AddWithValue("@tj", Main.NumberValue(this.txtTJ.Text));
                    cmd.Parameters.AddWithValue("@ky", Main.NumberValue(this.txtKY.Text));
                    cmd.Parameters.AddWithValue("@memo", this.txtMemo.Text);
                    cmd.Parameters.AddWithValue("@albumCode", albumCode);
                    cmd.ExecuteNonQuery();
                }
                // Commit makes the insert or the update persist; both branches share this step.
                tran.Commit();
                con.Close();
            }
            else
            {
                // This message box appears while the dialog is closing, and the dialog still
                // closes afterwards with nothing written.
                MessageBox.Show("제목을 입력해주셔야 합니다.", "저장 실패");
            }
        }

        private void mniCancel_Click(object sender, EventArgs e)
        {
            // Clearing save before Close is what stops Song_Closed from writing, and this is the
            // only place that clears it.
            save = false;
            this.Close();
        }

        private void mniOk_Click(object sender, EventArgs e)
        {
            // The save itself happens in Song_Closed, because save is still true here.
            this.Close();
        }

        /// <summary>
        /// Runs on every close, including closes made by neither menu item. Main's song list is
        /// refreshed even when Save refused an empty title.
        /// </summary>
        private void Song_Closed(object sender, System.EventArgs e)
        {
            if (save)
            {
                Save();
                main.LastSongList();
            }
        }
    }
}
