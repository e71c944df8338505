using System.Windows.Forms;
using Infralution.Localization;
namespace ClientInspector
{
    partial class TokenView
    {
        /// <summary> 
        /// 設計工具所需的變數。
        /// </summary>
        private System.ComponentModel.IContainer components = null;

        /// <summary> 
        /// 清除任何使用中的資源。
        /// </summary>
        /// <param name="disposing">如果應該處置 Managed 資源則為 true，否則為 false。</param>
        protected override void Dispose(bool disposing)
        {
            if (disposing && (components != null))
            {
                components.Dispose();
            }
            base.Dispose(disposing);
        }

        #region 元件設計工具產生的程式碼

        /// <summary> 
        /// 此為設計工具支援所必須的方法 - 請勿使用程式碼編輯器修改
        /// 這個方法的內容。
        /// </summary>
        private void InitializeComponent()
        {
            this.components = new System.ComponentModel.Container();
            System.ComponentModel.ComponentResourceManager resources = new System.ComponentModel.ComponentResourceManager(typeof(TokenView));
            System.Windows.Forms.DataGridViewCellStyle dataGridViewCellStyle1 = new System.Windows.Forms.DataGridViewCellStyle();
            this.splitContainer3 = new System.Windows.Forms.SplitContainer();
            this.treeCert = new System.Windows.Forms.TreeView();
            this.imageList1 = new System.Windows.Forms.ImageList(this.components);
            this.btnSign = new System.Windows.Forms.Button();
            this.btnInit = new System.Windows.Forms.Button();
            this.btnImport = new System.Windows.Forms.Button();
            this.btnGenKeyPair = new System.Windows.Forms.Button();
            this.btnRefresh = new System.Windows.Forms.Button();
            this.splitContainer2 = new System.Windows.Forms.SplitContainer();
            this.dgList = new System.Windows.Forms.DataGridView();
            this.colTitle = new System.Windows.Forms.DataGridViewTextBoxColumn();
            this.colStatus = new System.Windows.Forms.DataGridViewTextBoxColumn();
            this.colSN = new System.Windows.Forms.DataGridViewTextBoxColumn();
            this.colManufacturerID = new System.Windows.Forms.DataGridViewTextBoxColumn();
            this.colFirmware = new System.Windows.Forms.DataGridViewTextBoxColumn();
            this.colImage = new System.Windows.Forms.DataGridViewImageColumn();
            this.tabControl1 = new System.Windows.Forms.TabControl();
            this.tabObject = new System.Windows.Forms.TabPage();
            this.tabPIN = new System.Windows.Forms.TabPage();
            this.txtOldPIN = new System.Windows.Forms.TextBox();
            this.label4 = new System.Windows.Forms.Label();
            this.btnOK = new System.Windows.Forms.Button();
            this.txtConfirmPIN = new System.Windows.Forms.TextBox();
            this.label1 = new System.Windows.Forms.Label();
            this.txtNewPIN = new System.Windows.Forms.TextBox();
            this.lblNew = new System.Windows.Forms.Label();
            this.tabCert = new System.Windows.Forms.TabPage();
            this.groupBox1 = new System.Windows.Forms.GroupBox();
            this.pictureBox1 = new System.Windows.Forms.PictureBox();
            this.label3 = new System.Windows.Forms.Label();
            this.webBrowser1 = new System.Windows.Forms.WebBrowser();
            this.panel1 = new System.Windows.Forms.Panel();
            this.btnScan = new System.Windows.Forms.Button();
            this.panelDetails = new System.Windows.Forms.Panel();
            this.label2 = new System.Windows.Forms.Label();
            this.imageICON = new System.Windows.Forms.ImageList(this.components);
            this.bw = new System.ComponentModel.BackgroundWorker();
            this.imageList2 = new System.Windows.Forms.ImageList(this.components);
            this.timer1 = new System.Windows.Forms.Timer(this.components);
            this.timer2 = new System.Windows.Forms.Timer(this.components);
            this.timer3 = new System.Windows.Forms.Timer(this.components);
            this.splitContainer3.Panel1.SuspendLayout();
            this.splitContainer3.Panel2.SuspendLayout();
            this.splitContainer3.SuspendLayout();
            this.splitContainer2.Panel1.SuspendLayout();
            this.splitContainer2.Panel2.SuspendLayout();
            this.splitContainer2.SuspendLayout();
            ((System.ComponentModel.ISupportInitialize)(this.dgList)).BeginInit();
            this.tabControl1.SuspendLayout();
            this.tabObject.SuspendLayout();
            this.tabPIN.SuspendLayout();
            this.tabCert.SuspendLayout();
            this.groupBox1.SuspendLayout();
            ((System.ComponentModel.ISupportInitialize)(this.pictureBox1)).BeginInit();
            this.panel1.SuspendLayout();
            this.panelDetails.SuspendLayout();
            this.SuspendLayout();
            // 
            // splitContainer3
            // 
            resources.ApplyResources(this.splitContainer3, "splitContainer3");
            this.splitContainer3.Name = "splitContainer3";
            // 
            // splitContainer3.Panel1
            // 
            resources.ApplyResources(this.splitContainer3.Panel1, "splitContainer3.Panel1");
            this.splitContainer3.Panel1.Controls.Add(this.treeCert);
            // 
            // splitContainer3.Panel2
            // 
            resources.ApplyResources(this.splitContainer3.Panel2, "splitContainer3.Panel2");
            this.splitContainer3.Panel2.Controls.Add(this.btnSign);
            this.splitContainer3.Panel2.Controls.Add(this.btnInit);
            this.splitContainer3.Panel2.Controls.Add(this.btnImport);
            this.splitContainer3.Panel2.Controls.Add(this.btnGenKeyPair);
            this.splitContainer3.Panel2.Controls.Add(this.btnRefresh);
            // 
            // treeCert
            // 
            resources.ApplyResources(this.treeCert, "treeCert");
            this.treeCert.ImageList = this.imageList1;
            this.treeCert.Name = "treeCert";
            // 
            // imageList1
            // 
            this.imageList1.ImageStream = ((System.Windows.Forms.ImageListStreamer)(resources.GetObject("imageList1.ImageStream")));
            this.imageList1.TransparentColor = System.Drawing.Color.Transparent;
            this.imageList1.Images.SetKeyName(0, "Computer.ico");
            this.imageList1.Images.SetKeyName(1, "Registry.ico");
            this.imageList1.Images.SetKeyName(2, "Card.ico");
            this.imageList1.Images.SetKeyName(3, "Box.ico");
            this.imageList1.Images.SetKeyName(4, "Cert.ico");
            this.imageList1.Images.SetKeyName(5, "key.ico");
            // 
            // btnSign
            // 
            resources.ApplyResources(this.btnSign, "btnSign");
            this.btnSign.Name = "btnSign";
            this.btnSign.UseVisualStyleBackColor = true;
            // 
            // btnInit
            // 
            resources.ApplyResources(this.btnInit, "btnInit");
            this.btnInit.Name = "btnInit";
            this.btnInit.UseVisualStyleBackColor = true;
            // 
            // btnImport
            // 
            resources.ApplyResources(this.btnImport, "btnImport");
            this.btnImport.Name = "btnImport";
            this.btnImport.UseVisualStyleBackColor = true;
            // 
            // btnGenKeyPair
            // 
            resources.ApplyResources(this.btnGenKeyPair, "btnGenKeyPair");
            this.btnGenKeyPair.BackColor = System.Drawing.Color.Transparent;
            this.btnGenKeyPair.Name = "btnGenKeyPair";
            this.btnGenKeyPair.UseVisualStyleBackColor = false;
            // 
            // btnRefresh
            // 
            resources.ApplyResources(this.btnRefresh, "btnRefresh");
            this.btnRefresh.Name = "btnRefresh";
            this.btnRefresh.UseVisualStyleBackColor = true;
            this.btnRefresh.Click += new System.EventHandler(this.btnRefresh_Click);
            // 
            // splitContainer2
            // 
            resources.ApplyResources(this.splitContainer2, "splitContainer2");
            this.splitContainer2.Name = "splitContainer2";
            // 
            // splitContainer2.Panel1
            // 
            resources.ApplyResources(this.splitContainer2.Panel1, "splitContainer2.Panel1");
            this.splitContainer2.Panel1.Controls.Add(this.dgList);
            // 
            // splitContainer2.Panel2
            // 
            resources.ApplyResources(this.splitContainer2.Panel2, "splitContainer2.Panel2");
            this.splitContainer2.Panel2.Controls.Add(this.tabControl1);
            this.splitContainer2.Panel2.Controls.Add(this.panel1);
            // 
            // dgList
            // 
            resources.ApplyResources(this.dgList, "dgList");
            this.dgList.AllowUserToAddRows = false;
            this.dgList.AllowUserToDeleteRows = false;
            this.dgList.AllowUserToResizeColumns = false;
            this.dgList.AllowUserToResizeRows = false;
            this.dgList.AutoSizeRowsMode = System.Windows.Forms.DataGridViewAutoSizeRowsMode.AllCells;
            this.dgList.BackgroundColor = System.Drawing.Color.White;
            this.dgList.ColumnHeadersHeightSizeMode = System.Windows.Forms.DataGridViewColumnHeadersHeightSizeMode.AutoSize;
            this.dgList.Columns.AddRange(new System.Windows.Forms.DataGridViewColumn[] {
            this.colTitle,
            this.colStatus,
            this.colSN,
            this.colManufacturerID,
            this.colFirmware,
            this.colImage});
            this.dgList.MultiSelect = false;
            this.dgList.Name = "dgList";
            this.dgList.ReadOnly = true;
            this.dgList.RowHeadersBorderStyle = System.Windows.Forms.DataGridViewHeaderBorderStyle.Single;
            this.dgList.RowHeadersVisible = false;
            this.dgList.RowHeadersWidthSizeMode = System.Windows.Forms.DataGridViewRowHeadersWidthSizeMode.DisableResizing;
            dataGridViewCellStyle1.WrapMode = System.Windows.Forms.DataGridViewTriState.True;
            this.dgList.RowsDefaultCellStyle = dataGridViewCellStyle1;
            this.dgList.RowTemplate.Height = 24;
            this.dgList.SelectionMode = System.Windows.Forms.DataGridViewSelectionMode.FullRowSelect;
            this.dgList.CellClick += new System.Windows.Forms.DataGridViewCellEventHandler(this.dgList_CellClick);
            this.dgList.CellContentClick += new System.Windows.Forms.DataGridViewCellEventHandler(this.dgList_CellContentClick);
            // 
            // colTitle
            // 
            this.colTitle.Frozen = true;
            resources.ApplyResources(this.colTitle, "colTitle");
            this.colTitle.Name = "colTitle";
            this.colTitle.ReadOnly = true;
            this.colTitle.Resizable = System.Windows.Forms.DataGridViewTriState.False;
            this.colTitle.SortMode = System.Windows.Forms.DataGridViewColumnSortMode.NotSortable;
            // 
            // colStatus
            // 
            this.colStatus.Frozen = true;
            resources.ApplyResources(this.colStatus, "colStatus");
            this.colStatus.Name = "colStatus";
            this.colStatus.ReadOnly = true;
            this.colStatus.Resizable = System.Windows.Forms.DataGridViewTriState.False;
            this.colStatus.SortMode = System.Windows.Forms.DataGridViewColumnSortMode.NotSortable;
            // 
            // colSN
            // 
            this.colSN.Frozen = true;
            resources.ApplyResources(this.colSN, "colSN");
            this.colSN.Name = "colSN";
            this.colSN.ReadOnly = true;
            // 
            // colManufacturerID
            // 
            this.colManufacturerID.Frozen = true;
            resources.ApplyResources(this.colManufacturerID, "colManufacturerID");
            this.colManufacturerID.Name = "colManufacturerID";
            this.colManufacturerID.ReadOnly = true;
            // 
            // colFirmware
            // 
            this.colFirmware.AutoSizeMode = System.Windows.Forms.DataGridViewAutoSizeColumnMode.Fill;
            resources.ApplyResources(this.colFirmware, "colFirmware");
            this.colFirmware.Name = "colFirmware";
            this.colFirmware.ReadOnly = true;
            // 
            // colImage
            // 
            resources.ApplyResources(this.colImage, "colImage");
            this.colImage.Name = "colImage";
            this.colImage.ReadOnly = true;
            this.colImage.Resizable = System.Windows.Forms.DataGridViewTriState.False;
            // 
            // tabControl1
            // 
            resources.ApplyResources(this.tabControl1, "tabControl1");
            this.tabControl1.Controls.Add(this.tabObject);
            this.tabControl1.Controls.Add(this.tabPIN);
            this.tabControl1.Controls.Add(this.tabCert);
            this.tabControl1.Name = "tabControl1";
            this.tabControl1.SelectedIndex = 0;
            // 
            // tabObject
            // 
            resources.ApplyResources(this.tabObject, "tabObject");
            this.tabObject.Controls.Add(this.splitContainer3);
            this.tabObject.Name = "tabObject";
            this.tabObject.UseVisualStyleBackColor = true;
            // 
            // tabPIN
            // 
            resources.ApplyResources(this.tabPIN, "tabPIN");
            this.tabPIN.Controls.Add(this.txtOldPIN);
            this.tabPIN.Controls.Add(this.label4);
            this.tabPIN.Controls.Add(this.btnOK);
            this.tabPIN.Controls.Add(this.txtConfirmPIN);
            this.tabPIN.Controls.Add(this.label1);
            this.tabPIN.Controls.Add(this.txtNewPIN);
            this.tabPIN.Controls.Add(this.lblNew);
            this.tabPIN.Name = "tabPIN";
            this.tabPIN.UseVisualStyleBackColor = true;
            // 
            // txtOldPIN
            // 
            resources.ApplyResources(this.txtOldPIN, "txtOldPIN");
            this.txtOldPIN.Name = "txtOldPIN";
            // 
            // label4
            // 
            resources.ApplyResources(this.label4, "label4");
            this.label4.Name = "label4";
            // 
            // btnOK
            // 
            resources.ApplyResources(this.btnOK, "btnOK");
            this.btnOK.Name = "btnOK";
            this.btnOK.UseVisualStyleBackColor = true;
            this.btnOK.Click += new System.EventHandler(this.btnOK_Click);
            // 
            // txtConfirmPIN
            // 
            resources.ApplyResources(this.txtConfirmPIN, "txtConfirmPIN");
            this.txtConfirmPIN.Name = "txtConfirmPIN";
            // 
            // label1
            // 
            resources.ApplyResources(this.label1, "label1");
            this.label1.Name = "label1";
            // 
            // txtNewPIN
            // 
            resources.ApplyResources(this.txtNewPIN, "txtNewPIN");
            this.txtNewPIN.Name = "txtNewPIN";
            // 
            // lblNew
            // 
            resources.ApplyResources(this.lblNew, "lblNew");
            this.lblNew.Name = "lblNew";
            // 
            // tabCert
            // 
            resources.ApplyResources(this.tabCert, "tabCert");
            this.tabCert.Controls.Add(this.groupBox1);
            this.tabCert.Controls.Add(this.webBrowser1);
            this.tabCert.Name = "tabCert";
            this.tabCert.UseVisualStyleBackColor = true;
            this.tabCert.Enter += new System.EventHandler(this.tabCert_Enter);
            // 
            // groupBox1
            // 
            resources.ApplyResources(this.groupBox1, "groupBox1");
            this.groupBox1.Controls.Add(this.pictureBox1);
            this.groupBox1.Controls.Add(this.label3);
            this.groupBox1.Name = "groupBox1";
            this.groupBox1.TabStop = false;
            // 
            // pictureBox1
            // 
            resources.ApplyResources(this.pictureBox1, "pictureBox1");
            this.pictureBox1.Name = "pictureBox1";
            this.pictureBox1.TabStop = false;
            // 
            // label3
            // 
            resources.ApplyResources(this.label3, "label3");
            this.label3.Name = "label3";
            // 
            // webBrowser1
            // 
            resources.ApplyResources(this.webBrowser1, "webBrowser1");
            this.webBrowser1.Name = "webBrowser1";
            this.webBrowser1.Url = new System.Uri("", System.UriKind.Relative);
            // 
            // panel1
            // 
            resources.ApplyResources(this.panel1, "panel1");
            this.panel1.Controls.Add(this.btnScan);
            this.panel1.Name = "panel1";
            // 
            // btnScan
            // 
            resources.ApplyResources(this.btnScan, "btnScan");
            this.btnScan.Name = "btnScan";
            this.btnScan.UseVisualStyleBackColor = true;
            this.btnScan.Click += new System.EventHandler(this.btnScan_Click);
            // 
            // panelDetails
            // 
            resources.ApplyResources(this.panelDetails, "panelDetails");
            this.panelDetails.Controls.Add(this.label2);
            this.panelDetails.Controls.Add(this.splitContainer2);
            this.panelDetails.Name = "panelDetails";
            // 
            // label2
            // 
            resources.ApplyResources(this.label2, "label2");
            this.label2.ForeColor = System.Drawing.Color.Red;
            this.label2.Name = "label2";
            // 
            // imageICON
            // 
            this.imageICON.ImageStream = ((System.Windows.Forms.ImageListStreamer)(resources.GetObject("imageICON.ImageStream")));
            this.imageICON.TransparentColor = System.Drawing.Color.Transparent;
            this.imageICON.Images.SetKeyName(0, "");
            this.imageICON.Images.SetKeyName(1, "");
            // 
            // imageList2
            // 
            this.imageList2.ImageStream = ((System.Windows.Forms.ImageListStreamer)(resources.GetObject("imageList2.ImageStream")));
            this.imageList2.TransparentColor = System.Drawing.Color.Transparent;
            this.imageList2.Images.SetKeyName(0, "warning1_256.png");
            this.imageList2.Images.SetKeyName(1, "");
            // 
            // timer1
            // 
            this.timer1.Interval = 2000;
            this.timer1.Tick += new System.EventHandler(this.timer1_Tick);
            // 
            // timer2
            // 
            this.timer2.Interval = 2000;
            this.timer2.Tick += new System.EventHandler(this.timer2_Tick);
            // 
            // timer3
            // 
            this.timer3.Interval = 2000;
            this.timer3.Tick += new System.EventHandler(this.timer3_Tick);
            // 
            // TokenView
            // 
            resources.ApplyResources(this, "$this");
            this.AutoScaleMode = System.Windows.Forms.AutoScaleMode.Font;
            this.Controls.Add(this.panelDetails);
            this.Name = "TokenView";
            this.Load += new System.EventHandler(this.TokenView_Load);
            this.splitContainer3.Panel1.ResumeLayout(false);
            this.splitContainer3.Panel2.ResumeLayout(false);
            this.splitContainer3.ResumeLayout(false);
            this.splitContainer2.Panel1.ResumeLayout(false);
            this.splitContainer2.Panel2.ResumeLayout(false);
            this.splitContainer2.ResumeLayout(false);
            ((System.ComponentModel.ISupportInitialize)(this.dgList)).EndInit();
            this.tabControl1.ResumeLayout(false);
            this.tabObject.ResumeLayout(false);
            this.tabPIN.ResumeLayout(false);
            this.tabPIN.PerformLayout();
            this.tabCert.ResumeLayout(false);
            this.groupBox1.ResumeLayout(false);
            this.groupBox1.PerformLayout();
            ((System.ComponentModel.ISupportInitialize)(this.pictureBox1)).EndInit();
            this.panel1.ResumeLayout(false);
            this.panelDetails.ResumeLayout(false);
            this.panelDetails.PerformLayout();
            this.ResumeLayout(false);

        }

