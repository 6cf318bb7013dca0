using System;
using System.Text;
using System.IO;
using System.Threading;
using System.Net;
using System.Drawing;
using System.Windows.Forms;
using System.Data.SqlServerCe;
using System.Text.RegularExpressions;

namespace BestSinger
{
    /// <summary>
    /// 정보 및 옵션 폼
    /// </summary>
    public class Option : Form
    {
        #region - 디자이너 -

        private System.ComponentModel.IContainer components = null;
        private MainMenu mainMenu;
        private MenuItem mniCancel;
        private MenuItem mniSave;
        private TabControl tbcMain;
        private TabPage tbpAbout;
        private TabPage tbpSetting;
        private Label lblTitle;
        private PictureBox pictureBox1;
        private Label label1;
        private TextBox txtHistory;
        private Label lblVersion;
        private TabPage tbpUpdate;
        private Button btnUpdate;
        private ProgressBar pgbSongUpdate;
        private Label label2;
        private Label lblUpdateDate;
        private Button btnSongClear;
        /// <summary>
        /// Enabled by BeginLocalUpdate/BeginOnlineUpdate and disabled by the matching End method,
        /// so progress is only redrawn while an update is running.
        /// </summary>
        private System.Windows.Forms.Timer timer;
        /// <summary>
        /// Sits at the same location and size as btnUpdate; the Begin/End methods toggle which of
        /// the two is visible.
        /// </summary>
        private Button btnSongUpdateExit;
        /// <summary>
        /// Hidden at start; pictureBox1_DoubleClick makes it visible when mProgressMax has reached
        /// 140.
        /// </summary>
        private Button btnAllExport;
        private Label label3;
        /// <summary>
        /// Item order matters: mniSave_Click maps index 0 to "left" and index 1 to "all".
        /// </summary>
        private ComboBox cbbSettingSearchType;
        private CheckBox chkSearchAddTabMove;
        private CheckBox chkSongNumNullView;
        /// <summary>
        /// Item order matters: mniSave_Click maps indexes 0, 1 and 2 to "all", "data" and "site".
        /// </summary>
        private ComboBox cbbSearchOnlineType;
        private Label label4;

        /// <summary>
        /// 사용 중인 모든 리소스를 정리합니다.
        /// </summary>
        protected override void Dispose(bool disposing)
        {
            if (disposing && (components != null))
            {
                components.Dispose();
            }
            base.Dispose(disposing);
        }

