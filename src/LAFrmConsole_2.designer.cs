using System.ComponentModel;
using System.Windows.Forms;
using System.Drawing;

namespace LicenseAccountConsole
{
	partial class LAFrmConsole
	{

		#region " Variables "

		public System.Windows.Forms.ListView lvwAccount;
		public ListView lvwLicense;
		public ToolStripMenuItem cmsDelAccount;
		private System.Windows.Forms.ColumnHeader colLicenseKey;
		private System.Windows.Forms.ColumnHeader colLicense;
		private System.Windows.Forms.ColumnHeader colRegistrationDate;
		private System.Windows.Forms.ColumnHeader colAccountName;
		private System.Windows.Forms.ColumnHeader colPCName;
		private System.Windows.Forms.ColumnHeader colStatus;
		private System.Windows.Forms.ColumnHeader colAccessDate;
		private System.Windows.Forms.ImageList imageListTreeView;
		private System.Windows.Forms.ImageList imageList16;
		private System.Windows.Forms.ImageList imageList32;
		private System.Windows.Forms.TreeView treeView;
		private System.Windows.Forms.SplitContainer splitContainer;
		private System.Windows.Forms.ColumnHeader colAccountModuleName;
		private System.Windows.Forms.ColumnHeader colLicenseModuleName;
		private System.ComponentModel.IContainer components;
		private System.Windows.Forms.ContextMenuStrip ContexMenuStrip;

		#endregion

		#region "Windows Form Designer generated code "

