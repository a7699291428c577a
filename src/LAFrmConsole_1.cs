/*
 * Runs an MDI child console window that shows either the license keys or the user accounts held by
 * a service on the local machine, picked from a tree on the left. Each refresh builds a small XML
 * request, posts it to the local host on the configured port, and keeps the first line of the
 * reply in one shared buffer. It then checks that reply's result code and XML declaration and
 * parses the license or account nodes into parallel ArrayLists, which fill the visible ListView
 * and the parent's status bar. The parent form calls the public methods for view modes, user
 * filters, refresh, CSV export and Back/Forward tree history. In return, this form turns the
 * parent's menu and toolbar items on or off to match the list on show.
 */
using System;
using System.Net;
using System.Collections;
using System.ComponentModel;
using System.Drawing;
using System.Runtime.InteropServices;
using System.Text;
using System.Windows.Forms;
using System.Xml;
using System.IO;

namespace LicenseAccountConsole
{
	public partial class LAFrmConsole : System.Windows.Forms.Form
	{

		#region " Constants "
		/// <summary>
		/// Image positions in imageListTreeView for the root, license and account tree nodes, in
		/// the order the designer loads that image list.
		/// </summary>
		private enum enumTreeViewImageIndex : int
		{
			computer = 0,
			license = 1,
			account = 2
		}
		/// <summary>
		/// Image positions shared by imageList16 and imageList32, whose designer entries put the
		/// key image at 0, the author image at 1 and the typist image at 2.
		/// </summary>
		private enum enumListViewImageIndex : int
		{
			license = 0,
			dmAccount = 1,
			tmAccount = 2
		}

		/// <summary>
		/// Positions of the two child nodes under the root. treeView_AfterSelect compares
		/// SelectedNode.Index with these, so treeViewNodeSet must add the license node before the
		/// account node.
		/// </summary>
		private enum enumTreeviewIndex : int
		{
			license = 0,
			account = 1
		}

		/// <summary>
		/// Values stored in _intFormflg. The public view methods test _intFormflg == 0 for the
		/// license list and treat anything else as the account list.
		/// </summary>
		private enum enumFormflg : int
		{
			license = 0,
			account = 1
		}

		/// <summary>
		/// TreeNode.Level values: the machine root is 0 and its two children are 1.
		/// </summary>
		private enum enumTreeViewSelectnodeLevel : int
		{
			Parent = 0,
			child = 1
		}

		/// <summary>
		/// Sub-item columns of a lvwLicense row, matching both the designer's column order and the
		/// array built in RefreshLicenseListView.
		/// </summary>
		private enum enumListLicenseSubItemIndex : int
		{
			licensekey = 0,
			license = 1,
			moduleName = 2,
			regTime = 3
		}

		/// <summary>
		/// Child element positions inside each lid node returned by the service. SearchLicenseData
		/// rejects any lid that does not have exactly these two children.
		/// </summary>
		private enum enumChileNodeIndexLicense : int
		{
			licensekey = 0,
			regtime = 1
		}

		/// <summary>
		/// Sub-item columns of a lvwAccount row, matching the strAccountInfo array in
		/// AddAccountListViewItem. WriteCSV reads rows back through these indexes.
		/// </summary>
		private enum enumListAccountSubItemIndex : int
		{
			accountName = 0,
			pcName = 1,
			status = 2,
			accessTime = 3,
			moduleName = 4
		}

		/// <summary>
		/// Child element positions inside each acc node. SearchAccountData requires exactly seven
		/// children, and DelAccountList reads the literal index 5, which is status here.
		/// </summary>
		private enum enumChileNodeIndexAccount : int
		{
			accountName = 0,
			pcName = 1,
			ip = 2,
			port = 3,
			moduleName = 4,
			status = 5,
			accessTime = 6
		}

		/// <summary>
		/// Lowest history position. BackHistory never moves below it and disables Back on reaching
		/// it.
		/// </summary>
		private enum enumSelectCnt : int
		{
			first = 1
		}

		/// <summary>
		/// History positions run from 1 to 21 in the 22-slot _treeSelect, and slot 0 is never
		/// written. Reaching 21 makes TreeViewArrayControl shift every entry down by one.
		/// </summary>
		private const int cTREESELECTMAX = 21;
		/// <summary>
		/// Position the shift leaves the history at. ForwardHistory also turns Forward off there,
		/// and the value is published through intMaxSelectCntLenge.
		/// </summary>
		private const int cMAXSELECTCNTLENGE = 20;

		public int intMaxSelectCntLenge {
			get { return cMAXSELECTCNTLENGE; }
		}

		/// <summary>
		/// Position of the module letter in a license key. IndexOf finds the first occurrence only,
		/// so a key such as "DDxx" gives 0 and is not taken as dictation, while "xDxx" gives 1 and
		/// is.
		/// </summary>
		private const int cINDEXOFPOSITION = 1;
		/// <summary>
		/// Command ID of the system menu's Close item. The Resize handler passes it with MF_GRAYED.
		/// </summary>
		private const uint SC_CLOSE = 0xF060;
		private const uint MF_ENABLED = (uint)0x00000000;
		private const uint MF_GRAYED = (uint)0x00000001;
		private const uint MF_DISABLED = (uint)0x00000002;

		#endregion

		#region " Variables "

		/// <summary>
		/// Set from the constructor argument. OnLoad maximizes the window only while it is false
		/// and then sets it, and treeView_AfterSelect enables Back on a root selection only when it
		/// is true.
		/// </summary>
		private bool _blnCreateflg = false;
		/// <summary>
		/// Always the inverse of the constructor flag. Only windows created with false get their
		/// Close item grayed on resize.
		/// </summary>
		private bool _blnStartForm = false;

		/// <summary>
		/// Parallel account columns: index i of every list describes the same account.
		/// SearchAccountData clears and refills all seven together, while WriteCSV refills five of
		/// them from the visible rows.
		/// </summary>
		private ArrayList _aryAccountData = new ArrayList();
		private ArrayList _aryPCnameData = new ArrayList();
		private ArrayList _aryIpData = new ArrayList();
		private ArrayList _aryPortData = new ArrayList();
		private ArrayList _aryModuleNameData = new ArrayList();
		private ArrayList _aryStatusData = new ArrayList();
		private ArrayList _aryAccessDateData = new ArrayList();
		/// <summary>
		/// Parallel license columns filled by SearchLicenseData. _aryLicenseData holds the four key
		/// characters that RefreshLicenseListView parses as a hexadecimal count.
		/// </summary>
		private ArrayList _aryLicenseKeyData = new ArrayList();
		private ArrayList _aryLicenseData = new ArrayList();
		private ArrayList _aryRegDateData = new ArrayList();
		/// <summary>
		/// Status codes in the service's acc status element. SearchAccountData turns "01" and "10"
		/// into display texts and any other code into DispUnknown, and DelAccountList always drops
		/// "00" rows.
		/// </summary>
		private string _strTargetConnect = "01";
		private string _strTargetDisconnect = "10";
		private string _strTargetUnknown = "00";

		/// <summary>
		/// Written only by the two tree view switches. It starts at the license value because the
		/// constructor loads the license list.
		/// </summary>
		private int _intFormflg = 0;//0:ライセンス一覧　1：アカウント一覧
		/// <summary>
		/// Tree selection history for Back and Forward, indexed by _intSelectcnt.
		/// </summary>
		private TreeNode[] _treeSelect = new TreeNode[22];
		private bool _blnShowHideSwitchflg = true;//true:表示 false:非表示
		/// <summary>
		/// Splitter distance saved when the tree is hidden and restored when it is shown again.
		/// </summary>
		private int _intSplit = 0;
		/// <summary>
		/// Port on the local host that StartConnectToService posts every request to.
		/// </summary>
		private int _intPort;
		/// <summary>
		/// Paths into the service's reply: each account is a data/acc element, each license a
		/// data/lid element, and response carries the request name as its first attribute.
		/// </summary>
		private string _strGetAccXpath = "/dss_service/data/acc";
		private string _strGetLidXpath = "/dss_service/data/lid";
		private string _strGetResponseXpath = "/dss_service/response";
		private string _strSetLicenseResponseXpath = "/dss_service/data/lid/license";
		private string _strGetDataXpath = "/dss_service/data";
		private string _strResultXpath = "/dss_service/result";
		/// <summary>
		/// Markup of an acc element after DelAccountList has called RemoveAll on it. It is stripped
		/// from the data node's inner XML before the list is read again.
		/// </summary>
		private string _strDelacc = "<acc></acc>";
		/// <summary>
		/// Request names the service echoes in the response element. ReadXML picks the license or
		/// account parser by comparing with them.
		/// </summary>
		private string _strGetAllAccount = "get_all_accounts";
		private string _strGetAllLicense = "get_all_licenses";
		/// <summary>
		/// Current history position and furthest recorded position. Forward is possible only while
		/// the maximum exceeds the current position.
		/// </summary>
		private int _intSelectcnt;
		private int _intMaxSelectcnt;
		/// <summary>
		/// One buffer shared by every request: each successful StartConnectToService replaces it
		/// and a failed one sets it to null. ReadXML, both GetResultCHK overloads,
		/// GetResultSimpleCHK and DelAccountList all read it.
		/// </summary>
		private StringBuilder _stbReceiveData;
		/// <summary>
		/// True only while BackHistory or ForwardHistory assigns treeView.SelectedNode. The
		/// AfterSelect handlers then switch lists without recording another history entry.
		/// </summary>
		private bool _blnNodeSelectflg = false;
		/// <summary>
		/// Returned by ReadXML and both Search methods on bad data. Callers list rows only for
		/// counts above zero, so -1 leaves the list empty.
		/// </summary>
		private int _intErr = -1;
		/// <summary>
		/// Length of a service timestamp in the form yyyyMMddTHHmmss.
		/// </summary>
		private int _intDateTimeLength = 15;
		/// <summary>
		/// XmlDocument names the XML declaration node "xml", so comparing FirstChild.Name with this
		/// requires each reply to start with a declaration.
		/// </summary>
		private string _strXmlHeader = "xml";
		/// <summary>
		/// Keys the user entered, stored by the two-argument GetResultCHK so ResultJudgment can
		/// compare them in the 1210, 1211 and 1212 cases.
		/// </summary>
		private string strInputDictationLicense;
		private string strInputTranscriptionLicense;

