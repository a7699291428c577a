/*
 * Main MDI window of the license account console; it hosts up to ten LAFrmConsole children and
 * routes its menu and toolbar commands to them. The constructor builds LAComBase first, because
 * Initialize reads the localized menu captions from it and uses its language to locate the help
 * file. It then opens the first console child. Most handlers cast ActiveMdiChild to LAFrmConsole,
 * store it in clsCon and call one method on it; export writes through whatever clsCon last held.
 * Account deletion turns the focused list row into an XML request, sends it through the console,
 * then reloads the list. Dispose removes the help shortcut when the language has changed.
 */
using System;
using System.Windows.Forms;
using System.Text;
using System.IO;
using LicenseAccountConsole.Configuration;
using Microsoft.Win32;
using GlossaryLibrary;
using System.Drawing;

namespace LicenseAccountConsole
{
    public partial class LAFrmMain : Form, IDisposable
    {
        #region enum

        // account情報リストの選択中のnumber
        enum enumListFocusSubItemIndex
        {
            /// <summary>
            /// Column order of the console's lvwAccount rows; ActionDelAccount_Click reads
            /// sub-items 0, 1, 2 and 4 by these values, so they must follow the list's column
            /// layout.
            /// </summary>
            account = 0,        // user account
            pcname,             // pc name(ip address)
            status,             // login/logout
            accessdate,         // last access date time 
            moduleName,         // connected module name
        }


        // ListView ListItem選択
        enum enumSelectflg
        {
            /// <summary>
            /// Threshold for the Back button: a selection count of 1 or less means there is no
            /// earlier history entry to go back to.
            /// </summary>
            first = 1,          //最初から
        }

        // Main Form Console用 列挙体(外部参照用)
        public enum enumOutListStatus
        {
            /// <summary>
            /// Stored in _enumOutAccountType by the View handlers and read through OutAccountType;
            /// the declaration order gives 0, 1 and 2, matching the comment on that field.
            /// </summary>
            AllUsers,       // 総ユーザーリスト表示更新
            OfflineUsers,   // オフラインユーザーリスト表示更新
            OnlineUsers,    // オンラインユーザーリスト表示更新
        }
        #endregion

        #region 定数

        /// <summary>
        /// Cap on open console windows: WindowNewWindow_Click disables New Window once this many
        /// children exist, and FrmMain_MdiChildActivate can enable it again.
        /// </summary>
        private const int   cMAXCREATE              = 10;       // Console最大数
        private const string    cHELPFILEPATH           = "LicenseManager.chm";
        /// <summary>
        /// HKLM subkey whose "Path" value holds the install folder; Initialize builds the help file
        /// path from it.
        /// </summary>
        private const string    cREGKEY_LMINSTALL       = "SOFTWARE\\Minoza\\DSSPlayerPro\\License Manager\\Install";
        private const string    cREGVAL_PATH            = "Path";
        private const string    cLANGUAGEPATH           = "i18n";
        private const int CSIDL_COMMON_PROGRAMS         = 0x0017; //path : "C:\ProgramData\Microsoft\Windows\Start Menu\Programs"
        /// <summary>
        /// Folder id passed to SHGetSpecialFolderPath in updateHelpShortcut, so the help shortcut
        /// goes into the current user's Start menu.
        /// </summary>
        private const int CSIDL_PROGRAMS                = 0x0002; //path : "C:\Users\(base_user_name)\AppData\Roaming\Microsoft\Windows\Start Menu\Programs"
        private const string cHELP_SHORTCUT_FOLDER      = "Minoza DSS Player Pro";
        private const string cHELP_SHORTCUT_EXT          = ".lnk";

        #endregion

        #region 変数
        //  権限チェック用オブジェクト
        private LAFrmRegistration clsReg;

        //  製品情報用オブジェクト
        private LAFrmVersionInfo clsVersion;

        //  登録ﾌｧｲﾙｵﾌﾟｼｮﾝﾌｫｰﾑ
        private LAOptionForm clsOption;

