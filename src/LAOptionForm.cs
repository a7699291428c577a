/*
 * An options dialog that edits only the display language. The constructor takes the shared
 * LMOptionConfiguration instance, creates the glossary for its current language, fills captions
 * from the parent's clsCombase strings and loads the language names into the combo box. show()
 * selects the stored language and runs the dialog. Afterwards it saves the configuration and marks
 * a language change, but only when OK closed the dialog. Any other close drops the form's
 * reference to the configuration, so nothing is saved. While the dialog is open, the first change
 * away from the starting selection shows a restart notice.
 */
using System;
using System.Collections.Generic;
using System.Windows.Forms;

using LicenseAccountConsole.Configuration;
using GlossaryLibrary;

namespace LicenseAccountConsole
{
    /// <summary>
    /// Option設定ダイアログ
    /// </summary>
    public class LAOptionForm : Form
    {
        /// <summary>
        /// The restart notice text, taken from clsCombase in initTextByGloss.
        /// </summary>
        private string rGLS_DLG_LANG_CHANGE_MESSAGE;

        #region Parameter
        /// <summary>
        /// 親のLAFrmMain
        /// </summary>
        private LAFrmMain _clsParent;

        /// <summary>
        /// Option情報
        /// </summary>
        private LMOptionConfiguration _clsLocConfiguration;
        /// <summary>
        /// OKボタンを押下したかどうかのフラグ
        /// </summary>
        private bool _blnPressOKBtn;

        /// <summary>
        /// 言語変更メッセージを表示したかどうかのフラグ
        /// </summary>
        private bool _blnShowLangChangeMessage = false;

        /// <summary>
        /// CommboBoxのText
        /// </summary>
        private string _strCboLangText;

		/// <summary>
		/// 比較する言語情報
		/// </summary>
		private List<string> _aryLanguageConbList = new List<string>();
		/// <summary>
		/// 比較する時間情報
		/// </summary>
		private List<string> _aryDownloadStartTimeValList = new List<string>();
		/// <summary>
		/// 言語情報
		/// </summary>
		private List<LanguageXML> languageXmlList;
		/// <summary>
        /// 更新するかどうかのフラグ
        /// </summary>
        private bool _blnDoUpdate;
        #endregion

        /// <summary>
        /// Created in initTextByGloss for the configured language. It lists the languages and
        /// converts between the names shown in the combo box and the IDs stored in the
        /// configuration.
        /// </summary>
        private GlossaryLibrary.api glossary;

        private System.ComponentModel.IContainer components = null;
        private System.Windows.Forms.TabPage tabpGeneral;
        private System.Windows.Forms.Button btnCancel;
        private System.Windows.Forms.Button btnOk;
        private System.Windows.Forms.FolderBrowserDialog dlgFolBrowser;
        private System.Windows.Forms.TabControl tacOption;
        private System.Windows.Forms.GroupBox grpLanguage;
        private System.Windows.Forms.Label lblLanguageInfo;
        private System.Windows.Forms.ComboBox cboLanguage;
        private System.Windows.Forms.Label lblLangColumnName;

        #region Property
        #region プロパティ
        /// <summary>
        /// Option情報を取得
        /// </summary>
        public LMOptionConfiguration clsLocConfiguration
        {
            get { return _clsLocConfiguration; }
        }

		/// <summary>
		/// 更新するかどうかのフラグ
		/// </summary>
		public bool blnDoUpdate
        {
            get { return _blnDoUpdate; }
        }

		/// <summary>
		/// 言語情報
		/// </summary>
		public List<LanguageXML> LanguageXmlList
		{
		   get { return languageXmlList;  }
		   set { languageXmlList = value; }
		}
		#endregion
        #endregion

