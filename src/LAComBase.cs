/*
 * Loads the console's user-interface text from a glossary library and keeps it in public string
 * fields used for forms, menus, tree and list captions, status bar text, dialogs and error
 * messages. Constructing the object runs Initialize. Initialize picks a language, either from the
 * saved option configuration or, when that file is absent, from the OS culture. It then opens the
 * "LAConsole" glossary in that language, reads entries 10000 to 19999 into a list, and lets
 * SetData copy chosen list positions into fields through the enumIndex offsets. Depending on the
 * glossary result it saves the language to the configuration, shows an error box, or marks the
 * instance as failed through InitFlg.
 */
using System;
using GlossaryLibrary;
using System.Net.Security;
using System.Collections;
using System.IO;
using System.Windows.Forms;
using System.Globalization;
using System.Text.RegularExpressions;
using LicenseAccountConsole.Configuration;
using LicenseAccountConsole.Configuration.XML;

namespace LicenseAccountConsole
{
    /// <summary>
    /// L.A. Console基本クラス
    /// LAComConst.cs との相違点
    /// このクラスは変数で定義する
    /// </summary>
    public class LAComBase
    {
        #region -- パブリック メンバ変数 ----------
        // ツールタイトル
        /// <summary>フォーム名[  ライセンス約款  ]</summary>
        public string FormNameLicense;
        /// <summary>フォーム名[  契約情報  ]</summary>
        public string FormNameAccount;
        /// <summary>フォーム名[  ライセンスキーの登録  ]</summary>
        public string FormNameRegistration;
        /// <summary>フォーム名[ タイトル ]</summary>
        public string FormNameMainTitel;

        // メニューバー
        //   ファイル
        /// <summary>メニュー名[ ファイル ]</summary>
        public string toolbarFile;
        /// <summary>メニュー名[ ライセンスキーの登録 ]</summary>
        public string toolbarFile_LR;
        /// <summary>メニュー名[ 終了 ]</summary>
        public string toolbarFile_EXIT;
        /// <summary>メニュー名[ エクスポート... ]</summary>
        public string toolbarFile_Export;
        /// <summary>メニュー名[ オプション ]</summary>
        public string toolbarFile_Option;

        //   操作
        /// <summary>メニュー名[ 操作 ]</summary>
        public string toolbarAction;
        /// <summary>メニュー名[ "利用者を削除" ]</summary>
        public string toolbarActionDelAccount;
        /// <summary>メニュー名[ 更新 ]</summary>
        public string toolbarActionRefresh;

        //   表示
        /// <summary>メニュー名[ 表示 ]</summary>
        public string toolbarView;
        /// <summary>メニュー名[ すべてのユーザー ]</summary>
        public string toolbarViewAllUsers;
        /// <summary>メニュー名[ オンラインユーザー ]</summary>
        public string toolbarViewOnlineUsers;
        /// <summary>メニュー名[ オフラインユーザー ]</summary>
        public string toolbarViewOfflineUsers;
        /// <summary>メニュー名[ 大アイコン ]</summary>
        public string toolbarViewLargeIcons;
        /// <summary>メニュー名[ 小アイコン ]</summary>
        public string toolbarViewSmallIcons;
        /// <summary>メニュー名[ リスト ]</summary>
        public string toolbarViewList;
        /// <summary>メニュー名[ 詳細 ]</summary>
        public string toolbarViewDetail;

        //   ウィンドウ
        /// <summary>メニュー名[ ウィンドウ ]</summary>
        public string toolbarWindow;
        /// <summary>メニュー名[ 新規ウィンドウ ]</summary>
        public string toolbarWindowNewWindow;
        /// <summary>メニュー名[ 重ねて表示 ]</summary>
        public string toolbarWindowCascade;
        /// <summary>メニュー名[ 上下に並べて表示 ]</summary>
        public string toolbarWindowTH;
        /// <summary>メニュー名[ アイコンの整理 ]</summary>
        public string toolbarWindowArrangeIcons;

        //   ヘルプ
        /// <summary>メニュー名[ ヘルプ ]</summary>
        public string toolbarHelp;
        /// <summary>メニュー名[ 目次 ]</summary>
        public string toolbarHelpContents;
        /// <summary>メニュー名[ バージョン情報 ]</summary>
        public string toolbarHelpAbout;

        // ツリー
        /// <summary>メニュー名[ "PCID" ]</summary>
        public string treePCNAME;
        /// <summary>メニュー名[ "ライセンス" ]</summary>
        public string treeLicenseKey;
        /// <summary>メニュー名[ "利用者" ]</summary>
        public string treeAccount;