		private LAFrmMain clsParent;
		/// <summary>
		/// One sort-direction flag per column index, flipped on each header click.
		/// </summary>
		private bool[] blnaryListViewSortStatus = null;

		#endregion

		#region " Function Refer :USER32.DLL "

		[DllImport("USER32.DLL")]
		private static extern IntPtr GetSystemMenu(IntPtr hWnd, uint bRevert);

		[DllImport("user32.dll")]
		private static extern bool DrawMenuBar(IntPtr hWnd);

		[DllImport("user32.dll")]
		private static extern bool RemoveMenu(IntPtr hMenu, uint uPosition, uint uFlags);
		[DllImport("User32.dll")]
		private static extern uint EnableMenuItem(IntPtr hMenu, uint uIDEnableItem, uint uEnable);

		#endregion

		#region " Constructor "

		/// <summary>
		/// The order matters: InitializeComponent must create the column headers before Initialize
		/// captions them, and the MDI parent is set before the list is loaded.
		/// RefreshLicenseListView already contacts the service, so a connection error box can
		/// appear while the form is being constructed.
		/// </summary>
		public LAFrmConsole(LAFrmMain Parent, bool blnCflg, int intPortNum)
		{
			clsParent = Parent;
			_intPort = intPortNum;
			_blnCreateflg = blnCflg;
			_blnStartForm = !blnCflg ? true : false;
			this.InitializeComponent();
			// GetHicon creates its own icon handle, so the bitmap can be disposed as soon as the
			// icon is made from it.
			Bitmap appicon = LicenseAccountConsole.Properties.Resources._001_16;
			this.Icon = Icon.FromHandle(appicon.GetHicon());
			appicon.Dispose();
			//初期化処理
			this.Initialize();
			this.MdiParent = clsParent;

			//TreeView初期設定
			this.treeViewNodeSet();

			//リスト初期設定
			this.RefreshLicenseListView();
		}

		/// <summary>
		/// Replaces the designer's default captions with texts from the parent's clsCombase, then
		/// sizes the sort flags and sets the title for the license view.
		/// </summary>
		private void Initialize()
		{
			//ライセンスListView
			this.colLicenseKey.Text = clsParent.clsCombase.ListLicenseKey;
			this.colLicense.Text = clsParent.clsCombase.ListLicense;
			this.colRegistrationDate.Text = clsParent.clsCombase.ListRegistrationData;
			this.colLicenseModuleName.Text = clsParent.clsCombase.ListModuleName;
			//アカウントListView
			this.colAccountName.Text = clsParent.clsCombase.ListAccountName;
			this.colPCName.Text = clsParent.clsCombase.ListPCName;
			this.colStatus.Text = clsParent.clsCombase.ListState;
			this.colAccessDate.Text = clsParent.clsCombase.ListAccessDate;
			this.colAccountModuleName.Text = clsParent.clsCombase.ListModuleName;
			//コンテキストメニュー
			this.cmsDelAccount.Text = clsParent.clsCombase.ContextmenuDelAccount;

			//ソートフラグ初期化
			int count = lvwAccount.Columns.Count;
			// Sized from lvwAccount's five columns but also used by lvwLicense's four, so every
			// column index of either list fits. The two lists share the flag of a given index.
			blnaryListViewSortStatus = new bool[count];
			for (int i = 0; i < count; i++) {
				blnaryListViewSortStatus[i] = true;
			}

			//フォームタイトル
			this.Text = clsParent.clsCombase.FormNameLicense;
		}

		#endregion

		# region " Event "

		protected override void OnLoad(System.EventArgs e)
		{
			// Only the first load maximizes the window. Setting _blnCreateflg afterwards also lets
			// a later root selection in the tree enable Back.
			if (!_blnCreateflg) {
				base.OnLoad(e);
				this.ShowIcon = true;
				this.WindowState = FormWindowState.Maximized;
				_blnCreateflg = true;
			} else {
				base.OnLoad(e);
				this.ShowIcon = true;
			}

		}


		//メニュー非表示の方法が２つあるため
		private void LAFrmConsole_Resize(System.Object sender, System.EventArgs e)
		{

			// This runs on every resize, so the Close item of the system menu is grayed again
			// after the window is maximized or restored. Passing 0 to GetSystemMenu returns the
			// menu copy that can be changed. A resize before the window exists (the designer's
			// scaling) is skipped, so reading Handle does not create the window before the MDI
			// parent shows it.
			if (_blnStartForm && ((LAFrmConsole)sender).IsHandleCreated) {
				IntPtr lngSystemMenu = GetSystemMenu(((LAFrmConsole)sender).Handle, 0);
				//最大化・復元で×ボタンでないと閉じないように修正
				EnableMenuItem(lngSystemMenu, SC_CLOSE, MF_GRAYED);
			}
		}

		#region " Event Process "

		#region " RefreshList "

		/// <summary>
		/// Asks the service for all licenses, parses the reply into the license arrays through
		/// ReadXML, adds one row per license and then updates the parent's menus and status bar. On
		/// a failed connection or a count of zero or -1 the list stays empty.
		/// </summary>
		private void RefreshLicenseListView()
		{
			int intLicense = 0;

			lvwLicense.Items.Clear();

			//実質一回だけ
			StringBuilder stbLicense = new StringBuilder();
			stbLicense = CreateComGetAllLicense();

			if (StartConnectToService(stbLicense, true)) {
				int intLicenseCnt = ReadXML(_stbReceiveData);
				string strModule = "";
				if (intLicenseCnt > 0) {
					for (int i = 0; i < intLicenseCnt; i++) {

						// Picks the module from the key's second character: a key beginning "xD"
						// is dictation and one beginning "xT" is transcription.
						if (_aryLicenseKeyData[i].ToString().IndexOf("D") == cINDEXOFPOSITION) {
							strModule = clsParent.clsCombase.ModuleNameDictation;
						}
						if (_aryLicenseKeyData[i].ToString().IndexOf("T") == cINDEXOFPOSITION) {
							strModule = clsParent.clsCombase.ModuleNameTranscription;
						}

						try {
							// The four key characters taken by SearchLicenseData are read as base
							// 16, so "0064" becomes 100 licenses.
							intLicense = Convert.ToInt32((string)_aryLicenseData[i], 16);
						} catch (FormatException) {
							MessageBox.Show(clsParent.clsCombase.SYSERRL04, clsParent.clsCombase.strSYSmessageLicenseTitle, MessageBoxButtons.OK, MessageBoxIcon.Error);
						}
						string[] strLicenseDetails = {
							(string)_aryLicenseKeyData[i],
							intLicense.ToString(),
							strModule,
							_aryRegDateData[i].ToString()
						};
						lvwLicense.Items.Add(new ListViewItem(strLicenseDetails, (int)enumListViewImageIndex.license));
					}
				}
			}

			//ステータスバー
			this.ComponentParamChgLicense();
		}