        /// <summary>
        /// Port number received by the constructor and passed to every console child this form
        /// creates.
        /// </summary>
        private int _intPort;

        //シェルショートカットの保存パス
        private string _strHelpFilePath = "";
        /// <summary>
        /// Full path of the .lnk file that updateHelpShortcut targets; it stays empty when no
        /// shortcut location was resolved, and Dispose deletes the file only when this is set.
        /// </summary>
        private string _strStartShortcutPath = "";

        //シェルショートカットの名称
        private string _strHelpShortcutName = "";

        //「受信アカウント」出力区分(0:全ユーザ、1:オフラインユーザー、2:オンラインユーザー)
        private enumOutListStatus _enumOutAccountType;

        //コンソール子フォーム
        public LAFrmConsole clsCon;

        //共通ライブラリクラス
        public LAComBase clsCombase;

        //初期化完了フラグ
        public bool GlossaryInitFlg = true;
        #endregion

        #region プロパティ

        //HELPファイルのパス取得
        public string HelpFilePath
        {
            // Empty when neither the language-specific nor the ENU help file exists, or when the
            // install key is missing.
            get { return ( _strHelpFilePath ); }
        }

        //アカウント情報 選択中の項目
        public enumOutListStatus OutAccountType
        {
            get { return (_enumOutAccountType); }
            set { _enumOutAccountType = value; }
        }

        #endregion
 

        #region public メソッド

        //------------------------------
        //コンストラクタ
        //------------------------------
        public LAFrmMain( int intPortNum )
        {
            // Designer setup has to run first, because Initialize overwrites the captions of the
            // menu items it creates.
            InitializeComponent();
            Bitmap tmpbmp = LicenseAccountConsole.Properties.Resources._001_32;
            // The icon comes from a bitmap resource through GetHicon; the bitmap is disposed once
            // the icon handle has been taken.
            this.Icon = System.Drawing.Icon.FromHandle(tmpbmp.GetHicon());
            tmpbmp.Dispose();

            _intPort = intPortNum;

            //共通ライブラリクラス初期化
            this.clsCombase = new LAComBase();
            // When LAComBase did not initialize, the form is left with designer captions and no
            // console child; GlossaryInitFlg = false records this.
            if (!clsCombase.InitFlg) //初期化がされていなかったら処理しない
            {
                GlossaryInitFlg = false;
                return;
            }
            //メイン_フォーム初期化
            Initialize(); 

            //子フォーム表示
            this.clsCon = new LAFrmConsole(this, false, this._intPort );
            // The first child is built with false as its second argument, whereas New Window
            // passes true.
            this.clsCon.Show();
        }

        public void Dispose()
        {
            // When the option configuration reports a language change, the shortcut saved under
            // the old localized name is removed before the form's resources are released.
            LMOptionConfiguration optionFile = LMOptionConfiguration.getInstance();
            if (optionFile.languageChangedFlag && !String.IsNullOrEmpty(_strStartShortcutPath)) //言語が変更されていたら
            {
                System.IO.File.Delete(_strStartShortcutPath); //言語の異なるショートカットを削除
            }
            base.Dispose(); //フォームのリソースを解放
        }

        #endregion


        #region private メソッド