        /// <summary>
        /// Tabs are added in the order About, Settings, Update, so SelectedIndex 1 is the settings
        /// tab and 2 is the update tab, which Open and tbcMain_SelectedIndexChanged rely on.
        /// </summary>
        private void InitializeComponent()
        {
            System.ComponentModel.ComponentResourceManager resources = new System.ComponentModel.ComponentResourceManager(typeof(Option));
            this.mainMenu = new MainMenu();
            this.mniCancel = new MenuItem();
            this.mniSave = new MenuItem();
            this.tbcMain = new TabControl();
            this.tbpAbout = new TabPage();
            this.lblVersion = new Label();
            this.txtHistory = new TextBox();
            this.label1 = new Label();
            this.lblTitle = new Label();
            this.pictureBox1 = new PictureBox();
            this.tbpSetting = new TabPage();
            this.cbbSearchOnlineType = new ComboBox();
            this.label4 = new Label();
            this.chkSongNumNullView = new CheckBox();
            this.chkSearchAddTabMove = new CheckBox();
            this.cbbSettingSearchType = new ComboBox();
            this.label3 = new Label();
            this.tbpUpdate = new TabPage();
            this.btnAllExport = new Button();
            this.btnSongClear = new Button();
            this.lblUpdateDate = new Label();
            this.label2 = new Label();
            this.pgbSongUpdate = new ProgressBar();
            this.btnUpdate = new Button();
            this.btnSongUpdateExit = new Button();
            this.timer = new System.Windows.Forms.Timer();
            this.tbcMain.SuspendLayout();
            this.tbpAbout.SuspendLayout();
            this.tbpSetting.SuspendLayout();
            this.tbpUpdate.SuspendLayout();
            this.SuspendLayout();
            // 
            // mainMenu
            // 
            this.mainMenu.MenuItems.Add(this.mniCancel);
            this.mainMenu.MenuItems.Add(this.mniSave);
            // 
            // mniCancel
            // 
            this.mniCancel.Text = "취소";
            this.mniCancel.Click += new EventHandler(this.mniCancel_Click);
            // 
            // mniSave
            // 
            this.mniSave.Text = "저장";
            this.mniSave.Click += new EventHandler(this.mniSave_Click);
            // 
            // tbcMain
            // 
            this.tbcMain.Controls.Add(this.tbpAbout);
            this.tbcMain.Controls.Add(this.tbpSetting);
            this.tbcMain.Controls.Add(this.tbpUpdate);
            this.tbcMain.Dock = DockStyle.Fill;
            this.tbcMain.Font = new Font("Tahoma", 9F, FontStyle.Regular);
            this.tbcMain.Location = new Point(0, 0);
            this.tbcMain.Name = "tbcMain";
            this.tbcMain.SelectedIndex = 0;
            this.tbcMain.Size = new Size(480, 536);
            this.tbcMain.TabIndex = 0;
            this.tbcMain.SelectedIndexChanged += new EventHandler(this.tbcMain_SelectedIndexChanged);
            // 
            // tbpAbout
            // 
            this.tbpAbout.AutoScroll = true;
            this.tbpAbout.Controls.Add(this.lblVersion);
            this.tbpAbout.Controls.Add(this.txtHistory);
            this.tbpAbout.Controls.Add(this.label1);
            this.tbpAbout.Controls.Add(this.lblTitle);
            this.tbpAbout.Controls.Add(this.pictureBox1);
            this.tbpAbout.Location = new Point(0, 0);
            this.tbpAbout.Name = "tbpAbout";
            this.tbpAbout.Size = new Size(480, 489);
            this.tbpAbout.Text = "정보";
            // 
            // lblVersion
            // 
            this.lblVersion.Location = new Point(220, 42);
            this.lblVersion.Name = "lblVersion";
            this.lblVersion.Size = new Size(246, 40);
            // 
            // txtHistory
            // 
            this.txtHistory.Anchor = AnchorStyles.Top | AnchorStyles.Bottom | AnchorStyles.Left | AnchorStyles.Right;
            this.txtHistory.Location = new Point(14, 180);
            this.txtHistory.Multiline = true;
            this.txtHistory.Name = "txtHistory";
            this.txtHistory.ReadOnly = true;
            this.txtHistory.ScrollBars = ScrollBars.Vertical;
            this.txtHistory.Size = new Size(452, 297);
            this.txtHistory.TabIndex = 3;
            this.txtHistory.Text = resources.GetString("txtHistory.Text");
            // 
            // label1
            // 
            this.label1.Location = new Point(90, 80);
            this.label1.Name = "label1";
            this.label1.Size = new Size(302, 94);
            this.label1.Text = "contact@songbook.example\r\nhttp://sing.songbook.example\r\nCopyright ⓒ 2010 Songbook";
            // 
            // lblTitle
            // 
            this.lblTitle.Location = new Point(90, 14);
            this.lblTitle.Name = "lblTitle";
            this.lblTitle.Size = new Size(240, 60);
            this.lblTitle.Text = "송북 베스트싱어\r\nBestSinger";
            // 
            // pictureBox1
            // 
            this.pictureBox1.Image = (Image)resources.GetObject("pictureBox1.Image");
            this.pictureBox1.Location = new Point(14, 14);
            this.pictureBox1.Name = "pictureBox1";
            this.pictureBox1.Size = new Size(64, 64);
            this.pictureBox1.SizeMode = PictureBoxSizeMode.StretchImage;
            this.pictureBox1.DoubleClick += new EventHandler(this.pictureBox1_DoubleClick);
            // 
            // tbpSetting
            // 
            this.tbpSetting.AutoScroll = true;
            this.tbpSetting.Controls.Add(this.cbbSearchOnlineType);
            this.tbpSetting.Controls.Add(this.label4);
            this.tbpSetting.Controls.Add(this.chkSongNumNullView);
            this.tbpSetting.Controls.Add(this.chkSearchAddTabMove);
            this.tbpSetting.Controls.Add(this.cbbSettingSearchType);
            this.tbpSetting.Controls.Add(this.label3);
            this.tbpSetting.Location = new Point(0, 0);
            this.tbpSetting.Name = "tbpSetting";
            this.tbpSetting.Size = new Size(480, 489);
            this.tbpSetting.Text = "설정";
            // 
            // cbbSearchOnlineType
            // 
            this.cbbSearchOnlineType.Anchor = AnchorStyles.Top | AnchorStyles.Left | AnchorStyles.Right;
            this.cbbSearchOnlineType.Items.Add("사이트, 검색자료 모두 표시");
            this.cbbSearchOnlineType.Items.Add("검색자료만 표시");
            this.cbbSearchOnlineType.Items.Add("사이트자료만 표시");
            this.cbbSearchOnlineType.Location = new Point(14, 244);
            this.cbbSearchOnlineType.Name = "cbbSearchOnlineType";
            this.cbbSearchOnlineType.Size = new Size(436, 42);
            this.cbbSearchOnlineType.TabIndex = 5;
            // 
            // label4
            // 
            this.label4.Location = new Point(14, 212);
            this.label4.Name = "label4";
            this.label4.Size = new Size(418, 40);
            this.label4.Text = "온라인 검색 방식 설정:";
            // 
            // chkSongNumNullView
            // 
            this.chkSongNumNullView.Anchor = AnchorStyles.Top | AnchorStyles.Left | AnchorStyles.Right;
            this.chkSongNumNullView.Location = new Point(14, 152);
            this.chkSongNumNullView.Name = "chkSongNumNullView";
            this.chkSongNumNullView.Size = new Size(656, 40);
            this.chkSongNumNullView.TabIndex = 3;
            this.chkSongNumNullView.Text = "번호없는 노래 표시 여부";
            // 
            // chkSearchAddTabMove
            // 
            this.chkSearchAddTabMove.Anchor = AnchorStyles.Top | AnchorStyles.Left | AnchorStyles.Right;
            this.chkSearchAddTabMove.Location = new Point(14, 106);
            this.chkSearchAddTabMove.Name = "chkSearchAddTabMove";
            this.chkSearchAddTabMove.Size = new Size(656, 40);
            this.chkSearchAddTabMove.TabIndex = 2;
            this.chkSearchAddTabMove.Text = "찾은 노래 등록 후 확인 여부";
            // 
            // cbbSettingSearchType
            // 
            this.cbbSettingSearchType.Anchor = AnchorStyles.Top | AnchorStyles.Left | AnchorStyles.Right;
            this.cbbSettingSearchType.Items.Add("첫번째 글자부터 검색");
            this.cbbSettingSearchType.Items.Add("검색문구가 포함된 정보 모두 표시");
            this.cbbSettingSearchType.Location = new Point(14, 52);
            this.cbbSettingSearchType.Name = "cbbSettingSearchType";
            this.cbbSettingSearchType.Size = new Size(436, 42);
            this.cbbSettingSearchType.TabIndex = 0;
            // 
            // label3
            // 
            this.label3.Location = new Point(14, 20);
            this.label3.Name = "label3";
            this.label3.Size = new Size(204, 36);
            this.label3.Text = "검색방식 설정:";
            // 
            // tbpUpdate
            // 
            this.tbpUpdate.AutoScroll = true;
            this.tbpUpdate.Controls.Add(this.btnAllExport);
            this.tbpUpdate.Controls.Add(this.btnSongClear);
            this.tbpUpdate.Controls.Add(this.lblUpdateDate);
            this.tbpUpdate.Controls.Add(this.label2);
            this.tbpUpdate.Controls.Add(this.pgbSongUpdate);
            this.tbpUpdate.Controls.Add(this.btnUpdate);
            this.tbpUpdate.Controls.Add(this.btnSongUpdateExit);
            this.tbpUpdate.Location = new Point(0, 0);
            this.tbpUpdate.Name = "tbpUpdate";
            this.tbpUpdate.Size = new Size(480, 489);
            this.tbpUpdate.Text = "노래받기";
            // 
            // btnAllExport
            // 
            this.btnAllExport.Anchor = AnchorStyles.Bottom | AnchorStyles.Right;
            this.btnAllExport.Location = new Point(349, 442);
            this.btnAllExport.Name = "btnAllExport";
            this.btnAllExport.Size = new Size(124, 40);
            this.btnAllExport.TabIndex = 14;
            this.btnAllExport.Text = "내려받기";
            this.btnAllExport.Visible = false;
            this.btnAllExport.Click += new EventHandler(this.btnAllExport_Click);
            // 
            // btnSongClear
            // 
            this.btnSongClear.Anchor = AnchorStyles.Top | AnchorStyles.Right;
            this.btnSongClear.Location = new Point(314, 66);
            this.btnSongClear.Name = "btnSongClear";
            this.btnSongClear.Size = new Size(150, 86);
            this.btnSongClear.TabIndex = 6;
            this.btnSongClear.Text = "모두 삭제";
            this.btnSongClear.Click += new EventHandler(this.btnSongClear_Click);
            // 
            // lblUpdateDate
            // 
            this.lblUpdateDate.Anchor = AnchorStyles.Top | AnchorStyles.Left | AnchorStyles.Right;
            this.lblUpdateDate.Location = new Point(62, 184);
            this.lblUpdateDate.Name = "lblUpdateDate";
            this.lblUpdateDate.Size = new Size(350, 66);
            this.lblUpdateDate.TextAlign = ContentAlignment.TopCenter;
            // 
            // label2
            // 
            this.label2.Anchor = AnchorStyles.Top | AnchorStyles.Left | AnchorStyles.Right;
            this.label2.Location = new Point(14, 288);
            this.label2.Name = "label2";
            this.label2.Size = new Size(450, 194);
            this.label2.Text = "노래방 자료를 받아옵니다.\r\n\r\n받아온 노래방 자료를 이용하여 검색하실 수 있습니다. 용량이 큰 관계로 외장메모리에 설치를 추천합니다.";
            // 
            // pgbSongUpdate
            // 
            this.pgbSongUpdate.Anchor = AnchorStyles.Top | AnchorStyles.Left | AnchorStyles.Right;
            this.pgbSongUpdate.Location = new Point(14, 14);
            this.pgbSongUpdate.Name = "pgbSongUpdate";
            this.pgbSongUpdate.Size = new Size(450, 40);
            // 
            // btnUpdate
            // 
            this.btnUpdate.Anchor = AnchorStyles.Top | AnchorStyles.Left | AnchorStyles.Right;
            this.btnUpdate.Location = new Point(14, 66);
            this.btnUpdate.Name = "btnUpdate";
            this.btnUpdate.Size = new Size(294, 86);
            this.btnUpdate.TabIndex = 1;
            this.btnUpdate.Text = "노래방 자료 받아오기";
            this.btnUpdate.Click += new EventHandler(this.btnUpdate_Click);
            // 
            // btnSongUpdateExit
            // 
            this.btnSongUpdateExit.Anchor = AnchorStyles.Top | AnchorStyles.Left | AnchorStyles.Right;
            this.btnSongUpdateExit.Location = new Point(14, 66);
            this.btnSongUpdateExit.Name = "btnSongUpdateExit";
            this.btnSongUpdateExit.Size = new Size(294, 86);
            this.btnSongUpdateExit.TabIndex = 10;
            this.btnSongUpdateExit.Text = "받아오기 중지";
            this.btnSongUpdateExit.Visible = false;
            this.btnSongUpdateExit.Click += new EventHandler(this.btnSongUpdateExit_Click);
            // 
            // timer
            // 
            this.timer.Tick += new EventHandler(this.timer_Tick);
            // 
            // Option
            // 
            this.AutoScaleDimensions = new SizeF(192F, 192F);
            this.AutoScaleMode = AutoScaleMode.Dpi;
            this.AutoScroll = true;
            this.ClientSize = new Size(480, 536);
            this.Controls.Add(this.tbcMain);
            this.Location = new Point(0, 52);
            this.Menu = this.mainMenu;
            this.Name = "Option";
            this.Text = "정보/설정";
            this.Closing += new System.ComponentModel.CancelEventHandler(this.Option_Closing);
            this.tbcMain.ResumeLayout(false);
            this.tbpAbout.ResumeLayout(false);
            this.tbpSetting.ResumeLayout(false);
            this.tbpUpdate.ResumeLayout(false);
            this.ResumeLayout(false);
        }
        #endregion