		/// <summary>
		/// Turns off the parent's account-only menu and toolbar items, then totals the license
		/// column of the visible rows per module for the status bar.
		/// </summary>
		private void ComponentParamChgLicense()
		{
			//メニューボタン
			clsParent.ViewAllUsers.Enabled = false;
			clsParent.ViewOnlineUsers.Enabled = false;
			clsParent.ViewOfflineUsers.Enabled = false;
			clsParent.TSbtnExportList.Enabled = false;
			clsParent.FileExport.Enabled = false;

			//ステートバー処理
			int intlicenseListCnt = lvwLicense.Items.Count;
			int intlicenseSum = 0;
			int intlicense = 0;
			int intlicenseDCnt = 0;
			int intlicenseTCnt = 0;
			for (int i = 0; i < intlicenseListCnt; i++) {
				if (lvwLicense.Items[i].SubItems[(int)enumListLicenseSubItemIndex.license].Text != null) {
					// Adds each row's count to the total and to its module. For example, a
					// dictation row of 100 and a transcription row of 16 give a total of 116, D
					// 100 and T 16. Rows matching neither letter count in the total only.
					intlicense = int.Parse(lvwLicense.Items[i].SubItems[(int)enumListLicenseSubItemIndex.license].Text);
					intlicenseSum = intlicenseSum + intlicense;

					if (lvwLicense.Items[i].SubItems[(int)enumListLicenseSubItemIndex.licensekey].Text.IndexOf("D") == cINDEXOFPOSITION) {
						intlicenseDCnt = intlicenseDCnt + intlicense;
					} else if (lvwLicense.Items[i].SubItems[(int)enumListLicenseSubItemIndex.licensekey].Text.IndexOf("T") == cINDEXOFPOSITION) {
						intlicenseTCnt = intlicenseTCnt + intlicense;
					}
				}
			}
		
			clsParent.Statuslbl.Text = clsParent.clsCombase.StatebarLicenseSum + intlicenseSum + " { " + clsParent.clsCombase.ModuleNameDictation + " : " + intlicenseDCnt
				+ " / " + clsParent.clsCombase.ModuleNameTranscription + " : " + intlicenseTCnt + " }";
		}

		/// <summary>
		/// Asks the service for all accounts, parses the reply into the account arrays and lists
		/// them through AddAccountListViewItem, which also applies the parent's online/offline
		/// filter.
		/// </summary>
		private void RefreshAccountListView()
		{
			//リストクリア
			lvwAccount.Items.Clear();

			//Serverへリストを要求。Xmlにて来る
			StringBuilder stbAccount = new StringBuilder();
			stbAccount = CreateComGetAllAccount();

			if (StartConnectToService(stbAccount, true)) {
				//XMLを読み取る
				int intCnt = ReadXML(_stbReceiveData);

				if (intCnt > 0) {
					AddAccountListViewItem(intCnt);
				}
			}
			//ステータスバー
			ComponentParamChgAccount();
		}

		/// <summary>
		/// Adds the first intCnt entries of the parallel account arrays as rows, so every array
		/// must hold at least that many. The parent's OutAccountType filters the rows, and the
		/// module name selects the icon.
		/// </summary>
		private void AddAccountListViewItem(int intCnt)
		{
			bool unknownItemflg = false;
			for (int i = 0; i < intCnt; i++) {
				string[] strAccountInfo = {
					(string)_aryAccountData[i],
					(string)_aryPCnameData[i] + " (" + (string)_aryIpData[i] + ")",
					(string)_aryStatusData[i],
					_aryAccessDateData[i].ToString(),
					(string)_aryModuleNameData[i]
				};

				string strModule = (string)_aryModuleNameData[i];

				switch (clsParent.OutAccountType) {
					case LAFrmMain.enumOutListStatus.OnlineUsers:
						// The filter compares the display status with the glossary's status
						// texts, not with the codes "01" and "10".
						if ((string)_aryStatusData[i] != clsParent.clsCombase.DispConnect) {
							continue;
						}
						break;
					case LAFrmMain.enumOutListStatus.OfflineUsers:
						if ((string)_aryStatusData[i] != clsParent.clsCombase.DispDisconnect) {
							continue;
						}
						break;
					case LAFrmMain.enumOutListStatus.AllUsers:
					default:
						break;
				}

				// Rows whose module equals neither module name are not added. They only raise the
				// flag for the single error box shown after the loop.
				if (strModule.CompareTo(clsParent.clsCombase.ModuleNameDictation) == 0) {
					lvwAccount.Items.Add(new ListViewItem(strAccountInfo, (int)enumListViewImageIndex.dmAccount));
				} else if (strModule.CompareTo(clsParent.clsCombase.ModuleNameTranscription) == 0) {
					lvwAccount.Items.Add(new ListViewItem(strAccountInfo, (int)enumListViewImageIndex.tmAccount));
				} else {
					unknownItemflg = true;
				}
			}

			if (unknownItemflg) {
				MessageBox.Show(clsParent.clsCombase.strSYSERRC09, clsParent.clsCombase.strSYSmessageLicenseTitle, MessageBoxButtons.OK, MessageBoxIcon.Error);
			}
		}

		/// <summary>
		/// Turns on the parent's account menu items and counts connected and disconnected accounts
		/// per module. The counts come from the parallel arrays, not from the visible rows, so
		/// accounts the filter hides still count and unknown statuses appear in the total only.
		/// </summary>
		private void ComponentParamChgAccount()
		{
			//メニューボタン
			clsParent.ViewAllUsers.Enabled = true;
			clsParent.ViewOnlineUsers.Enabled = true;
			clsParent.ViewOfflineUsers.Enabled = true;
			clsParent.TSbtnExportList.Enabled = true;
			clsParent.FileExport.Enabled = true;

			//ステートバー処理
			int intCnt = 0;
			int intDiscnt = 0;
			int intDsconnt = 0;
			int intTicnt = 0;
			int intTsconnt = 0;
			intCnt = _aryAccountData.Count;

			for (int i = 0; i < intCnt; i++) {
				string strAType = _aryModuleNameData[i].ToString();
				string strStatus = _aryStatusData[i].ToString();

				if (strAType == clsParent.clsCombase.ModuleNameDictation) {
					if (strStatus == clsParent.clsCombase.DispConnect) {
						intDiscnt += 1;
					} else if (strStatus == clsParent.clsCombase.DispDisconnect) {
						intDsconnt += 1;
					}
				} else if (strAType == clsParent.clsCombase.ModuleNameTranscription) {
					if (strStatus == clsParent.clsCombase.DispConnect) {
						intTicnt += 1;
					} else if (strStatus == clsParent.clsCombase.DispDisconnect) {
						intTsconnt += 1;
					}
				}
			}

			// Produces text of the form "total   { Dictation : connected:n disconnected:n /
			// Transcription : connected:n disconnected:n }".
			clsParent.Statuslbl.Text = clsParent.clsCombase.StatebarAccountSum + intCnt + "   { "
				+ clsParent.clsCombase.ModuleNameDictation + " : "
				+ clsParent.clsCombase.DispConnect + ":" + intDiscnt + " "
				+ clsParent.clsCombase.DispDisconnect + ":" + intDsconnt + " / "
				+ clsParent.clsCombase.ModuleNameTranscription + " : "
				+ clsParent.clsCombase.DispConnect + ":" + intTicnt + " "
				+ clsParent.clsCombase.DispDisconnect + ":" + intTsconnt + " }";
		}

		#endregion

		#region " lvwAccount "

		//アカウント一覧がクリックされたときの処理
		private void lvwAccount_Click(object sender, System.EventArgs e)
		{
			//最前面にある画面で操作時
			if ((clsParent.ActiveMdiChild == this)) {
				// Delete is enabled only when this window is the parent's active MDI child, so a
				// click in a background console has no effect on the parent's menu.
				clsParent.ActionDelAccount.Enabled = true;
				cmsDelAccount.Enabled = true;
			}
		}

		private void AccountListViewItemSelectionChanged(object sender, ListViewItemSelectionChangedEventArgs e)
		{
			if (!e.IsSelected) {
				// Deselecting an item disables Delete in both menus. The following
				// SelectedIndexChanged turns it back on if another item becomes selected.
				clsParent.ActionDelAccount.Enabled = false;
				cmsDelAccount.Enabled = false;
			}
		}

		private void AccountListViewItemNoSelect(object sender, System.EventArgs e)
		{
			// Bound to the list's Leave event, so leaving the list disables Delete in both menus.
			clsParent.ActionDelAccount.Enabled = false;
			cmsDelAccount.Enabled = false;
		}

		#endregion

		#region " cmsDelAccount "

		//コンテキストメニューのクリック
		private void cmsDelAccount_Click(object sender, System.EventArgs e)
		{
			//リストの選択、非選択に関わらずoperationメニューのアカウントの削除の処理
			//最前面にある画面で操作時
			clsParent.ActionDelAccount_Click(sender, e);
		}

		#endregion

		#region " lvwAccount "

		private void lvwAccount_Enter(object sender, System.EventArgs e)
		{
			// Coming back into the list with a row still selected turns Delete on again, undoing
			// the Leave handler.
			if (lvwAccount.SelectedItems.Count > 0) {
				//最前面にある画面で操作時
				//メニューボタンのアカウントの削除
				clsParent.ActionDelAccount.Enabled = true;
				//コンテキストメニューのアカウントの削除
				cmsDelAccount.Enabled = true;
			}
		}

