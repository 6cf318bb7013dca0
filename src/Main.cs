/*
 * Main form of a song catalog app with three tabs: a local song list, albums that group songs, and
 * a search over either a device database or an online service. Each data action opens its own SQL
 * Server Compact connection from Common.ConnectionString, runs one query or a short transaction,
 * closes it, and then redraws through SongList, LastSongList or AlbumList. SongList records its
 * last album, catalog, search type, text and sort in fields, so deletes, reservation changes,
 * catalog changes and column clicks can replay the same view. Search rows carry seven columns,
 * which btnSearchAddSong_Click copies into the song table under the album picked in
 * cbbSearchAddAlbum. Albums can also be written to and read back from line-based files.
 */
using System;
using System.Drawing;
using System.ComponentModel;
using System.Windows.Forms;
using System.Data.SqlServerCe;
using System.Net;
using System.IO;
using System.Text;
using System.Text.RegularExpressions;

namespace BestSinger {
    public class Main: Form {
		/// <summary>
		/// Zero-based result page for the search tab. A new search resets it to 0 and the more
		/// button increments it; the online request sends it as its page number.
		/// </summary>
		private int page;
		/// <summary>
		/// Catalog code ("tj" or "ky") of the last search. It names the song_ table that the
		/// offline search reads and the number column that btnSearchAddSong_Click fills, so it
		/// reflects the catalog at search time, not the current combo box.
		/// </summary>
		private string net_corp;
		private System.ComponentModel.IContainer components;
		private System.Windows.Forms.MenuItem mniNew;
		private System.Windows.Forms.MenuItem menuItem2;
		private System.Windows.Forms.MenuItem mniOption;
		private System.Windows.Forms.MenuItem mniClose;
		private System.Windows.Forms.TabControl tbcMain;
		private System.Windows.Forms.TabPage tbpSongList;
		private System.Windows.Forms.TabPage tbpAlbumList;
		private System.Windows.Forms.Panel pnlAlbumTitleLine;
		private System.Windows.Forms.Label lblAlbumListTitle;
		private System.Windows.Forms.Panel pnlSongListTitleLine;
		private System.Windows.Forms.Label lblSongListTitle;
		private System.Windows.Forms.TabPage tbpSearch;
		private System.Windows.Forms.Label label1;
		private System.Windows.Forms.Button btnSearchSearch;
		private System.Windows.Forms.ComboBox cbbSearchSearchType;
		private System.Windows.Forms.TextBox txtSearchSearchText;
		private System.Windows.Forms.ComboBox cbbSearchAddAlbum;
		private System.Windows.Forms.Button btnSearchAddSong;
		private System.Windows.Forms.ListView lsvSearchSearchList;
		private System.Windows.Forms.ColumnHeader clhSearchListCorp1;
		private System.Windows.Forms.ComboBox cbbSearchSearchCorp;
		private System.Windows.Forms.ColumnHeader clhSearchListTitle;
		private System.Windows.Forms.ColumnHeader clhSearchListSinger;
		private System.Windows.Forms.ColumnHeader clhSearchListType;
		private System.Windows.Forms.ColumnHeader clhSearchListLyric;
		private System.Windows.Forms.ColumnHeader clhSearchListCorp2;
		private System.Windows.Forms.ColumnHeader clhSearchListMemo;
		private System.Windows.Forms.ComboBox cbbSongSearchCorp;
		private System.Windows.Forms.ListView lsvSongList;
		private System.Windows.Forms.ColumnHeader clhSongListCorp;
		private System.Windows.Forms.ColumnHeader clhSongListTitle;
		private System.Windows.Forms.ColumnHeader clhSongListSinger;
		private System.Windows.Forms.ColumnHeader clhSongListLyric;
		private System.Windows.Forms.TextBox txtSongSearchText;
		private System.Windows.Forms.Button btnSongSearch;
		private System.Windows.Forms.ComboBox cbbSongSearchType;
		private System.Windows.Forms.ListView lsvAlbumList;
		private System.Windows.Forms.ColumnHeader columnHeader1;
		private System.Windows.Forms.ContextMenu cmnuSong;
		private System.Windows.Forms.MenuItem mniCSongDel;
		private System.Windows.Forms.ContextMenu cmnuSearch;
		private System.Windows.Forms.MenuItem mniCSearchAdd;
		private System.Windows.Forms.MenuItem mniCSongEdit;
		private System.Windows.Forms.MenuItem mniCSongAdd;
		private System.Windows.Forms.MenuItem menuItem5;
		private System.Windows.Forms.ContextMenu cmnuAlbum;
		private System.Windows.Forms.MenuItem mniCAlbumAdd;
		private System.Windows.Forms.MenuItem menuItem3;
		private System.Windows.Forms.MenuItem mniCAlbumEdit;
		private System.Windows.Forms.MenuItem mniCAlbumDel;
		private System.Windows.Forms.Button btnNewlist;
		private System.Windows.Forms.MenuItem mniSongUpdate;
		private System.Windows.Forms.MenuItem menuItem1;
		private System.Windows.Forms.ComboBox cbbSearchOnoff;
		private System.Windows.Forms.Button btnAlbumLoad;
		private System.Windows.Forms.Button btnAlbumSave;
		private System.Windows.Forms.SaveFileDialog saveAlbumDialog;
		private System.Windows.Forms.OpenFileDialog openAlbumDialog;
		private System.Windows.Forms.MenuItem menuItem4;
		private System.Windows.Forms.MenuItem mniSongReserve;
		private System.Windows.Forms.MenuItem mniSongExit;
		private System.Windows.Forms.TextBox txtSearchSongMemo;
		/// <summary>
		/// Arguments of the last SongList call (album code, catalog text, search type, search
		/// text), replayed by LastSongList, the column sort and the catalog combo box.
		/// </summary>
		private string last_album = "";
		private string last_corpstr = "";
		private string last_typestr = "";
		private string last_txt = "";
		/// <summary>
		/// Current sort column and direction. last_order_asc is "" for ascending or "desc", and
		/// lsvSongList_ColumnClick flips it only when the already sorted column is clicked again.
		/// </summary>
		private string last_order = "title";
		private string last_order_asc = "";
		/// <summary>
		/// Title of the last offline search row kept on the page. The next page asks for titles at
		/// or above it, and a first-page search clears it.
		/// </summary>
		private string strLastValue = "";

        /// <summary>
        /// InitializeComponent must run first because InitializeSetting writes to the controls it
        /// creates.
        /// </summary>
        public Main() {
            //
            // Required for Windows Form Designer support
            //
            InitializeComponent();
			InitializeSetting();
		}

		private void InitializeSetting() {
			this.Text = Common.ProgramsTitle;
			StartUp.Start();
			// Fills the album list and the search tab's target-album combo box.
			AlbumList();

			// Moving the index from -1 to 0 raises cbbSongSearchCorp_SelectedIndexChanged, which
			// loads the full song list for the first catalog choice.
			cbbSongSearchCorp.SelectedIndex = 0;
			cbbSongSearchType.SelectedIndex = 0;

			cbbSearchSearchCorp.SelectedIndex = 0;
			cbbSearchSearchType.SelectedIndex = 0;
			// This raises cbbSearchOnoff_SelectedIndexChanged, which adds the number search type
			// that the designer leaves out, because the device source is the default.
			cbbSearchOnoff.SelectedIndex = 0;
		}

		private void mniClose_Click(object sender, System.EventArgs e) {
            Dispose();
		}

		/// <summary>
		/// Starts a fresh search. Page 0 clears the results, and the add button waits for a new
		/// selection.
		/// </summary>
		private void btnSearchSearch_Click(object sender, System.EventArgs e) {
			btnSearchAddSong.Enabled = false;
			page = 0;
			OnlineList(0);
		}

		private void btnNewlist_Click(object sender, System.EventArgs e) {
			// Pre-increments so the following page is fetched and appended to the current results.
			OnlineList(++page);
		}