        /// <summary>
        /// Applies the localized captions to every menu item, clears the status label, then
        /// resolves the help file and refreshes its Start menu shortcut. Registry or file errors in
        /// that last part are swallowed so the form still opens.
        /// </summary>
        private void Initialize()
        {
            // Main Title...
            this.Text = clsCombase.FormNameMainTitel + " - " + Environment.MachineName;

            //File
            FileTSItem.Text         = clsCombase.toolbarFile;               //Toobar File
            FileLR.Text             = clsCombase.toolbarFile_LR;            //Toobar File  License Registration
            FileExit.Text           = clsCombase.toolbarFile_EXIT;          //Toobar File  Exit
        
            FileExport.Text         = clsCombase.toolbarFile_Export;        //File  Export
            FileOption.Text         = clsCombase.toolbarFile_Option;        //Option

            //Action
            ActionTMItem.Text       = clsCombase.toolbarAction;             //Toobar Action
            ActionDelAccount.Text   = clsCombase.toolbarActionDelAccount;   //Toobar Action Delete Account
            ActionRefresh.Text      = clsCombase.toolbarActionRefresh;      //Toobar Action Refresh


            //View
            ViewTSItem.Text         = clsCombase.toolbarView;               //Toobar View
            ViewAllUsers.Text       = clsCombase.toolbarViewAllUsers;       //Toobar View All Users
            ViewOnlineUsers.Text    = clsCombase.toolbarViewOnlineUsers;    //Toobar View Online Users
            ViewOfflineUsers.Text   = clsCombase.toolbarViewOfflineUsers;   //Toobar View Offline Users
            ViewLargeIcons.Text     = clsCombase.toolbarViewLargeIcons;     //Toobar View Large Icons
            ViewSmallIcons.Text     = clsCombase.toolbarViewSmallIcons;     //Toobar View Small Icons
            ViewList.Text           = clsCombase.toolbarViewList;           //Toobar View List
            ViewDetail.Text         = clsCombase.toolbarViewDetail;         //Toobar View Detail

            //Window
            WindowTSItem.Text       = clsCombase.toolbarWindow;             //Toobar Window
            WindowNewWindow.Text    = clsCombase.toolbarWindowNewWindow;    //Toobar Window New Window
            WindowCascade.Text      = clsCombase.toolbarWindowCascade;      //Toobar Window Cascade
            WindowTH.Text           = clsCombase.toolbarWindowTH;           //Toobar Window 左右に並べて表示
            WindowArrangeIcons.Text = clsCombase.toolbarWindowArrangeIcons; //Toobar Window 最小化された子ウィンドウのアイコンを整列

            //Help
            HelpTSItem.Text         = clsCombase.toolbarHelp;               //Toobar Help
            HelpContents.Text       = clsCombase.toolbarHelpContents;       //Toobar Help Contents
            HelpAboutLicense.Text   = clsCombase.toolbarHelpAbout;          //Toobar Help About Licnese Manager

            // ステータスバー 
            Statuslbl.Text = null;

            try
            {
                //ヘルプファイルのパス取得
                RegistryKey regkeyLMInstall = Microsoft.Win32.Registry.LocalMachine.OpenSubKey(cREGKEY_LMINSTALL);
                // With no install key, _strHelpFilePath stays empty, which makes
                // updateHelpShortcut return at once and keeps the Help commands inactive.
                if (regkeyLMInstall != null)
                {
                    //インストールパス
                    string strInstallPath = regkeyLMInstall.GetValue(cREGVAL_PATH).ToString();
                    regkeyLMInstall.Close();

                    // Lookup order is <install>\i18n\<lang>\LicenseManager.chm, then
                    // <install>\i18n\ENU\LicenseManager.chm when the language file is missing. With
                    // neither installed, the help path is left empty.
                    _strHelpFilePath = Path.Combine(strInstallPath, cLANGUAGEPATH);
                    // The language folder name comes from GetInitLanguage, giving
                    // <install>\i18n\<lang> before the file name is appended.
                    string _strhelpFilePath_temp = Path.Combine(_strHelpFilePath, clsCombase.GlossaryLibApi.GetInitLanguage());
                    _strhelpFilePath_temp = Path.Combine(_strhelpFilePath_temp, cHELPFILEPATH);
                    if (System.IO.File.Exists(_strhelpFilePath_temp))
                    {
                        _strHelpFilePath = _strhelpFilePath_temp;
                    }
                    else
                    {
                        // ENU is the fallback folder when the current language has no help file;
                        // if that is missing too, the empty path disables help.
                        _strHelpFilePath = Path.Combine(_strHelpFilePath, Path.Combine("ENU", cHELPFILEPATH));
                        if (!System.IO.File.Exists(_strHelpFilePath)) _strHelpFilePath = "";
                    }
                }

                // ヘルプショートカットファイルの作成
                updateHelpShortcut();
            }
            catch
            { }
        }


