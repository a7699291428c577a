/*
 * Builds the version dialog. Its captions come from the parent's clsCombase strings, the
 * application's product version is appended, and the licensee lines are filled from two values
 * under a fixed HKEY_LOCAL_MACHINE key. The warning label is shortened at run time so the detail
 * label fits beside it. LALvItemComparerClass sorts ListView rows by the text of one column, in
 * either direction.
 */
using System;
using System.Drawing;
using System.Collections;
using System.ComponentModel;
using System.Windows.Forms;
using Microsoft.Win32;

namespace LicenseAccountConsole
{
	/// <summary>
	/// Version情報ダイアログクラス
	/// </summary>
	public class LAFrmVersionInfo : System.Windows.Forms.Form
	{
		#region メンバ変数
		/// <summary>
		/// 親のLAFrmMain
		/// </summary>
		private LAFrmMain              _clsParent;

		/// <summary>
		/// セキュリティー例外フラグ
		/// </summary>
		private bool                    _blnDspSecurityExceptionMsg ;
		
		private System.Windows.Forms.PictureBox picIcon;
		private System.ComponentModel.IContainer components = null;
		private System.Windows.Forms.Button btnOK;
		private System.Windows.Forms.Panel pnlLicense;
		private System.Windows.Forms.GroupBox grpWarning;
		private System.Windows.Forms.Label lblModuleName;
		private System.Windows.Forms.Label lblVersion;
		private System.Windows.Forms.Label lblCopyright;
		private System.Windows.Forms.Label lblDetailTitle;
		private System.Windows.Forms.Label lblUserID;
		private System.Windows.Forms.Label lblCompanyName;
		private System.Windows.Forms.Label lblWarning;
		private System.Windows.Forms.Label lblWarningDetail;
		#endregion

		#region 初期化
		/// <summary>
		/// Parent must be non-null with clsCombase set, because Initialize reads every caption from
		/// it. InitializeComponent must run first so the labels exist before Initialize writes to
		/// them.
		/// </summary>
		public LAFrmVersionInfo(LAFrmMain Parent)
		{
            _clsParent = Parent;
			_blnDspSecurityExceptionMsg = false ;

			InitializeComponent();

			Initialize() ;
		}

		private void Initialize()
		{
			this.Text                 = _clsParent.clsCombase.strVerlblTitle;
			lblModuleName.Text        = _clsParent.clsCombase.strVerlblModuleName;
			lblVersion.Text           = _clsParent.clsCombase.strVerlblVersion + " " + System.Windows.Forms.Application.ProductVersion;
			lblCopyright.Text         = _clsParent.clsCombase.strVerlblCopyright;
			lblDetailTitle.Text       = _clsParent.clsCombase.strVerlblDetailTitle;

			string getUserID = "" ;
			string getCompanyName = "" ;
			// If the key or value is missing, or access is denied, null comes back and the label
			// shows its caption alone.
			getUserID = GetStringFromRegist(@"SOFTWARE\Minoza\DSSPlayerPro\License Manager\Install\UserInformation", "UserName");
			if( getUserID != null )
			{
				lblUserID.Text = _clsParent.clsCombase.strVerlblUserID + getUserID;
			}
			else
			{
				lblUserID.Text = _clsParent.clsCombase.strVerlblUserID;
			}
			getCompanyName = GetStringFromRegist(@"SOFTWARE\Minoza\DSSPlayerPro\License Manager\Install\UserInformation", "CompanyName");
			if( getCompanyName != null )
			{
				lblCompanyName.Text = _clsParent.clsCombase.strVerlblCompanyName + getCompanyName;
			}
			else
			{
				lblCompanyName.Text = _clsParent.clsCombase.strVerlblCompanyName;
			}

			// 警告ラベルの幅に合わせて詳細ラベルの位置を調整
			lblWarning.AutoSize = true;
			lblWarning.AutoEllipsis = false;
			// The gap between the two labels is measured before the warning text changes. It is
			// then reused to place the detail label after the warning label's new right edge.
			int intLabelSpace = lblWarningDetail.Left - lblWarning.Right;
			lblWarning.Text           = _clsParent.clsCombase.strVerlblWarning;
			// If the autosized warning label ends past a quarter of the group width, it is cut to
			// end there and shows an ellipsis. Example: with a 472-wide group and the label at
			// left 10, the width becomes 472/4 - 10 = 108, so it ends at 118.
			if( lblWarning.Right > grpWarning.Width / 4 )
			{
				lblWarning.AutoSize = false;
				lblWarning.Width = grpWarning.Width / 4 - lblWarning.Left;
				lblWarning.AutoEllipsis = true;
				lblWarning.Height = lblWarningDetail.Height;
			}
			lblWarningDetail.Left = lblWarning.Right + intLabelSpace;
			// The detail label keeps a right margin equal to the warning label's left offset.
			// Continuing the example with a gap of 9, it starts at 127 and is 472 - 127 - 10 = 335
			// wide.
			lblWarningDetail.Width = grpWarning.Width - lblWarningDetail.Left - lblWarning.Left;
			lblWarningDetail.Text     = _clsParent.clsCombase.strVerlblWarningDetail;
			btnOK.Text                = _clsParent.clsCombase.strVerbtnOK;
		}