		[System.Diagnostics.DebuggerStepThrough()]
		private void InitializeComponent()
		{

			this.components = new System.ComponentModel.Container();
			System.ComponentModel.ComponentResourceManager resources = new System.ComponentModel.ComponentResourceManager(typeof(LAFrmConsole));
			splitContainer = new System.Windows.Forms.SplitContainer();
			treeView = new System.Windows.Forms.TreeView();
			imageListTreeView = new System.Windows.Forms.ImageList(this.components);
			lvwAccount = new System.Windows.Forms.ListView();
			colAccountName = new System.Windows.Forms.ColumnHeader();
			colPCName = new System.Windows.Forms.ColumnHeader();
			colStatus = new System.Windows.Forms.ColumnHeader();
			colAccessDate = new System.Windows.Forms.ColumnHeader();
			colAccountModuleName = new System.Windows.Forms.ColumnHeader();
			ContexMenuStrip = new ContextMenuStrip(this.components);
			cmsDelAccount = new System.Windows.Forms.ToolStripMenuItem();
			imageList32 = new System.Windows.Forms.ImageList(this.components);
			imageList16 = new System.Windows.Forms.ImageList(this.components);
			lvwLicense = new ListView();
			colLicenseKey = new System.Windows.Forms.ColumnHeader();
			colLicense = new System.Windows.Forms.ColumnHeader();
			colLicenseModuleName = new System.Windows.Forms.ColumnHeader();
			colRegistrationDate = new System.Windows.Forms.ColumnHeader();
			this.splitContainer.Panel1.SuspendLayout();
			this.splitContainer.Panel2.SuspendLayout();
			this.splitContainer.SuspendLayout();
			this.ContexMenuStrip.SuspendLayout();
			this.SuspendLayout();
			//
			//splitContainer
			//
			this.splitContainer.Dock = System.Windows.Forms.DockStyle.Fill;
			this.splitContainer.Location = new System.Drawing.Point(0, 0);
			this.splitContainer.Margin = new System.Windows.Forms.Padding(3, 4, 3, 4);
			this.splitContainer.Name = "splitContainer";
			//
			//splitContainer.Panel1
			//
			this.splitContainer.Panel1.Controls.Add(this.treeView);
			this.splitContainer.Panel1MinSize = 0;
			//
			//splitContainer.Panel2
			//
			this.splitContainer.Panel2.Controls.Add(this.lvwAccount);
			this.splitContainer.Panel2.Controls.Add(this.lvwLicense);
			this.splitContainer.Size = new System.Drawing.Size(936, 466);
			this.splitContainer.SplitterDistance = 231;
			this.splitContainer.SplitterWidth = 3;
			this.splitContainer.TabIndex = 0;
			//
			//treeView
			//
			this.treeView.Dock = System.Windows.Forms.DockStyle.Fill;
			this.treeView.HideSelection = false;
			this.treeView.ImageIndex = 0;
			this.treeView.ImageList = this.imageListTreeView;
			this.treeView.Location = new System.Drawing.Point(0, 0);
			this.treeView.Margin = new System.Windows.Forms.Padding(3, 4, 3, 4);
			this.treeView.Name = "treeView";
			this.treeView.SelectedImageIndex = 0;
			this.treeView.Size = new System.Drawing.Size(231, 466);
			this.treeView.TabIndex = 0;
			this.treeView.AfterSelect += this.treeView_AfterSelect;
			//
			//imageListTreeView
			//
			this.imageListTreeView.ImageStream = ((System.Windows.Forms.ImageListStreamer)(resources.GetObject("imageListTreeView.ImageStream")));
			this.imageListTreeView.TransparentColor = System.Drawing.Color.Transparent;
			this.imageListTreeView.Images.SetKeyName(0, "001_16.png");
			this.imageListTreeView.Images.SetKeyName(1, "005.png");
			this.imageListTreeView.Images.SetKeyName(2, "004.png");
			//
			//lvwAccount
			//
			this.lvwAccount.Columns.AddRange(new System.Windows.Forms.ColumnHeader[] {
			this.colAccountName,
			this.colPCName,
			this.colStatus,
			this.colAccessDate,
			this.colAccountModuleName
		});
			this.lvwAccount.ContextMenuStrip = this.ContexMenuStrip;
			this.lvwAccount.Dock = System.Windows.Forms.DockStyle.Fill;
			this.lvwAccount.LargeImageList = this.imageList32;
			this.lvwAccount.Location = new System.Drawing.Point(0, 0);
			this.lvwAccount.Margin = new System.Windows.Forms.Padding(3, 4, 3, 4);
			this.lvwAccount.MultiSelect = false;
			this.lvwAccount.Name = "lvwAccount";
			this.lvwAccount.Size = new System.Drawing.Size(702, 466);
			this.lvwAccount.SmallImageList = this.imageList16;
			this.lvwAccount.TabIndex = 1;
			this.lvwAccount.UseCompatibleStateImageBehavior = false;
			this.lvwAccount.View = System.Windows.Forms.View.Details;
			this.lvwAccount.Visible = false;
			this.lvwAccount.Enter += this.lvwAccount_Enter;
			this.lvwAccount.SelectedIndexChanged += this.lvwAccount_SelectedIndexChanged;
			this.lvwAccount.ColumnClick += this.lvwAccount_ColumnClick;
			this.lvwAccount.ItemSelectionChanged += this.AccountListViewItemSelectionChanged;
			this.lvwAccount.Leave += this.AccountListViewItemNoSelect;
			this.lvwAccount.Click += this.lvwAccount_Click;
			//
			//colAccountName
			//
			this.colAccountName.Text = "アカウント名";
			this.colAccountName.Width = 171;
			//
			//colPCName
			//
			this.colPCName.Text = "PC名";
			this.colPCName.Width = 113;
			//
			//colStatus
			//
			this.colStatus.Text = "状態";
			//
			//colAccessDate
			//
			this.colAccessDate.Text = "アクセス日時";
			this.colAccessDate.Width = 150;
			//
			//colAccountModuleName
			//
			this.colAccountModuleName.Text = "モジュール名";
			this.colAccountModuleName.Width = 79;
			//
			//ContexMenuStrip
			//
			this.ContexMenuStrip.Items.AddRange(new System.Windows.Forms.ToolStripItem[] { this.cmsDelAccount });
			this.ContexMenuStrip.Name = "cmsDelAccount";
			this.ContexMenuStrip.Size = new System.Drawing.Size(149, 26);
			//
			//cmsDelAccount
			//
			this.cmsDelAccount.Enabled = false;
			this.cmsDelAccount.Name = "cmsDelAccount";
			this.cmsDelAccount.Size = new System.Drawing.Size(148, 22);
			this.cmsDelAccount.Text = "アカウントの削除";
			this.cmsDelAccount.Click += this.cmsDelAccount_Click;
			//
			//imageList32
			//
			this.imageList32.ImageStream = (System.Windows.Forms.ImageListStreamer)resources.GetObject("imageList32.ImageStream");
			this.imageList32.TransparentColor = System.Drawing.Color.Transparent;
			this.imageList32.Images.SetKeyName(0, "LicneseKey.png");
			this.imageList32.Images.SetKeyName(1, "011_Author32.png");
			this.imageList32.Images.SetKeyName(2, "012_Typist32.png");
			//
			//imageList16
			//
			this.imageList16.ImageStream = ((System.Windows.Forms.ImageListStreamer)(resources.GetObject("imageList16.ImageStream")));
			this.imageList16.TransparentColor = System.Drawing.Color.Transparent;
			this.imageList16.Images.SetKeyName(0, "005.png");
			this.imageList16.Images.SetKeyName(1, "011_Author.png");
			this.imageList16.Images.SetKeyName(2, "012_Typist.png");
			//
			//lvwLicense
			//
			this.lvwLicense.Columns.AddRange(new ColumnHeader[] {
			this.colLicenseKey,
			this.colLicense,
			this.colLicenseModuleName,
			this.colRegistrationDate
		});
			this.lvwLicense.Dock = DockStyle.Fill;
			this.lvwLicense.LargeImageList = this.imageList32;
			this.lvwLicense.Location = new System.Drawing.Point(0, 0);
			this.lvwLicense.Margin = new System.Windows.Forms.Padding(3, 4, 3, 4);
			this.lvwLicense.Name = "lvwLicense";
			this.lvwLicense.Size = new System.Drawing.Size(702, 466);
			this.lvwLicense.SmallImageList = this.imageList16;
			this.lvwLicense.TabIndex = 0;
			this.lvwLicense.UseCompatibleStateImageBehavior = false;
			this.lvwLicense.View = System.Windows.Forms.View.Details;
			this.lvwLicense.ColumnClick += this.lvwLicense_ColumnClick;
			//
			//colLicenseKey
			//
			this.colLicenseKey.Text = "ライセンスキー";
			this.colLicenseKey.Width = 200;
			//
			//colLicense
			//
			this.colLicense.Text = "ライセンス数";
			this.colLicense.Width = 130;
			//
			//colLicenseModuleName
			//
			this.colLicenseModuleName.Text = "モジュール名";
			this.colLicenseModuleName.Width = 160;
			//
			//colRegistrationDate
			//
			this.colRegistrationDate.Text = "登録日時";
			this.colRegistrationDate.Width = 120;
			//
			//LAFrmConsole
			//
			this.AutoScaleDimensions = new System.Drawing.SizeF(7.0F, 15.0F);
			this.AutoScaleMode = System.Windows.Forms.AutoScaleMode.Font;
			this.ClientSize = new System.Drawing.Size(936, 466);
			this.Controls.Add(this.splitContainer);
			this.Font = new System.Drawing.Font("Arial", 9.0F, System.Drawing.FontStyle.Regular, System.Drawing.GraphicsUnit.Point, ((byte)(0)));
			this.Icon = (System.Drawing.Icon)resources.GetObject("$this.Icon");
			this.Margin = new System.Windows.Forms.Padding(3, 4, 3, 4);
			this.Name = "LAFrmConsole";
			this.ShowIcon = false;
			this.ShowInTaskbar = false;
			this.Resize += this.LAFrmConsole_Resize;
			this.splitContainer.Panel1.ResumeLayout(false);
			this.splitContainer.Panel2.ResumeLayout(false);
			this.splitContainer.ResumeLayout(false);
			this.ContexMenuStrip.ResumeLayout(false);
			this.ResumeLayout(false);
		}
		#endregion
	}
}
