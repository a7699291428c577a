/*
 * Gives the user a dialog for registering up to two license keys, one for dictation and one for
 * transcription. Its captions come from the parent main form's clsCombase. On OK it builds a
 * set_license XML request from the non-empty keys and sends it through the main form's active
 * LAFrmConsole. The dialog closes only when GetResultCHK accepts the result, after every open
 * console has been refreshed. However the dialog closes, the parent's FileLR item is enabled
 * again.
 */
using System;
using System.Text;
using System.Windows.Forms;

namespace LicenseAccountConsole
{
	/// <summary>
	/// ライセンスキー登録ダイアログクラス
	/// </summary>
	public class LAFrmRegistration : System.Windows.Forms.Form
	{
		#region メンバ変数
		/// <summary>
		/// 親のLAFrmMain
		/// </summary>
		private LAFrmMain              _clsParent;

		private System.ComponentModel.IContainer components = null;
		private System.Windows.Forms.Label lblRegistration;
		private System.Windows.Forms.Label lblDictation;
		private System.Windows.Forms.Label lblTranscription;
		private System.Windows.Forms.TextBox txtDictation;
		private System.Windows.Forms.TextBox txtTranscription;
		private System.Windows.Forms.Button btnOK;
		private System.Windows.Forms.Button btnCancel;
		#endregion

		#region 初期化
		/// <summary>
		/// Parent must not be null, because Initialize and the event handlers read clsCombase,
		/// MdiChildren and FileLR through it.
		/// </summary>
		public LAFrmRegistration(LAFrmMain Parent)
		{
			_clsParent = Parent;

			InitializeComponent();

			// Must follow InitializeComponent: Initialize writes the Text of controls that
			// InitializeComponent creates, and they are null before it runs.
			Initialize() ;
		}

		private void Initialize()
		{
			// Replaces each fixed designer caption, such as "License Key" or "OK", with the text
			// held by the parent's clsCombase.
			this.Text             = _clsParent.clsCombase.FormNameRegistration;
			lblRegistration.Text  = _clsParent.clsCombase.Reglbl;
			lblDictation.Text     = _clsParent.clsCombase.ModuleNameDictation;
			lblTranscription.Text = _clsParent.clsCombase.ModuleNameTranscription;
			btnOK.Text            = _clsParent.clsCombase.RegbtntxtOK;
			btnCancel.Text        = _clsParent.clsCombase.RegbtntxtCansel;
		}

		#endregion

		#region メソッド
		/// <summary>
		/// ライセンスキー登録XMLの作成
		/// </summary>
		/// <returns>入力されたキーごとに lid を持つ set_license 要求</returns>
		private StringBuilder CreateComSetLicense()
		{
			StringBuilder sb = new StringBuilder();
			sb.Append("<?xml version=\"1.0\" encoding=\"UTF-8\" ?>");
			sb.Append("<dss_service revision=\"0001\">");
			sb.Append("<request name=\"set_license\"/>");
			sb.Append("<data>");
			// Keys go in field order, dictation first. If only the transcription field holds
			// "ABC", the data element gets a single lid for "ABC".
			foreach (string strKey in new string[] { txtDictation.Text, txtTranscription.Text })
			{
				// The key is not trimmed, so a field holding only spaces still produces a lid.
				if (strKey.Length > 0)
				{
					// Escape turns XML special characters into entities, so "A&B" is sent as
					// "A&amp;B" and cannot break the request document.
					sb.Append("<lid><license>" + System.Security.SecurityElement.Escape(strKey) + "</license></lid>");
				}
			}
			sb.Append("</data>");
			sb.Append("</dss_service>");

			return sb;
		}

		#endregion

		#region イベント
		/// <summary>
		/// OKボタンClickイベント
		/// </summary>
		private void btnOK_Click(object sender, System.EventArgs e)
		{
			//未入力
			if (txtDictation.Text.Length == 0 && txtTranscription.Text.Length == 0)
			{
				// Both fields empty means nothing is sent; with one field empty the request still
				// goes out, because CreateComSetLicense leaves that key out.
				MessageBox.Show(_clsParent.clsCombase.SYSmessageLicenseNonInput, _clsParent.clsCombase.strSYSmessageLicenseTitle, MessageBoxButtons.OK, MessageBoxIcon.Warning);
				return;
			}

			//登録通信開始
			LAFrmConsole clsCon = (LAFrmConsole)_clsParent.ActiveMdiChild;
			// The cast requires the main form's active MDI child to be an LAFrmConsole.
			if (!clsCon.StartConnectToService(CreateComSetLicense(), false))
			{
				// A failed send leaves the dialog open with the keys still entered, so the user
				// can retry.
				MessageBox.Show(_clsParent.clsCombase.SYSERRL05, _clsParent.clsCombase.strSYSmessageLicenseTitle, MessageBoxButtons.OK, MessageBoxIcon.Error);
				return;
			}

			//登録に成功したら開いている子フォームのライセンス一覧を更新
			if (clsCon.GetResultCHK(txtDictation.Text, txtTranscription.Text))
			{
				// Every MDI child is cast to LAFrmConsole, so all of them must be consoles.
				foreach (Form f in _clsParent.MdiChildren)
				{
					((LAFrmConsole)f).ParentActivate();
				}
				// When GetResultCHK returns false the dialog stays open.
				Close();
			}
		}