        #region Initialize
        private LAOptionForm()
        {
        }
        /// <param name="Parent">親のLAFrmMain</param>
        public LAOptionForm( LAFrmMain Parent )
        {
            // initTextByGloss reads the configuration through the property, writes to the controls
            // and fills _aryLanguageConbList. It must therefore follow the configuration
            // assignment and InitializeComponent, and come before initLanguageCombbox.
            _clsParent = Parent;
            LMOptionConfiguration clsConf = LMOptionConfiguration.getInstance();
            _clsLocConfiguration = clsConf;
            
            InitializeComponent();

            initTextByGloss();

            initLanguageCombbox( _aryLanguageConbList );
        }

        #region FormShow
        #region 公開メソッド
        /// <summary>
        /// ダイアログを表示し、OK時は設定を保存する
        /// </summary>
        public void show()
        {
            // The flag stays true while setConfToControl selects the stored item, so a change
            // handler raised by that step shows no notice. It is reset afterwards so the user's
            // first real change does show the notice.
            _blnShowLangChangeMessage = true;
            // 設定値をコントロールに反映
            setConfToControl( _clsLocConfiguration );

            _blnPressOKBtn = false;
            _blnShowLangChangeMessage = false;
            _blnDoUpdate = false;

            // Records the language shown when the dialog opens. Both the restart notice and
            // languageChangedFlag compare against this text.
            _strCboLangText = cboLanguage.Text;
            _blnShowLangChangeMessage = false;

            // ShowDialog returns only after the form closes. By then FormClosing has either kept
            // _clsLocConfiguration after OK or set it to null.
            ShowDialog();

            // Null here means the dialog was closed some way other than OK, so nothing is saved.
            if(_clsLocConfiguration != null)
            {
                // The flag is set only after saveConfiguration returns without throwing.
                // UnauthorizedAccessException and IOException are shown to the user and leave the
                // flag unchanged; other exceptions reach the caller.
                try
                {
                    // conf情報をファイルに出力
                    _clsLocConfiguration.saveConfiguration();

                    // 言語の選択が変わったときだけ変更フラグを立てる
                    if ( !_strCboLangText.Equals( cboLanguage.Text ) ) _clsLocConfiguration.languageChangedFlag = true;
                }
                catch( System.UnauthorizedAccessException ex ) { MessageBox.Show( ex.Message ,_clsParent.clsCombase.strSYSmessageLicenseTitle ,MessageBoxButtons.OK ,MessageBoxIcon.Error ); }
                catch( System.IO.IOException ex )              { MessageBox.Show( ex.Message ,_clsParent.clsCombase.strSYSmessageLicenseTitle ,MessageBoxButtons.OK ,MessageBoxIcon.Error ); }
            }
        }
        #endregion
        #region 非公開メソッド
        /// <summary>
        /// 画面表示文字列を各言語のXMLから参照して初期化
        /// </summary>
        private void initTextByGloss()
        {
            // The language is read through the clsLocConfiguration property, so
            // _clsLocConfiguration must already be set.
            string strLang = clsLocConfiguration.strLanguage;

            glossary = new GlossaryLibrary.OlyDataEscCodeCnv();
            glossary.OlyCreateGlossInstance("LAConsole", strLang);
            
            this.Text =             _clsParent.clsCombase.OptDlgStrTitle;
            btnOk.Text =            _clsParent.clsCombase.RegbtntxtOK;
            btnCancel.Text =        _clsParent.clsCombase.RegbtntxtCansel;
            tabpGeneral.Text =      _clsParent.clsCombase.OptDlgStrTabGeneral;
            grpLanguage.Text =      _clsParent.clsCombase.OptDlgStrLangTitle;
            lblLanguageInfo.Text =  _clsParent.clsCombase.OptDlgStrLangInfo;
            lblLangColumnName.Text = _clsParent.clsCombase.OptDlgStrLangCmbLabel;

			// The list is cleared and refilled in the order GetLanguageList returns, so the combo
			// box order follows the glossary.
			_aryLanguageConbList.Clear();
			this.LanguageXmlList = glossary.GetLanguageList();
			foreach (LanguageXML languageXmlInfo in this.LanguageXmlList)
			{
				_aryLanguageConbList.Add(languageXmlInfo.Name);
			}

            this.rGLS_DLG_LANG_CHANGE_MESSAGE =  _clsParent.clsCombase.OptDlgStrLangChangeMsg;
        }