		private void lvwAccount_SelectedIndexChanged(object sender, System.EventArgs e)
		{
			if (lvwAccount.SelectedItems.Count > 0) {
				//最前面にある画面で操作時
				//メニューボタンのアカウントの削除
				clsParent.ActionDelAccount.Enabled = true;
				//コンテキストメニューのアカウントの削除
				cmsDelAccount.Enabled = true;
			}
		}

		private void lvwAccount_ColumnClick(object sender, System.Windows.Forms.ColumnClickEventArgs e)
		{
			// The first click on a column builds the sorter with true and stores false, and the
			// next click on that index uses false. Assigning ListViewItemSorter makes the list
			// sort at once.
			bool blnsortflg = blnaryListViewSortStatus[e.Column];
			lvwAccount.ListViewItemSorter = new LALvItemComparerClass(e.Column, blnsortflg);
			blnaryListViewSortStatus[e.Column] = !blnsortflg;
		}

		private void lvwLicense_ColumnClick(object sender, System.Windows.Forms.ColumnClickEventArgs e)
		{
			bool blnsortflg = blnaryListViewSortStatus[e.Column];
			lvwLicense.ListViewItemSorter = new LALvItemComparerClass(e.Column, blnsortflg);
			blnaryListViewSortStatus[e.Column] = !blnsortflg;
		}

		#endregion

		#region " TreeView "

		/// <summary>
		/// Rebuilds the tree as one machine root with a license child at index 0 and an account
		/// child at index 1.
		/// </summary>
		private void treeViewNodeSet()
		{
			treeView.ImageList = this.imageListTreeView;
			treeView.Nodes.Clear();
			TreeNode lcNode = new TreeNode(clsParent.clsCombase.treeLicenseKey);
			lcNode.ImageIndex = (int)enumTreeViewImageIndex.license;			//1:鍵
			lcNode.SelectedImageIndex = (int)enumTreeViewImageIndex.license;	//1:鍵
			TreeNode anNode = new TreeNode(clsParent.clsCombase.treeAccount);
			anNode.ImageIndex = (int)enumTreeViewImageIndex.account;			//2:アカウント
			anNode.SelectedImageIndex = (int)enumTreeViewImageIndex.account;	//2:アカウント
			TreeNode[] tree = { lcNode, anNode };

			// The root label includes this machine's DNS host name.
			TreeNode root = new TreeNode(clsParent.clsCombase.treePCNAME + "(" + Dns.GetHostName() + ")", tree);
			root.ImageIndex = (int)enumTreeViewImageIndex.computer;
			treeView.Nodes.Add(root);
		}

		/// <summary>
		/// Selecting any node first disables Delete. A root selection is recorded in the history,
		/// and a child selection switches the list; the child switch records its own history entry.
		/// </summary>
		private void treeView_AfterSelect(System.Object sender, System.Windows.Forms.TreeViewEventArgs e)
		{
			//アカウントの削除の実行を不可に
			clsParent.ActionDelAccount.Enabled = false;
			cmsDelAccount.Enabled = false;

			//「クライアント(***.***.***.***)」の選択時はアカウント一覧にしておく
			//数を超えたら、一つ前に詰める
			if ((treeView.SelectedNode.Level == (int)enumTreeViewSelectnodeLevel.Parent) & !_blnNodeSelectflg) {
				// Records the root selection: the position advances and the maximum is cut back to
				// it, which discards any Forward entries.
				_intSelectcnt += 1;
				_intMaxSelectcnt = _intSelectcnt;
				TreeViewArrayControl(clsParent.TSbtnForward);
				_treeSelect[_intSelectcnt] = treeView.SelectedNode;

				if (_blnCreateflg) {
					clsParent.TSbtnBack.Enabled = true;
				}
				clsParent.TSbtnForward.Enabled = false;
			}

			//ライセンスキーの選択時
			if ((treeView.SelectedNode.Index == (int)enumTreeviewIndex.license) & (treeView.SelectedNode.Level == (int)enumTreeViewSelectnodeLevel.child)) {
				// Only level-1 nodes switch lists. Selecting the root leaves the current list as
				// it is.
				TreeViewListChangeLicense();
			//アカウントの選択時
			} else if ((treeView.SelectedNode.Index == (int)enumTreeviewIndex.account) & (treeView.SelectedNode.Level == (int)enumTreeViewSelectnodeLevel.child)) {
				TreeViewListChangeAccount();
			}
		}

		/// <summary>
		/// Shows the license list, sets _intFormflg, reloads the licenses and updates the status
		/// bar. It records history unless Back or Forward caused the selection.
		/// </summary>
		private void TreeViewListChangeLicense()
		{
			//戻る進むで、選択されたときのみ
			//ツリーのラベル名で判断しない
			if (!_blnNodeSelectflg) {
				// Same recording steps as the root case: a user selection advances the position,
				// sets it as the new maximum and stores the node.
				_intSelectcnt += 1;
				_intMaxSelectcnt = _intSelectcnt;
				TreeViewArrayControl(clsParent.TSbtnForward);
				_treeSelect[_intSelectcnt] = treeView.SelectedNode;
				//戻るボタンの判定
				clsParent.TSbtnBack.Enabled = true;
				clsParent.TSbtnForward.Enabled = false;
			}

			// Both lists fill the same panel, so only the visible one can be seen.
			lvwLicense.Visible = true;
			lvwAccount.Visible = false;
			//フォームタイトル
			this.Text = clsParent.clsCombase.FormNameLicense;
			//ライセンスにする
			_intFormflg = (int)enumFormflg.license;
			//リストはライセンスリストで。。。
			RefreshLicenseListView();
			//ステータスバー
			ComponentParamChgLicense();
		}

		/// <summary>
		/// Account counterpart of TreeViewListChangeLicense: it shows lvwAccount, sets _intFormflg
		/// to 1, reloads the accounts and updates the status bar.
		/// </summary>
		private void TreeViewListChangeAccount()
		{
			//戻る進むで、選択されたときのみ
			//ツリーのラベル名で判断しない
			if (!_blnNodeSelectflg) {
				_intSelectcnt += 1;
				_intMaxSelectcnt = _intSelectcnt;
				TreeViewArrayControl(clsParent.TSbtnForward);
				_treeSelect[_intSelectcnt] = treeView.SelectedNode;
				//戻るボタンの判定
				clsParent.TSbtnBack.Enabled = true;
				clsParent.TSbtnForward.Enabled = false;
			}

			lvwLicense.Visible = false;
			lvwAccount.Visible = true;
			//フォームタイトル
			this.Text = clsParent.clsCombase.FormNameAccount;
			//アカウントにする
			_intFormflg = (int)enumFormflg.account;
			//リストはアカウントリストで。。。
			RefreshAccountListView();
			//ステータスバー
			ComponentParamChgAccount();
		}

		/// <summary>
		/// Runs after the position has been advanced. At 21 it copies entries 2..21 down to 1..20,
		/// sets the position to 20 so the caller writes the new node there, and disables Forward.
		/// </summary>
		private void TreeViewArrayControl(ToolStripButton TSbtn)
		{
			//数を超えたら、一つ前に詰める
			if (_intSelectcnt >= cTREESELECTMAX) {
				for (int i = 1; i < _intSelectcnt; i++) {
					_treeSelect[i] = _treeSelect[i + 1];
				}
				_intSelectcnt -= 1;
				TSbtn.Enabled = false;
			}
		}
		#endregion

		#region "network process"


		#region " StartConnectToService "

		/// <summary>
		/// Posts the request body to the local service and stores the first line of the reply in
		/// _stbReceiveData. It returns true on success. A WebException returns false and clears the
		/// buffer; any other exception reaches the caller.
		/// </summary>
		public bool StartConnectToService(StringBuilder stbSendData, bool blnListRefreshflg)
		{
			//ライセンスサーバーにソケット接続する
			string strUriPath = "http://localhost:" + _intPort + "/";

			try {
				//ソケット通信要求
				HttpWebRequest req = (HttpWebRequest)WebRequest.Create(strUriPath);
				req.ContentType = "text/xml";
				req.Method = "POST";
				// Without keep-alive the connection closes after each request, so every call opens
				// a new one.
				req.KeepAlive = false;

				//送信データストリーム
				Stream writer = req.GetRequestStream();
				//ソケット送信
				SendToService(stbSendData, writer);

				//受信データ取得
				WebResponse rsp = req.GetResponse();
				// The reply is read as UTF-8, the same encoding SendToService uses for the
				// request.
				StreamReader reader = new StreamReader(rsp.GetResponseStream(), System.Text.Encoding.UTF8);
				ReceiveFromService(reader);
				// 応答を閉じて接続を返す（閉じないと同時接続数の上限で次の要求が待たされる）
				rsp.Close();

				//成功した情報を返す
				return true;
				//ソケット通信応答接続失敗
			} catch (System.Net.WebException) {
				// Clearing the stored response makes the next ReadXML return 0, so the list is
				// empty after a failed connection until a view asks the service again.
				// blnListRefreshflg only decides whether the error box appears.
				_stbReceiveData = null;
				if (blnListRefreshflg) {
					MessageBox.Show(clsParent.clsCombase.SYSERRC04, clsParent.clsCombase.strSYSmessageLicenseTitle, MessageBoxButtons.OK, MessageBoxIcon.Error);
				}
				return false;
			}
		}