        /// <summary>
        /// 업데이트 중지기능
        /// </summary>
        private bool SongUpdateExit = false;

        /// <summary>
        /// 프로그래스바 현재값 초기 수치
        /// </summary>
        private int mProgressValue = 0;
        
        /// <summary>
        /// 프로그래스바 맥스값 초기 수치
        /// </summary>
        private int mProgressMax = 100; 
        
        #region - 폼 - Option -
        
        public Option()
        {
            // Controls must exist before InitializeSetting writes the stored values into them, so
            // this call has to come first.
            this.InitializeComponent();
            
            // 폼속성 초기화
            this.InitializeSetting();
        }
        #endregion

        #region - 함수 - InitializeSetting -
        /// <summary>
        /// Copies the current values held in Common into the controls. Setting a ComboBox
        /// SelectedIndex outside its items throws, so SongSearchTypeCode must be 0–1 and
        /// SearchOnlineTypeCode 0–2.
        /// </summary>
        public void InitializeSetting()
        { 
            // 정보 표시하기
            lblVersion.Text = "v" + Common.Version + " #" + Common.BuildNumber;

            // 저장버튼 막기
            mniSave.Enabled = false;

            // 이전 검색방식 표시
            cbbSettingSearchType.SelectedIndex = Common.SongSearchTypeCode;

            // 찾은 노래 등록 후 확인 여부 값이 'Y'일때
            if (Common.SearchAddTabMove == "Y")
            {
                // Check boxes start unchecked, so only a stored "Y" needs handling; any other
                // value leaves them off.
                chkSearchAddTabMove.Checked = true;
            }

            // 번호없는 노래 표시 여부 값이 'Y'일때
            if (Common.SongNumNullView == "Y")
            {
                chkSongNumNullView.Checked = true;
            }
            
            // 이전 온라인 검색방식 표시
            cbbSearchOnlineType.SelectedIndex = Common.SearchOnlineTypeCode;

            // 노래업데이트
            if (Common.SongUpdateDate != "")
            {
                // Expects a 14-digit value in the yyyyMMddHHmmss layout; anything else makes
                // ParseExact throw FormatException. An empty value skips this and leaves the label
                // blank.
                DateTime dt = DateTime.ParseExact(Common.SongUpdateDate, "yyyyMMddHHmmss", null);
                lblUpdateDate.Text = "최근 받아온 날짜\r\n" + dt.ToString("yyyy-MM-dd HH:mm:ss");
            }
        }
        #endregion

        #region - 함수 - Open -

        /// <summary>
        /// 열기
        /// </summary>
        public void Open()
        {
            // Blocks the caller until the dialog closes.
            this.ShowDialog();
        }

        /// <summary>
        /// 열기
        /// </summary>
        /// <param name="pageName">페이지이름</param>
        public void Open(string pageName)
        {
            // "SongUpdate" is the only page name recognised; any other value opens on the tab
            // already selected, which is About by default.
            if (pageName == "SongUpdate")
            {
                // 탭 3번째로 이동
                tbcMain.SelectedIndex = 2;
            }
            
            // 폼 열기
            this.Open();
        }
        #endregion

        #region - 메뉴 - mniCancel_Click -
        /// <summary>
        /// 취소
        /// </summary>
        private void mniCancel_Click(object sender, EventArgs e)
        {
            // Closing raises Option_Closing, which also sets SongUpdateExit so a running worker
            // stops at its next line.
            this.Close();
        }
        #endregion

