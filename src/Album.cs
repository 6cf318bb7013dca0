/*
 * A modal dialog that renames one album row. Open loads the title for the given code into the text
 * box and shows the dialog. Closing it by any route except the cancel menu item writes the edited
 * title back and asks the calling Main form to reload its album list. ItemObject pairs display
 * text with a value for list controls.
 */
using System;
using System.ComponentModel;
using System.Drawing;
using System.Windows.Forms;
using System.Data.SqlServerCe;
using Microsoft.WindowsCE.Forms;

namespace BestSinger
{
    public class Album : System.Windows.Forms.Form
    {
        private IContainer components = null;
        private MainMenu mainMenu;
        private Label label1;
        private TextBox txtTitle;
        private MenuItem mniCancel;
        private MenuItem mniOk;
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
        private void InitializeComponent()
        {
            this.components = new Container();
            this.mainMenu = new MainMenu();
            this.mniCancel = new MenuItem();
            this.mniOk = new MenuItem();
            this.label1 = new Label();
            this.txtTitle = new TextBox();
            this.inputPanel = new InputPanel(this.components);
            this.SuspendLayout();
            // 
            // Main Menu
            // 
            this.mainMenu.MenuItems.Add(this.mniCancel);
            this.mainMenu.MenuItems.Add(this.mniOk);
            this.mniCancel.Text = "취소";
            this.mniCancel.Click +=new EventHandler(mniCancel_Click);
            this.mniOk.Text = "변경";
            this.mniOk.Click +=new EventHandler(mniOk_Click);
            // 
            // label1
            // 
            this.label1.Anchor = ((AnchorStyles)((AnchorStyles.Top | AnchorStyles.Left) | AnchorStyles.Right));
            this.label1.Location = new Point(12, 16);
            this.label1.Name = "label1";
            this.label1.Size = new Size(456, 62);
            this.label1.Text = "해당 그룹명을 변경하고 싶은 이름으로 입력하시고 수정을 누르세요.";
            // 
            // txtTitle
            // 
            this.txtTitle.Location = new Point(12, 84);
            this.txtTitle.Name = "txtTitle";
            this.txtTitle.Size = new Size(456, 41);
            this.txtTitle.TabIndex = 1;
            // 
            // inputPanel
            // 
            this.inputPanel.Enabled = true;
            // 
            // Album
            // 
            this.AutoScaleDimensions = new SizeF(192F, 192F);
            this.AutoScaleMode = AutoScaleMode.Dpi;
            this.AutoScroll = true;
            this.ClientSize = new Size(480, 536);
            this.Controls.Add(this.txtTitle);
            this.Controls.Add(this.label1);
            this.KeyPreview = true;
            this.Location = new Point(0, 52);
            this.Menu = this.mainMenu;
            this.Name = "Album";
            this.Text = "그룹명 수정";
            this.Closed += new EventHandler(Album_Closed);
            this.ResumeLayout(false);

        }
        #endregion

        /// <summary>
        /// Code of the album being edited, kept as text for the UPDATE; it stays null if Open finds
        /// no row.
        /// </summary>
        private string code;

        /// <summary>
        /// Cleared only by the cancel menu item; Album_Closed saves while it is still true, so
        /// closing by any other means also saves.
        /// </summary>
        private bool save = true;

        /// <summary>
        /// The form whose AlbumList is called after a save to refresh the main list.
        /// </summary>
        private Main main;

        public Album()
        {
            InitializeComponent();
        }

        /// <summary>
        /// Returns only after the dialog closes, because ShowDialog is the last step; the caption
        /// shows the current title.
        /// </summary>
        public void Open(int code, Main main)
        {
            this.main = main;

            SqlCeConnection con = new SqlCeConnection(Common.ConnectionString);
            con.Open();
            SqlCeCommand cmd = new SqlCeCommand();
            cmd.Connection = con;
            cmd.CommandText = string.Format("SELECT TOP (1) code, title FROM album WHERE code = {0}", code);
            SqlCeDataReader dr = cmd.ExecuteReader();
            while (dr.Read())
            {
                this.code = code.ToString();
                this.txtTitle.Text = dr["title"].ToString();
            }
            con.Close();

            this.Text = this.txtTitle.Text;

            ShowDialog();
        }

        private void Save()
        {
            // Open found no row for the code, so there is nothing to rename.
            if (this.code == null)
            {
                return;
            }

            // An empty title is refused with a message and nothing is written; the dialog is
            // already closing, so the user has to reopen it to retry.
            if (this.txtTitle.Text.Length > 0)
            {
                SqlCeConnection con = new SqlCeConnection(Common.ConnectionString);
                con.Open();
                SqlCeCommand cmd = new SqlCeCommand();
                cmd.Connection = con;
                SqlCeTransaction tran = con.BeginTransaction();
                cmd.Transaction = tran;

                cmd.CommandText = string.Format("UPDATE album SET title = @title WHERE code = {0}", this.code);
                // The title is passed as a parameter, so quotes in the name need no escaping.
                cmd.Parameters.AddWithValue("@title", this.txtTitle.Text);
                cmd.ExecuteNonQuery();
                tran.Commit();
                con.Close();
            }
            else
            {
                MessageBox.Show("이름을 입력해주셔야 합니다.", "수정 실패");
            }
        }

        private void mniCancel_Click(object sender, EventArgs e)
        {
            save = false;
            this.Close();
        }

        private void mniOk_Click(object sender, EventArgs e)
        {
            // The save itself happens in Album_Closed, because save is still true here.
            this.Close();
        }

        private void Album_Closed(object sender, System.EventArgs e)
        {
            if (save)
            {
                Save();
                // AlbumList runs after every close that is not a cancel, even when Save refused an
                // empty title.
                main.AlbumList();
            }
        }
    }

    public class ItemObject
    {
        public string Text { get; set; }
        public object Value { get; set; }
        /// <summary>
        /// ToString returns Text, so a list control holding ItemObject entries shows Text while
        /// Value carries the data.
        /// </summary>
        public override string ToString() { return Text; }
    }
}