		/// <summary>
		/// キャンセルボタンClickイベント
		/// </summary>
		private void btnCancel_Click(object sender, System.EventArgs e)
		{
			// Escape also lands here, because this button is the form's CancelButton; Close then
			// raises FormClosed.
			Close();
		}

		/// <summary>
		/// 閉じたらライセンスキーの登録メニューを有効に戻す
		/// </summary>
		private void LAFrmRegistration_FormClosed(object sender, FormClosedEventArgs e)
		{
			_clsParent.FileLR.Enabled = true;
		}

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
			this.lblRegistration = new System.Windows.Forms.Label();
			this.lblDictation = new System.Windows.Forms.Label();
			this.lblTranscription = new System.Windows.Forms.Label();
			this.txtDictation = new System.Windows.Forms.TextBox();
			this.txtTranscription = new System.Windows.Forms.TextBox();
			this.btnOK = new System.Windows.Forms.Button();
			this.btnCancel = new System.Windows.Forms.Button();
			this.SuspendLayout();
			// 
			// lblRegistration
			// 
			this.lblRegistration.AutoSize = true;
			this.lblRegistration.Location = new System.Drawing.Point(16, 16);
			this.lblRegistration.Name = "lblRegistration";
			this.lblRegistration.TabIndex = 0;
			this.lblRegistration.Text = "License Key";
			// 
			// lblDictation
			// 
			this.lblDictation.AutoSize = true;
			this.lblDictation.Location = new System.Drawing.Point(16, 52);
			this.lblDictation.Name = "lblDictation";
			this.lblDictation.TabIndex = 1;
			this.lblDictation.Text = "Dictation";
			// 
			// txtDictation
			// 
			this.txtDictation.Location = new System.Drawing.Point(160, 48);
			this.txtDictation.Name = "txtDictation";
			this.txtDictation.Size = new System.Drawing.Size(300, 23);
			this.txtDictation.TabIndex = 2;
			// 
			// lblTranscription
			// 
			this.lblTranscription.AutoSize = true;
			this.lblTranscription.Location = new System.Drawing.Point(16, 88);
			this.lblTranscription.Name = "lblTranscription";
			this.lblTranscription.TabIndex = 3;
			this.lblTranscription.Text = "Transcription";
			// 
			// txtTranscription
			// 
			this.txtTranscription.Location = new System.Drawing.Point(160, 84);
			this.txtTranscription.Name = "txtTranscription";
			this.txtTranscription.Size = new System.Drawing.Size(300, 23);
			this.txtTranscription.TabIndex = 4;
			// 
			// btnOK
			// 
			this.btnOK.Location = new System.Drawing.Point(292, 128);
			this.btnOK.Name = "btnOK";
			this.btnOK.Size = new System.Drawing.Size(80, 25);
			this.btnOK.TabIndex = 5;
			this.btnOK.Text = "OK";
			this.btnOK.UseVisualStyleBackColor = true;
			this.btnOK.Click += new System.EventHandler(this.btnOK_Click);
			// 
			// btnCancel
			// 
			this.btnCancel.DialogResult = System.Windows.Forms.DialogResult.Cancel;
			this.btnCancel.Location = new System.Drawing.Point(380, 128);
			this.btnCancel.Name = "btnCancel";
			this.btnCancel.Size = new System.Drawing.Size(80, 25);
			this.btnCancel.TabIndex = 6;
			this.btnCancel.Text = "Cancel";
			this.btnCancel.UseVisualStyleBackColor = true;
			this.btnCancel.Click += new System.EventHandler(this.btnCancel_Click);
			// 
			// LAFrmRegistration
			// 
			this.AcceptButton = this.btnOK;
			this.AutoScaleDimensions = new System.Drawing.SizeF(7F, 15F);
			this.AutoScaleMode = System.Windows.Forms.AutoScaleMode.Font;
			this.CancelButton = this.btnCancel;
			this.ClientSize = new System.Drawing.Size(476, 168);
			this.Controls.Add(this.lblRegistration);
			this.Controls.Add(this.lblDictation);
			this.Controls.Add(this.txtDictation);
			this.Controls.Add(this.lblTranscription);
			this.Controls.Add(this.txtTranscription);
			this.Controls.Add(this.btnOK);
			this.Controls.Add(this.btnCancel);
			this.Font = new System.Drawing.Font("Arial", 9F, System.Drawing.FontStyle.Regular, System.Drawing.GraphicsUnit.Point, ((byte)(0)));
			this.FormBorderStyle = System.Windows.Forms.FormBorderStyle.FixedDialog;
			this.MaximizeBox = false;
			this.MinimizeBox = false;
			this.Name = "LAFrmRegistration";
			this.ShowIcon = false;
			this.ShowInTaskbar = false;
			this.StartPosition = System.Windows.Forms.FormStartPosition.CenterParent;
			this.Text = "License Registration";
			this.FormClosed += new System.Windows.Forms.FormClosedEventHandler(this.LAFrmRegistration_FormClosed);
			this.ResumeLayout(false);
			this.PerformLayout();

		}
		#endregion
		#endregion
	}
}