        #region - 버튼 - btnUpdate_Click -

        /// <summary>
        /// 노래업데이트
        /// </summary>
        private void btnUpdate_Click(object sender, EventArgs e)
        {
            // When song.asd is in the program folder the user chooses between it (Yes) and the
            // online source (No); otherwise the online path runs. The work is queued on the thread
            // pool so this handler returns at once, and the buttons change only when the worker
            // invokes a Begin method.
            if (File.Exists(Common.ProgramPath + "\\song.asd"))
            {
                // 메시지 뿌리기
               DialogResult result = MessageBox.Show("업데이트 파일이 존재합니다. 파일을 이용하시겠습니까?", "업데이트", MessageBoxButtons.YesNo, MessageBoxIcon.Exclamation, MessageBoxDefaultButton.Button1);

               if (result == DialogResult.Yes)
               {
                   // 로컬에서 받기
                   ThreadPool.QueueUserWorkItem(new WaitCallback(this.SongUpdateLocal));
               }
               else
               {
                   // 온라인으로 받기
                   ThreadPool.QueueUserWorkItem(new WaitCallback(this.SongUpdateOnline));
               }
            }
            else
            {
                // 온라인으로 받기
                ThreadPool.QueueUserWorkItem(new WaitCallback(this.SongUpdateOnline));
            }
        }
        #endregion

        #region - 함수 - SongUpdateLocal -
        /// <summary>
        /// 노래방 자료 업데이트(파일)
        /// </summary>
        private void SongUpdateLocal(object param)
        {
            // 모든 노래 삭제하기
            if (SongClear() == true)
            {
                // 버퍼 - 파일
                FileStream fs = File.OpenRead(Common.ProgramPath + "\\song.asd");
                // Encoding.Default matches the writer in btnAllExport_Click, which produces this
                // file.
                StreamReader sr = new StreamReader(fs, Encoding.Default);

                // 데이터베이스 연결
                SqlCeConnection conn = new SqlCeConnection(Common.ConnectionString);
                conn.Open();

                // 커맨드 생성
                SqlCeCommand cmd = new SqlCeCommand();
                cmd.Connection = conn;

                // 트랜잭션
                SqlCeTransaction trans = conn.BeginTransaction();
                // Every insert goes through this one transaction, so the imported rows persist
                // only if Commit is reached.
                cmd.Transaction = trans;

                // Int 형
                int i = 0;

                // 노래 건수
                int songCount = 0;

                // 배열 - 분할 버퍼
                String[] strDiv;

                // 문자열 형
                string type = "";
                
                // 작업 취소
                this.SongUpdateExit = false;

                // 프로그레스카운트
                mProgressValue = 0;

                // Each line is decrypted with Common.DecryptString and split on backticks; the
                // first field picks the record kind: "tj"/"ky" are song rows, "count" sets the
                // progress maximum, and "date" recounts the tables and stores the update date.
                // Other first fields are ignored.
                try
                {
                #region - // 데이터처리 -
                
                while (sr.EndOfStream == false)
                {
                    // 작업 취소
                    if (this.SongUpdateExit == true)
                    {
                        // Leaving here skips the Commit below, so the inserted rows are not saved.
                        break;
                    }

                    // DB에 넣기
                    strDiv = Common.DecryptString(sr.ReadLine(), Common.DBPasswordByte).Split('`');

                    // 1. 노래정보 처리
                    if (strDiv[0] == "tj" || strDiv[0] == "ky")
                    {
                        if (type != strDiv[0])
                        {
                            type = strDiv[0];
                        }

                        // Title, singer, type and lyric are trimmed here; the number field is
                        // trimmed inside SetSongParameters. A line with fewer than six fields
                        // throws IndexOutOfRangeException, which the catch below reports.
                        strDiv[1] = strDiv[1].Trim();
                        strDiv[2] = strDiv[2].Trim();
                        strDiv[4] = strDiv[4].Trim();
                        strDiv[5] = strDiv[5].Trim();
                       
                        // The table name comes from the first field, which this branch limits to
                        // "tj" or "ky", so rows land in song_tj or song_ky.
                        cmd.CommandText = string.Format("INSERT INTO song_{0}(title, singer, num, type, lyric) VALUES(@title, @singer, @num, @type, @lyric)", strDiv[0]);
                        SetSongParameters(cmd, strDiv);
                        cmd.ExecuteNonQuery();
                        cmd.Parameters.Clear();

                        // 프로그레스 카운트
                        mProgressValue++;
                    }
                    // 2. 카운트 설정
                    else if (strDiv[0] == "count")
                    {
                        // int.Parse throws on a malformed count. The bar setup is marshalled with
                        // Invoke because controls belong to the UI thread and this method runs on
                        // a pool thread.
                        mProgressMax = int.Parse(strDiv[1]);
                       
                        // 프로그래스바 초기화
                        this.Invoke(new Action<object>(BeginLocalUpdate), new object[] { 0 });
                    }
                    // 3. 날짜정보 확인하기
                    else if (strDiv[0] == "date")
                    {
                        // 건수 구하기
                        for (i = 0; i < 2; i++)
                        {
                            // Counts ky when i is 0 and tj when i is 1.
                            if (i == 1)
                            {
                                type = "tj";
                            }
                            else
                            {
                                type = "ky";
                            }

                            // Runs inside the open transaction, so the count includes the rows
                            // inserted so far.
                            cmd.CommandText = string.Format("SELECT count(*) FROM song_{0}", type);
                            SqlCeDataReader sdr = cmd.ExecuteReader();
                            if (sdr.Read())
                            {
                                // 카운트 수치     
                                songCount = int.Parse(sdr[0].ToString());
                            }
                            sdr.Close();

                            // 데이터베이스 건수 적용
                            cmd.CommandText = string.Format("UPDATE config SET value = '{0}' WHERE code = 'SongCount{1}'", songCount, type.ToUpper());
                            // For example, 1234 rows in song_tj stores '1234' under code
                            // 'SongCountTJ'.
                            cmd.ExecuteNonQuery();

                            // 전역변수 건수 적용
                            if (type == "tj")
                            {
                                Common.SongCountTJ = songCount.ToString();
                            }
                            else
                            {
                                Common.SongCountKY = songCount.ToString();
                            }
                        }

                        // 설정 - 최근날짜 표시
                        cmd.CommandText = "UPDATE config SET value = @value WHERE code = 'SongUpdateDate'";
                        // The date is stored as read from the file; EndLocalUpdate later parses it
                        // with ParseExact, so it must be in yyyyMMddHHmmss form.
                        cmd.Parameters.AddWithValue("@value", strDiv[1]);
                        cmd.ExecuteNonQuery();
                        cmd.Parameters.Clear();
                        Common.SongUpdateDate = strDiv[1];
                    }
                }

                // 버퍼 닫기 - 파일
                sr.Close();

                // 정상 업데이트시 파일 삭제
                if (this.SongUpdateExit != true)
                {
                    // Deleting the file after a full read means the next update click no longer
                    // offers it.
                    File.Delete(Common.ProgramPath + "\\song.asd");

                    // 트랜잭션 동시 저장 (중지하면 저장하지 않음)
                    trans.Commit();
                }
                #endregion
                }
                catch (Exception)
                {
                    // Any failure in decrypting, parsing, SQL or file access lands here, and
                    // Commit has not run.
                    MessageBox.Show("업데이트 파일을 읽지 못했습니다. 다시 시도하시기 바랍니다.", "업데이트 실패");
                }
                finally
                {
                    // 버퍼, 연결 닫기 (저장하지 않은 것은 취소)
                    sr.Close();
                    conn.Close();
                }

                // 프로그래스바 및 선택정보 초기화
                if (this.IsHandleCreated)
                {
                    // Checked because the form may already be closed while the worker ran; Invoke
                    // needs a live window handle.
                    this.Invoke(new Action<object>(EndLocalUpdate), new object[] { 0 });
                }
            }
            else
            {
                // SongClear returned false, so nothing was read from the file.
                MessageBox.Show("정상적으로 삭제되지 못했습니다. 다시 시도하시기 바랍니다.", "삭제 실패");
            }
        }
        #endregion