        /// <summary>
        /// 言語コンボボックスに対して、値セット
        /// </summary>
        /// <param name="objData">値</param>
        private void initLanguageCombbox( List<string> objData )
        {
            // The combo box uses DropDownList style, so the user can pick only these names.
            cboLanguage.Items.Clear();
            cboLanguage.Items.AddRange( objData.ToArray() );
        }

        /// <summary>
        /// コンボボックスに対して、値を選択
        /// </summary>
        /// <param name="target">コンボボックス</param>
        /// <param name="value">値</param>
        private bool SetComboItem( ComboBox target ,string value )
        {
            // FindStringExact matches the whole item text, ignoring case. When the name is not in
            // the list, the selection is left as it is and false is returned; setConfToControl
            // does not check the result.
            int ret = target.FindStringExact( value );

            if ( ret > -1 )
            {
                target.SelectedIndex = ret;
                return true;
            }
            
            return false;
        }

        /// <summary>
        /// 表示・保存用の設定値を各コントロールに取り込む
        /// </summary>
        /// <param name="clsOptConf"></param>
        private void setConfToControl( LMOptionConfiguration clsOptConf )
        {                          

            // 言語
            SetComboItem( cboLanguage ,glossary.ChangeIDtoName( clsOptConf.strLanguage ) );
        }
        #endregion
        #endregion
        #endregion

        #region Event
        #region 公開メソッド
        /// <summary>
        /// OKボタン押下
        /// </summary>
        private void btnOk_Click( object sender, EventArgs e )
        {
            // With nothing selected, the stored language stays as it was; otherwise the shown name
            // is converted back to an ID. _blnPressOKBtn must be set before Close, because Close
            // raises FormClosing, which tests it.
            if ( cboLanguage.SelectedItem != null )
                _clsLocConfiguration.strLanguage = glossary.ChangeNametoID( cboLanguage.SelectedItem.ToString() );

            _blnPressOKBtn = true;
            Close();
        }

        /// <summary>
        /// キャンセルボタン押下
        /// </summary>
        private void btnCancel_Click( object sender, EventArgs e )
        {
            // Closing without setting _blnPressOKBtn makes FormClosing drop the configuration
            // reference. Esc and the title-bar close button take the same path.
            Close();
        }

        /// <summary>
        /// MT_Option閉じるイベント
        /// </summary>
        private void MTOptionForm_FormClosing( object sender, FormClosingEventArgs e )
        {
            // OKボタンが押下されていなければoption保持情報をクリア
            if(!_blnPressOKBtn)
            {
                // Only btnOk_Click changes values on the shared configuration object. Clearing
                // this field after any other close is therefore enough to make show() skip saving,
                // and the object itself stays untouched.
                _clsLocConfiguration = null;
            }
        }

        /// <summary>
        /// MT_Option閉じるイベントのヘルプボタンキープ用メソッド
        /// </summary>
        private void MTOptionForm_HelpButtonClicked( object sender, System.ComponentModel.CancelEventArgs e )
        {
            // ヘルプメッセージ表示イベントキャンセル
            e.Cancel = true;
        }

        /// <summary>
        /// MT_Optionのヘルプボタンアプリ不可対応
        /// </summary>
        private void MTOptionForm_HelpRequested( object sender, HelpEventArgs hlpevent )
        {
            // なにもしない 
        }

        /// <summary>
        /// 表示言語変更
        /// </summary>
        private void cboLanguage_SelectionChangeCommitted( object sender, EventArgs e )
        {
            // This handler and the DropDownClosed handler run the same test. The flag makes
            // whichever fires first the only one to show the notice until show() is called again.
            if ( !_blnShowLangChangeMessage && !_strCboLangText.Equals( cboLanguage.Text ) )
            {
                _blnShowLangChangeMessage = true;

                // 再起動を促すメッセージを表示する。
                MessageBox.Show( rGLS_DLG_LANG_CHANGE_MESSAGE ,string.Empty ,MessageBoxButtons.OK ,MessageBoxIcon.Asterisk );
            }
        }