        //------------------------------
        //Windowsアクティブ時の処理
        //------------------------------
        private void FrmMain_MdiChildActivate(object sender, System.EventArgs e)
        {
            // ActiveMdiChild is null when the last child closes; the method then returns without
            // touching the buttons.
            this.clsCon = (LAFrmConsole)this.ActiveMdiChild;

            if (this.clsCon == null)
            {
                return;
            }

            //------------------
            //  Con_有効化
            //------------------
            if (this.clsCon != null)
            {
                // Con_アクティブ化
                this.clsCon.ConsoleActivate();
            }

            //------------------
            //  戻り／進むボタンの活性化／非活性化
            //------------------

            // 戻るボタン活性化の判定
            if( clsCon.GetSelectCount() <= (int)enumSelectflg.first)
            {
                // Example: one selection recorded (count 1) leaves Back disabled; with 2 or more
                // it is enabled.
                TSbtnBack.Enabled = false;
            }
            else
            {
                TSbtnBack.Enabled = true;
            }

            // Forward is disabled at the newest entry (count equals max), or when history is
            // longer than intMaxSelectCntLenge and the count has reached that limit. Example:
            // count 3 and max 3 disables it.
            if( clsCon.GetSelectCount() == clsCon.GetMaxSelectCount() ||
                ( clsCon.GetMaxSelectCount()>clsCon.intMaxSelectCntLenge && clsCon.GetSelectCount()==clsCon.intMaxSelectCntLenge) )
            {
                TSbtnForward.Enabled = false;
            }
            else
            {
                TSbtnForward.Enabled = true;
            }

            //Windowメニューの活性化／非活性化
            for (int i = 0; i <= MdiChildren.Length - 1; i++)
            {
                // New Window is enabled again when a child is being disposed and the child count
                // is at most cMAXCREATE, undoing the disable from WindowNewWindow_Click.
                if( MdiChildren[i].Disposing && MdiChildren.Length <= cMAXCREATE)            //  NewWindow数が10以下であれば
                {
                    //メニューを有効化
                    WindowNewWindow.Enabled = true;
                }
            }
        }

        //------------------------------
        //権利登録ツールバーがクリックされたときに処理
        //------------------------------
        private void FileLR_Click(object sender, EventArgs e)
        {
            // The menu item is disabled before the modal registration dialog opens; this method
            // does not enable it again.
            FileLR.Enabled = false;                     //  権利登録ボタンを非活性化
            this.clsReg = new LAFrmRegistration(this);  //  オブジェクト生成
            this.clsReg.ShowDialog();                   //  権利登録_フォーム表示 モーダルダイアログ
            // ShowDialog does not dispose the form when it closes, so it is disposed here
            // explicitly.
            this.clsReg.Dispose();                      //  閉じたダイアログを破棄
        }

        //------------------------------
        //ﾘｽﾄのｴｸｽﾎﾟｰﾄﾂｰﾙﾊﾞｰがクリックされたときに処理
        //------------------------------
        private void FileExport_Click(object sender, EventArgs e)
        {
            //CSVファイル 保存処理
            this.ExecuteExportAccountList();
        }

        //------------------------------
        //オプションボタンがクリックされたときに処理
        //------------------------------
        private void FileOption_Click(object sender, EventArgs e)
        {
            //オプションフォームの表示
            this.clsOption = new LAOptionForm(this);
            // Every click creates a new option form.
            this.clsOption.show();
        }

        //------------------------------
        //exitメニューがクリックされたときに処理を行います
        //------------------------------
        private void FileExit_Click(object sender, EventArgs e)
        {
            // PP_Servite_LicenseManager.EXE 終了
            Application.Exit();
        }