        // リスト
        /// <summary>メニュー名[ "ライセンスキー" ]</summary>
        public string ListLicenseKey;
        /// <summary>メニュー名[ "ライセンス" ]</summary>
        public string ListLicense;
        /// <summary>メニュー名[ "" ]</summary>
        public string ListRegistrationData;
        /// <summary>メニュー名[ "利用者名(オフラインユーザーの一時利用時間)" ]</summary>
        public string ListAccountName;
        /// <summary>メニュー名[ "PCID(前回利用時のPCID)" ]</summary>
        public string ListPCName;
        /// <summary>メニュー名[ "状態" ]</summary>
        public string ListState;
        /// <summary>メニュー名[ "最終ｱｸｾｽ日時" ]</summary>
        public string ListAccessDate;
        /// <summary>メニュー名[ "モジュール名" ]</summary>
        public string ListModuleName;

        /// <summary>メニュー名[ "ライセンス： {0} ユーザー契約：{1}" ]</summary>
        public string StatebarLicenseSum;
        /// <summary>メニュー名[ "ライセンス： {0} ユーザー契約：{1}" ]</summary>
        public string StatebarAccountSum;
        /// <summary>メニュー名[ "オンライン ユーザー数： {0}人" ]</summary>
        public string StatebarConnect;
        /// <summary>メニュー名[ "オフライン ユーザー数： {0}人" ]</summary>
        public string StatebarDisconnect;

        /// <summary>メニュー名[ "利用者を削除" ]</summary>
        public string ContextmenuDelAccount;

        /// <summary>システムメッセージ[ "ライセンスキーの登録に失敗しました" ]</summary>
        public string SYSERRL01;
        /// <summary>システムメッセージ[ "利用者情報取得中に、ネットワークまたはアクセスエラーが発生しました。\nネットワークまたはアクセスエラーの原因を取り除いてから、\n遅れて自動的に再接続を試みます。" ]</summary>
        public string SYSERRL02;
        /// <summary>システムメッセージ[ "ライセンスキーの許可数を超えています" ]</summary>
        public string SYSERRL03;
        /// <summary>システムメッセージ[ "ライセンスキーの登録に失敗しました" ]</summary>
        public string SYSERRL04;
        /// <summary>システムメッセージ[ "ライセンスマネージャが対象サーバーに接続できません。" ]</summary>
        public string SYSERRL05;
        /// <summary>システムメッセージ[ "指定されたｵﾌﾗｲﾝ情報ﾌｧｲﾙがありません。ﾌｧｲﾙを確認してください。" ]</summary>
        public string SYSERRL06;
        /// <summary>システムメッセージ[ "ﾌｧｲﾙの出力（DataGrid）に失敗しました。" ]</summary>
        public string SYSERRL07;

        /// <summary>システムメッセージ[ "利用者の削除に失敗しました" ]</summary>
        public string SYSERRA01;
        /// <summary>システムメッセージ[ "利用者情報更新に失敗しました" ]</summary>
        public string SYSERRA02;

        /// <summary>システムメッセージ[ "ユーザー契約がありません" ]</summary>
        public string SYSERRC01;
        /// <summary>システムメッセージ[ "ユーザーを削除に失敗しました" ]</summary>
        public string SYSERRC02;
        /// <summary>システムメッセージ[ "ライセンスキー更新に失敗しました" ]</summary>
        public string SYSERRC03;
        /// <summary>システムメッセージ[ "ライセンスキー取得に失敗しました" ]</summary>
        public string SYSERRC04;
        /// <summary>システムメッセージ[ "ライセンスキーの登録に失敗しました" ]</summary>
        public string SYSERRC05;
        /// <summary>システムメッセージ[ "リモートサーバのDBへ接続失敗（ID未登録、又はPW間違い）" ]</summary>
        public string SYSERRC06;
        /// <summary>システムメッセージ[ "指定されたリモートサーバが存在しません" ]</summary>
        public string SYSERRC07;
        /// <summary>システムメッセージ[ "接続プロバイダに失敗しました" ]</summary>
        public string SYSERRC08;
        /// <summary>システムメッセージ[ "ライセンスユーザーへの契約ユーザー数が\n超えてますので、いったんライセンスを削除してから\n再度登録しなおしてください。" ]</summary>
        public string strSYSERRC09;