		/// <summary>
		/// Closing the stream ends the request body, which must happen before GetResponse is
		/// called.
		/// </summary>
		private void SendToService(StringBuilder stbSendData, Stream writer)
		{
			byte[] bytSendData = Encoding.UTF8.GetBytes(stbSendData.ToString());
			writer.Write(bytSendData, 0, bytSendData.Length);
			writer.Close();
		}

		/// <summary>
		/// Only the first line is kept, so the service must send its whole XML reply on one line.
		/// An empty reply leaves an empty buffer that fails to parse later.
		/// </summary>
		private void ReceiveFromService(StreamReader reader)
		{
			_stbReceiveData = new StringBuilder();
			string strLine = reader.ReadLine();
			if ((strLine != null)) {
				_stbReceiveData.Append(strLine);
			}
		}
		#endregion
		#endregion

		#region " 各操作メニュー "

		//====================================================
		//clsMDI_Pの各操作処理で、画面へ反映させる処理
		//====================================================

		//ライセンス、アカウント一覧を表示する
		public void ConsoleActivate()
		{
			// Recomputes the menus and status bar for the current list without contacting the
			// service, for when this window becomes the active child.
			if (_intFormflg == 0) {
				//ライセンス一覧へ
				ComponentParamChgLicense();
			} else {
				//アカウント一覧へ
				ComponentParamChgAccount();
			}
		}

		public void ParentActivate()
		{
			// Reloads from the service only when the license list is showing. The account list
			// keeps its rows.
			if (_intFormflg == 0) {
				//ライセンス一覧へ
				RefreshLicenseListView();
			}
		}

		//リストを更新する
		public void RefreshList()
		{
			// Reloads the current list. For accounts, Delete is disabled first because clearing
			// the rows also clears the selection.
			if (_intFormflg == 0) {
				//ライセンス一覧へ
				RefreshLicenseListView();
			} else {
				//アカウント一覧へ
				//コンテキストメニューのアカウントの削除
				clsParent.ActionDelAccount.Enabled = false;
				cmsDelAccount.Enabled = false;
				RefreshAccountListView();
			}
		}

		//リストを大きなアイコンで表示する
		public void ListViewChgLargeIcon()
		{
			if (_intFormflg == 0) {
				//ライセンス一覧へ
				lvwLicense.View = View.LargeIcon;
			} else {
				//アカウント一覧へ
				lvwAccount.View = View.LargeIcon;
			}
		}

		//リストを小さなアイコンで表示する
		public void ListViewChgSmallIcon()
		{
			if (_intFormflg == 0) {
				//ライセンス一覧へ
				lvwLicense.View = View.SmallIcon;
			} else {
				//アカウント一覧へ
				lvwAccount.View = View.SmallIcon;
			}
		}

		//リストをアイコンなしで表示する
		public void ListViewChgList()
		{
			if (_intFormflg == 0) {
				//ライセンス一覧へ
				lvwLicense.View = View.List;
			} else {
				//アカウント一覧へ
				lvwAccount.View = View.List;
			}
		}

		//リストを詳細に表示する
		public void ListViewChgDetails()
		{
			if (_intFormflg == 0) {
				//ライセンス一覧へ
				lvwLicense.View = View.Details;
			} else {
				//アカウント一覧へ
				lvwAccount.View = View.Details;
			}
		}

		#endregion

		#region " 表示操作 "

		//「表示」──「すべてのユーザー」を表示
		public void ListAllUsers()
		{
			//接続してるか確認
			lvwAccount.Items.Clear();

			// Reuses the stored reply when its result is "0000" and requests the accounts again
			// otherwise. The parent's OutAccountType still filters the rows in
			// AddAccountListViewItem.
			try {

				if (!GetResultSimpleCHK()) {
					StringBuilder stbAccount = new StringBuilder();
					stbAccount = CreateComGetAllAccount();

					if (!StartConnectToService(stbAccount, true)) {
						return;
					}
				}
			} catch (XmlException) {
				MessageBox.Show(clsParent.clsCombase.SYSERRC03, clsParent.clsCombase.strSYSmessageLicenseTitle, MessageBoxButtons.OK, MessageBoxIcon.Error);
			}

			int intAcCnt = ReadXML(_stbReceiveData);
			if (intAcCnt > 0) {
				AddAccountListViewItem(intAcCnt);
			}
		}

		//「表示」──「オンラインユーザー」を表示
		public void ListOnlineUsers()
		{
			DelAccountList(_strTargetDisconnect);
		}

		//「表示」──「オフラインユーザー」を表示
		public void ListOfflineUsers()
		{
			DelAccountList(_strTargetConnect);
		}

		//リストを削除する
		private void DelAccountList(string strStatus)
		{
			// Lists the accounts whose status code differs from strStatus, skipping unknown "00"
			// rows, by pruning a parsed copy of the stored reply and re-reading it. Because the
			// copy is pruned, _stbReceiveData keeps the full list for the next filter.
			int intSearchcnt;
			int intRecCnt = 0;
			lvwAccount.Items.Clear();

			try {
				// The last response is reused when it reported "0000". Otherwise, or when nothing
				// is stored, the account list is requested again.
				if (!GetResultSimpleCHK()) {
					StringBuilder stbAccount = new StringBuilder();
					stbAccount = CreateComGetAllAccount();
					if (!StartConnectToService(stbAccount, true)) {
						return;
					}
				}
				// Working on this separate document leaves _stbReceiveData unchanged.
				XmlDocument justXdoc = new XmlDocument();
				justXdoc.XmlResolver = null;

				if (_stbReceiveData != null) {
					justXdoc.LoadXml(_stbReceiveData.ToString());
					if (justXdoc.FirstChild.Name != _strXmlHeader) {
						return;
					}

					XmlNodeList nodAccList = justXdoc.SelectNodes(_strGetAccXpath);

					intSearchcnt = nodAccList.Count;
					for (int i = 0; i < intSearchcnt; i++) {
						// Reads status at child index 5. For example, ListOnlineUsers passes "10",
						// so "10" and "00" accounts are emptied and only "01" accounts remain.
						if (nodAccList[i].ChildNodes[5].InnerText == strStatus || nodAccList[i].ChildNodes[5].InnerText == _strTargetUnknown) {
							nodAccList[i].RemoveAll();
						}
					}

					//xmlに不正なフォーマットをﾘｯﾌﾟする
					XmlNodeList newnodeList = justXdoc.SelectNodes(_strGetDataXpath);
					// Removes the emptied elements so the later seven-child check in
					// SearchAccountData does not fail on them.
					newnodeList[intRecCnt].InnerXml = newnodeList[intRecCnt].InnerXml.Replace(_strDelacc, "");

					//不正なフォーマットを除去した状態でリスト取得
					nodAccList = justXdoc.SelectNodes(_strGetAccXpath);
					// Refills the account arrays with the remaining accounts only, so the status
					// bar counts also follow the filter.
					intSearchcnt = SearchAccountData(nodAccList);

					//XMLの解析
					if (intSearchcnt > 0) {
						AddAccountListViewItem(intSearchcnt);
					}
				}
			} catch (XmlException) {
				MessageBox.Show(clsParent.clsCombase.SYSERRC03, clsParent.clsCombase.strSYSmessageLicenseTitle, MessageBoxButtons.OK, MessageBoxIcon.Error);
			}

		}

		//戻る
		public void BackHistory()
		{
			// Setting SelectedNode fires AfterSelect synchronously while the flag is set, so the
			// list switches without a new history entry. For example, at position 3 Back selects
			// entry 2, and at position 2 Back moves to 1 and disables Back.
			_blnNodeSelectflg = true;
			//戻れる操作は２まで
			if (_intSelectcnt > (int)enumSelectCnt.first) {
				treeView.SelectedNode = _treeSelect[_intSelectcnt - 1];
				_intSelectcnt -= 1;
				//数が１以外では進む有効
				clsParent.TSbtnForward.Enabled = true;
				//戻るを選択し続けると、１以下にならない
				if (_intSelectcnt == (int)enumSelectCnt.first) {
					//数が１の時は戻る効果
					clsParent.TSbtnBack.Enabled = false;
				}
			}
			_blnNodeSelectflg = false;

		}