        #region - 함수 - SongUpdateOnline -
        /// <summary>
        /// 노래방 자료 업데이트(온라인)
        /// </summary>
        private void SongUpdateOnline(object param)
        {
            // 현재시간
            string nowDate = DateTime.Now.ToString("yyyyMMddHHmmss");

            // 페이지
            int page = 0; 
            
            // 버퍼
            HttpWebResponse res = null;
            // Declared outside the try so the finally block can close whatever was opened for the
            // last page.
            StreamReader sr = null;

            // Web 으로 요청
            string sendString = "";
            HttpWebRequest req = null;

            // 분할값 처리용
            string[] strDiv;

            // 건수처리용
            int receiveCount = 0;
            // receiveCount counts lines across all pages: only the very first line received is
            // read as the total, and every later line is treated as a song row.
            int songCount = 0;
            int i = 0;
            string songType = "";

            // 현재현황 문자
            string nowString = null;

            // 작업멈춤
            this.SongUpdateExit = false;

            // 데이터 처리를 위해 
            SqlCeConnection conn = new SqlCeConnection(Common.ConnectionString);
            conn.Open();

            SqlCeCommand cmd = new SqlCeCommand();
            cmd.Connection = conn;

            // 트랜잭션
            SqlCeTransaction trans = conn.BeginTransaction();
            // The whole download shares this transaction; Commit runs only after every page and
            // the count refresh succeed.
            cmd.Transaction = trans;

            try
            {
                #region - // 웹으로 받기 및 DB 처리 -
                try
                {
                    // Requests page 0, 1, 2 and so on until a line reads "end" or the user stops.
                    do
                    {
                        // Request 를 POST 방식으로 만들기
                        sendString = String.Format("http://sing.songbook.example/msong/ver/songupdate/{0}.php?page={1}&date={2}", Common.WebDataBuildNumber("songupdate" ), page.ToString(), Common.SongUpdateDate);

                        // The query carries the page index and Common.SongUpdateDate, which
                        // SongClear resets to an empty string.
                        req = HttpWebRequest.Create(sendString) as HttpWebRequest;
                        // Sent as POST with no request body; the parameters travel in the query
                        // string.
                        req.Method = "POST";
                        req.ContentType = "text/plain; charset=utf-8";

                        // Response 처리하기
                        res = req.GetResponse() as HttpWebResponse;
                        sr = new StreamReader(res.GetResponseStream(), Encoding.UTF8);
                        
                        // 온라인으로 데이터 받아오기
                        while ((nowString = sr.ReadLine()) != null)
                        {
                            // 작업취소
                            if (this.SongUpdateExit == true)
                            {
                                // Stopping leaves nowString different from "end", and the loop
                                // condition also checks SongUpdateExit, so no further page is
                                // fetched.
                                break;
                            }

                            // 건수 구하기
                            if (nowString == "end")
                            {
                                // receiveCount 0 means not even the count line arrived. Otherwise
                                // the first line was the count, so for example a count line plus
                                // 50 songs gives receiveCount 51 and the message reports 50.
                                if (receiveCount == 0)
                                {
                                    MessageBox.Show("받아온 노래가 없습니다.", "받아오기 알림");
                                }
                                else
                                {
                                    MessageBox.Show(string.Format("총 {0}개를 받아왔습니다.", receiveCount - 1), "받아오기 알림");
                                }
                                // nowString stays "end", which also ends the outer page loop.
                                break;
                            }
                            else
                            {
                                if (receiveCount == 0)
                                {
                                    // 자료갯수
                                    mProgressMax = int.Parse(nowString);

                                    // 작업설정
                                    this.Invoke(new Action<object>(BeginOnlineUpdate), new object[] { 0 });
                                }
                                else
                                {
                                    // Splitting on a single backtick gives the same fields as
                                    // string.Split('`').
                                    strDiv = Regex.Split(nowString, "`");

                                    // Trimmed before the kind check, so any line with fewer than
                                    // six fields throws here and falls to the general catch.
                                    strDiv[1] = strDiv[1].Trim();
                                    strDiv[2] = strDiv[2].Trim();
                                    strDiv[4] = strDiv[4].Trim();
                                    strDiv[5] = strDiv[5].Trim();
                                    strDiv[3] = strDiv[3].Trim();
                                    // Rows of other kinds are skipped but still counted in
                                    // receiveCount.
                                    if (strDiv[0] == "tj" || strDiv[0] == "ky")
                                    {
                                        cmd.CommandText = string.Format("INSERT INTO song_{0}(title, singer, num, type, lyric) VALUES(@title, @singer, @num, @type, @lyric)", strDiv[0]);
                                        SetSongParameters(cmd, strDiv);
                                        cmd.ExecuteNonQuery();
                                        // Cleared so the count and config commands that follow run
                                        // without leftover parameters.
                                        cmd.Parameters.Clear();
                                    }
                                }

                                // 프로그레스 카운트
                                mProgressValue = receiveCount++;
                            }
                        }

                        // 다음페이지
                        page = page + 1;

                        // 버퍼 닫기
                        if (sr != null)
                        {
                            // If a page ends without "end", nowString is null and the loop
                            // requests the next page.
                            sr.Close();
                        }
                        
                        if (res != null)
                        {
                            res.Close();
                        }
                    }
                    while (nowString != "end" && this.SongUpdateExit == false);
                    
                    // 정상저장
                    if (this.SongUpdateExit == false) 
                    {
                        // 건수 구하기
                        for (i = 0; i < 2; i++)
                        {
                            // Counts ky first and tj second.
                            if (i == 1)
                            {
                                songType = "tj";
                            }
                            else
                            {
                                songType = "ky";
                            }

                            // Runs inside the open transaction, so the count includes rows
                            // inserted during this download.
                            cmd.CommandText = string.Format("SELECT count(*) FROM song_{0}", songType);
                            SqlCeDataReader sdr = cmd.ExecuteReader();
                            if (sdr.Read())
                            {
                                // 카운트 수치     
                                songCount = int.Parse(sdr[0].ToString());
                            }
                            sdr.Close();

                            // 데이터베이스 건수 적용
                            cmd.CommandText = string.Format("UPDATE config SET value = '{0}' WHERE code = 'SongCount{1}'", songCount, songType.ToUpper());
                            cmd.ExecuteNonQuery();

                            // 전역변수 건수 적용
                            if (songType == "tj")
                            {
                                Common.SongCountTJ = songCount.ToString();
                            }
                            else
                            {
                                Common.SongCountKY = songCount.ToString();
                            }
                        }
                    }

                    // 설정 - 최근날짜 표시
                    if (this.SongUpdateExit == false)
                    {
                        // nowDate was taken before the first request, so the stored date is when
                        // this download started.
                        cmd.CommandText = string.Format("UPDATE config SET value = '{0}' WHERE code = 'SongUpdateDate'", nowDate);
                        cmd.ExecuteNonQuery();
                        Common.SongUpdateDate = nowDate;
                        // Unlike the local path, no tables are cleared first, so received rows are
                        // added to the existing ones.
                        trans.Commit();
                    }
                }
                catch (WebException exWeb)
                {
                    // Network and HTTP failures show the WebException message; any other exception
                    // shows the generic message below.
                    MessageBox.Show(exWeb.Message);
                }
                catch (Exception)
                {
                    MessageBox.Show("인터넷이 가능한 상태여야 합니다. 싱크상태에서도 가능합니다.", "실패");
                }
                #endregion
            }
            finally
            {
                // DB연결닫기
                conn.Close();
                
                // 스트림 정리
                if (sr != null)
                {
                    sr.Close();
                }

                if (res != null)
                {
                    res.Close();
                }

                // Request 정리
                if (req != null) 
                { 
                    // Aborts the request so nothing is left open after an early exit.
                    req.Abort();
                    req = null;
                }

                // 작업완료
                if (this.IsHandleCreated)
                {
                    // Guarded because the form may have closed while the worker was still running.
                    this.Invoke(new Action<object>(EndOnlineUpdate), new object[] { 0 });
                }
            }
        }
        #endregion