        //------------------------------
        //アカウント削除メニューをクリック時
        //------------------------------
        public void ActionDelAccount_Click(object sender, EventArgs e)
        {
            // Works on the active console only; a row must have focus, and its displayed text is
            // turned into the delete request.
            clsCon = (LAFrmConsole)this.ActiveMdiChild;
            //アイテムが選択されているか
            if (clsCon.lvwAccount.FocusedItem != null)
            {
                //UserName
                string strName = clsCon.lvwAccount.FocusedItem.SubItems[(int)enumListFocusSubItemIndex.account].Text;

                //「受信アカウント」(account)=> XMLの「pc」値 ＋ IP-address値
                string strPc = clsCon.lvwAccount.FocusedItem.SubItems[(int)enumListFocusSubItemIndex.pcname].Text;

                //ConnectStatus Dispを返す
                string strStatus = clsCon.lvwAccount.FocusedItem.SubItems[(int)enumListFocusSubItemIndex.status].Text;

                //接続モジュール名
                string strmodulename = clsCon.lvwAccount.FocusedItem.SubItems[(int)enumListFocusSubItemIndex.moduleName].Text;

                // The pc column holds "name (ip)"; CreateComDelRegAccount splits it and maps the
                // displayed status text to a code.
                StringBuilder sb = CreateComDelRegAccount(strName, strPc, strStatus, strmodulename);

                //削除通信開始
                if (!clsCon.StartConnectToService(sb, false))
                {
                    // When sending fails, the list is left unchanged.
                    return;
                }

                //通信成功したらリスト全体を更新
                if (clsCon.GetResultCHK())
                {
                    // The list reloads only when the service result check passes, so a rejected
                    // delete keeps the row shown.
                    clsCon.RefreshList();
                }
            }
        }

        //------------------------------
        //更新メニュー
        //------------------------------
        private void ActionRefresh_Click(object sender, System.EventArgs e)
        {
            //開いている子フォーム分更新     
            Form[] frm = this.MdiChildren;
            // Refreshes every open console, not just the active one; this requires every MDI child
            // to be an LAFrmConsole.
            foreach (Form f in frm)
            {
                LAFrmConsole con = (LAFrmConsole)f;
                con.RefreshList(); // リスト更新(Refresh)
            }
        }

        //------------------------------
        //全ユーザ表示メニュー
        //------------------------------
        private void ViewAllUsers_Click(object sender, EventArgs e)
        {
            clsCon = (LAFrmConsole)this.ActiveMdiChild;
            // The chosen filter is recorded on the main form before the active console reloads, so
            // other code can read it through OutAccountType.
            _enumOutAccountType = enumOutListStatus.AllUsers;
            clsCon.ListAllUsers();
        }

        //------------------------------
        //オンライン（ログインユーザ）ボタンがクリックされたときに処理を行います
        //------------------------------
        private void ViewOnlineUsers_Click(object sender, EventArgs e)
        {
            clsCon = (LAFrmConsole)this.ActiveMdiChild;
            _enumOutAccountType = enumOutListStatus.OnlineUsers;
            clsCon.ListOnlineUsers();
        }

        //------------------------------
        //オフライン（ログアウトユーザ）ボタンがクリックされたときに処理を行います
        //------------------------------
        private void ViewOfflineUsers_Click(object sender, EventArgs e)
        {
            clsCon = (LAFrmConsole)this.ActiveMdiChild;
            _enumOutAccountType = enumOutListStatus.OfflineUsers;
            clsCon.ListOfflineUsers();
        }

        //------------------------------
        //ﾘｽﾄをLargeﾓｰﾄﾞに変更時処理
        //------------------------------
        private void ViewLargeIcons_Click(object sender, EventArgs e)
        {
            // The view-mode handlers only switch the active console's list style; other consoles
            // keep theirs.
            clsCon = (LAFrmConsole)this.ActiveMdiChild;
            clsCon.ListViewChgLargeIcon();
        }

        //------------------------------
        //ﾘｽﾄをSmallﾓｰﾄﾞに変更時処理
        //------------------------------
        private void ViewSmallIcons_Click(object sender, EventArgs e)
        {
            clsCon = (LAFrmConsole)this.ActiveMdiChild;
            clsCon.ListViewChgSmallIcon();
        }