        /// <summary>システムメッセージ[ "ライセンス登録に失敗しました。\r\nライセンスキーが最大数を超えています。" ]</summary>
        public string SYSMessageRegistration;
        /// <summary>システムメッセージ[ "ライセンスのご利用はこちらの画面上にある「ライセンスキーの登録」ボタンから行えます。" ]</summary>
        public string SYSmessageLicenseWarning;
        /// <summary>システムメッセージ[ "ライセンスをご利用される場合はライセンスキーの入力が必要です。" ]</summary>
        public string SYSmessageLicenseNonInput;
        /// <summary>システムメッセージ[ "利用者管理ツール" ]</summary>
        public string strSYSmessageLicenseTitle;

        /// <summary>メニュー名[ "ライセンスキー" ]</summary>
        public string Reglbl;
        /// <summary>メニュー名[ "OK" ]</summary>
        public string RegbtntxtOK;
        /// <summary>メニュー名[ "キャンセル" ]</summary>
        public string RegbtntxtCansel;

        /// <summary>メニュー名[ "オンライン" ]</summary>
        public string DispConnect;
        /// <summary>メニュー名[ "オフライン" ]</summary>
        public string DispDisconnect;
        /// <summary>メニュー名[ "不明" ]</summary>
        public string DispUnknown;


        /// <summary>メニュー名[ "CSVファイル [オンラインユーザー]名前を付けて保存" ]</summary>
        public string SDTitle;
        /// <summary>メニュー名[ "カンマ区切りファイル(*.csv)|*.csv|すべてのファイル(*.*)|*.*" ]</summary>
        public string SDFilter;

        /// <summary>モジュール名[ "音声入力ソフト" ]</summary>
        public string ModuleNameDictation;
        /// <summary>モジュール名[ "テープ起こしソフト" ]</summary>
        public string ModuleNameTranscription;
        /// <summary>モジュール名[ "音声入力ソフト/テープ起こしソフト" ]</summary>
        public string ModuleNameBoth;

        /// <summary>Link情報格納ファイル名</summary>
        public string LinkFileName = "";
        #region-- 複数ライセンス対応

        /// <summary>システムメッセージ[ "ﾗｲｾﾝｽキーは最大数を超えています。" ]</summary>
        public string strVerlblTitle;
        /// <summary>システムメッセージ[ "ﾗｲｾﾝｽの情報を取得出来ませんでした。" ]</summary>
        public string strVerlblModuleName;
        /// <summary>システムメッセージ[ "ﾗｲｾﾝｽの情報を取得出来ませんでした。" ]</summary>
        public string strVerlblVersion;
        /// <summary>システムメッセージ[ "ﾗｲｾﾝｽの情報を取得出来ませんでした。" ]</summary>
        public string strVerlblCopyright;




        /// <summary>ﾗｲｾﾝｽキーを継続登録するか確認ダイアログを表示[ "ﾗｲｾﾝｽの確認" ]</summary>
        public string strVerlblDetailTitle;


        /// <summary>ﾗｲｾﾝｽキーを継続登録するか確認ダイアログを表示[ "【ﾕｰｻﾞID】" ]</summary>
        public string strVerlblUserID;

        /// <summary>ﾗｲｾﾝｽキーを継続登録するか確認ダイアログを表示[ "【登録企業】" ]</summary>
        public string strVerlblCompanyName;

        /// <summary>ライセンスキー更新ダイアログ[ "警告情報" ]</summary>
        public string strVerlblWarning;

        /// <summary>ライセンスキー更新ダイアログ[ "利用者情報の更新に必要な情報は表示されません" ]</summary>
        public string strVerlblWarningDetail;

        /// <summary> ダイアログボタン[ "OK" ]</summary>
        public string strVerbtnOK;
        #endregion
        /// <summary>Link情報がない場合に表示するエラー</summary>
        public string GlossaryDefErr = "";
        /// <summary>
        /// Filled from list offset 171 in the same way as GlossaryDefErr, with escape text expanded
        /// by Regex.Unescape, so it can hold real line breaks.
        /// </summary>
        public string GlossaryAddErr = "";

        /// <summary>エラー</summary>
        public string strERROR = "";

        // -- オプションダイアログ追加分
        public string OptDlgStrTitle = "";
        /// <summary>
        /// Option dialog captions read from offsets 180 to 185; like the other fields given an
        /// empty initializer, they keep "" when SetData never runs.
        /// </summary>
        public string OptDlgStrTabGeneral = "";
        public string OptDlgStrLangTitle = "";
        public string OptDlgStrLangInfo = "";
        public string OptDlgStrLangCmbLabel = "";
        public string OptDlgStrLangChangeMsg = "";