		//進む
		public void ForwardHistory()
		{
			// Forward is possible only after Back. For example, with maximum 4 and position 2 it
			// selects entry 3, and reaching 4 disables Forward.
			_blnNodeSelectflg = true;
			//進めるのは、戻っている操作のとき。つまりSelとMaxが異なるとき
			if (_intMaxSelectcnt > _intSelectcnt) {
				treeView.SelectedNode = _treeSelect[_intSelectcnt + 1];
				_intSelectcnt += 1;
				//進む操作で、select=maxのときは進めない。つまりmaxになれば無効ということ
				if (_intMaxSelectcnt == _intSelectcnt) {
					clsParent.TSbtnForward.Enabled = false;
				} else if (_intSelectcnt == cMAXSELECTCNTLENGE) {
					//20未満では進めることを意味する
					clsParent.TSbtnForward.Enabled = false;
				}
			}
			_blnNodeSelectflg = false;
			//戻る操作は常に可能
			clsParent.TSbtnBack.Enabled = true;
		}

		#endregion

		#region " Export CSV "

		/// <summary>
		/// Current history position, for the parent to decide its toolbar state.
		/// </summary>
		public int GetSelectCount()
		{
			return _intSelectcnt;

		}

		/// <summary>
		/// Furthest recorded history position, read together with GetSelectCount.
		/// </summary>
		public int GetMaxSelectCount()
		{
			return _intMaxSelectcnt;

		}

		#endregion

		#region " TreeView Show Hide "

		/// <summary>
		/// Toggles the tree pane: hiding saves the splitter position, fixes the splitter and
		/// collapses the pane to zero, and showing restores the saved position and the normal
		/// splitter width.
		/// </summary>
		public void TreeViewShowHideSwitch()
		{
			int intSplitWidth = 3;//初期設定値
			int intWidth = 1;
			int intFixWidth = 0;

			//ツリー表示設定なので、一覧の文言ではない
			if (_blnShowHideSwitchflg) {
				//非表示にする
				treeView.Visible = false;

				//Fill
				this.splitContainer.IsSplitterFixed = true;
				//分割幅の待避
				_intSplit = this.splitContainer.SplitterDistance;
				this.splitContainer.SplitterWidth = intWidth;
				// The designer sets Panel1MinSize to 0, which allows a splitter distance of zero.
				this.splitContainer.SplitterDistance = intFixWidth;

				_blnShowHideSwitchflg = false;
			} else {
				//表示する
				this.treeView.Visible = true;

				//Fill
				this.splitContainer.IsSplitterFixed = false;
				// The distance is restored before the width, using the value saved when the pane
				// was hidden.
				this.splitContainer.SplitterDistance = _intSplit;
				this.splitContainer.SplitterWidth = intSplitWidth;


				_blnShowHideSwitchflg = true;
			}
		}

		//CSV出力
		public void WriteCSV(string strFilePath)
		{
			int i;

			try {

				// The account arrays are rebuilt from the visible rows, so the file follows the
				// current filter and sort order, and the status bar afterwards counts these rows.
				_aryAccountData.Clear();
				_aryPCnameData.Clear();
				_aryStatusData.Clear();
				_aryAccessDateData.Clear();
				_aryModuleNameData.Clear();

				// Passing false as the append argument replaces any existing file, and the file is
				// written as UTF-8.
				System.IO.StreamWriter writer = new System.IO.StreamWriter(strFilePath, false, System.Text.Encoding.UTF8);
				// WriteLine already ends the line, so the extra "\r\n" leaves a blank line after
				// each of the two title lines.
				writer.WriteLine("License Manager," + Dns.GetHostName() + "\r\n");
				writer.WriteLine(clsParent.clsCombase.treeAccount + "\r\n");
				//ヘッダー
				writer.WriteLine(clsParent.clsCombase.ListAccountName + "," + clsParent.clsCombase.ListPCName + "," + clsParent.clsCombase.ListState + ","
					+ clsParent.clsCombase.ListAccessDate + "," + clsParent.clsCombase.ListModuleName);

				//ｱｶｳﾝﾄﾘｽﾄ表示部分
				int intAcountCnt = lvwAccount.Items.Count;
				if (intAcountCnt > 0) {
					for (i = 0; i < intAcountCnt; i++) {
						_aryAccountData.Add(lvwAccount.Items[i].SubItems[(int)enumListAccountSubItemIndex.accountName].Text);
						_aryPCnameData.Add(lvwAccount.Items[i].SubItems[(int)enumListAccountSubItemIndex.pcName].Text);
						_aryStatusData.Add(lvwAccount.Items[i].SubItems[(int)enumListAccountSubItemIndex.status].Text);
						_aryAccessDateData.Add(lvwAccount.Items[i].SubItems[(int)enumListAccountSubItemIndex.accessTime].Text);
						_aryModuleNameData.Add(lvwAccount.Items[i].SubItems[(int)enumListAccountSubItemIndex.moduleName].Text);

						// Fields are joined with commas as shown, and the PC field carries the
						// "name (ip)" text of the list.
						writer.WriteLine("" + _aryAccountData[i] + "," + _aryPCnameData[i] + "," + _aryStatusData[i] + ","
							+ _aryAccessDateData[i] + "," + _aryModuleNameData[i]);
					}
				}

				writer.Close();

			} catch (IOException e2) {
				MessageBox.Show(e2.Message, clsParent.clsCombase.strSYSmessageLicenseTitle, MessageBoxButtons.OK, MessageBoxIcon.Error);
			} catch (UnauthorizedAccessException e3) {
				MessageBox.Show((e3.Message), clsParent.clsCombase.strSYSmessageLicenseTitle, MessageBoxButtons.OK, MessageBoxIcon.Error);
			}
		}
		#endregion

		#region " XMLInformation "

		/// <summary>
		/// Builds the get_all_licenses request. The request name is what the service echoes back
		/// and what ReadXML uses to choose the parser.
		/// </summary>
		private StringBuilder CreateComGetAllLicense()
		{
			StringBuilder stbLicense = new StringBuilder();
			stbLicense.Append("<?xml version=\"1.0\" encoding=\"UTF-8\" ?>");
			stbLicense.Append("<dss_service revision=\"0001\">");
			stbLicense.Append("<request name=\"get_all_licenses\"/>");
			stbLicense.Append("<data/>");
			stbLicense.Append("</dss_service>");
			return stbLicense;
		}

		/// <summary>
		/// Same envelope as the license request, with the get_all_accounts request name.
		/// </summary>
		private StringBuilder CreateComGetAllAccount()
		{
			StringBuilder stbAccount = new StringBuilder();
			stbAccount.Append("<?xml version=\"1.0\" encoding=\"UTF-8\" ?>");
			stbAccount.Append("<dss_service revision=\"0001\">");
			stbAccount.Append("<request name=\"get_all_accounts\"/>");
			stbAccount.Append("<data/>");
			stbAccount.Append("</dss_service>");
			return stbAccount;
		}

		/// <summary>
		/// Parses a stored reply and returns the number of licenses or accounts loaded into the
		/// arrays. It returns -1 for a bad result code, a missing declaration or malformed nodes,
		/// and 0 for null input or an unknown request name.
		/// </summary>
		private int ReadXML(StringBuilder stbXmldata)
		{
			int intCnt = 0;

			try {
				System.Xml.XmlDocument justXdoc = new System.Xml.XmlDocument();
				justXdoc.XmlResolver = null;

				if (stbXmldata != null) {
					justXdoc.LoadXml(stbXmldata.ToString());
					//ここで、以下の2点をチェックしておきたい
					if (!GetResultCHK()) {
						// GetResultCHK reads _stbReceiveData, not this parameter. Each caller
						// passes that same buffer, and any non-"0000" code has already shown its
						// own message.
						return _intErr;
					}

					if (justXdoc.FirstChild.Name != _strXmlHeader) {
						MessageBox.Show(clsParent.clsCombase.SYSERRC03, clsParent.clsCombase.strSYSmessageLicenseTitle, MessageBoxButtons.OK, MessageBoxIcon.Error);
						return _intErr;
					}

					XmlNodeList l = justXdoc.SelectNodes(_strGetResponseXpath);
					//表示モードで取得したデータか判定
					if (l[0].Attributes[0].Value == _strGetAllLicense) {
						l = justXdoc.SelectNodes(_strGetLidXpath);
						intCnt = SearchLicenseData(l);
					} else if (l[0].Attributes[0].Value == _strGetAllAccount) {
                        l = justXdoc.SelectNodes(_strGetAccXpath);
						intCnt = SearchAccountData(l);
					}

					// A -1 from either parser means a malformed node, and the same format message
					// is shown for it.
					if (intCnt == _intErr) {
						MessageBox.Show(clsParent.clsCombase.SYSERRC03, clsParent.clsCombase.strSYSmessageLicenseTitle, MessageBoxButtons.OK, MessageBoxIcon.Error);
					}
				}
			} catch (XmlException) {
				MessageBox.Show(clsParent.clsCombase.SYSERRC03, clsParent.clsCombase.strSYSmessageLicenseTitle, MessageBoxButtons.OK, MessageBoxIcon.Error);
			}
			return intCnt;
		}