        //------------------------------
        //ﾘｽﾄをﾘｽﾄﾓｰﾄﾞに変更時処理
        //------------------------------
        private void ViewList_Click(object sender, EventArgs e)
        {
            clsCon = (LAFrmConsole)this.ActiveMdiChild;
            clsCon.ListViewChgList();
        }

        //------------------------------
        //ﾘｽﾄをDetailﾓｰﾄﾞに変更時処理
        //------------------------------
        private void ViewDetail_Click(object sender, EventArgs e)
        {
            clsCon = (LAFrmConsole)this.ActiveMdiChild;
            clsCon.ListViewChgDetails();
        }
        
        //------------------------------
        //　ウインドウ表示
        //------------------------------
        //新規ウィンドウ
        private void WindowNewWindow_Click(object sender, EventArgs e)
        {
            //常に一つは表示されていたのでオープン中フォームのタイトルが重なった場合には下記の処理を行います
            try
            {
                // A failure inside the console constructor arrives as TargetInvocationException
                // and is shown in a message box instead of propagating.
                LAFrmConsole con = new LAFrmConsole(this, true, this._intPort);
                con.Show();
            }
            catch (System.Reflection.TargetInvocationException te)
            {
                MessageBox.Show(te.Message, clsCombase.strSYSmessageLicenseTitle, MessageBoxButtons.OK, MessageBoxIcon.Hand);
            }

            // Checked after the attempt, so the tenth window disables the menu and no eleventh can
            // be opened from it.
            if (this.MdiChildren.Length >= cMAXCREATE)
            {
                WindowNewWindow.Enabled = false;
            }
        }

        //重ねて表示
        private void WindowCascade_Click(object sender, EventArgs e)
        {
            LayoutMdi(MdiLayout.Cascade);
        }

        //左右に並べて表示
        private void WindowTH_Click(object sender, EventArgs e)
        {
            LayoutMdi(MdiLayout.TileHorizontal);
        }

        //最小化されたｳｨﾝﾄﾞｳのｱｲｺﾝを整列
        private void WindowArrangeIcons_Click(object sender, EventArgs e)
        {
            LayoutMdi(MdiLayout.ArrangeIcons);
        }

        //------------------------------
        //Help
        //------------------------------
        //参照
        private void HelpContents_Click(object sender, EventArgs e)
        {
            // Help opens only when Initialize found a help file; otherwise the command does
            // nothing.
            if (!String.IsNullOrEmpty(this._strHelpFilePath))
            {
                Help.ShowHelp(this, this._strHelpFilePath);
            }
        }

        private void HelpAboutLicense_Click(object sender, EventArgs e)
        {
            //許諾証ｸﾞﾚｰﾄﾞをﾀﾞｲｱﾛｸﾞで出すﾓｰｼｮﾝを実行
            this.clsVersion = new LAFrmVersionInfo(this);
            // A new version dialog is created on each click and kept in clsVersion.
            this.clsVersion.ShowDialog();

        }

        //------------------------------
        //TSツールボタン
        //------------------------------
        //BACKボタンイベント
        private void TSbtnBack_Click(object sender, EventArgs e)
        {
            // Back and Forward only move through the active console's history;
            // FrmMain_MdiChildActivate updates their enabled state when a child is activated.
            clsCon = (LAFrmConsole)this.ActiveMdiChild;
            clsCon.BackHistory();
        }

        //FORWARDボタンイベント
        private void TSbtnForward_Click(object sender, EventArgs e)
        {
            clsCon = (LAFrmConsole)this.ActiveMdiChild;
            clsCon.ForwardHistory();
        }

        //TreeView Show/Hide
        private void TSbtnShowHideSwitch_Click(object sender, EventArgs e)
        {
            clsCon = (LAFrmConsole)this.ActiveMdiChild;
            clsCon.TreeViewShowHideSwitch();
        }