        /// <summary>
        /// Set by the constructor from Initialize. It is false only when the glossary reported a
        /// missing language file; then SetData never ran, and fields without an initializer remain
        /// null.
        /// </summary>
        public bool InitFlg = true;
        #endregion

        #region -- 列挙体 定義 ----------
        /// <summary>
        /// These values are positions in the list built by Initialize, not glossary IDs. The list
        /// starts at glossary entry 10000, so frmLicense = 0 reads entry 10000 and SYSERRL01 = 100
        /// reads entry 10100. Offsets in the gaps between groups (4 to 9, 54 to 59, 63 to 69 and so
        /// on) are read into the list but copied into no field. Changing a value changes which
        /// glossary entry a field shows.
        /// </summary>
        private enum enumIndex
        {
            frmLicense = 0,
            frmAccount = 1,
            frmReg = 2,
            frmTitel = 3,
            tlbFile = 10,
            tlbFileLR = 11,
            tlbFileExit = 12,
            tlbAction = 13,
            tlbActionDelAcc = 14,
            tlbActionRefresh = 15,
            tlbView = 16,
            tlbViewAll = 17,
            tlbViewOn = 18,
            tlbViewOff = 19,
            tlbViewLIcon = 20,
            tlbViewSIcon = 21,
            tlbViewList = 22,
            tlbViewDetail = 23,
            tlbWindow = 24,
            tlbWindowNew = 25,
            tlbWindowCas = 26,
            tlbWindowTH = 27,
            tlbWindowArr = 28,
            tlbHelp = 29,
            tlbHelpCon = 30,
            tlbHelpAbout = 31,
            treePc = 32,
            treeLicense = 33,
            treeAccount = 34,
            listLicenseKey = 35,
            listLicense = 36,
            listReg = 37,
            listAccount = 38,
            listPc = 39,
            listState = 40,
            listAccess = 41,
            listModule = 42,
            barLicense = 43,
            barAccount = 44,
            barConnect = 45,
            barDisConnect = 46,
            /// <summary>
            /// Export and Option sit at 47 and 49, after the status bar group, so offset order does
            /// not follow the order of the File menu.
            /// </summary>
            tlbFileExport = 47,
            ctmDelAccount = 48,
            tlbFileOption = 49,
            sysMReg = 50,
            sysMLicWarning = 51,
            sysMLicNonInput = 52,
            sysMLicTitle = 53,

            reglbl = 60,
            regbtnOk = 61,
            regbtnCansel = 62,

            dispConn = 70,
            dispDisconn = 71,
            dispUnknown = 72,

            sdTitle = 80,
            sdFilter = 81,

            moduleNameD = 90,
            moduleNameT = 91,
            moduleNameErrBoth = 92,

            SYSERRL01 = 100,
            SYSERRL02 = 101,
            SYSERRL03 = 102,
            SYSERRL04 = 103,
            SYSERRL05 = 104,
            SYSERRL06 = 105,
            SYSERRL07 = 106,

            SYSERRA01 = 120,
            SYSERRA02 = 121,

            /// <summary>
            /// The C group starts at 131, so offset 130 is not copied into any field.
            /// </summary>
            SYSERRC01 = 131,
            SYSERRC02 = 132,
            SYSERRC03 = 133,
            SYSERRC04 = 134,
            SYSERRC05 = 135,
            SYSERRC06 = 136,
            SYSERRC07 = 137,
            SYSERRC08 = 138,
            SYSERRC09 = 139,

            verlblTitle = 150,
            verlblModuleName = 151,
            verlblVersion = 152,
            verlblCopyright = 153,
            verlblDetailTitle = 154,
            verlblUserID = 155,
            verlblCompanyName = 156,
            verlblWarning = 157,
            verlblWarningDetail = 158,
            verbtnOK = 159,
            /// <summary>
            /// Offset 160 is stored as read, while 170 and 171 below go through Regex.Unescape in
            /// SetData.
            /// </summary>
            LinkFileName = 160,
            GlossaryInitDefError = 170,
            GlossaryInitAddError = 171,
            StrError = 172,
            IdxOptDlgStrTitle = 180,
            IdxOptDlgStrTabGeneral = 181,
            IdxOptDlgStrLangTitle = 182,
            IdxOptDlgStrLangInfo = 183,
            IdxOptDlgStrLangCmbLabel = 184,
            IdxOptDlgStrLangChangeMsg = 185,
        }
        #endregion
        #region -- コンストラクタ ----------
        /// <summary>
        /// Configration category comment for
        ///  LAComBase constructor
        /// </summary>
        public LAComBase()
        {
            // All loading happens here, including possible message boxes and configuration writes.
            // Creating the object therefore blocks until any dialog shown by Initialize is
            // dismissed.
            InitFlg = Initialize();
        }
        #endregion
        #region -- プロパティー ----------
        /// <summary>
        /// Set during Initialize to the OlyDataKeep instance that opened the glossary.
        /// </summary>
        GlossaryLibrary.api glossaryLibapi;//用語集API