		#endregion

		#region メソッド
		/// <summary>
		/// Registryから値を取得
		/// </summary>
		/// <param name="strRegistPath">Registryのパス</param>
		/// <param name="strReadValue">読み込む値</param>
		/// <returns>取得した値（取得できない場合はnull）</returns>
		private string GetStringFromRegist( string strRegistPath
										   ,string strReadValue
										 )
		{
			// The key is opened read-only, and a non-string value is turned into text with
			// Convert.ToString. Only SecurityException is caught; other exception types reach the
			// caller.
			string stringValue = null;
			try
			{
				RegistryKey key = Registry.LocalMachine.OpenSubKey( strRegistPath ,false);
				if(key != null)
				{
					Object value = key.GetValue( strReadValue );
					if(value != null)
					{
						stringValue = Convert.ToString( value );
					}
					key.Close();
				}
			}
			catch(System.Security.SecurityException ex)
			{
				// Only the first SecurityException on this form shows a message box, so the two
				// reads in Initialize show at most one box.
				if( _blnDspSecurityExceptionMsg==false )
				{
					MessageBox.Show( ex.Message ,_clsParent.clsCombase.strSYSmessageLicenseTitle,MessageBoxButtons.OK,MessageBoxIcon.Error);
					_blnDspSecurityExceptionMsg = true;
				}
			}

			return stringValue;
		}


		#endregion