        //Refreshボタン
        private void TSbtnRefresh_Click(object sender, EventArgs e)
        {
            // The toolbar Refresh uses the same path as the menu and F5, so all consoles reload.
            this.ActionRefresh_Click(sender, e);
        }

        //Export Listボタン
        private void TSbtnExportList_Click(object sender, EventArgs e)
        {
            this.ExecuteExportAccountList();
        }

        //Helpボタン
        private void TSbtnHelp_Click(object sender, EventArgs e)
        {
            if (!String.IsNullOrEmpty(_strHelpFilePath))
            {
                Help.ShowHelp(this, _strHelpFilePath);
            }
        }

        //------------------------------
        //アカウント削除XMLの作成
        //------------------------------
        private StringBuilder CreateComDelRegAccount(string strName, string strPc, string strStatus, string strModule)
        {
            StringBuilder sb = new StringBuilder();
            int indexIP = strPc.IndexOf("(") + 1;
            int lenIP = strPc.IndexOf(")") - indexIP;
            string strIP = strPc.Substring(indexIP, lenIP);
            // The request always sends port 0.
            string strPort = "0"; //port=0

            // Keeps the text before " (", so the example yields "HOST01"; text without " (" and
            // ")" makes Substring throw.
            strPc = strPc.Substring(0, strPc.IndexOf(" ("));

            //XML変換
            if (strStatus == clsCombase.DispConnect) //接続中
            {
                // Displayed status maps to codes: connected gives "01", disconnected gives "10",
                // and any other text gives "00".
                strStatus = "01";
            }
            else if (strStatus == clsCombase.DispDisconnect) //未接続
            {
                strStatus = "10";
            }
            else// Error
            {
                strStatus = "00";
            }


            sb.Append("<?xml version=\"1.0\" encoding=\"UTF-8\" ?>");
            sb.Append("<dss_service revision=\"0001\">");
            sb.Append("<request name=\"del_reg_account\"/>");
            sb.Append("<data>");
            sb.Append("<acc>");
            // Free-text values are escaped with SecurityElement.Escape so characters such as < or
            // & cannot break the XML; port and status are fixed codes and are appended as is.
            sb.Append("<name>" + System.Security.SecurityElement.Escape(strName) + "</name>");
            sb.Append("<pc>" + System.Security.SecurityElement.Escape(strPc) + "</pc>");
            sb.Append("<ip_address>" + System.Security.SecurityElement.Escape(strIP) + "</ip_address>");
            sb.Append("<port>" + strPort + "</port>");
            sb.Append("<module>" + System.Security.SecurityElement.Escape(strModule) + "</module>");
            sb.Append("<status>" + strStatus + "</status>");
            sb.Append("</acc>");
            sb.Append("</data>");
            sb.Append("</dss_service>");

            // The caller passes this builder directly to StartConnectToService.
            return (sb);
        }

        //------------------------------
        //アカウント情報リストのCSV保存
        //------------------------------
        private void ExecuteExportAccountList()
        {
            // Writes the CSV from clsCon, the console that last became active, rather than reading
            // ActiveMdiChild again.
            System.Windows.Forms.SaveFileDialog sfd = new SaveFileDialog();
            sfd.Filter = clsCombase.SDFilter;
            // RestoreDirectory puts the process's current directory back after the dialog closes.
            sfd.RestoreDirectory = true;
            //ﾀﾞｲｱﾛｸﾞ表示
            if (sfd.ShowDialog() == DialogResult.OK)
            {
                //CSVファイル出力処理
                clsCon.WriteCSV(sfd.FileName);
            }

            //破棄
            sfd.Dispose();
        }

        //------------------------------
        // Public Import Method
        //------------------------------
        [System.Runtime.InteropServices.DllImport("shell32.dll", EntryPoint = "SHGetSpecialFolderPath")]
        private static extern bool SHGetSpecialFolderPath(IntPtr hwndOwner, System.Text.StringBuilder lpszPath, int nFolder, [System.Runtime.InteropServices.MarshalAs(System.Runtime.InteropServices.UnmanagedType.Bool)] bool fCreate);