		/// <summary>
		/// Runs one page of the search-tab query, either from the online service (cbbSearchOnoff
		/// index 1) or from the local song_tj or song_ky table. Both paths fill the same seven
		/// columns: number in the chosen catalog, title, singer, first lyric line, type, other
		/// catalog number, memo. Empty search text only shows a warning.
		/// </summary>
		private void OnlineList(int page) {
			if( txtSearchSearchText.Text.Length == 0)
			{
				MessageBox.Show("검색할 내용을 적어주셔야 합니다.", "검색 경고");
				return;
			}

			btnSearchSearch.Enabled = false;
			// Only a first page clears the list and the offline paging key; later pages add to
			// what is shown.
			if(page == 0) {
				lsvSearchSearchList.Items.Clear();
				strLastValue = "";
			}
			// The first catalog choice maps to "tj" and any other to "ky". The two header captions
			// swap so that they match which catalog's number lands in column 0.
			if (cbbSearchSearchCorp.Text == "태진") {
				net_corp = "tj";
				clhSearchListCorp1.Text = "태진";
				clhSearchListCorp2.Text = "금영";
			} else {
				net_corp = "ky";
				clhSearchListCorp1.Text = "금영";
				clhSearchListCorp2.Text = "태진";
			}

			// Falls back to title search when the combo text matches none of the three labels.
			string type = "title";
			if( cbbSearchSearchType.Text == "제목") {
				type = "title";
			} else if( cbbSearchSearchType.Text == "가수") {
				type = "singer";
			} else if( cbbSearchSearchType.Text == "번호") {
				type = "num";
			}

            // When Common.SongSearchType is "all", the pattern gets a leading %, so the text may
            // match anywhere; otherwise it must match at the start. For example, "ab c" gives
            // "%abc%" or "abc%". The same flag is sent to the server.
            string slike = "";
            if (Common.SongSearchType == "all") 
            {
                slike = "%";
            }

			// Stays disabled until a page shows that more rows may follow.
			btnNewlist.Enabled = false;

			if(cbbSearchOnoff.SelectedIndex == 1) {
				WebResponse response = null;
                StreamReader reader = null;
                string uri = "";
				WebRequest request = null;
				try {
                    // The query string carries catalog, search type, escaped text, page and match
                    // mode. The path segment comes from Common.WebDataBuildNumber.
                    uri = String.Format("http://sing.brarivel.co.kr/msong/ver/searchlist/{0}.php?corp={1}&type={2}&txt={3}&page={4}&slike={5}&otype={6}", Common.WebDataBuildNumber("searchlist"),
                                net_corp, type, Uri.EscapeDataString(txtSearchSearchText.Text), page.ToString(), slike, Common.SearchOnlineType);

					request = WebRequest.Create(uri);
					request.Method = "POST";
					request.ContentType = "text/plain; charset=utf-8";

					response = request.GetResponse();
					reader = new StreamReader(response.GetResponseStream(), Encoding.UTF8);

                    string line = null;
					ListViewItem item = null;
					// Each response line is one row with its fields joined by "##". A line reading
					// "end" marks the last page.
					while ((line = reader.ReadLine()) != null) {
						if (line == "end")
							break;

						string[] slist = Regex.Split(line, "##");
						item = new ListViewItem(slist);
						lsvSearchSearchList.Items.Add(item);
					}
					// If the stream ran out without "end", the server may hold more rows, so the
					// more button is turned on.
					if (line != "end")
						btnNewlist.Enabled = true;
				} catch(Exception) {
					MessageBox.Show("인터넷이 가능한 상태여야 합니다. 싱크상태에서도 가능합니다.", "실패");					
				} finally {
					if (reader != null) 
						reader.Close();
					if (response != null)
						response.Close();
					if (request != null) {
						request.Abort();
						request = null;
					}
				}
			// 베싱 목록
			} else {
				// Offline path: pages through the local catalog table by title instead of by page
				// number.
				SqlCeConnection cn = new SqlCeConnection(Common.ConnectionString);
				cn.Open();
				SqlCeCommand cmd = new SqlCeCommand();
				cmd.Connection = cn;

				int cnt = 0;
				int j = 0;
				int limit = 50;
				string condition = "";
				// A number search matches the trimmed text exactly and takes one row; text
				// searches fetch 50 rows at a time, ordered by title.
				if (type == "num") {
					condition = "num = @num";
					cmd.Parameters.AddWithValue("@num", txtSearchSearchText.Text.Trim());
					limit = 1;
				} else {
					// Spaces are stripped from both the column and the text, so "a b" and "ab"
					// match alike. title >= @last resumes from the previous page's last title.
					condition = String.Format("title >= @last AND REPLACE({0}, ' ', '') like @pattern", type);
					cmd.Parameters.AddWithValue("@last", strLastValue);
					cmd.Parameters.AddWithValue("@pattern", slike + txtSearchSearchText.Text.Replace(" ", "") + "%");
				}
				cmd.CommandText = String.Format("SELECT TOP ({0}) code, title, singer, num, lyric, type FROM song_{1} WHERE {2} order by title", 
					limit, net_corp, condition);
				SqlCeDataReader dr = cmd.ExecuteReader();
				ListViewItem item = null;
				while(dr.Read()) {
                    // Offline rows leave the other-catalog number and the memo empty, so columns 5
                    // and 6 are blank.
                    string[] column = { dr["num"].ToString(), dr["title"].ToString(), dr["singer"].ToString(), dr["lyric"].ToString(), dr["type"].ToString(), "", "" };
					item = new ListViewItem(column);
					lsvSearchSearchList.Items.Add(item);
					cnt++;
					// j counts how many rows after the first one share the latest title, and
					// strLastValue becomes the title where the current run of equal titles began.
					if(dr["title"].ToString() == strLastValue) {
						j++;
						continue;
					} else {
						j = 0;
						strLastValue = dr["title"].ToString();
					}
				}
				dr.Close();
				cn.Close();

				if (lsvSearchSearchList.Items.Count != 0 && page == 0)
				    lsvSearchSearchList.Items[0].Selected = true;

				// Fewer than 50 rows means the table is exhausted. A number search, limited to TOP
				// 1, always lands here.
				if (cnt < 50) { // TOP 값 50보다 적으면
					btnNewlist.Enabled = false;
				} else {
					// The next page starts at title >= strLastValue, so the trailing run of j+1
					// rows with that title is removed here and fetched again next time, and no row
					// appears twice. For example, 50 rows ending in three "X" rows give j = 2;
					// those three are dropped, and the next page begins with them.
					if (lsvSearchSearchList.Items.Count > 0) {
						for(int i=0; i<=j; i++)
							lsvSearchSearchList.Items.RemoveAt(lsvSearchSearchList.Items.Count-1);
					}
					btnNewlist.Enabled = true;
					// Scrolls to the first row this page added. After removal the page contributed
					// cnt-j-1 rows, so with 47 rows shown on page 0 the index is 47 - (50-2-1) =
					// 0.
					lsvSearchSearchList.EnsureVisible(lsvSearchSearchList.Items.Count - (cnt-j-1));
				}
			}
			// Re-enabled after either path, including after a failed online request.
			btnSearchSearch.Enabled = true;
		}

		private void mniOption_Click(object sender, System.EventArgs e) {
			Option opt = new Option();
			opt.Open();
		}

		private void txtSearchSearchText_KeyDown(object sender, System.Windows.Forms.KeyEventArgs e) {
			// Enter in the search box runs the same search as the button.
			if( e.KeyCode == Keys.Return )
				btnSearchSearch_Click(sender, e);
			Invalidate();
		}

		private void btnSongSearch_Click(object sender, System.EventArgs e) {
			SongList(cbbSongSearchCorp.Text, cbbSongSearchType.Text, txtSongSearchText.Text);
		}

		/// <summary>
		/// Shows one album, keeping the current catalog and sort and clearing any text search.
		/// </summary>
		private void SongList(string album) {
			SongList(album, cbbSongSearchCorp.Text, "", "", last_order);
		}

		/// <summary>
		/// Text search over every album.
		/// </summary>
		private void SongList(string corpstr, string typestr, string txt) {
			SongList("", corpstr, typestr, txt, last_order);
		}

		private void SongList(string album, string corpstr, string typestr, string txt) {
			SongList(album, corpstr, typestr, txt, last_order);
		}

		/// <summary>
		/// Rebuilds lsvSongList from the song table and stores every argument in the last_ fields
		/// so the view can be replayed.
		/// </summary>
		private void SongList(string album, string corpstr, string typestr, string txt, string order) {
			string desc = "";
			lsvSongList.Items.Clear();
			last_album = album;
			last_corpstr = corpstr;
			last_typestr = typestr;
			last_txt = txt;
			// The direction carries over only when the same column is requested again; a new
			// column starts ascending. lsvSongList_ColumnClick flips last_order_asc before
			// calling, so clicking the sorted column reverses it.
			if(last_order != order)
				desc = "";
			else
				desc = last_order_asc;
			last_order = order;
			last_order_asc = desc;

			SqlCeConnection cn = new SqlCeConnection(Common.ConnectionString);
			cn.Open();
			SqlCeCommand cmd = new SqlCeCommand();
			cmd.Connection = cn;

			string strWhere = "";
			string net = "";

			clhSongListCorp.Text = corpstr;
			if (corpstr == "태진") {
				net = "tj";
			} else {
				net = "ky";
			}

			// When Common.SongNumNullView is "N", songs with an empty number in the chosen
			// catalog's column are hidden.
			if (Common.SongNumNullView == "N")
				strWhere += String.Format(" and {0} <> ''", net);

			// The album code comes from the album list's second sub-item.
			if(album != "")
				strWhere += " and albumCode = " + album;

			string slike = "";
            if (Common.SongSearchType == "all")
            {
                slike = "%";
            }

			// A text filter applies only for the title and singer labels; any other label leaves
			// the list unfiltered.
			if(txt != "") {
				if(typestr == "제목") {
					strWhere += " and REPLACE(title, ' ', '') like @txt";
					cmd.Parameters.AddWithValue("@txt", slike + txt.Replace(" ", "") + "%");
				} else if(typestr == "가수") {
					strWhere += " and REPLACE(singer, ' ', '') like @txt";
					cmd.Parameters.AddWithValue("@txt", slike + txt.Replace(" ", "") + "%");
				}
			}

			// Every clause starts with " and ", so Substring(4) drops the leading " and" before
			// WHERE is prefixed.
			if(strWhere != "")
				strWhere = "WHERE " + strWhere.Substring(4, strWhere.Length-4);
			// Sorting by isReserve first groups rows by that flag ('N' before 'Y'), then by the
			// chosen column and direction.
			cmd.CommandText = String.Format("SELECT * FROM song {0} order by isReserve, {1} {2}", strWhere, order, desc);
			SqlCeDataReader dr = cmd.ExecuteReader();
			ListViewItem item = null;
			while(dr.Read()) {
                // The fifth sub-item holds the song code. The list has only four column headers,
                // and edit, delete and reserve read the code from SubItems[4].
                string[] column = { dr[net].ToString(), dr["title"].ToString(), dr["singer"].ToString(), dr["lyric"].ToString(), dr["code"].ToString() };
				item = new ListViewItem(column);
				lsvSongList.Items.Add(item);

				// Reserved rows are painted LightBlue, and that color is what mniSongReserve_Click
				// and cmnuSong_Popup read as the reservation state.
				if(dr["isReserve"].ToString() == "Y")
					lsvSongList.Items[lsvSongList.Items.Count-1].BackColor = Color.LightBlue;
			}
			dr.Close();
			// The tab caption shows the number of rows listed.
			tbpSongList.Text = String.Format("노래목록({0})", lsvSongList.Items.Count.ToString());
			// The heading shows the search text if there is one, otherwise the album's title,
			// otherwise the whole list.
			if(txt != "") {
				lblSongListTitle.Text = String.Format("노래목록 - 검색({0}):{1}", typestr, txt);
			} else if(album != "") {
				cmd.CommandText = String.Format("SELECT TOP(1) title FROM album WHERE code = {0}", album);
				dr = cmd.ExecuteReader();
				while(dr.Read()) {
					lblSongListTitle.Text = String.Format("노래목록 - {0}", dr["title"].ToString());
				}
			} else {
				lblSongListTitle.Text = "노래목록 - 전체";
			}
			dr.Close();
			cn.Close();

			// With Common.SearchAddTabMove "Y" the song tab always comes to the front. Otherwise
			// it does so unless the search tab is showing, so adding from search leaves that tab
			// open.
			if(Common.SearchAddTabMove == "Y")
				tbcMain.SelectedIndex = 0;
			else if(tbcMain.SelectedIndex != 2)
				tbcMain.SelectedIndex = 0;
		}