        #region - 함수 - SetSongParameters -

        /// <summary>
        /// 노래 등록 매개변수 설정
        /// </summary>
        /// <param name="cmd">커맨드</param>
        /// <param name="values">분할값(종류, 제목, 가수, 번호, 형식, 가사)</param>
        private static void SetSongParameters(SqlCeCommand cmd, string[] values)
        {
            // Expects at least six values in the order kind, title, singer, number, type, lyric.
            int num;

            // Cleared first so parameters from the previous row do not pile up on the shared
            // command.
            cmd.Parameters.Clear();
            cmd.Parameters.AddWithValue("@title", values[1]);
            cmd.Parameters.AddWithValue("@singer", values[2]);
            // A numeric value such as "123" is stored as 123, while an empty or non-numeric value
            // is stored as DBNull.
            if (int.TryParse(values[3].Trim(), out num))
            {
                cmd.Parameters.AddWithValue("@num", num);
            }
            else
            {
                cmd.Parameters.AddWithValue("@num", DBNull.Value);
            }
            cmd.Parameters.AddWithValue("@type", values[4]);
            cmd.Parameters.AddWithValue("@lyric", values[5]);
        }
        #endregion

        #region - timer_Tick -

        /// <summary>
        /// 타이머
        /// </summary>
        private void timer_Tick(object sender, EventArgs e)
        {
            // Setting ProgressBar.Value above Maximum throws, so the value is clamped first. For
            // example, with a maximum of 100 and a value of 105, the bar and label both show 100 /
            // 100.
            lock (this)
            {
                // 프로그래스 카운트가 맥스값보다 큰 경우
                if (mProgressValue > mProgressMax)
                {
                    mProgressValue = mProgressMax;
                }

                // 프로그래스바 값 처리
                pgbSongUpdate.Value = mProgressValue;

                // 텍스트 처리
                lblUpdateDate.Text = string.Format("받아오기 진행중...\r\n{0} / {1}", mProgressValue, mProgressMax);
            }
        }
        #endregion

        #region - 함수 - SongClear -

        /// <summary>
        /// 노래 모두 제거
        /// </summary>
        /// <returns>true : 모두삭제, false : 실패</returns>
        private static bool SongClear()
        {
            // 데이터베이스 연결
            SqlCeConnection conn = new SqlCeConnection(Common.ConnectionString);

            // Drops both song tables in one committed transaction, calls DBCheck.DBCreateCorp,
            // then resets both counts and the update date in config and in Common. It returns true
            // only when every step completes; any exception returns false.
            try
            {
                conn.Open();

                // 커맨드 생성
                SqlCeCommand cmd = new SqlCeCommand();
                cmd.Connection = conn;

                // 트랜잭션
                SqlCeTransaction trans = conn.BeginTransaction();
                cmd.Transaction = trans;

                // DB 삭제
                cmd.CommandText = "DROP TABLE song_ky";
                cmd.ExecuteNonQuery();
                
                cmd.CommandText = "DROP TABLE song_tj";
                cmd.ExecuteNonQuery();

                // 저장
                trans.Commit();
                // Closed before DBCheck.DBCreateCorp runs; the same connection object is reopened
                // and a new transaction is started afterwards.
                conn.Close();

                // DB 재생성
                DBCheck.DBCreateCorp();

                // DB 설정 다시 열기
                conn.Open();
                cmd.Connection = conn;

                trans = conn.BeginTransaction();
                cmd.Transaction = trans;

                // 설정 - 건수
                cmd.CommandText = "UPDATE config SET value = '0' WHERE code = 'SongCountTJ'";
                cmd.ExecuteNonQuery();
                Common.SongCountTJ = "0";


                cmd.CommandText = "UPDATE config SET value = '0' WHERE code = 'SongCountKY'";
                cmd.ExecuteNonQuery();
                Common.SongCountKY = "0";


                // 설정 - 최근날짜 표시
                cmd.CommandText = "UPDATE config SET value = '' WHERE code = 'SongUpdateDate'";
                cmd.ExecuteNonQuery();

                // With an empty date, the End* methods show a blank label and the next online
                // request sends an empty date value.
                Common.SongUpdateDate = "";

                // 정상저장
                trans.Commit();
                conn.Close();
                return true;
            }
            catch (Exception)
            {
                // Both tables may already be dropped at this point if the first commit succeeded.
                conn.Close();
                return false;
            }
        }        
        #endregion
        