		#region イベント
		/// <summary>
		/// OKボタンClickイベント
		/// </summary>
		private void btnOK_Click(object sender, System.EventArgs e)
		{
			// btnOK is also the form's CancelButton with DialogResult.Cancel, so pressing Esc
			// closes the dialog the same way.
			Close();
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
            System.ComponentModel.ComponentResourceManager resources = new System.ComponentModel.ComponentResourceManager(typeof(LAFrmVersionInfo));
            this.picIcon = new System.Windows.Forms.PictureBox();
            this.btnOK = new System.Windows.Forms.Button();
            this.pnlLicense = new System.Windows.Forms.Panel();
            this.lblCompanyName = new System.Windows.Forms.Label();
            this.lblUserID = new System.Windows.Forms.Label();
            this.grpWarning = new System.Windows.Forms.GroupBox();
            this.lblWarningDetail = new System.Windows.Forms.Label();
            this.lblWarning = new System.Windows.Forms.Label();
            this.lblModuleName = new System.Windows.Forms.Label();
            this.lblVersion = new System.Windows.Forms.Label();
            this.lblCopyright = new System.Windows.Forms.Label();
            this.lblDetailTitle = new System.Windows.Forms.Label();
            ((System.ComponentModel.ISupportInitialize)(this.picIcon)).BeginInit();
            this.pnlLicense.SuspendLayout();
            this.grpWarning.SuspendLayout();
            this.SuspendLayout();
            // 
            // picIcon
            // 
            this.picIcon.Image = global::LicenseAccountConsole.Properties.Resources._001_32;
            this.picIcon.Location = new System.Drawing.Point(29, 31);
            this.picIcon.Margin = new System.Windows.Forms.Padding(3, 4, 3, 4);
            this.picIcon.Name = "picIcon";
            this.picIcon.Size = new System.Drawing.Size(37, 40);
            this.picIcon.TabIndex = 0;
            this.picIcon.TabStop = false;
            // 
            // btnOK
            // 
            this.btnOK.DialogResult = System.Windows.Forms.DialogResult.Cancel;
            this.btnOK.Location = new System.Drawing.Point(402, 31);
            this.btnOK.Margin = new System.Windows.Forms.Padding(3, 4, 3, 4);
            this.btnOK.Name = "btnOK";
            this.btnOK.Size = new System.Drawing.Size(86, 24);
            this.btnOK.TabIndex = 1;
            this.btnOK.Text = "OK";
            this.btnOK.UseVisualStyleBackColor = true;
            this.btnOK.Click += new System.EventHandler(this.btnOK_Click);
            // 
            // pnlLicense
            // 
            this.pnlLicense.BorderStyle = System.Windows.Forms.BorderStyle.Fixed3D;
            this.pnlLicense.Controls.Add(this.lblCompanyName);
            this.pnlLicense.Controls.Add(this.lblUserID);
            this.pnlLicense.Location = new System.Drawing.Point(16, 128);
            this.pnlLicense.Margin = new System.Windows.Forms.Padding(3, 4, 3, 4);
            this.pnlLicense.Name = "pnlLicense";
            this.pnlLicense.Size = new System.Drawing.Size(472, 58);
            this.pnlLicense.TabIndex = 2;
            
            // 
            // lblCompanyName
            // 
            this.lblCompanyName.AutoSize = true;
            this.lblCompanyName.Location = new System.Drawing.Point(3, 15);
            this.lblCompanyName.Name = "lblCompanyName";
            this.lblCompanyName.Size = new System.Drawing.Size(292, 15);
            this.lblCompanyName.TabIndex = 9;
            this.lblCompanyName.Text = "Company name :!!Pending!! Minoza Imaging Corp.";
            // 
            // lblUserID
            // 
            this.lblUserID.AutoSize = true;
            this.lblUserID.Location = new System.Drawing.Point(3, 0);
            this.lblUserID.Name = "lblUserID";
            this.lblUserID.Size = new System.Drawing.Size(111, 15);
            this.lblUserID.TabIndex = 8;
            this.lblUserID.Text = "User ID :10003510";
            // 
            // grpWarning
            // 
            this.grpWarning.Controls.Add(this.lblWarningDetail);
            this.grpWarning.Controls.Add(this.lblWarning);
            this.grpWarning.Location = new System.Drawing.Point(16, 194);
            this.grpWarning.Margin = new System.Windows.Forms.Padding(3, 4, 3, 4);
            this.grpWarning.Name = "grpWarning";
            this.grpWarning.Padding = new System.Windows.Forms.Padding(3, 4, 3, 4);
            this.grpWarning.Size = new System.Drawing.Size(472, 95);
            this.grpWarning.TabIndex = 3;
            this.grpWarning.TabStop = false;
            // 
            // lblWarningDetail
            // 
            this.lblWarningDetail.AutoEllipsis = true;
            this.lblWarningDetail.Location = new System.Drawing.Point(75, 19);
            this.lblWarningDetail.Name = "lblWarningDetail";
            this.lblWarningDetail.Size = new System.Drawing.Size(359, 72);
            this.lblWarningDetail.TabIndex = 11;
            this.lblWarningDetail.Text = resources.GetString("lblWarningDetail.Text");
            // 
            // lblWarning
            // 
            this.lblWarning.AutoSize = true;
            this.lblWarning.Location = new System.Drawing.Point(10, 19);
            this.lblWarning.Name = "lblWarning";
            this.lblWarning.Size = new System.Drawing.Size(56, 15);
            this.lblWarning.TabIndex = 10;
            this.lblWarning.Text = "Warning:\r\n";
            this.lblWarning.TextAlign = System.Drawing.ContentAlignment.TopRight;
            // 
            // lblModuleName
            // 
            this.lblModuleName.AutoSize = true;
            this.lblModuleName.Location = new System.Drawing.Point(91, 18);
            this.lblModuleName.Name = "lblModuleName";
            this.lblModuleName.Size = new System.Drawing.Size(102, 15);
            this.lblModuleName.TabIndex = 4;
            this.lblModuleName.Text = "License Manager";
            // 
            // lblVersion
            // 
            this.lblVersion.AutoSize = true;
            this.lblVersion.Location = new System.Drawing.Point(91, 48);
            this.lblVersion.Name = "lblVersion";
            this.lblVersion.Size = new System.Drawing.Size(89, 15);
            this.lblVersion.TabIndex = 5;
            this.lblVersion.Text = "Version 1.0.0.0";
            // 
            // lblCopyright
            // 
            this.lblCopyright.AutoSize = true;
            this.lblCopyright.Location = new System.Drawing.Point(91, 78);
            this.lblCopyright.Name = "lblCopyright";
            this.lblCopyright.Size = new System.Drawing.Size(260, 15);
            this.lblCopyright.TabIndex = 6;
            this.lblCopyright.Text = "Copyright(C) 2008-2009 MINOZA IMAGING CORP.";
            // 
            // lblDetailTitle
            // 
            this.lblDetailTitle.AutoSize = true;
            this.lblDetailTitle.Location = new System.Drawing.Point(27, 109);
            this.lblDetailTitle.Name = "lblDetailTitle";
            this.lblDetailTitle.Size = new System.Drawing.Size(161, 15);
            this.lblDetailTitle.TabIndex = 7;
            this.lblDetailTitle.Text = "This products is licensed to:";
            // 
            // LAFrmVersionInfo
            // 
            this.AutoScaleDimensions = new System.Drawing.SizeF(7F, 15F);
            this.AutoScaleMode = System.Windows.Forms.AutoScaleMode.Font;
            this.CancelButton = this.btnOK;
            this.ClientSize = new System.Drawing.Size(500, 296);
            this.Controls.Add(this.lblDetailTitle);
            this.Controls.Add(this.lblCopyright);
            this.Controls.Add(this.lblVersion);
            this.Controls.Add(this.lblModuleName);
            this.Controls.Add(this.grpWarning);
            this.Controls.Add(this.pnlLicense);
            this.Controls.Add(this.btnOK);
            this.Controls.Add(this.picIcon);
            this.Font = new System.Drawing.Font("Arial", 9F, System.Drawing.FontStyle.Regular, System.Drawing.GraphicsUnit.Point, ((byte)(0)));
            this.FormBorderStyle = System.Windows.Forms.FormBorderStyle.FixedSingle;
            this.Margin = new System.Windows.Forms.Padding(3, 4, 3, 4);
            this.MaximizeBox = false;
            this.MinimizeBox = false;
            this.Name = "LAFrmVersionInfo";
            this.ShowIcon = false;
            this.ShowInTaskbar = false;
            this.StartPosition = System.Windows.Forms.FormStartPosition.CenterParent;
            this.Text = "License Manager Version";
            ((System.ComponentModel.ISupportInitialize)(this.picIcon)).EndInit();
            this.pnlLicense.ResumeLayout(false);
            this.pnlLicense.PerformLayout();
            this.grpWarning.ResumeLayout(false);
            this.grpWarning.PerformLayout();
            this.ResumeLayout(false);
            this.PerformLayout();

		}
		#endregion
		#endregion
	}