		private void tbcMain_SelectedIndexChanged(object sender, System.EventArgs e) {
		}

		/// <summary>
		/// Reloads the album list and the target-album combo box from one query ordered by title.
		/// Each keeps the album code: list SubItems[1] and ItemObject.Value.
		/// </summary>
		public void AlbumList() {
			lsvAlbumList.Items.Clear();
			cbbSearchAddAlbum.Items.Clear();

			SqlCeConnection cn = new SqlCeConnection(Common.ConnectionString);
			cn.Open();
			SqlCeCommand cmd = new SqlCeCommand();
			cmd.Connection = cn;
			cmd.CommandText = "SELECT * FROM album order by title";
			SqlCeDataReader dr = cmd.ExecuteReader();
			ListViewItem item = null;
			while(dr.Read()) {
                string[] column = { dr["title"].ToString(), dr["code"].ToString() };
				item = new ListViewItem(column);
				lsvAlbumList.Items.Add(item);

				ItemObject obj = new ItemObject { Text = dr["title"].ToString(), Value = dr["code"].ToString() };
				cbbSearchAddAlbum.Items.Add(obj);
			}
			dr.Close();
			// Selects the first album as the default target. The list needs at least one album
			// here, which mniCAlbumDel_Click keeps by refusing to delete the last one.
			cbbSearchAddAlbum.SelectedIndex = 0;
			// Save stays off until an album in the rebuilt list is selected again.
			btnAlbumSave.Enabled = false;
			cn.Close();
		}

		/// <summary>
		/// Activating an album shows its songs on the song tab.
		/// </summary>
		private void lsvAlbumList_ItemActivate(object sender, System.EventArgs e) {
			if(lsvAlbumList.Items.Count > 0 && lsvAlbumList.FocusedItem != null)
				SongList(lsvAlbumList.FocusedItem.SubItems[1].Text);
		}

		/// <summary>
		/// Copies the focused search row into the song table under the album chosen in
		/// cbbSearchAddAlbum, inside one transaction.
		/// </summary>
		private void btnSearchAddSong_Click(object sender, System.EventArgs e) {
			if(lsvSearchSearchList.Items.Count > 0 && lsvSearchSearchList.FocusedItem != null) {
				SqlCeConnection cn = new SqlCeConnection(Common.ConnectionString);
				cn.Open();
				SqlCeCommand cmd = new SqlCeCommand();
				cmd.Connection = cn;
				SqlCeTransaction tr = cn.BeginTransaction();
				cmd.Transaction = tr;
				ItemObject album = (ItemObject)cbbSearchAddAlbum.SelectedItem;
	
				// Checks whether the album already holds a song with this number in the net_corp
				// column; if it does, the user confirms or cancels.
				cmd.CommandText = String.Format("SELECT TOP (1) code FROM song WHERE albumCode = {0} and {1} = @num", album.Value.ToString(), net_corp);
				cmd.Parameters.AddWithValue("@num", lsvSearchSearchList.FocusedItem.SubItems[0].Text.Trim());
				SqlCeDataReader dr = cmd.ExecuteReader();
				bool flag = true;
				if(dr.Read()) {
					DialogResult dlgResult = MessageBox.Show("해당 앨범에 등록된 노래입니다. 등록하시겠습니까?", "등록여부 확인", MessageBoxButtons.YesNo, MessageBoxIcon.Exclamation, MessageBoxDefaultButton.Button1);
					if(dlgResult == DialogResult.No) {
						flag = false;
					}
				}
				dr.Close();
				if(flag == true) {
					// Column 5 goes into the other catalog's column, the opposite of net_corp.
					string net = "";
					if(net_corp == "tj") {
						net = "ky";
					} else {
						net = "tj";
					}

					// Blank numbers are written back into the row as "null", and NumberValue then
					// turns "null" into DBNull for the insert.
					if(lsvSearchSearchList.FocusedItem.SubItems[0].Text == "") 
						lsvSearchSearchList.FocusedItem.SubItems[0].Text = "null";
					if(lsvSearchSearchList.FocusedItem.SubItems[5].Text == "") 
						lsvSearchSearchList.FocusedItem.SubItems[5].Text = "null";
					cmd.CommandText = String.Format("INSERT INTO song(title, singer, lyric, type, {0}, {1}, memo, albumCode) VALUES(@title, @singer, @lyric, @type, @num1, @num2, @memo, {2})", 
						net_corp,
						net,
						album.Value.ToString());
					cmd.Parameters.Clear();
					cmd.Parameters.AddWithValue("@title", lsvSearchSearchList.FocusedItem.SubItems[1].Text.Trim());
					cmd.Parameters.AddWithValue("@singer", lsvSearchSearchList.FocusedItem.SubItems[2].Text.Trim());
					cmd.Parameters.AddWithValue("@lyric", lsvSearchSearchList.FocusedItem.SubItems[3].Text.Trim());
					cmd.Parameters.AddWithValue("@type", lsvSearchSearchList.FocusedItem.SubItems[4].Text.Trim());
					cmd.Parameters.AddWithValue("@num1", NumberValue(lsvSearchSearchList.FocusedItem.SubItems[0].Text));
					cmd.Parameters.AddWithValue("@num2", NumberValue(lsvSearchSearchList.FocusedItem.SubItems[5].Text));
					// Memo line breaks are kept as "//" in the list and turned back into CRLF
					// here.
					cmd.Parameters.AddWithValue("@memo", lsvSearchSearchList.FocusedItem.SubItems[6].Text.Replace("//", "\r\n"));
					cmd.ExecuteNonQuery();
					cmd.Parameters.Clear();
					tr.Commit();
					// Reloads the song tab on the target album.
					SongList(album.Value.ToString());
				}
				cn.Close();
			} else {
				MessageBox.Show("노래목록에 넣을 노래를 선택해주세요.", "노래 추가 실패");
			}
		}

		/// <summary>
		/// Maps a catalog number to a parameter value: the trimmed text, or DBNull for "" and the
		/// literal "null". For example, " 123 " gives "123" and " null " gives DBNull.
		/// </summary>
		internal static object NumberValue(string value) {
			string v = value.Trim();
			if (v == "" || v == "null")
				return DBNull.Value;
			return v;
		}

		/// <summary>
		/// Inserts one song on the caller's command and transaction; the album loader uses it.
		/// albumCode goes into the SQL text and the rest go in as parameters, which are cleared
		/// afterward so the command can be reused.
		/// </summary>
		internal void InsertSong(SqlCeCommand cmd, string title, string singer, string lyric, string type, string tj, string ky, string memo, string albumCode) {
			cmd.CommandText = String.Format("INSERT INTO song(title, singer, lyric, type, tj, ky, memo, albumCode) VALUES(@title, @singer, @lyric, @type, @tj, @ky, @memo, {0})", albumCode);
			cmd.Parameters.Clear();
			cmd.Parameters.AddWithValue("@title", title);
			cmd.Parameters.AddWithValue("@singer", singer);
			cmd.Parameters.AddWithValue("@lyric", lyric);
			cmd.Parameters.AddWithValue("@type", type);
			cmd.Parameters.AddWithValue("@tj", NumberValue(tj));
			cmd.Parameters.AddWithValue("@ky", NumberValue(ky));
			cmd.Parameters.AddWithValue("@memo", memo);
			cmd.ExecuteNonQuery();
			cmd.Parameters.Clear();
		}

		private void txtSongSearchText_KeyDown(object sender, System.Windows.Forms.KeyEventArgs e) {
			if( e.KeyCode == Keys.Return )
				btnSongSearch_Click(sender, e);
			Invalidate();
		}

		/// <summary>
		/// Deletes the focused song by the code in SubItems[4], then replays the last view.
		/// </summary>
		private void mniCSongDelSong_Click(object sender, System.EventArgs e) {
			if(lsvSongList.Items.Count > 0 && lsvSongList.FocusedItem != null) {
				SqlCeConnection cn = new SqlCeConnection(Common.ConnectionString);
				cn.Open();
				SqlCeCommand cmd = new SqlCeCommand();
				cmd.Connection = cn;
				SqlCeTransaction tr = cn.BeginTransaction();
				cmd.Transaction = tr;
	
				cmd.CommandText = String.Format("DELETE FROM song WHERE code = {0}", lsvSongList.FocusedItem.SubItems[4].Text);
				cmd.ExecuteNonQuery();
				tr.Commit();
				cn.Close();
				LastSongList();
			}
		}

		public void LastSongList() {
			// Replays the last SongList arguments with the current sort.
			SongList(last_album, last_corpstr, last_typestr, last_txt);
		}

		private void txtSongSearchText_GotFocus(object sender, System.EventArgs e) {
			// Selects the whole text on focus, so typing replaces the previous search.
			txtSongSearchText.SelectAll();
		}

		private void txtSearchSearchText_GotFocus(object sender, System.EventArgs e) {
			txtSearchSearchText.SelectAll();
		}

		private void mniNew_Click(object sender, System.EventArgs e) {
			// The song dialog receives this form.
			Song song = new Song();
			song.Open(this);
		}

		private void mniCSongEdit_Click(object sender, System.EventArgs e) {
			if(lsvSongList.Items.Count > 0 && lsvSongList.FocusedItem != null) {
				Song song = new Song();
				// The song code comes from the fifth sub-item, which has no column header.
				song.Open(Convert.ToInt32(lsvSongList.FocusedItem.SubItems[4].Text), this);
			}
		}