        #region - 버튼 - btnSongClear_Click -
        
        /// <summary>
        /// 노래전체삭제
        /// </summary>
        private void btnSongClear_Click(object sender, EventArgs e)
        {
            // Runs synchronously on the UI thread.
            DialogResult result = MessageBox.Show("받아온 노래를 모두 삭제하시겠습니까?\r\n\r\n삭제하시면 노래찾기가 불가능합니다.", "노래 삭제", MessageBoxButtons.YesNo, MessageBoxIcon.Exclamation, MessageBoxDefaultButton.Button1);

            if (result == DialogResult.Yes)
            {
                if (SongClear() == true)
                {

                    // Cleared because SongClear emptied the stored update date.
                    this.lblUpdateDate.Text = "";
                    MessageBox.Show("받아온 노래를 모두 삭제하였습니다. 관리용 노래는 해당되지 않습니다.", "삭제 완료");
                }
                else
                {
                    MessageBox.Show("정상적으로 삭제되지 못했습니다. 다시 시도하시기 바랍니다.", "삭제 실패");
                }
            }
        }
        #endregion

        #region - 체인지 - tbcMain_SelectedIndexChanged -

        /// <summary>
        /// 탭 폼만 저장하게하기
        /// </summary>
        private void tbcMain_SelectedIndexChanged(object sender, EventArgs e)
        {
            // Save is enabled only while the settings tab (index 1) is shown. Entering it also
            // advances the logo sequence: 110 becomes 120 and 130 becomes 140.
            if (tbcMain.SelectedIndex == 1)
            {
                // 저장버튼 열기
                this.mniSave.Enabled = true;

                if (mProgressMax == 110)
                {
                    mProgressMax = 120; 
                }
                else if (mProgressMax == 130)
                {
                    mProgressMax = 140; 
                }
            }
            else
            {
                // 저장버튼 닫기
                this.mniSave.Enabled = false;
            }
        }
        #endregion

        #region - 버튼 - btnSongUpdateExit_Click -
        /// <summary>
        /// 노래정보 업데이트 중지
        /// </summary>
        private void btnSongUpdateExit_Click(object sender, EventArgs e)
        {
            // The worker reads this flag once per input line, then skips its commit and invokes
            // its End method to restore the buttons.
            this.SongUpdateExit = true;
        }
        #endregion

        #region - 폼 - Option_Closing -
        /// <summary>
        /// 닫힐때
        /// </summary>
        private void Option_Closing(object sender, System.ComponentModel.CancelEventArgs e)
        {
            // Stops any running update when the dialog closes.
            this.SongUpdateExit = true;
        }
        #endregion

        #region - 버튼 - btnAllExport_Click -
       
        /// <summary>
        /// 모두 내려받기
        /// </summary>
        private void btnAllExport_Click(object sender, EventArgs e)
        {
            // 버튼 비활성화
            this.btnAllExport.Enabled = false;

            // 기존 파일 지우기
            if (File.Exists(Common.ProgramPath + "\\song.asd") == true)
            {
                // An older song.asd is deleted so the file is rebuilt from scratch.
                File.Delete(Common.ProgramPath + "\\song.asd");
            }

            // 버퍼 - 파일
            FileStream fs = File.Create(Common.ProgramPath + "\\song.asd");
            // Writes the format SongUpdateLocal reads: a "count`N" line, one
            // "kind`title`singer`num`type`lyric" line per song (tj first, then ky), and a final
            // "date`" line. Each line is encrypted on its own.
            StreamWriter sw = new StreamWriter(fs, Encoding.Default);

            // 데이터베이스 연결
            SqlCeConnection conn = new SqlCeConnection(Common.ConnectionString);
            conn.Open();

            // 커맨드 생성
            SqlCeCommand cmd = new SqlCeCommand();
            cmd.Connection = conn;

            // 건수처리
            int i = 0;

            // 자료 건수구하기
            cmd.CommandText = "SELECT count(code) FROM song_tj";
            SqlCeDataReader sdr = cmd.ExecuteReader();
            if (sdr.Read())
            {
                // The total covers both tables. For example, 3000 tj rows and 2000 ky rows give
                // the line "count`5000".
                i = int.Parse(sdr[0].ToString());
            }
            sdr.Close();

            cmd.CommandText = "SELECT count(code) FROM song_ky";
            sdr = cmd.ExecuteReader();
            if (sdr.Read())
            {
                i += int.Parse(sdr[0].ToString());
            }
            sdr.Close();

            // 파일 출력
            sw.WriteLine(Common.EncryptString("count`" + i.ToString(), Common.DBPasswordByte));

            // 형 선언
            string writeString = "";
            string type = "";

            // 데이터 가져오기
            for (i = 0; i < 2; i++)
            {
                if (i == 0)
                {
                    type = "tj";
                }
                else
                {
                    type = "ky";
                }

                // A null number is read as an empty string, which SetSongParameters turns back
                // into DBNull on import.
                cmd.CommandText = string.Format("SELECT title, singer, num, type, lyric FROM song_{0}", type);
                sdr = cmd.ExecuteReader();
                while (sdr.Read())
                {
                    // 데이터 정리 후 
                    writeString = string.Format("{0}`{1}`{2}`{3}`{4}`{5}", type, sdr[0].ToString().Trim(), sdr[1].ToString().Trim(), sdr[2].ToString().Trim(), sdr[3].ToString().Trim(), sdr[4].ToString().Trim());

                    // 파일 출력
                    sw.WriteLine(Common.EncryptString(writeString, Common.DBPasswordByte));
                }
                sdr.Close();
            }

            // 데이터베이스 연결 닫기
            conn.Close();

            // 파일 출력
            sw.WriteLine(Common.EncryptString("date`" + Common.SongUpdateDate, Common.DBPasswordByte));
            
            // 버퍼 닫기 - 파일
            sw.Close();
            fs.Close();

            // 버튼 활성화
            this.btnAllExport.Enabled = true;
        }
        #endregion

        #region - 메뉴 - mniSave_Click -