		/// <summary>
		/// Clears and refills the seven account arrays from the acc nodes. It returns their count,
		/// or -1 when a node has other than seven children, a timestamp is not 15 characters, or
		/// the date conversion throws.
		/// </summary>
		private int SearchAccountData(XmlNodeList Xlist)
		{
			int intAcCnt = Xlist.Count;
			const int intTest = 7;

			try {

				_aryAccountData.Clear();
				_aryPCnameData.Clear();
				_aryIpData.Clear();
				_aryPortData.Clear();
				_aryModuleNameData.Clear();
				_aryStatusData.Clear();
				_aryAccessDateData.Clear();

				for (int i = 0; i < intAcCnt; i++) {
					//ここで要素数判定
					if (Xlist[i].ChildNodes.Count != intTest) {
						// The parse stops at the first bad node. The rows added so far stay in the
						// arrays, but the -1 keeps them from being listed.
						return _intErr;
					}

					//Xlist[i]:アカウント一つ分のノード
					_aryAccountData.Add(Xlist[i].ChildNodes[(int)enumChileNodeIndexAccount.accountName].InnerText);
					_aryPCnameData.Add(Xlist[i].ChildNodes[(int)enumChileNodeIndexAccount.pcName].InnerText);
					_aryIpData.Add(Xlist[i].ChildNodes[(int)enumChileNodeIndexAccount.ip].InnerText);
					//特に表示対象ではないが、、、
					_aryPortData.Add(Xlist[i].ChildNodes[(int)enumChileNodeIndexAccount.port].InnerText);
					_aryModuleNameData.Add(Xlist[i].ChildNodes[(int)enumChileNodeIndexAccount.moduleName].InnerText);

					//ステータスの判定
					if (Xlist[i].ChildNodes[(int)enumChileNodeIndexAccount.status].InnerText == _strTargetConnect) {
						// Display status texts are stored instead of codes, so later filtering and
						// counting compare with DispConnect and DispDisconnect.
						_aryStatusData.Add(clsParent.clsCombase.DispConnect);
					} else if (Xlist[i].ChildNodes[(int)enumChileNodeIndexAccount.status].InnerText == _strTargetDisconnect) {
						_aryStatusData.Add(clsParent.clsCombase.DispDisconnect);
					} else {
						_aryStatusData.Add(clsParent.clsCombase.DispUnknown);
					}
					//アクセス時間の形式編集
					if (Xlist[i].ChildNodes[(int)enumChileNodeIndexAccount.accessTime].InnerText.Length == _intDateTimeLength)
						_aryAccessDateData.Add(ConvertStringToDate(Xlist[i].ChildNodes[(int)enumChileNodeIndexAccount.accessTime].InnerText));
					else {
						return _intErr;
					}

				}
				return intAcCnt;  //アカウント数を返す

			} catch (System.ArgumentException) {
				return _intErr;
			}
		}

		/// <summary>
		/// Fills the license arrays, keeping characters 4 to 7 of each key as its count text. It
		/// returns the license count, or -1 on a wrong child count or timestamp length, or when a
		/// key too short for the substring throws ArgumentOutOfRangeException.
		/// </summary>
		private int SearchLicenseData(XmlNodeList Xlist)
		{
			int intAcCnt = Xlist.Count;
			const int intKeylen = 4;
			const int intParselen = 4;
			const int intTest = 2;

			try {
				_aryLicenseKeyData.Clear();
				_aryLicenseData.Clear();
				_aryRegDateData.Clear();

				for (int i = 0; i < intAcCnt; i++) {
					//ここで要素数判定
					if (Xlist[i].ChildNodes.Count != intTest) {
						return _intErr;
					}

					//Xlist[i]:ライセンス1つ分のノード
					_aryLicenseKeyData.Add(Xlist[i].ChildNodes[(int)enumChileNodeIndexLicense.licensekey].InnerText);
					// For example, a key "AD010064ZZ" stores "0064", which RefreshLicenseListView
					// reads as 100.
					_aryLicenseData.Add(((string)_aryLicenseKeyData[i]).Substring(intKeylen, intParselen));
					//登録時間の形式編集
					if (Xlist[i].ChildNodes[(int)enumChileNodeIndexLicense.regtime].InnerText.Length == _intDateTimeLength) {
						_aryRegDateData.Add(ConvertStringToDate(Xlist[i].ChildNodes[(int)enumChileNodeIndexLicense.regtime].InnerText));
					} else {
						return _intErr;
					}

				}
				return intAcCnt;  //ライセンス数を返す

			} catch (System.ArgumentException) {
				return _intErr;
			}
		}

		/// <summary>
		/// Turns a service timestamp of the form yyyyMMddTHHmmss into a DateTime. Callers check
		/// that it is 15 characters long.
		/// </summary>
		private DateTime ConvertStringToDate(string strdate)
		{
			// Without a "T" the index is -1, and Substring then throws
			// ArgumentOutOfRangeException.
			int intIndex = strdate.IndexOf("T");

			try {
				DateTime dtDate;
				//日付部分
				string strSyear = strdate.Substring(0, intIndex).Insert(4, "/").Insert(7, "/");
				//時刻部分
				string strStime = strdate.Substring(intIndex + 1, 6).Insert(2, ":").Insert(5, ":");

				// The parts become "yyyy/MM/dd" and "HH:mm:ss", with the second slash inserted at
				// 7 because the first insert shifts the text. They are joined with two spaces and
				// parsed in the current culture.
				bool blnIsTime = DateTime.TryParse((strSyear + "  " + strStime), out dtDate);

				if (!blnIsTime) {
					MessageBox.Show(clsParent.clsCombase.SYSERRC05, clsParent.clsCombase.strSYSmessageLicenseTitle, MessageBoxButtons.OK, MessageBoxIcon.Error);
				}
				// When parsing fails, an error is shown and dtDate keeps the out-parameter
				// default, DateTime.MinValue, which is then stored.
				return dtDate;

			} catch (ArgumentException) {
				// Passed on so SearchAccountData and SearchLicenseData turn it into -1.
				throw;
			}
		}

		#endregion

		#region " XML Result Check "

		/// <summary>
		/// Checks the result code of the stored reply and shows a message for anything other than
		/// "0000". A reply missing the result node or the declaration returns false with no
		/// message.
		/// </summary>
		public bool GetResultCHK()
		{
			string strCode = "";
			StringBuilder stbXmldata = _stbReceiveData;
			XmlDocument justXdoc = new XmlDocument();
			justXdoc.XmlResolver = null;

			//Serverから受け取った結果文字列を取得
			if (stbXmldata != null) {
				try {
					justXdoc.LoadXml(stbXmldata.ToString());
					XmlNode xnLicense = justXdoc.SelectSingleNode(_strResultXpath);
					// The non-short-circuit "|" also evaluates FirstChild when the result node is
					// missing. Either failure returns false.
					if (xnLicense == null | justXdoc.FirstChild.Name != _strXmlHeader) {
						return false;
					}
					strCode = xnLicense.InnerText;

				} catch (XmlException) {
					// Malformed XML gives an empty code, which ResultJudgment reports with the
					// general error message.
					strCode = "";
				}
			}
			return ResultJudgment(strCode, justXdoc);
		}

		/// <summary>
		/// Same check as the parameterless overload, but it first stores the entered dictation and
		/// transcription keys that ResultJudgment compares in the partial-failure cases.
		/// </summary>
		public bool GetResultCHK(string strLicenseD, string strLicenseT)
		{
			string strCode = "";
			strInputDictationLicense = strLicenseD;
			strInputTranscriptionLicense = strLicenseT;
			StringBuilder stbXmldata = _stbReceiveData;
			XmlDocument justXdoc = new XmlDocument();
			justXdoc.XmlResolver = null;

			//Serverから受け取った結果文字列を取得
			if ((stbXmldata != null)) {
				try {
					justXdoc.LoadXml(stbXmldata.ToString());
					XmlNode xnLicense = justXdoc.SelectSingleNode(_strResultXpath);
					if ((xnLicense == null | justXdoc.FirstChild.Name != _strXmlHeader)) {
						return false;
					}
					strCode = xnLicense.InnerText;

				} catch (XmlException) {
					strCode = "";
				}
			}
			return ResultJudgment(strCode, justXdoc);
		}