		private void mniCAlbumDel_Click(object sender, System.EventArgs e) {
			// Refuses when only one album is listed. Otherwise, after confirmation, it deletes the
			// album's songs and then the album in one transaction.
			if(lsvAlbumList.Items.Count > 1) {
				DialogResult dlResult = MessageBox.Show("앨범을 삭제하면 앨범내에 노래도 모두 삭제됩니다.\r\n\r\n 삭제하시겠습니까?", "앨범 삭제", MessageBoxButtons.YesNo, MessageBoxIcon.Exclamation, MessageBoxDefaultButton.Button1);
				if(dlResult == DialogResult.Yes) {
					if(lsvAlbumList.Items.Count > 0 && lsvAlbumList.FocusedItem != null) {
						SqlCeConnection cn = new SqlCeConnection(Common.ConnectionString);
						cn.Open();
						SqlCeCommand cmd = new SqlCeCommand();
						cmd.Connection = cn;
						SqlCeTransaction tr = cn.BeginTransaction();
						cmd.Transaction = tr;
						cmd.CommandText = String.Format("DELETE FROM song WHERE albumCode = {0}", lsvAlbumList.FocusedItem.SubItems[1].Text);
						cmd.ExecuteNonQuery();
						cmd.CommandText = String.Format("DELETE FROM album WHERE code = {0}", lsvAlbumList.FocusedItem.SubItems[1].Text);
						cmd.ExecuteNonQuery();
						tr.Commit();
						cn.Close();
						AlbumList();
					}
				}
			} else {
				MessageBox.Show("앨범이 하나는 남아있어야 합니다.", "삭제 실패");
			}
		}

		private void mniCAlbumAdd_Click(object sender, System.EventArgs e) {
			SqlCeConnection cn = new SqlCeConnection(Common.ConnectionString);
			cn.Open();
			SqlCeCommand cmd = new SqlCeCommand();
			cmd.Connection = cn;
			SqlCeTransaction tr = cn.BeginTransaction();
			cmd.Transaction = tr;
			// Adds an album under a unique default title from NewAlbumName.
			cmd.CommandText = String.Format("INSERT INTO album(title) VALUES('{0}')", NewAlbumName("새앨범"));
			cmd.ExecuteNonQuery();
			tr.Commit();
			cn.Close();
			AlbumList();
		}

		/// <summary>
		/// Returns name if no album has that exact title; otherwise it returns the first free name
		/// followed by 2, 3 and so on. For example, with name and name2 taken it returns name3.
		/// Each probe closes the previous reader before running the next query.
		/// </summary>
		private string NewAlbumName(string name) {
			SqlCeConnection cn = new SqlCeConnection(Common.ConnectionString);
			cn.Open();
			SqlCeCommand cmd = new SqlCeCommand();
			cmd.Connection = cn;
			string title = "";
			int cnt = 1;
			SqlCeDataReader dr = null;
			do {
				if(cnt <= 1) {
					title = name;
				} else {
					title = name + cnt.ToString();
				}
				cnt++;
				if(dr != null)
					dr.Close();
				cmd.CommandText = String.Format("SELECT TOP (1) code FROM album WHERE title = '{0}'", title);
				dr = cmd.ExecuteReader();
			} while(dr.Read());
			dr.Close();
			cn.Close();
			return title;
		}

		private void mniCAlbumEdit_Click(object sender, System.EventArgs e) {
			if(lsvAlbumList.Items.Count > 0 && lsvAlbumList.FocusedItem != null) {
				Album album = new Album();
				// The album dialog gets the code from the second sub-item.
				album.Open(Convert.ToInt32(lsvAlbumList.FocusedItem.SubItems[1].Text), this);
			}
		}

		private void mniSongUpdate_Click(object sender, System.EventArgs e) {
			Option option = new Option();
			// Opens the option form with "SongUpdate" as its argument.
			option.Open("SongUpdate");
		}

		/// <summary>
		/// Writes the selected album to a file. The file holds a header line "A`title" and then one
		/// "S`title`singer`lyric`type`tj`ky`memo" line per song, and each line is encrypted
		/// separately with Common.EncryptString.
		/// </summary>
		private void btnAlbumSave_Click(object sender, System.EventArgs e) {
			if(lsvAlbumList.Items.Count > 0 && lsvAlbumList.FocusedItem != null) {
				SqlCeConnection cn = new SqlCeConnection(Common.ConnectionString);
				cn.Open();
				SqlCeCommand cmd = new SqlCeCommand();
				cmd.Connection = cn;
				string albumTitle = "";
				string albumCode = lsvAlbumList.FocusedItem.SubItems[1].Text;
				cmd.CommandText = String.Format("SELECT TOP (1) title FROM album WHERE code = {0}", albumCode);
				SqlCeDataReader dr = cmd.ExecuteReader();
				if(dr.Read()) {
					albumTitle = dr[0].ToString();
					// The album title is offered as the file name.
					saveAlbumDialog.FileName = albumTitle;
				}
				dr.Close();
				if(saveAlbumDialog.ShowDialog() == DialogResult.OK) {
					// An existing file of that name is replaced.
					if(File.Exists(saveAlbumDialog.FileName)) {
						File.Delete(saveAlbumDialog.FileName);
					}
					FileStream fs = File.Create(saveAlbumDialog.FileName);
					StreamWriter sw = new StreamWriter(fs, Encoding.Default);
					sw.WriteLine(Common.EncryptString(String.Format("A`{0}", albumTitle), Common.DBPasswordByte));
					cmd.CommandText = String.Format("SELECT title, singer, lyric, type, tj, ky, memo FROM song WHERE albumCode = {0}", albumCode);
					dr = cmd.ExecuteReader();
					while(dr.Read()) {
						// Memo line breaks become "//" so each song stays on one line; type and
						// memo are trimmed.
						sw.WriteLine(Common.EncryptString(String.Format("S`{0}`{1}`{2}`{3}`{4}`{5}`{6}", dr[0], dr[1], dr[2], dr[3].ToString().Trim(), dr[4], dr[5], dr[6].ToString().Trim().Replace("\r\n", "//")), Common.DBPasswordByte));
					}
					dr.Close();
					sw.Close();
					fs.Close();
				}
				cn.Close();
			} else {
				MessageBox.Show("저장하실 앨범을 선택하셔야 합니다.");
			}
		}

		/// <summary>
		/// Reads an album file inside one transaction. FilterIndex 1 is the format written by
		/// btnAlbumSave_Click, decrypted line by line; FilterIndex 2 is a "##"-separated format.
		/// Each album line creates a new album with a unique title, and the song lines after it go
		/// into that album.
		/// </summary>
		private void btnAlbumLoad_Click(object sender, System.EventArgs e) {
			if(openAlbumDialog.ShowDialog() == DialogResult.OK) {
				FileStream fs = File.OpenRead(openAlbumDialog.FileName);
				StreamReader sr = new StreamReader(fs, Encoding.Default);
				SqlCeConnection cn = new SqlCeConnection(Common.ConnectionString);
				cn.Open();
				SqlCeCommand cmd = new SqlCeCommand();
				cmd.Connection = cn;
				SqlCeTransaction tr = cn.BeginTransaction();
				cmd.Transaction = tr;
				SqlCeDataReader dr = null;
				string albumCode = "";
				string[] slist;
				// Splitting on this array breaks at every '/', so the lyric below is the memo
				// field up to its first slash.
				char[] delimiter = {'/', '/'};
				try {
				while(!sr.EndOfStream) {
					// 베싱 앨범파일 읽기
					if(openAlbumDialog.FilterIndex == 1) {
						string originLine = Common.DecryptString(sr.ReadLine(), Common.DBPasswordByte);
						slist = originLine.Split('`');
						if(slist[0] == "A") {
							// Apostrophes are doubled before the title enters the SQL text, and
							// NewAlbumName avoids a clash with an existing album.
							slist[1] = NewAlbumName(slist[1].Replace("'", "''").Trim());
							cmd.CommandText = String.Format("INSERT INTO album(title) VALUES('{0}')", slist[1]);
							cmd.ExecuteNonQuery();
							// Reads back the new album's code by title, taking the highest code
							// when titles repeat.
							cmd.CommandText = String.Format("SELECT TOP (1) code FROM album WHERE title = '{0}' ORDER BY code DESC", slist[1]);
							dr = cmd.ExecuteReader();
							if(dr.Read())
								albumCode = dr[0].ToString();
							dr.Close();
						} else if(slist[0] == "S") {
							slist[1] = slist[1].Trim(); // title
							slist[2] = slist[2].Trim(); // singer
							slist[3] = slist[3].Trim(); // lyric
							// Empty catalog numbers become "null", which InsertSong turns into
							// DBNull.
							if(slist[5] == "")
								slist[5] = "null";
							if(slist[6] == "")
								slist[6] = "null";
							slist[7] = slist[7].Replace("//", "\r\n").Trim(); // memo
							InsertSong(cmd, slist[1], slist[2], slist[3], slist[4], slist[5], slist[6], slist[7], albumCode); // slist[5] tj, slist[6] ky, slist[7] memo
						}
					// 미사 앨범파일 읽기
					} else if(openAlbumDialog.FilterIndex == 2) {
						slist = Regex.Split(sr.ReadLine(), "##");
						if(slist[0] == "1") {
							slist[1] = NewAlbumName(slist[1].Replace("'", "''").Trim());
							cmd.CommandText = String.Format("INSERT INTO album(title) VALUES('{0}')", slist[1]);
							cmd.ExecuteNonQuery();
							cmd.CommandText = String.Format("SELECT TOP (1) code FROM album WHERE title = '{0}' ORDER BY code DESC", slist[1]);
							dr = cmd.ExecuteReader();
							if(dr.Read())
								albumCode = dr[0].ToString();
							dr.Close();
						} else if(slist[0] == "2") {
							slist[1] = slist[1].Trim(); // title
							slist[2] = slist[2].Trim(); // singer
							slist[3] = slist[8].Trim().Split(delimiter)[0]; // lyric
							slist[4] = ""; // type
							// Field 5 decides whether the tj number is taken from field 6. Field
							// 6, which is still unchanged at the next check, decides whether the
							// ky number is taken from field 7.
							if(slist[5] == "") {
								slist[5] = "null";
							} else
								slist[5] = slist[6];
							if(slist[6] == "") {
								slist[6] = "null";
							} else
								slist[6] = slist[7];
							slist[7] = slist[8].Replace("//", "\r\n").Trim(); // memo
							InsertSong(cmd, slist[1], slist[2], slist[3], slist[4], slist[5], slist[6], slist[7], albumCode); // slist[5] tj, slist[6] ky, slist[7] memo
						}
					}
				}
				} catch {
					// 읽지 못한 파일: 파일과 연결을 닫고 아무것도 저장하지 않음
					sr.Close();
					cn.Close();
					throw;
				}
				sr.Close();
				fs.Close();
				// Commits only after every line was read and inserted.
				tr.Commit();
				cn.Close();
				// Shows the loaded albums.
				AlbumList();
			}
		}