	/// <summary>
	/// 列の並び替えを行うためのIComparerを実装したクラス
	/// </summary>
	internal class LALvItemComparerClass : IComparer
	{
		#region メンバ変数
		/// <summary>
		/// 列の番号
		/// </summary>
		private int intColumnIndex;

		/// <summary>
		/// 昇順に並び変えるかどうか
		/// </summary>
		private bool blnAsc = true;
		#endregion

		#region 初期化
		/// <summary>
		/// デフォルトは作らせない
		/// </summary>
		private LALvItemComparerClass()
		{
		}


		/// <param name="intColumnIndexArg">列の番号</param>
		/// <param name="blnAscArg">昇順に並び変えるかどうか</param>
		public LALvItemComparerClass(
			int intColumnIndexArg,
			bool blnAscArg
		)
		{
			// intColumnIndex must be a valid subitem index for every item compared; otherwise
			// SubItems throws.
			intColumnIndex = intColumnIndexArg;
			blnAsc = blnAscArg;
		}
		#endregion

			
		#region IComparerの実装
		/// <summary>
		/// ヒント 関数の名前はIComparers.Compareで良いが、他のIF定義の関数と混同しない様に注意のこと
		/// とりあえず、全部Compareにしてある。
		/// 
		/// obj1のListViewItemとobj2のListViewItemを比較しobj1が大きい場合は正の値を、
		/// 小さい場合は負の値を、等しい場合は0を返すCompareメソッド
		/// </summary>
		public int Compare( object obj1, object obj2 )
		{
			// Both arguments must be ListViewItem objects; any other type throws
			// InvalidCastException.
			System.Windows.Forms.ListViewItem lvi1 = (System.Windows.Forms.ListViewItem)obj1;
			System.Windows.Forms.ListViewItem lvi2 = (System.Windows.Forms.ListViewItem)obj2;

			//比較する2つの文字列を取得
			string strText1 = lvi1.SubItems[intColumnIndex].Text;
			string strText2 = lvi2.SubItems[intColumnIndex].Text;

			//文字列として比較する
			int result = String.Compare(strText1, strText2, StringComparison.InvariantCulture);

			// The comparison is culture-invariant, case-sensitive and text-only, so "10" sorts
			// before "9". Descending order just negates the result.
			if (!blnAsc)
			{
				result = -result;
			}

			return result;
		}
		#endregion
    }
}