        /// <summary>
        /// 저장하기
        /// </summary>
        private void mniSave_Click(object sender, EventArgs e)
        {
            // There is no catch, so an exception propagates, but the finally block still closes
            // the form. All four settings are written in one transaction.
            try
            {
                // 데이터베이스 연결
                SqlCeConnection conn = new SqlCeConnection(Common.ConnectionString);
                conn.Open();

                // 커맨드 생성
                SqlCeCommand cmd = new SqlCeCommand();
                cmd.Connection = conn;

                // 트랜잭션
                SqlCeTransaction trans = conn.BeginTransaction();
                cmd.Transaction = trans;

                // 문자처리
                string strValue = "";

                // 검색방식 저장
                if (cbbSettingSearchType.SelectedIndex == 0)
                {
                    // Index 0 maps to "left" and index 1 to "all"; any other index writes an empty
                    // string.
                    strValue = "left";
                }
                else if (cbbSettingSearchType.SelectedIndex == 1)
                {
                    strValue = "all";
                }

                // 설정 - 진행상태 업데이트
                Common.SongSearchType = strValue;
                cmd.CommandText = string.Format("UPDATE config SET value = '{0}' WHERE code = 'SongSearchType'", strValue);
                cmd.ExecuteNonQuery();

                // 찾은 노래 등록 후 확인 여부
                if (chkSearchAddTabMove.Checked == true)
                {
                    // Stored as "Y"/"N", the same values InitializeSetting checks for.
                    strValue = "Y";
                }
                else
                {
                    strValue = "N";
                }

                // 설정 - 찾은 노래 등록 후 확인 여부
                cmd.CommandText = string.Format("UPDATE config SET value = '{0}' WHERE code = 'SearchAddTabMove'", strValue);
                cmd.ExecuteNonQuery();
                Common.SearchAddTabMove = strValue;

                // 번호없는 노래 표시 여부
                if (chkSongNumNullView.Checked == true)
                {
                    strValue = "Y";
                }
                else
                {
                    strValue = "N";
                }

                // 설정 - 번호없는 노래 표시 여부
                cmd.CommandText = string.Format("UPDATE config SET value = '{0}' WHERE code = 'SongNumNullView'", strValue);
                cmd.ExecuteNonQuery();
                Common.SongNumNullView = strValue;

                // 온라인검색방식 저장
                if (cbbSearchOnlineType.SelectedIndex == 0)
                {
                    // Index 0 maps to "all", 1 to "data" and 2 to "site".
                    strValue = "all";
                }
                else if (cbbSearchOnlineType.SelectedIndex == 1)
                {
                    strValue = "data";
                }
                else if (cbbSearchOnlineType.SelectedIndex == 2)
                {
                    strValue = "site";
                }

                // 설정 - 온라인검색방식
                Common.SearchOnlineType = strValue;
                cmd.CommandText = string.Format("UPDATE config SET value = '{0}' WHERE code = 'SearchOnlineType'", strValue);
                cmd.ExecuteNonQuery();

                // 저장
                trans.Commit();
                conn.Close();
            }
            finally
            {
                // 닫기
                this.Close();
            }

        }
        #endregion

        #region - 그림 - pictureBox1_DoubleClick -
        
        /// <summary>
        /// 로고
        /// </summary>
        private void pictureBox1_DoubleClick(object sender, EventArgs e)
        {
            // Steps mProgressMax along with tbcMain_SelectedIndexChanged: a double-click at 100
            // gives 110, opening the settings tab gives 120, a double-click gives 130, the
            // settings tab gives 140, and a double-click at 140 shows the export button.
            if (mProgressMax == 100)
            {
                mProgressMax = 110;
            }
            else if (mProgressMax == 120)
            {
                mProgressMax = 130;
            }
            else if (mProgressMax == 140)
            {
                // mProgressMax stays at 140, so later double-clicks keep the button visible.
                this.btnAllExport.Visible = true;
            }
            else
            {
                // Any other value, such as a record count left by a finished update, resets the
                // sequence to 100.
                this.mProgressMax = 100 ;
            }
        }
        #endregion

        #region - 함수 - 작업설정, 작업완료, 프로그래스 리셋 -

        /// <summary>
        /// 프로그래스바 초기화
        /// </summary>
        /// <param name="o">null</param>
        private void BeginLocalUpdate(object o)
        {
            timer.Enabled = true;
            btnUpdate.Visible = false;
            btnSongUpdateExit.Visible = true;
            btnSongClear.Enabled = false;
            // mProgressMax was just set from the count line, so the bar's scale matches the
            // expected number of rows.
            pgbSongUpdate.Maximum = mProgressMax;
        }
     
        /// <summary>
        /// 초기화
        /// </summary>
        /// <param name="o">null</param>
        private void EndLocalUpdate(object o)
        {
            // Shows the stored update date, or nothing when it is empty, for example after a stop
            // following SongClear.
            if (Common.SongUpdateDate != "")
            {
                DateTime dt = DateTime.ParseExact(Common.SongUpdateDate, "yyyyMMddHHmmss", null);
                this.lblUpdateDate.Text = "최근 받아온 날짜\r\n" + dt.ToString("yyyy-MM-dd HH:mm:ss");
            }
            else
            {
                this.lblUpdateDate.Text = "";
            }

            // Stopping the timer freezes the bar at its last value, and the buttons return to
            // their idle state.
            timer.Enabled = false;
            btnUpdate.Visible = true;
            btnSongUpdateExit.Visible = false;
            btnSongClear.Enabled = true;
        }

        /// <summary>
        /// 작업설정
        /// </summary>
        /// <param name="o">null</param>
        private void BeginOnlineUpdate(object o)
        {
            timer.Enabled = true;
            // Runs when the first online line has set mProgressMax.
            pgbSongUpdate.Maximum = mProgressMax;
            btnUpdate.Visible = false;
            btnSongUpdateExit.Visible = true;
            btnSongClear.Enabled = false;
        }

        /// <summary>
        /// 작업완료
        /// </summary>
        /// <param name="o">null</param>
        private void EndOnlineUpdate(object o)
        {
            // After a successful download this shows nowDate; after a stop or failure it shows the
            // earlier stored date.
            if (Common.SongUpdateDate != "")
            {
                DateTime dt = DateTime.ParseExact(Common.SongUpdateDate, "yyyyMMddHHmmss", null);
                this.lblUpdateDate.Text = "최근 받아온 날짜\r\n" + dt.ToString("yyyy-MM-dd HH:mm:ss");
            }
            else
            {
                this.lblUpdateDate.Text = "";
            }

            // Restores the idle buttons and stops redrawing progress.
            timer.Enabled = false;
            btnUpdate.Visible = true;
            btnSongUpdateExit.Visible = false;
            btnSongClear.Enabled = true;
        }
        #endregion
    }

}