		private void cbbSongSearchCorp_SelectedIndexChanged(object sender, System.EventArgs e) {
			// Changing the catalog replays the current view with that catalog's number column.
			SongList(last_album, cbbSongSearchCorp.Text, last_typestr, last_txt);
		}

		private void Main_Resize(object sender, System.EventArgs e) {
			// Splits the width between the save and load buttons, with load starting one pixel
			// past the middle.
			btnAlbumSave.Width = Size.Width / 2;
			btnAlbumLoad.Width = Size.Width / 2;
			btnAlbumLoad.Left = Size.Width / 2 + 1;
		}

		/// <summary>
		/// Toggles the focused song's isReserve flag, reading its current state from the row's
		/// LightBlue color.
		/// </summary>
		private void mniSongReserve_Click(object sender, System.EventArgs e) {
			if(lsvSongList.Items.Count > 0 && lsvSongList.FocusedItem != null) {
				string reserve = "";
				if(lsvSongList.Items[lsvSongList.FocusedItem.Index].BackColor == Color.LightBlue) {
					reserve = "N";
				} else {
					reserve = "Y";
				}

				SqlCeConnection cn = new SqlCeConnection(Common.ConnectionString);
				cn.Open();
				SqlCeCommand cmd = new SqlCeCommand();
				cmd.Connection = cn;
				SqlCeTransaction tr = cn.BeginTransaction();
				cmd.Transaction = tr;

				cmd.CommandText = String.Format("UPDATE song SET isReserve = '{0}' WHERE code = {1}", reserve, lsvSongList.FocusedItem.SubItems[4].Text);
				cmd.ExecuteNonQuery();
				tr.Commit();
				cn.Close();
				LastSongList();
			}
		}

		/// <summary>
		/// Clears the reserve flag on every song, then redraws.
		/// </summary>
		private void mniSongExit_Click(object sender, System.EventArgs e) {
			SqlCeConnection cn = new SqlCeConnection(Common.ConnectionString);
			cn.Open();
			SqlCeCommand cmd = new SqlCeCommand();
			cmd.Connection = cn;
			SqlCeTransaction tr = cn.BeginTransaction();
			cmd.Transaction = tr;

			cmd.CommandText = "UPDATE song SET isReserve = 'N'";
			cmd.ExecuteNonQuery();
			tr.Commit();
			cn.Close();
			LastSongList();
		}

		/// <summary>
		/// Enables the song actions only when a row is focused, and labels the reserve item by that
		/// row's current state.
		/// </summary>
		private void cmnuSong_Popup(object sender, System.EventArgs e) {
			if(lsvSongList.Items.Count > 0 && lsvSongList.FocusedItem != null) {
				mniSongReserve.Enabled = true;
				if(lsvSongList.Items[lsvSongList.FocusedItem.Index].BackColor == Color.LightBlue) {
					mniSongReserve.Text = "예약상태 취소";
				} else {
					mniSongReserve.Text = "예약한 노래";
				}
				mniCSongEdit.Enabled = true;
				mniCSongDel.Enabled = true;
			} else {
				mniSongReserve.Enabled = false;
				mniCSongEdit.Enabled = false;
				mniCSongDel.Enabled = false;
			}
		}

		private void cmnuAlbum_Popup(object sender, System.EventArgs e) {
			if(lsvAlbumList.Items.Count > 0 && lsvAlbumList.FocusedItem != null) {
				mniCAlbumEdit.Enabled = true;
				mniCAlbumDel.Enabled = true;
			} else {
				mniCAlbumEdit.Enabled = false;
				mniCAlbumDel.Enabled = false;
			}
		}

		private void cmnuSearch_Popup(object sender, System.EventArgs e) {
			if(lsvSearchSearchList.Items.Count > 0 && lsvSearchSearchList.FocusedItem != null) {
				mniCSearchAdd.Enabled = true;
			} else {
				mniCSearchAdd.Enabled = false;
			}
		}

		/// <summary>
		/// Maps the clicked column to a sort column: 1 is title, 2 is singer, 0 is the number
		/// column for the last catalog, and any other column sorts by title.
		/// </summary>
		private void lsvSongList_ColumnClick(object sender, System.Windows.Forms.ColumnClickEventArgs e) {
			string order = "title";
			if(e.Column == 1)
				order = "title";
			else if(e.Column == 2)
				order = "singer";
			else if(e.Column == 0) {
				if(last_corpstr == "태진") {
					order = "tj";
				} else {
					order = "ky";
				}
			}
			if(order == last_order)
				last_order_asc = (last_order_asc == "desc") ? "" : "desc";
			SongList(last_album, last_corpstr, last_typestr, last_txt, order);
		}

		/// <summary>
		/// Enables the add button for a focused result. A non-blank memo is shown in the memo box
		/// by shrinking the list to end where the box begins; with no selection, the list grows
		/// back over the hidden box.
		/// </summary>
		private void lsvSearchSearchList_SelectedIndexChanged(object sender, System.EventArgs e) {
			if(lsvSearchSearchList.Items.Count > 0 && lsvSearchSearchList.FocusedItem != null) {
				btnSearchAddSong.Enabled = true;
				if(lsvSearchSearchList.FocusedItem.SubItems[6].Text.Trim() != "") {
					txtSearchSongMemo.Text = lsvSearchSearchList.FocusedItem.SubItems[6].Text.Replace("//", "\r\n");
					lsvSearchSearchList.Height = txtSearchSongMemo.Top - lsvSearchSearchList.Top;
					txtSearchSongMemo.Visible = true;
				}
			} else {
				btnSearchAddSong.Enabled = false;
				lsvSearchSearchList.Height = (txtSearchSongMemo.Top + txtSearchSongMemo.Height) - lsvSearchSearchList.Top;
				txtSearchSongMemo.Visible = false;
			}
		}

		private void lsvAlbumList_SelectedIndexChanged(object sender, System.EventArgs e) {
			if(lsvAlbumList.Items.Count > 0 && lsvAlbumList.FocusedItem != null) {
				btnAlbumSave.Enabled = true;
			} else {
				btnAlbumSave.Enabled = false;
			}
		}

		/// <summary>
		/// Number search is offered only for the device source. Index 0 adds it as the third item;
		/// index 1 removes it and falls back to the first type if it was selected.
		/// </summary>
		private void cbbSearchOnoff_SelectedIndexChanged(object sender, System.EventArgs e) {
			if(cbbSearchOnoff.SelectedIndex == 0) {
				if(cbbSearchSearchType.Items.Count == 2)
					cbbSearchSearchType.Items.Add("번호");
			} else if(cbbSearchOnoff.SelectedIndex == 1) {
				if(cbbSearchSearchType.Items.Count == 3) {
					if(cbbSearchSearchType.SelectedIndex == 2)
						cbbSearchSearchType.SelectedIndex = 0;
					cbbSearchSearchType.Items.Remove("번호");
				}
			}
		}

        /// <summary>
        /// Disposes the designer's components before the form itself.
        /// </summary>
        protected override void Dispose( bool disposing ) {
            if( disposing ) {
                if (components != null) {
                    components.Dispose();
                }
            }
            base.Dispose( disposing );
        }