        /// <summary>用語集API</summary>
        public GlossaryLibrary.api GlossaryLibApi
        {
            get { return glossaryLibapi; }
            set { glossaryLibapi = value; }
        }
        #endregion
        #region -- プライベート・メソッド ----------

        /// <summary>
        /// L.A. Console ベースの初期化
        /// </summary>
        /// <returns>bool</returns>
        private bool Initialize()
        {
            // The half-open range [10000, 20000) gives exactly 10000 reads, so list index n holds
            // glossary entry 10000 + n. The largest enumIndex value, 185, falls well inside it.
            int GlossaryStartIndex = 10000;
            int GlossaryEndIndex = 20000;

            // 用語集API
            api api = new OlyDataKeep();
            // Stored before loading, so GlossaryLibApi still holds this instance after the local
            // variable is set to null at the end.
            GlossaryLibApi = api;
            string lang = null;
            int idx;

            // 言語取得
            LMOptionConfiguration LangOp = LMOptionConfiguration.getInstance();      //2010/05/28 ADD 介護対応
            // Whether the license manager XML file exists decides where the language comes from.
            // In the default branch below, it also decides whether the language is written back.
            bool flg = LMLicenseManagerXML.IsFileExistance();
            if (flg)
            {
                // Uses the language saved in the option configuration.
                lang = LMOptionConfiguration.getInstance().strLanguage;
            }
            else
            {
                // With no configuration file, the language comes from the OS culture: the
                // three-letter name from GetOSLang is mapped by ChangeOSIDtoLangID to the
                // glossary's language ID.
                lang = api.ChangeOSIDtoLangID(GetOSLang());
            }

            //用語集名称
            string strDiarykey = "LAConsole";
            //用語集列情報
            string strData;
            //用語集情報格納
            ArrayList aryData = new ArrayList();

            // The result is checked twice. It first decides whether strings can be read, then, in
            // the switch, whether to save the language or report an error.
            OlyDataKeep.GlossaryResult res
                = api.OlyCreateGlossInstance(strDiarykey, lang);

            // Only a missing language file skips reading. A missing-link result still loads the
            // strings, so GlossaryDefErr and strERROR are available for the error box below.
            if (res != OlyDataKeep.GlossaryResult.FAILED_NO_EXSIST_LANGFILE)
            {
                // LAComConst相違点
                for (idx = GlossaryStartIndex; idx < GlossaryEndIndex; idx++)
                {
                    // Each return value is added as is, even null or empty, so a position in the
                    // list always equals its glossary entry number minus 10000.
                    strData = api.GetDataString(idx);
                    aryData.Add(strData);
                }
                // 値の格納
                SetData(aryData);
            }

            // If str is still empty after the switch, no message box is shown.
            string str = string.Empty;
            string strTitle = string.Empty;
            // 初期化エラー
            bool InitErrorFlg = false;
            // つなぎ文字は用語集ファイルにあるが指定されているLanguageを解読できない（用語集ファイルに解読が対応しているLanguageが含まれていない）
            switch (res)
            {
                // On success the language actually used is persisted, so the next start reads it
                // from the configuration instead of the OS culture.
                case OlyDataKeep.GlossaryResult.PRO_OK:
                    LangOp.strLanguage = lang;
                    LangOp.saveConfiguration();
                    break;
                //--- 2015/02/16 リンク情報がない場合、エラー
                //    OKにするつもりが間違えたのか用語集では「""(空文字)」をエラーとしています。
                //    このツールにてエラーなら処理を続けてもいいだろうけど、
                //    ここで対応させないのは、そっくりそのまま借用させてもらった用語集を
                //    万が一、他ツールで使用するときに再度エラー対応するのも面倒なので
                //    ここでエラーを表示する
                case OlyDataKeep.GlossaryResult.FAILED_NO_EXSIST_LINK:
                    // Both strings came from SetData, which ran because this result is not the
                    // missing-language-file case. If offset 170 is empty, str stays empty and no
                    // box appears. Initialization still returns true here.
                    str = GlossaryDefErr;
                    strTitle = strERROR;
                    break;

                // The glossary could not be read, so this text is fixed English instead of
                // glossary text. InitErrorFlg makes Initialize return false, which leaves InitFlg
                // false.
                case OlyDataKeep.GlossaryResult.FAILED_NO_EXSIST_LANGFILE:
                    // このメッセージはこのツールのみの対応となります。
                    //必要ならどこかに記述しておいてください。
                    str = "Your specified language is not installed in your PC.\n" +
                          "Please reinstall License Manager.";
                    strTitle = "Error";
                    InitErrorFlg = true;
                    break;

                // Any other result keeps the language in the in-memory configuration.
                default:
                    // Configurationの language を初期化
                    LangOp.strLanguage = lang;
                    // The language is written to disk only when no configuration file existed, so
                    // a saved setting is not overwritten in this branch.
                    if (!flg)
                    {
                        LangOp.saveConfiguration();
                    }
                    break;
            }
            if (!string.IsNullOrEmpty(str))
            {
                // Single OK button with a stop icon; the call blocks until the user closes the
                // box.
                MessageBox.Show(str, strTitle,
                    MessageBoxButtons.OK, MessageBoxIcon.Stop);
            }


            // Only the missing-language-file case fails initialization. The link error above is
            // shown but treated as non-fatal.
            if (InitErrorFlg)
            {
                return false;
            }
            //// --- 2015/02/16 終了
            api = null;

            return true;
        }