        /// <summary>
        /// Repeats the check above so the notice also appears when the drop-down list closes on a
        /// changed selection.
        /// </summary>
        private void cboLanguage_DropDownClosed( object sender, EventArgs e )
        {
            if ( !_blnShowLangChangeMessage && !_strCboLangText.Equals( cboLanguage.Text ) )
            {
                _blnShowLangChangeMessage = true;

                // 再起動を促すメッセージを表示する。
                MessageBox.Show( rGLS_DLG_LANG_CHANGE_MESSAGE ,string.Empty ,MessageBoxButtons.OK ,MessageBoxIcon.Asterisk );
            }
        }

        #endregion
        #endregion

        #region 自動生成
        /// <summary> 
        /// 使用中のリソースをすべてクリーンアップします。
        /// </summary>
        protected override void Dispose( bool disposing )
        {
            if( disposing && components != null )
            {
                components.Dispose();
            }
            base.Dispose( disposing );
        }

        #region Windows フォーム デザイナで生成されたコード
        /// <summary>
        ///  デザイナ サポートに必要なメソッドです。
        ///  このメソッドの内容をコード エディタで変更しないでください。
        /// </summary>
        private void InitializeComponent()
        {
            this.tacOption = new System.Windows.Forms.TabControl();
            this.tabpGeneral = new System.Windows.Forms.TabPage();
            this.grpLanguage = new System.Windows.Forms.GroupBox();
            this.cboLanguage = new System.Windows.Forms.ComboBox();
            this.lblLangColumnName = new System.Windows.Forms.Label();
            this.lblLanguageInfo = new System.Windows.Forms.Label();
            this.btnCancel = new System.Windows.Forms.Button();
            this.btnOk = new System.Windows.Forms.Button();
            this.dlgFolBrowser = new System.Windows.Forms.FolderBrowserDialog();
            this.tacOption.SuspendLayout();
            this.tabpGeneral.SuspendLayout();
            this.grpLanguage.SuspendLayout();
            this.SuspendLayout();
            // 
            // tacOption
            // 
            this.tacOption.Controls.Add(this.tabpGeneral);
            this.tacOption.Location = new System.Drawing.Point(12, 12);
            this.tacOption.Name = "tacOption";
            this.tacOption.SelectedIndex = 0;
            this.tacOption.Size = new System.Drawing.Size(527, 420);
            this.tacOption.TabIndex = 0;
            // 
            // tabpGeneral
            // 
            this.tabpGeneral.Controls.Add(this.grpLanguage);
            this.tabpGeneral.Location = new System.Drawing.Point(4, 24);
            this.tabpGeneral.Name = "tabpGeneral";
            this.tabpGeneral.Padding = new System.Windows.Forms.Padding(3);
            this.tabpGeneral.Size = new System.Drawing.Size(519, 392);
            this.tabpGeneral.TabIndex = 0;
            this.tabpGeneral.Text = "General";
            this.tabpGeneral.UseVisualStyleBackColor = true;
            // 
            // grpLanguage
            // 
            this.grpLanguage.Controls.Add(this.cboLanguage);
            this.grpLanguage.Controls.Add(this.lblLangColumnName);
            this.grpLanguage.Controls.Add(this.lblLanguageInfo);
            this.grpLanguage.Location = new System.Drawing.Point(17, 17);
            this.grpLanguage.Name = "grpLanguage";
            this.grpLanguage.Size = new System.Drawing.Size(482, 73);
            this.grpLanguage.TabIndex = 0;
            this.grpLanguage.TabStop = false;
            this.grpLanguage.Text = "Language";
            // 
            // cboLanguage
            // 
            this.cboLanguage.DropDownStyle = System.Windows.Forms.ComboBoxStyle.DropDownList;
            this.cboLanguage.FormattingEnabled = true;
            this.cboLanguage.Location = new System.Drawing.Point(270, 43);
            this.cboLanguage.Name = "cboLanguage";
            this.cboLanguage.Size = new System.Drawing.Size(121, 23);
            this.cboLanguage.TabIndex = 2;
            this.cboLanguage.SelectionChangeCommitted += new System.EventHandler(this.cboLanguage_SelectionChangeCommitted);
            this.cboLanguage.DropDownClosed += new System.EventHandler(this.cboLanguage_DropDownClosed);
            // 
            // lblLangColumnName
            // 
            this.lblLangColumnName.AutoSize = true;
            this.lblLangColumnName.Location = new System.Drawing.Point(69, 45);
            this.lblLangColumnName.Name = "lblLangColumnName";
            this.lblLangColumnName.Size = new System.Drawing.Size(66, 15);
            this.lblLangColumnName.TabIndex = 1;
            this.lblLangColumnName.Text = "Language:";
            // 
            // lblLanguageInfo
            // 
            this.lblLanguageInfo.AutoSize = true;
            this.lblLanguageInfo.Location = new System.Drawing.Point(17, 19);
            this.lblLanguageInfo.Name = "lblLanguageInfo";
            this.lblLanguageInfo.Size = new System.Drawing.Size(161, 15);
            this.lblLanguageInfo.TabIndex = 0;
            this.lblLanguageInfo.Text = "Select the display language.";
            // 
            // btnCancel
            // 
            this.btnCancel.DialogResult = System.Windows.Forms.DialogResult.Cancel;
            this.btnCancel.Location = new System.Drawing.Point(460, 438);
            this.btnCancel.Name = "btnCancel";
            this.btnCancel.Size = new System.Drawing.Size(75, 25);
            this.btnCancel.TabIndex = 2;
            this.btnCancel.Text = "Cancel";
            this.btnCancel.UseVisualStyleBackColor = true;
            this.btnCancel.Click += new System.EventHandler(this.btnCancel_Click);
            // 
            // btnOk
            // 
            this.btnOk.Location = new System.Drawing.Point(379, 438);
            this.btnOk.Name = "btnOk";
            this.btnOk.Size = new System.Drawing.Size(75, 25);
            this.btnOk.TabIndex = 1;
            this.btnOk.Text = "OK";
            this.btnOk.UseVisualStyleBackColor = true;
            this.btnOk.Click += new System.EventHandler(this.btnOk_Click);
            // 
            // dlgFolBrowser
            // 
            this.dlgFolBrowser.Description = "Repositoryの場所を選択してください";
            // 
            // MTOptionForm
            // 
            this.AutoScaleMode = System.Windows.Forms.AutoScaleMode.None;
            this.CancelButton = this.btnCancel;
            this.ClientSize = new System.Drawing.Size(551, 475);
            this.Controls.Add(this.btnOk);
            this.Controls.Add(this.btnCancel);
            this.Controls.Add(this.tacOption);
            this.Font = new System.Drawing.Font("Arial", 9F, System.Drawing.FontStyle.Regular, System.Drawing.GraphicsUnit.Point, ((byte)(0)));
            this.FormBorderStyle = System.Windows.Forms.FormBorderStyle.FixedDialog;
            this.HelpButton = true;
            this.MaximizeBox = false;
            this.MinimizeBox = false;
            this.Name = "MTOptionForm";
            this.ShowIcon = false;
            this.ShowInTaskbar = false;
            this.Text = "MTOptionForm";
            this.HelpButtonClicked += new System.ComponentModel.CancelEventHandler(this.MTOptionForm_HelpButtonClicked);
            this.FormClosing += new System.Windows.Forms.FormClosingEventHandler(this.MTOptionForm_FormClosing);
            this.HelpRequested += new System.Windows.Forms.HelpEventHandler(this.MTOptionForm_HelpRequested);
            this.tacOption.ResumeLayout(false);
            this.tabpGeneral.ResumeLayout(false);
            this.grpLanguage.ResumeLayout(false);
            this.grpLanguage.PerformLayout();
            this.ResumeLayout(false);

        }
        #endregion
        #endregion
    }
}