        #region Windows Form Designer generated code
        /// <summary>
        /// Required method for Designer support - do not modify
        /// the contents of this method with the code editor.
        /// </summary>
        private void InitializeComponent() {
            System.ComponentModel.ComponentResourceManager resources = new System.ComponentModel.ComponentResourceManager(typeof(BestSinger.Main));
            this.mniNew = new System.Windows.Forms.MenuItem();
            this.menuItem2 = new System.Windows.Forms.MenuItem();
            this.mniSongUpdate = new System.Windows.Forms.MenuItem();
            this.menuItem1 = new System.Windows.Forms.MenuItem();
            this.mniOption = new System.Windows.Forms.MenuItem();
            this.mniClose = new System.Windows.Forms.MenuItem();
            this.tbcMain = new System.Windows.Forms.TabControl();
            this.tbpSongList = new System.Windows.Forms.TabPage();
            this.cbbSongSearchCorp = new System.Windows.Forms.ComboBox();
            this.lsvSongList = new System.Windows.Forms.ListView();
            this.clhSongListCorp = new System.Windows.Forms.ColumnHeader();
            this.clhSongListTitle = new System.Windows.Forms.ColumnHeader();
            this.clhSongListSinger = new System.Windows.Forms.ColumnHeader();
            this.clhSongListLyric = new System.Windows.Forms.ColumnHeader();
            this.cmnuSong = new System.Windows.Forms.ContextMenu();
            this.mniSongReserve = new System.Windows.Forms.MenuItem();
            this.mniSongExit = new System.Windows.Forms.MenuItem();
            this.menuItem4 = new System.Windows.Forms.MenuItem();
            this.mniCSongAdd = new System.Windows.Forms.MenuItem();
            this.menuItem5 = new System.Windows.Forms.MenuItem();
            this.mniCSongEdit = new System.Windows.Forms.MenuItem();
            this.mniCSongDel = new System.Windows.Forms.MenuItem();
            this.txtSongSearchText = new System.Windows.Forms.TextBox();
            this.btnSongSearch = new System.Windows.Forms.Button();
            this.cbbSongSearchType = new System.Windows.Forms.ComboBox();
            this.pnlSongListTitleLine = new System.Windows.Forms.Panel();
            this.lblSongListTitle = new System.Windows.Forms.Label();
            this.tbpAlbumList = new System.Windows.Forms.TabPage();
            this.btnAlbumLoad = new System.Windows.Forms.Button();
            this.btnAlbumSave = new System.Windows.Forms.Button();
            this.lsvAlbumList = new System.Windows.Forms.ListView();
            this.columnHeader1 = new System.Windows.Forms.ColumnHeader();
            this.cmnuAlbum = new System.Windows.Forms.ContextMenu();
            this.mniCAlbumAdd = new System.Windows.Forms.MenuItem();
            this.menuItem3 = new System.Windows.Forms.MenuItem();
            this.mniCAlbumEdit = new System.Windows.Forms.MenuItem();
            this.mniCAlbumDel = new System.Windows.Forms.MenuItem();
            this.label1 = new System.Windows.Forms.Label();
            this.pnlAlbumTitleLine = new System.Windows.Forms.Panel();
            this.lblAlbumListTitle = new System.Windows.Forms.Label();
            this.tbpSearch = new System.Windows.Forms.TabPage();
            this.txtSearchSongMemo = new System.Windows.Forms.TextBox();
            this.cbbSearchOnoff = new System.Windows.Forms.ComboBox();
            this.btnNewlist = new System.Windows.Forms.Button();
            this.cbbSearchSearchCorp = new System.Windows.Forms.ComboBox();
            this.lsvSearchSearchList = new System.Windows.Forms.ListView();
            this.clhSearchListCorp1 = new System.Windows.Forms.ColumnHeader();
            this.clhSearchListTitle = new System.Windows.Forms.ColumnHeader();
            this.clhSearchListSinger = new System.Windows.Forms.ColumnHeader();
            this.clhSearchListLyric = new System.Windows.Forms.ColumnHeader();
            this.clhSearchListType = new System.Windows.Forms.ColumnHeader();
            this.clhSearchListCorp2 = new System.Windows.Forms.ColumnHeader();
            this.clhSearchListMemo = new System.Windows.Forms.ColumnHeader();
            this.cmnuSearch = new System.Windows.Forms.ContextMenu();
            this.mniCSearchAdd = new System.Windows.Forms.MenuItem();
            this.btnSearchAddSong = new System.Windows.Forms.Button();
            this.cbbSearchAddAlbum = new System.Windows.Forms.ComboBox();
            this.txtSearchSearchText = new System.Windows.Forms.TextBox();
            this.btnSearchSearch = new System.Windows.Forms.Button();
            this.cbbSearchSearchType = new System.Windows.Forms.ComboBox();
            this.saveAlbumDialog = new System.Windows.Forms.SaveFileDialog();
            this.openAlbumDialog = new System.Windows.Forms.OpenFileDialog();
            System.Windows.Forms.MainMenu mainMenu1;
            mainMenu1 = new System.Windows.Forms.MainMenu();
            this.tbcMain.SuspendLayout();
            this.tbpSongList.SuspendLayout();
            this.tbpAlbumList.SuspendLayout();
            this.tbpSearch.SuspendLayout();
            this.SuspendLayout();
            // 
            // mainMenu1
            // 
            mainMenu1.MenuItems.Add(this.mniNew);
            mainMenu1.MenuItems.Add(this.menuItem2);
            // 
            // mniNew
            // 
            this.mniNew.Text = "새노래";
            this.mniNew.Click += new System.EventHandler(this.mniNew_Click);
            // 
            // menuItem2
            // 
            this.menuItem2.MenuItems.Add(this.mniSongUpdate);
            this.menuItem2.MenuItems.Add(this.menuItem1);
            this.menuItem2.MenuItems.Add(this.mniOption);
            this.menuItem2.MenuItems.Add(this.mniClose);
            this.menuItem2.Text = "메뉴";
            // 
            // mniSongUpdate
            // 
            this.mniSongUpdate.Text = "노래 받아오기";
            this.mniSongUpdate.Click += new System.EventHandler(this.mniSongUpdate_Click);
            // 
            // menuItem1
            // 
            this.menuItem1.Text = "-";
            // 
            // mniOption
            // 
            this.mniOption.Text = "정보/설정";
            this.mniOption.Click += new System.EventHandler(this.mniOption_Click);
            // 
            // mniClose
            // 
            this.mniClose.Text = "닫기";
            this.mniClose.Click += new System.EventHandler(this.mniClose_Click);
            // 
            // tbcMain
            // 
            this.tbcMain.Controls.Add(this.tbpSongList);
            this.tbcMain.Controls.Add(this.tbpAlbumList);
            this.tbcMain.Controls.Add(this.tbpSearch);
            this.tbcMain.Dock = System.Windows.Forms.DockStyle.Fill;
            this.tbcMain.Font = new System.Drawing.Font("Tahoma", 9F, System.Drawing.FontStyle.Regular);
            this.tbcMain.Location = new System.Drawing.Point(0, 0);
            this.tbcMain.Name = "tbcMain";
            this.tbcMain.SelectedIndex = 0;
            this.tbcMain.Size = new System.Drawing.Size(480, 536);
            this.tbcMain.TabIndex = 0;
            this.tbcMain.SelectedIndexChanged += new System.EventHandler(this.tbcMain_SelectedIndexChanged);
            // 
            // tbpSongList
            // 
            this.tbpSongList.Controls.Add(this.cbbSongSearchCorp);
            this.tbpSongList.Controls.Add(this.lsvSongList);
            this.tbpSongList.Controls.Add(this.txtSongSearchText);
            this.tbpSongList.Controls.Add(this.btnSongSearch);
            this.tbpSongList.Controls.Add(this.cbbSongSearchType);
            this.tbpSongList.Controls.Add(this.pnlSongListTitleLine);
            this.tbpSongList.Controls.Add(this.lblSongListTitle);
            this.tbpSongList.Location = new System.Drawing.Point(0, 0);
            this.tbpSongList.Name = "tbpSongList";
            this.tbpSongList.Size = new System.Drawing.Size(480, 489);
            this.tbpSongList.Text = "노래목록";
            // 
            // cbbSongSearchCorp
            // 
            this.cbbSongSearchCorp.Items.Add("태진");
            this.cbbSongSearchCorp.Items.Add("금영");
            this.cbbSongSearchCorp.Location = new System.Drawing.Point(0, 40);
            this.cbbSongSearchCorp.Name = "cbbSongSearchCorp";
            this.cbbSongSearchCorp.Size = new System.Drawing.Size(90, 42);
            this.cbbSongSearchCorp.TabIndex = 6;
            this.cbbSongSearchCorp.SelectedIndexChanged += new System.EventHandler(this.cbbSongSearchCorp_SelectedIndexChanged);
            // 
            // lsvSongList
            // 
            this.lsvSongList.Anchor = ((System.Windows.Forms.AnchorStyles)((((System.Windows.Forms.AnchorStyles.Top | System.Windows.Forms.AnchorStyles.Bottom) 
                        | System.Windows.Forms.AnchorStyles.Left) 
                        | System.Windows.Forms.AnchorStyles.Right)));
            this.lsvSongList.Columns.Add(this.clhSongListCorp);
            this.lsvSongList.Columns.Add(this.clhSongListTitle);
            this.lsvSongList.Columns.Add(this.clhSongListSinger);
            this.lsvSongList.Columns.Add(this.clhSongListLyric);
            this.lsvSongList.ContextMenu = this.cmnuSong;
            this.lsvSongList.FullRowSelect = true;
            this.lsvSongList.Location = new System.Drawing.Point(0, 83);
            this.lsvSongList.Name = "lsvSongList";
            this.lsvSongList.Size = new System.Drawing.Size(480, 406);
            this.lsvSongList.TabIndex = 10;
            this.lsvSongList.TabStop = false;
            this.lsvSongList.View = System.Windows.Forms.View.Details;
            this.lsvSongList.ColumnClick += new System.Windows.Forms.ColumnClickEventHandler(this.lsvSongList_ColumnClick);
            // 
            // clhSongListCorp
            // 
            this.clhSongListCorp.Text = "태진";
            this.clhSongListCorp.Width = 95;
            // 
            // clhSongListTitle
            // 
            this.clhSongListTitle.Text = "제목";
            this.clhSongListTitle.Width = 221;
            // 
            // clhSongListSinger
            // 
            this.clhSongListSinger.Text = "가수";
            this.clhSongListSinger.Width = 130;
            // 
            // clhSongListLyric
            // 
            this.clhSongListLyric.Text = "첫줄가사";
            this.clhSongListLyric.Width = 200;
            // 
            // cmnuSong
            // 
            this.cmnuSong.MenuItems.Add(this.mniSongReserve);
            this.cmnuSong.MenuItems.Add(this.mniSongExit);
            this.cmnuSong.MenuItems.Add(this.menuItem4);
            this.cmnuSong.MenuItems.Add(this.mniCSongAdd);
            this.cmnuSong.MenuItems.Add(this.menuItem5);
            this.cmnuSong.MenuItems.Add(this.mniCSongEdit);
            this.cmnuSong.MenuItems.Add(this.mniCSongDel);
            this.cmnuSong.Popup += new System.EventHandler(this.cmnuSong_Popup);
            // 
            // mniSongReserve
            // 
            this.mniSongReserve.Text = "예약한 노래";
            this.mniSongReserve.Click += new System.EventHandler(this.mniSongReserve_Click);
            // 
            // mniSongExit
            // 
            this.mniSongExit.Text = "노래방 퇴실";
            this.mniSongExit.Click += new System.EventHandler(this.mniSongExit_Click);
            // 
            // menuItem4
            // 
            this.menuItem4.Text = "-";
            // 
            // mniCSongAdd
            // 
            this.mniCSongAdd.Text = "새노래추가";
            this.mniCSongAdd.Click += new System.EventHandler(this.mniNew_Click);
            // 
            // menuItem5
            // 
            this.menuItem5.Text = "-";
            // 
            // mniCSongEdit
            // 
            this.mniCSongEdit.Text = "노래정보수정";
            this.mniCSongEdit.Click += new System.EventHandler(this.mniCSongEdit_Click);
            // 
            // mniCSongDel
            // 
            this.mniCSongDel.Text = "노래삭제";
            this.mniCSongDel.Click += new System.EventHandler(this.mniCSongDelSong_Click);
            // 
            // txtSongSearchText
            // 
            this.txtSongSearchText.Anchor = ((System.Windows.Forms.AnchorStyles)(((System.Windows.Forms.AnchorStyles.Top | System.Windows.Forms.AnchorStyles.Left) 
                        | System.Windows.Forms.AnchorStyles.Right)));
            this.txtSongSearchText.Location = new System.Drawing.Point(184, 40);
            this.txtSongSearchText.Name = "txtSongSearchText";
            this.txtSongSearchText.Size = new System.Drawing.Size(216, 41);
            this.txtSongSearchText.TabIndex = 8;
            this.txtSongSearchText.GotFocus += new System.EventHandler(this.txtSongSearchText_GotFocus);
            this.txtSongSearchText.KeyDown += new System.Windows.Forms.KeyEventHandler(this.txtSongSearchText_KeyDown);
            // 
            // btnSongSearch
            // 
            this.btnSongSearch.Anchor = ((System.Windows.Forms.AnchorStyles)((System.Windows.Forms.AnchorStyles.Top | System.Windows.Forms.AnchorStyles.Right)));
            this.btnSongSearch.Location = new System.Drawing.Point(400, 40);
            this.btnSongSearch.Name = "btnSongSearch";
            this.btnSongSearch.Size = new System.Drawing.Size(80, 42);
            this.btnSongSearch.TabIndex = 9;
            this.btnSongSearch.Text = "찾기";
            this.btnSongSearch.Click += new System.EventHandler(this.btnSongSearch_Click);
            // 
            // cbbSongSearchType
            // 
            this.cbbSongSearchType.Items.Add("제목");
            this.cbbSongSearchType.Items.Add("가수");
            this.cbbSongSearchType.Location = new System.Drawing.Point(92, 40);
            this.cbbSongSearchType.Name = "cbbSongSearchType";
            this.cbbSongSearchType.Size = new System.Drawing.Size(90, 42);
            this.cbbSongSearchType.TabIndex = 7;
            // 
            // pnlSongListTitleLine
            // 
            this.pnlSongListTitleLine.Anchor = ((System.Windows.Forms.AnchorStyles)(((System.Windows.Forms.AnchorStyles.Top | System.Windows.Forms.AnchorStyles.Left) 
                        | System.Windows.Forms.AnchorStyles.Right)));
            this.pnlSongListTitleLine.BackColor = System.Drawing.SystemColors.WindowFrame;
            this.pnlSongListTitleLine.Location = new System.Drawing.Point(0, 36);
            this.pnlSongListTitleLine.Name = "pnlSongListTitleLine";
            this.pnlSongListTitleLine.Size = new System.Drawing.Size(736, 2);
            // 
            // lblSongListTitle
            // 
            this.lblSongListTitle.Anchor = ((System.Windows.Forms.AnchorStyles)(((System.Windows.Forms.AnchorStyles.Top | System.Windows.Forms.AnchorStyles.Left) 
                        | System.Windows.Forms.AnchorStyles.Right)));
            this.lblSongListTitle.Font = new System.Drawing.Font("Courier New", 9F, System.Drawing.FontStyle.Bold);
            this.lblSongListTitle.Location = new System.Drawing.Point(8, 4);
            this.lblSongListTitle.Name = "lblSongListTitle";
            this.lblSongListTitle.Size = new System.Drawing.Size(472, 36);
            this.lblSongListTitle.Text = "노래목록";
            // 
            // tbpAlbumList
            // 
            this.tbpAlbumList.Controls.Add(this.btnAlbumLoad);
            this.tbpAlbumList.Controls.Add(this.btnAlbumSave);
            this.tbpAlbumList.Controls.Add(this.lsvAlbumList);
            this.tbpAlbumList.Controls.Add(this.label1);
            this.tbpAlbumList.Controls.Add(this.pnlAlbumTitleLine);
            this.tbpAlbumList.Controls.Add(this.lblAlbumListTitle);
            this.tbpAlbumList.Location = new System.Drawing.Point(0, 0);
            this.tbpAlbumList.Name = "tbpAlbumList";
            this.tbpAlbumList.Size = new System.Drawing.Size(480, 489);
            this.tbpAlbumList.Text = "내앨범";
            // 
            // btnAlbumLoad
            // 
            this.btnAlbumLoad.Location = new System.Drawing.Point(240, 102);
            this.btnAlbumLoad.Name = "btnAlbumLoad";
            this.btnAlbumLoad.Size = new System.Drawing.Size(240, 64);
            this.btnAlbumLoad.TabIndex = 8;
            this.btnAlbumLoad.Text = "앨범 불러오기";
            this.btnAlbumLoad.Click += new System.EventHandler(this.btnAlbumLoad_Click);
            // 
            // btnAlbumSave
            // 
            this.btnAlbumSave.Location = new System.Drawing.Point(0, 102);
            this.btnAlbumSave.Name = "btnAlbumSave";
            this.btnAlbumSave.Size = new System.Drawing.Size(240, 64);
            this.btnAlbumSave.TabIndex = 7;
            this.btnAlbumSave.Text = "앨범 저장하기";
            this.btnAlbumSave.Click += new System.EventHandler(this.btnAlbumSave_Click);
            // 
            // lsvAlbumList
            // 
            this.lsvAlbumList.Activation = System.Windows.Forms.ItemActivation.TwoClick;
            this.lsvAlbumList.Anchor = ((System.Windows.Forms.AnchorStyles)((((System.Windows.Forms.AnchorStyles.Top | System.Windows.Forms.AnchorStyles.Bottom) 
                        | System.Windows.Forms.AnchorStyles.Left) 
                        | System.Windows.Forms.AnchorStyles.Right)));
            this.lsvAlbumList.Columns.Add(this.columnHeader1);
            this.lsvAlbumList.ContextMenu = this.cmnuAlbum;
            this.lsvAlbumList.HeaderStyle = System.Windows.Forms.ColumnHeaderStyle.None;
            this.lsvAlbumList.Location = new System.Drawing.Point(1, 167);
            this.lsvAlbumList.Name = "lsvAlbumList";
            this.lsvAlbumList.Size = new System.Drawing.Size(479, 322);
            this.lsvAlbumList.TabIndex = 3;
            this.lsvAlbumList.View = System.Windows.Forms.View.Details;
            this.lsvAlbumList.ItemActivate += new System.EventHandler(this.lsvAlbumList_ItemActivate);
            this.lsvAlbumList.SelectedIndexChanged += new System.EventHandler(this.lsvAlbumList_SelectedIndexChanged);
            // 
            // columnHeader1
            // 
            this.columnHeader1.Text = "ColumnHeader";
            this.columnHeader1.Width = 470;
            // 
            // cmnuAlbum
            // 
            this.cmnuAlbum.MenuItems.Add(this.mniCAlbumAdd);
            this.cmnuAlbum.MenuItems.Add(this.menuItem3);
            this.cmnuAlbum.MenuItems.Add(this.mniCAlbumEdit);
            this.cmnuAlbum.MenuItems.Add(this.mniCAlbumDel);
            this.cmnuAlbum.Popup += new System.EventHandler(this.cmnuAlbum_Popup);
            // 
            // mniCAlbumAdd
            // 
            this.mniCAlbumAdd.Text = "새앨범추가";
            this.mniCAlbumAdd.Click += new System.EventHandler(this.mniCAlbumAdd_Click);
            // 
            // menuItem3
            // 
            this.menuItem3.Text = "-";
            // 
            // mniCAlbumEdit
            // 
            this.mniCAlbumEdit.Text = "앨범명수정";
            this.mniCAlbumEdit.Click += new System.EventHandler(this.mniCAlbumEdit_Click);
            // 
            // mniCAlbumDel
            // 
            this.mniCAlbumDel.Text = "앨범삭제";
            this.mniCAlbumDel.Click += new System.EventHandler(this.mniCAlbumDel_Click);
            // 
            // label1
            // 
            this.label1.Anchor = ((System.Windows.Forms.AnchorStyles)(((System.Windows.Forms.AnchorStyles.Top | System.Windows.Forms.AnchorStyles.Left) 
                        | System.Windows.Forms.AnchorStyles.Right)));
            this.label1.Location = new System.Drawing.Point(8, 42);
            this.label1.Name = "label1";
            this.label1.Size = new System.Drawing.Size(460, 56);
            this.label1.Text = "원하는 노래를 앨범으로 묶어 목록별로 관리가 가능합니다.";
            // 
            // pnlAlbumTitleLine
            // 
            this.pnlAlbumTitleLine.Anchor = ((System.Windows.Forms.AnchorStyles)(((System.Windows.Forms.AnchorStyles.Top | System.Windows.Forms.AnchorStyles.Left) 
                        | System.Windows.Forms.AnchorStyles.Right)));
            this.pnlAlbumTitleLine.BackColor = System.Drawing.SystemColors.WindowFrame;
            this.pnlAlbumTitleLine.Location = new System.Drawing.Point(0, 36);
            this.pnlAlbumTitleLine.Name = "pnlAlbumTitleLine";
            this.pnlAlbumTitleLine.Size = new System.Drawing.Size(728, 2);
            // 
            // lblAlbumListTitle
            // 
            this.lblAlbumListTitle.Font = new System.Drawing.Font("Courier New", 9F, System.Drawing.FontStyle.Bold);
            this.lblAlbumListTitle.Location = new System.Drawing.Point(8, 4);
            this.lblAlbumListTitle.Name = "lblAlbumListTitle";
            this.lblAlbumListTitle.Size = new System.Drawing.Size(200, 32);
            this.lblAlbumListTitle.Text = "나의 앨범관리";
            // 
            // tbpSearch
            // 
            this.tbpSearch.Controls.Add(this.txtSearchSongMemo);
            this.tbpSearch.Controls.Add(this.cbbSearchOnoff);
            this.tbpSearch.Controls.Add(this.btnNewlist);
            this.tbpSearch.Controls.Add(this.cbbSearchSearchCorp);
            this.tbpSearch.Controls.Add(this.lsvSearchSearchList);
            this.tbpSearch.Controls.Add(this.btnSearchAddSong);
            this.tbpSearch.Controls.Add(this.cbbSearchAddAlbum);
            this.tbpSearch.Controls.Add(this.txtSearchSearchText);
            this.tbpSearch.Controls.Add(this.btnSearchSearch);
            this.tbpSearch.Controls.Add(this.cbbSearchSearchType);
            this.tbpSearch.Location = new System.Drawing.Point(0, 0);
            this.tbpSearch.Name = "tbpSearch";
            this.tbpSearch.Size = new System.Drawing.Size(480, 489);
            this.tbpSearch.Text = "노래찾기";
            // 
            // txtSearchSongMemo
            // 
            this.txtSearchSongMemo.Anchor = ((System.Windows.Forms.AnchorStyles)(((System.Windows.Forms.AnchorStyles.Bottom | System.Windows.Forms.AnchorStyles.Left) 
                        | System.Windows.Forms.AnchorStyles.Right)));
            this.txtSearchSongMemo.Location = new System.Drawing.Point(0, 346);
            this.txtSearchSongMemo.Multiline = true;
            this.txtSearchSongMemo.Name = "txtSearchSongMemo";
            this.txtSearchSongMemo.ReadOnly = true;
            this.txtSearchSongMemo.ScrollBars = System.Windows.Forms.ScrollBars.Vertical;
            this.txtSearchSongMemo.Size = new System.Drawing.Size(480, 100);
            this.txtSearchSongMemo.TabIndex = 14;
            this.txtSearchSongMemo.Visible = false;
            // 
            // cbbSearchOnoff
            // 
            this.cbbSearchOnoff.Anchor = ((System.Windows.Forms.AnchorStyles)((System.Windows.Forms.AnchorStyles.Bottom | System.Windows.Forms.AnchorStyles.Left)));
            this.cbbSearchOnoff.Items.Add("장치");
            this.cbbSearchOnoff.Items.Add("온라인");
            this.cbbSearchOnoff.Location = new System.Drawing.Point(0, 447);
            this.cbbSearchOnoff.Name = "cbbSearchOnoff";
            this.cbbSearchOnoff.Size = new System.Drawing.Size(100, 42);
            this.cbbSearchOnoff.TabIndex = 13;
            this.cbbSearchOnoff.SelectedIndexChanged += new System.EventHandler(this.cbbSearchOnoff_SelectedIndexChanged);
            // 
            // btnNewlist
            // 
            this.btnNewlist.Anchor = ((System.Windows.Forms.AnchorStyles)((System.Windows.Forms.AnchorStyles.Bottom | System.Windows.Forms.AnchorStyles.Right)));
            this.btnNewlist.Enabled = false;
            this.btnNewlist.Location = new System.Drawing.Point(380, 447);
            this.btnNewlist.Name = "btnNewlist";
            this.btnNewlist.Size = new System.Drawing.Size(100, 42);
            this.btnNewlist.TabIndex = 10;
            this.btnNewlist.Text = "더보기";
            this.btnNewlist.Click += new System.EventHandler(this.btnNewlist_Click);
            // 
            // cbbSearchSearchCorp
            // 
            this.cbbSearchSearchCorp.Items.Add("태진");
            this.cbbSearchSearchCorp.Items.Add("금영");
            this.cbbSearchSearchCorp.Location = new System.Drawing.Point(0, 0);
            this.cbbSearchSearchCorp.Name = "cbbSearchSearchCorp";
            this.cbbSearchSearchCorp.Size = new System.Drawing.Size(90, 42);
            this.cbbSearchSearchCorp.TabIndex = 1;
            // 
            // lsvSearchSearchList
            // 
            this.lsvSearchSearchList.Anchor = ((System.Windows.Forms.AnchorStyles)((((System.Windows.Forms.AnchorStyles.Top | System.Windows.Forms.AnchorStyles.Bottom) 
                        | System.Windows.Forms.AnchorStyles.Left) 
                        | System.Windows.Forms.AnchorStyles.Right)));
            this.lsvSearchSearchList.Columns.Add(this.clhSearchListCorp1);
            this.lsvSearchSearchList.Columns.Add(this.clhSearchListTitle);
            this.lsvSearchSearchList.Columns.Add(this.clhSearchListSinger);
            this.lsvSearchSearchList.Columns.Add(this.clhSearchListLyric);
            this.lsvSearchSearchList.Columns.Add(this.clhSearchListType);
            this.lsvSearchSearchList.Columns.Add(this.clhSearchListCorp2);
            this.lsvSearchSearchList.Columns.Add(this.clhSearchListMemo);
            this.lsvSearchSearchList.ContextMenu = this.cmnuSearch;
            this.lsvSearchSearchList.FullRowSelect = true;
            this.lsvSearchSearchList.Location = new System.Drawing.Point(0, 44);
            this.lsvSearchSearchList.Name = "lsvSearchSearchList";
            this.lsvSearchSearchList.Size = new System.Drawing.Size(480, 402);
            this.lsvSearchSearchList.TabIndex = 5;
            this.lsvSearchSearchList.TabStop = false;
            this.lsvSearchSearchList.View = System.Windows.Forms.View.Details;
            this.lsvSearchSearchList.SelectedIndexChanged += new System.EventHandler(this.lsvSearchSearchList_SelectedIndexChanged);
            // 
            // clhSearchListCorp1
            // 
            this.clhSearchListCorp1.Text = "태진";
            this.clhSearchListCorp1.Width = 116;
            // 
            // clhSearchListTitle
            // 
            this.clhSearchListTitle.Text = "제목";
            this.clhSearchListTitle.Width = 211;
            // 
            // clhSearchListSinger
            // 
            this.clhSearchListSinger.Text = "가수";
            this.clhSearchListSinger.Width = 143;
            // 
            // clhSearchListLyric
            // 
            this.clhSearchListLyric.Text = "첫줄가사";
            this.clhSearchListLyric.Width = 200;
            // 
            // clhSearchListType
            // 
            this.clhSearchListType.Text = "장르";
            this.clhSearchListType.Width = 80;
            // 
            // clhSearchListCorp2
            // 
            this.clhSearchListCorp2.Text = "금영";
            this.clhSearchListCorp2.Width = 0;
            // 
            // clhSearchListMemo
            // 
            this.clhSearchListMemo.Text = "Memo";
            this.clhSearchListMemo.Width = 0;
            // 
            // cmnuSearch
            // 
            this.cmnuSearch.MenuItems.Add(this.mniCSearchAdd);
            this.cmnuSearch.Popup += new System.EventHandler(this.cmnuSearch_Popup);
            // 
            // mniCSearchAdd
            // 
            this.mniCSearchAdd.Text = "노래목록에 추가";
            this.mniCSearchAdd.Click += new System.EventHandler(this.btnSearchAddSong_Click);
            // 
            // btnSearchAddSong
            // 
            this.btnSearchAddSong.Anchor = ((System.Windows.Forms.AnchorStyles)((System.Windows.Forms.AnchorStyles.Bottom | System.Windows.Forms.AnchorStyles.Right)));
            this.btnSearchAddSong.Enabled = false;
            this.btnSearchAddSong.Location = new System.Drawing.Point(301, 447);
            this.btnSearchAddSong.Name = "btnSearchAddSong";
            this.btnSearchAddSong.Size = new System.Drawing.Size(78, 42);
            this.btnSearchAddSong.TabIndex = 7;
            this.btnSearchAddSong.Text = "저장";
            this.btnSearchAddSong.Click += new System.EventHandler(this.btnSearchAddSong_Click);
            // 
            // cbbSearchAddAlbum
            // 
            this.cbbSearchAddAlbum.Anchor = ((System.Windows.Forms.AnchorStyles)(((System.Windows.Forms.AnchorStyles.Bottom | System.Windows.Forms.AnchorStyles.Left) 
                        | System.Windows.Forms.AnchorStyles.Right)));
            this.cbbSearchAddAlbum.Location = new System.Drawing.Point(101, 447);
            this.cbbSearchAddAlbum.Name = "cbbSearchAddAlbum";
            this.cbbSearchAddAlbum.Size = new System.Drawing.Size(200, 42);
            this.cbbSearchAddAlbum.TabIndex = 6;
            // 
            // txtSearchSearchText
            // 
            this.txtSearchSearchText.Anchor = ((System.Windows.Forms.AnchorStyles)(((System.Windows.Forms.AnchorStyles.Top | System.Windows.Forms.AnchorStyles.Left) 
                        | System.Windows.Forms.AnchorStyles.Right)));
            this.txtSearchSearchText.Location = new System.Drawing.Point(184, 0);
            this.txtSearchSearchText.Name = "txtSearchSearchText";
            this.txtSearchSearchText.Size = new System.Drawing.Size(215, 41);
            this.txtSearchSearchText.TabIndex = 3;
            this.txtSearchSearchText.GotFocus += new System.EventHandler(this.txtSearchSearchText_GotFocus);
            this.txtSearchSearchText.KeyDown += new System.Windows.Forms.KeyEventHandler(this.txtSearchSearchText_KeyDown);
            // 
            // btnSearchSearch
            // 
            this.btnSearchSearch.Anchor = ((System.Windows.Forms.AnchorStyles)((System.Windows.Forms.AnchorStyles.Top | System.Windows.Forms.AnchorStyles.Right)));
            this.btnSearchSearch.Location = new System.Drawing.Point(400, 0);
            this.btnSearchSearch.Name = "btnSearchSearch";
            this.btnSearchSearch.Size = new System.Drawing.Size(80, 42);
            this.btnSearchSearch.TabIndex = 4;
            this.btnSearchSearch.Text = "찾기";
            this.btnSearchSearch.Click += new System.EventHandler(this.btnSearchSearch_Click);
            // 
            // cbbSearchSearchType
            // 
            this.cbbSearchSearchType.DisplayMember = "전체";
            this.cbbSearchSearchType.Items.Add("제목");
            this.cbbSearchSearchType.Items.Add("가수");
            this.cbbSearchSearchType.Location = new System.Drawing.Point(92, 0);
            this.cbbSearchSearchType.Name = "cbbSearchSearchType";
            this.cbbSearchSearchType.Size = new System.Drawing.Size(90, 42);
            this.cbbSearchSearchType.TabIndex = 2;
            // 
            // saveAlbumDialog
            // 
            this.saveAlbumDialog.Filter = "베싱앨범파일(*.bsf)|*.bsf";
            // 
            // openAlbumDialog
            // 
            this.openAlbumDialog.Filter = "베싱앨범파일(*.bsf)|*.bsf|미사버전파일(*.mss)|*.mss";
            // 
            // Main
            // 
            this.AutoScaleDimensions = new System.Drawing.SizeF(192F, 192F);
            this.AutoScaleMode = System.Windows.Forms.AutoScaleMode.Dpi;
            this.ClientSize = new System.Drawing.Size(480, 536);
            this.Controls.Add(this.tbcMain);
            this.Icon = ((System.Drawing.Icon)(resources.GetObject("$this.Icon")));
            this.Location = new System.Drawing.Point(0, 52);
            this.Menu = mainMenu1;
            this.Name = "Main";
            this.Text = "모링 베스트싱어";
            this.Resize += new System.EventHandler(this.Main_Resize);
            this.tbcMain.ResumeLayout(false);
            this.tbpSongList.ResumeLayout(false);
            this.tbpAlbumList.ResumeLayout(false);
            this.tbpSearch.ResumeLayout(false);
            this.ResumeLayout(false);
        }
		#endregion
    }
}