        /// <summary>
        /// 言語情報を取得
        /// </summary>
        /// <returns>言語情報</returns>
        public string GetOSLang()
        {
            // The Windows three-letter language name of the current culture, for example "JPN" for
            // Japanese or "ENU" for US English, upper-cased before Initialize maps it.
            return CultureInfo.CurrentCulture.ThreeLetterWindowsLanguageName.ToUpper();
        }

        /// <summary>
        /// .locファイル名を返す
        /// 2010/05/28 ADD 介護対応
        /// </summary>
        /// <param name="strDirName">../bin/i18n/の言語フォルダ名を指定</param>
        /// <returns>指定フォルダ内の.locファイル名</returns>
        private string GetFileName(string strDirName)
        {
            // Returns the base name of a .loc file in StartupPath\i18n\<strDirName>. It returns an
            // empty string when the folder is missing or holds no .loc file.
            string strFileName = "";
            // 言語フォルダへのパスを指定
            string strPathI18n = Application.StartupPath + "\\i18n\\" + strDirName;
            // Only DirectoryNotFoundException is caught. Other IO or access errors raised by
            // GetFiles reach the caller.
            try
            {
                // フォルダ内の.locファイルを検索
                // フォルダ内に.locファイルは1つを前提
                string[] flist = System.IO.Directory.GetFiles(strPathI18n, "*.loc");
                // GetFiles returns full paths, and only the first match is used. When several .loc
                // files exist, which one comes first is not fixed by GetFiles.
                if (flist.Length > 0)
                {
                    // Example: for "C:\App\i18n\JPN\base.loc", i points just past the last
                    // backslash and j is the index of ".loc" minus i, so Substring returns "base".
                    int i = flist[0].LastIndexOf("\\") + 1;
                    int j = flist[0].IndexOf(".loc") - i;
                    strFileName = flist[0].Substring(i, j);
                }
            }
            catch (System.IO.DirectoryNotFoundException)
            {
                // 今回は何もしない
                strFileName = "";
            }
            return strFileName;
        }