		//Server処理結果の判定
		private bool ResultJudgment(string strResultData, XmlDocument Xdoc)
		{
			// Maps a result code to true only for "0000". Every other code, empty included, shows
			// a message and returns false, and the partial-failure cases read the reply document
			// to choose their text.
			bool justflg = false;
			XmlNode xnLicense;
			// Suffix appended to most messages, for example "\r\n( code : 1203 )".
			string strCode = ( "\r\n( code : " + strResultData + " )");

			if (!string.IsNullOrEmpty(strResultData)) {
				switch (strResultData) {

					//以下、処理成功
					case "0000": //全て成功
						justflg = true;
						break;
					//以下、処理失敗
					case "1202":
						MessageBox.Show(clsParent.clsCombase.SYSERRC01 + strCode, clsParent.clsCombase.strSYSmessageLicenseTitle, MessageBoxButtons.OK, MessageBoxIcon.Error);
						justflg = false;
						break;
					case "1203":
						MessageBox.Show(clsParent.clsCombase.SYSERRL06 + strCode, clsParent.clsCombase.strSYSmessageLicenseTitle, MessageBoxButtons.OK, MessageBoxIcon.Error);
						justflg = false;
						break;
					case "1204":
						MessageBox.Show(clsParent.clsCombase.SYSERRL07 + strCode, clsParent.clsCombase.strSYSmessageLicenseTitle, MessageBoxButtons.OK, MessageBoxIcon.Error);
						justflg = false;
						break;

					//以下、部分的に失敗
					case "1210": //ディクテーションのみ失敗
						{
							bool blnSMatch = false;
							// The message depends on whether the first data/lid/license text in
							// the reply equals the entered dictation key. A missing node counts as
							// no match.
							xnLicense = Xdoc.SelectSingleNode(_strSetLicenseResponseXpath);
							if ((xnLicense != null && xnLicense.InnerText != null && xnLicense.InnerText == strInputDictationLicense)) {
								blnSMatch = true;
							}

							//二重登録
							if (!blnSMatch) {
								MessageBox.Show(clsParent.clsCombase.ModuleNameDictation + "\r\n" + clsParent.clsCombase.SYSERRL03 + strCode, clsParent.clsCombase.ModuleNameDictation, MessageBoxButtons.OK, MessageBoxIcon.Error);
							//重複なし
							} else {
								MessageBox.Show(clsParent.clsCombase.ModuleNameDictation + " " + clsParent.clsCombase.SYSERRL01, clsParent.clsCombase.ModuleNameDictation, MessageBoxButtons.OK, MessageBoxIcon.Error);
							}
							justflg = false;
							break;
						}
					case "1211": //タイプのみ失敗
						{
							bool blnTMatch = false;
							// Transcription counterpart of the 1210 case, compared against the
							// entered transcription key.
							xnLicense = Xdoc.SelectSingleNode(_strSetLicenseResponseXpath);
							if ((xnLicense != null && xnLicense.InnerText != null && xnLicense.InnerText == strInputTranscriptionLicense)) {
								blnTMatch = true;
							}

							//二重登録
							if (!blnTMatch) {
								MessageBox.Show(clsParent.clsCombase.ModuleNameTranscription + "\r\n" + clsParent.clsCombase.SYSERRL03 + strCode, clsParent.clsCombase.ModuleNameTranscription, MessageBoxButtons.OK, MessageBoxIcon.Error);
								//重複なし
							} else {
								MessageBox.Show(clsParent.clsCombase.ModuleNameTranscription + " " + clsParent.clsCombase.SYSERRL01, clsParent.clsCombase.ModuleNameTranscription, MessageBoxButtons.OK, MessageBoxIcon.Error);
							}
							justflg = false;
							break;
						}
					case "1212": //両方登録失敗
						{
							// Looks through every returned lid's key for each entered key. The
							// four found/not-found combinations each choose which module gets
							// SYSERRL01 and which gets SYSERRL03.
							XmlNodeList nlLid = Xdoc.SelectNodes(_strGetLidXpath);
							bool blnDFind = false;
							bool blnTFind = false;
							if ((nlLid != null)) {
								int i;
								for (i = 0; i < nlLid.Count; i++) {
									if (nlLid[i].ChildNodes[(int)enumChileNodeIndexLicense.licensekey].InnerText == strInputDictationLicense) {
										blnDFind = true;
									}
									if (nlLid[i].ChildNodes[(int)enumChileNodeIndexLicense.licensekey].InnerText == strInputTranscriptionLicense) {
										blnTFind = true;
									}
								}

								//二重登録
								if (blnDFind) {
									if (blnTFind) {
										MessageBox.Show(clsParent.clsCombase.ModuleNameBoth + " " + clsParent.clsCombase.SYSERRL01, clsParent.clsCombase.ModuleNameBoth, MessageBoxButtons.OK, MessageBoxIcon.Error);

									} else {
										MessageBox.Show(clsParent.clsCombase.ModuleNameDictation + "\r\n" + clsParent.clsCombase.SYSERRL01 + "\r\n\r\n"
											+ clsParent.clsCombase.ModuleNameTranscription + "\r\n" + clsParent.clsCombase.SYSERRL03 + strCode, clsParent.clsCombase.ModuleNameBoth, MessageBoxButtons.OK, MessageBoxIcon.Error);
									}
								} else {
									if (blnTFind) {
										MessageBox.Show(clsParent.clsCombase.ModuleNameDictation + "\r\n" + clsParent.clsCombase.SYSERRL03 + "\r\n\r\n"
											+ clsParent.clsCombase.ModuleNameTranscription + "\r\n" + clsParent.clsCombase.SYSERRL01 + strCode, clsParent.clsCombase.ModuleNameBoth, MessageBoxButtons.OK, MessageBoxIcon.Error);
									} else {
										MessageBox.Show(clsParent.clsCombase.ModuleNameBoth + "\r\n" + clsParent.clsCombase.SYSERRL03 + strCode, clsParent.clsCombase.ModuleNameBoth, MessageBoxButtons.OK, MessageBoxIcon.Error);
									}
								}
							} else {
								MessageBox.Show(clsParent.clsCombase.ModuleNameBoth + "\r\n" + clsParent.clsCombase.SYSERRL03 + strCode, clsParent.clsCombase.ModuleNameBoth, MessageBoxButtons.OK, MessageBoxIcon.Error);
							}
							justflg = false;
						}
						break;

					//以下、管理者接続エラー
					case "1220": //スキーマバージョン不正
						MessageBox.Show(clsParent.clsCombase.SYSERRA01 + strCode, clsParent.clsCombase.strSYSmessageLicenseTitle, MessageBoxButtons.OK, MessageBoxIcon.Error);
						justflg = false;
						break;
					case "1221": //ADMINパスワード不正
						MessageBox.Show(clsParent.clsCombase.SYSERRA02 + strCode, clsParent.clsCombase.strSYSmessageLicenseTitle, MessageBoxButtons.OK, MessageBoxIcon.Error);
						justflg = false;
						break;

					//以下、その他エラー
					default:
						MessageBox.Show(clsParent.clsCombase.SYSERRC06, clsParent.clsCombase.strSYSmessageLicenseTitle, MessageBoxButtons.OK, MessageBoxIcon.Error);
						justflg = false;
						break;
				}
			} else {
				// An empty code, from a missing buffer or malformed XML, gets the general error
				// message.
				MessageBox.Show(clsParent.clsCombase.SYSERRC06, clsParent.clsCombase.strSYSmessageLicenseTitle, MessageBoxButtons.OK, MessageBoxIcon.Error);
			}
			return justflg;
		}

		/// <summary>
		/// Silent version of GetResultCHK: it returns true only for a stored reply with a
		/// declaration and result "0000", and shows no messages. The list filters use it to decide
		/// whether to reuse the stored reply.
		/// </summary>
		public bool GetResultSimpleCHK()
		{
			bool nCheckflg = false;
			string strCode = "";
			StringBuilder stbXmldata = _stbReceiveData;
			XmlDocument justXdoc = new XmlDocument();
			justXdoc.XmlResolver = null;

			//Serverから受け取った結果文字列を取得
			if (stbXmldata != null) {
				try {
					justXdoc.LoadXml(stbXmldata.ToString());
					XmlNode xnLicense = justXdoc.SelectSingleNode(_strResultXpath);
					if (xnLicense == null | justXdoc.FirstChild.Name != _strXmlHeader) {
						return false;
					}
					strCode = xnLicense.InnerText;

				} catch (XmlException) {
					strCode = "";
				}
				if (strCode == "0000") {
					nCheckflg = true;
				}
			} else {
				// Having no stored response (for example after a failed connection) counts as a
				// failure, so callers send a new request.
				nCheckflg = false;
			}
			return nCheckflg;
		}

		#endregion

		#endregion

		#endregion

		#region "Dispose"

		protected override void Dispose(bool disposing)
		{
			// Disposes the designer's component container, which owns the image lists and the
			// context menu, before the base form is disposed.
			if (disposing && components != null) 
				components.Dispose();
			
			base.Dispose(disposing);
		}

		#endregion
	}
}