        #endregion
        private Panel panelDetails;
        private SplitContainer splitContainer3;
        private DataGridView dgList;
        private ImageList imageICON;
        private SplitContainer splitContainer2;
        private System.ComponentModel.BackgroundWorker bw;
        private TabControl tabControl1;
        private TabPage tabObject;
        private TabPage tabPIN;
        private TreeView treeCert;
        private Button btnSign;
        private Button btnInit;
        private Button btnImport;
        private Button btnGenKeyPair;
        private Button btnRefresh;
        private Button btnOK;
        private TextBox txtConfirmPIN;
        private Label label1;
        private TextBox txtNewPIN;
        private Label lblNew;
        private Button btnScan;
        private Panel panel1;
        private ImageList imageList1;
        private TabPage tabCert;
        private WebBrowser webBrowser1;
        private GroupBox groupBox1;
        private Label label3;
        private PictureBox pictureBox1;
        private ImageList imageList2;
        private Label label2;
        private TextBox txtOldPIN;
        private Label label4;
        private Timer timer1;
        private Timer timer2;
        private Timer timer3;
        private DataGridViewTextBoxColumn colTitle;
        private DataGridViewTextBoxColumn colStatus;
        private DataGridViewTextBoxColumn colSN;
        private DataGridViewTextBoxColumn colManufacturerID;
        private DataGridViewTextBoxColumn colFirmware;
        private DataGridViewImageColumn colImage;



    }
}