        /// <summary>
        /// 用語集データー格納
        /// </summary>
        /// <param name="aryData">用語集データー</param>
        /// <returns>なし</returns>
        private void SetData(ArrayList aryData)
        {
            // Copies list entries into fields by enumIndex offset, one string cast per field. A
            // null entry casts to null, and a non-string entry would throw InvalidCastException.
            // If an assignment throws the caught ArgumentOutOfRangeException, the fields after it
            // keep their previous values, because assignments run in order.
            try
            {
                FormNameLicense = (string)aryData[(int)enumIndex.frmLicense];
                FormNameAccount = (string)aryData[(int)enumIndex.frmAccount];
                FormNameRegistration = (string)aryData[(int)enumIndex.frmReg];
                FormNameMainTitel = (string)aryData[(int)enumIndex.frmTitel];

                toolbarFile = (string)aryData[(int)enumIndex.tlbFile];
                toolbarFile_LR = (string)aryData[(int)enumIndex.tlbFileLR];
                // Export and Option are assigned with the other File entries even though their
                // offsets (47 and 49) come after the status bar group.
                toolbarFile_Export = (string)aryData[(int)enumIndex.tlbFileExport];
                toolbarFile_Option = (string)aryData[(int)enumIndex.tlbFileOption];
                toolbarFile_EXIT = (string)aryData[(int)enumIndex.tlbFileExit];
                toolbarAction = (string)aryData[(int)enumIndex.tlbAction];
                toolbarActionDelAccount = (string)aryData[(int)enumIndex.tlbActionDelAcc];
                toolbarActionRefresh = (string)aryData[(int)enumIndex.tlbActionRefresh];
                toolbarView = (string)aryData[(int)enumIndex.tlbView];
                toolbarViewAllUsers = (string)aryData[(int)enumIndex.tlbViewAll];
                toolbarViewOnlineUsers = (string)aryData[(int)enumIndex.tlbViewOn];
                toolbarViewOfflineUsers = (string)aryData[(int)enumIndex.tlbViewOff];
                toolbarViewLargeIcons = (string)aryData[(int)enumIndex.tlbViewLIcon];
                toolbarViewSmallIcons = (string)aryData[(int)enumIndex.tlbViewSIcon];
                toolbarViewList = (string)aryData[(int)enumIndex.tlbViewList];
                toolbarViewDetail = (string)aryData[(int)enumIndex.tlbViewDetail];
                toolbarWindow = (string)aryData[(int)enumIndex.tlbWindow];
                toolbarWindowNewWindow = (string)aryData[(int)enumIndex.tlbWindowNew];
                toolbarWindowCascade = (string)aryData[(int)enumIndex.tlbWindowCas];
                toolbarWindowTH = (string)aryData[(int)enumIndex.tlbWindowTH];
                toolbarWindowArrangeIcons = (string)aryData[(int)enumIndex.tlbWindowArr];
                toolbarHelp = (string)aryData[(int)enumIndex.tlbHelp];
                toolbarHelpContents = (string)aryData[(int)enumIndex.tlbHelpCon];
                toolbarHelpAbout = (string)aryData[(int)enumIndex.tlbHelpAbout];

                treePCNAME = (string)aryData[(int)enumIndex.treePc];
                treeLicenseKey = (string)aryData[(int)enumIndex.treeLicense];
                treeAccount = (string)aryData[(int)enumIndex.treeAccount];

                ListLicenseKey = (string)aryData[(int)enumIndex.listLicenseKey];
                ListLicense = (string)aryData[(int)enumIndex.listLicense];
                ListRegistrationData = (string)aryData[(int)enumIndex.listReg];
                ListAccountName = (string)aryData[(int)enumIndex.listAccount];
                ListPCName = (string)aryData[(int)enumIndex.listPc];
                ListState = (string)aryData[(int)enumIndex.listState];
                ListAccessDate = (string)aryData[(int)enumIndex.listAccess];
                ListModuleName = (string)aryData[(int)enumIndex.listModule];

                StatebarLicenseSum = (string)aryData[(int)enumIndex.barLicense];
                StatebarAccountSum = (string)aryData[(int)enumIndex.barAccount];
                StatebarConnect = (string)aryData[(int)enumIndex.barConnect];
                StatebarDisconnect = (string)aryData[(int)enumIndex.barDisConnect];

                ContextmenuDelAccount = (string)aryData[(int)enumIndex.ctmDelAccount];

                SYSMessageRegistration = (string)aryData[(int)enumIndex.sysMReg];
                SYSmessageLicenseWarning = (string)aryData[(int)enumIndex.sysMLicWarning];
                SYSmessageLicenseNonInput = (string)aryData[(int)enumIndex.sysMLicNonInput];
                strSYSmessageLicenseTitle = (string)aryData[(int)enumIndex.sysMLicTitle];

                Reglbl = (string)aryData[(int)enumIndex.reglbl];
                RegbtntxtOK = (string)aryData[(int)enumIndex.regbtnOk];
                RegbtntxtCansel = (string)aryData[(int)enumIndex.regbtnCansel];

                DispConnect = (string)aryData[(int)enumIndex.dispConn];
                DispDisconnect = (string)aryData[(int)enumIndex.dispDisconn];
                DispUnknown = (string)aryData[(int)enumIndex.dispUnknown];

                SDTitle = (string)aryData[(int)enumIndex.sdTitle];
                SDFilter = (string)aryData[(int)enumIndex.sdFilter];

                ModuleNameDictation = (string)aryData[(int)enumIndex.moduleNameD];
                ModuleNameTranscription = (string)aryData[(int)enumIndex.moduleNameT];
                ModuleNameBoth = (string)aryData[(int)enumIndex.moduleNameErrBoth];

                SYSERRL01 = (string)aryData[(int)enumIndex.SYSERRL01];
                SYSERRL02 = (string)aryData[(int)enumIndex.SYSERRL02];
                SYSERRL03 = (string)aryData[(int)enumIndex.SYSERRL03];
                SYSERRL04 = (string)aryData[(int)enumIndex.SYSERRL04];
                SYSERRL05 = (string)aryData[(int)enumIndex.SYSERRL05];
                SYSERRL06 = (string)aryData[(int)enumIndex.SYSERRL06];
                SYSERRL07 = (string)aryData[(int)enumIndex.SYSERRL07];

                SYSERRA01 = (string)aryData[(int)enumIndex.SYSERRA01];
                SYSERRA02 = (string)aryData[(int)enumIndex.SYSERRA02];
                SYSERRC01 = (string)aryData[(int)enumIndex.SYSERRC01];
                SYSERRC02 = (string)aryData[(int)enumIndex.SYSERRC02];
                SYSERRC03 = (string)aryData[(int)enumIndex.SYSERRC03];
                SYSERRC04 = (string)aryData[(int)enumIndex.SYSERRC04];
                SYSERRC05 = (string)aryData[(int)enumIndex.SYSERRC05];
                SYSERRC06 = (string)aryData[(int)enumIndex.SYSERRC06];
                SYSERRC07 = (string)aryData[(int)enumIndex.SYSERRC07];
                SYSERRC08 = (string)aryData[(int)enumIndex.SYSERRC08];
                // This field takes offset 139 from the enum member SYSERRC09; the field name and
                // the enum name differ.
                strSYSERRC09= (string)aryData[(int)enumIndex.SYSERRC09];

                #region-- 複数ライセンス対応

                strVerlblTitle = (string)aryData[(int)enumIndex.verlblTitle];
                strVerlblModuleName = (string)aryData[(int)enumIndex.verlblModuleName];
                strVerlblVersion = (string)aryData[(int)enumIndex.verlblVersion];
                strVerlblCopyright = (string)aryData[(int)enumIndex.verlblCopyright];
                strVerlblDetailTitle = (string)aryData[(int)enumIndex.verlblDetailTitle];
                strVerlblUserID = (string)aryData[(int)enumIndex.verlblUserID];
                strVerlblCompanyName = (string)aryData[(int)enumIndex.verlblCompanyName];
                strVerlblWarning = (string)aryData[(int)enumIndex.verlblWarning];
                strVerlblWarningDetail = (string)aryData[(int)enumIndex.verlblWarningDetail];
                strVerbtnOK = (string)aryData[(int)enumIndex.verbtnOK];
              
                #endregion
                LinkFileName = (string)aryData[(int)enumIndex.LinkFileName];
                // Regex.Unescape turns escape text stored in the glossary, such as a backslash
                // followed by n, into real control characters, so the error shown by Initialize
                // can span lines. A null entry makes Unescape throw ArgumentNullException, which
                // propagates out of SetData and the constructor.
                GlossaryDefErr = Regex.Unescape((string)aryData[(int)enumIndex.GlossaryInitDefError]);
                GlossaryAddErr = Regex.Unescape((string)aryData[(int)enumIndex.GlossaryInitAddError]);
                // Used as the message box title when Initialize reports a missing link.
                strERROR = (string)aryData[(int)enumIndex.StrError];

                // The option dialog strings are assigned last, so an exception in any earlier
                // assignment leaves them at their "" defaults.
                OptDlgStrTitle = (string)aryData[(int)enumIndex.IdxOptDlgStrTitle];
                OptDlgStrTabGeneral = (string)aryData[(int)enumIndex.IdxOptDlgStrTabGeneral];
                OptDlgStrLangTitle = (string)aryData[(int)enumIndex.IdxOptDlgStrLangTitle];
                OptDlgStrLangInfo = (string)aryData[(int)enumIndex.IdxOptDlgStrLangInfo];
                OptDlgStrLangCmbLabel = (string)aryData[(int)enumIndex.IdxOptDlgStrLangCmbLabel];
                OptDlgStrLangChangeMsg = (string)aryData[(int)enumIndex.IdxOptDlgStrLangChangeMsg];
            }
            catch (ArgumentOutOfRangeException)
            {
            }
        }
        #endregion
    }
}