        //------------------------------
        //ヘルプへのショートカットの生成
        //------------------------------
        private void updateHelpShortcut()
        {
            // Keeps one Start menu shortcut pointing at the resolved help file, creating the
            // folder if needed. An existing shortcut with the same target is left alone; one with
            // a different target is deleted and rewritten.
            if (String.IsNullOrEmpty(_strHelpFilePath))
            {
                return;
            }

            //ショートカットの名称
            this._strHelpShortcutName = clsCombase.LinkFileName;
            // The shortcut name is a localized string from LAComBase; without one, no shortcut is
            // made.
            if (String.IsNullOrEmpty(this._strHelpShortcutName))
            {
                return;
            }

            string strLinkSaveFilePath = "";


            try
            {
                //ユーザフォルダ取得
                System.Text.StringBuilder sbCurUsrPath = new System.Text.StringBuilder(256);
                // fCreate = true lets the shell create the Programs folder if it is missing; the
                // 256-character builder receives the path.
                if (SHGetSpecialFolderPath(System.IntPtr.Zero, sbCurUsrPath, CSIDL_PROGRAMS, true))
                {
                    //ショートカット用フォルダへのパス+ショートカットファイル名(拡張子付き)
                    strLinkSaveFilePath = Path.Combine(sbCurUsrPath.ToString(), cHELP_SHORTCUT_FOLDER);

                    if (!System.IO.Directory.Exists(strLinkSaveFilePath))
                    {
                        //フォルダが存在しないなら作る
                        System.IO.Directory.CreateDirectory(strLinkSaveFilePath);
                    }

                    //ファイル名
                    strLinkSaveFilePath = Path.Combine(strLinkSaveFilePath, _strHelpShortcutName + cHELP_SHORTCUT_EXT);

                    // Recorded even if saving the shortcut fails later, so Dispose can still try
                    // to delete it.
                    _strStartShortcutPath = strLinkSaveFilePath;
                }
            }
            catch 
            {
            }

            // Empty when the folder lookup failed or threw, and then there is nowhere to put the
            // shortcut.
            if (String.IsNullOrEmpty(strLinkSaveFilePath))
            {
                return;
            }


            // An existing shortcut is loaded and its target compared with the current help path;
            // an exact match ends the update without rewriting.
            if (System.IO.File.Exists(strLinkSaveFilePath))
            {
                //ファイルが存在していても、
                // ファイルの内容が違うとき => 削除
                try
                {
                    // If loading or deleting throws, the error is ignored and the code still goes
                    // on to save a new shortcut over the path.
                    using (ShellLink shortcut = new ShellLink())
                    {
                        //ファイル読込
                        shortcut.Load(strLinkSaveFilePath);

                        //ファイルパスが一致しているか
                        if (shortcut.TargetPath == _strHelpFilePath)
                        {
                            return;
                        }

                        //ファイル削除
                        System.IO.File.Delete(strLinkSaveFilePath);
                    }
                }
                catch 
                {
                }
            }

            // Save failures are swallowed, so a missing shortcut never stops the form from
            // starting.
            try
            {
                using (ShellLink shortcut = new ShellLink())
                {
                    shortcut.TargetPath = _strHelpFilePath;            // ショートカットのリンク先
                    shortcut.Description = _strHelpShortcutName;                // ショートカットの説明文
                    // The working directory is the help file's own folder, derived from the target
                    // that was just set.
                    shortcut.WorkingDirectory = Path.GetDirectoryName(shortcut.TargetPath); // ショートカットターゲットのディレクトリ名
                    shortcut.DisplayMode = ShellLink.ShellLinkDisplayMode.Normal;          // 起動時の表示
                    shortcut.Save(strLinkSaveFilePath);                                         // ショートカットの作成
                }
            }
            catch 
            {
            }
        }

        #endregion
    }
}
