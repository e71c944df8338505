namespace ClientInspector
{
    using System.Windows.Forms;
    partial class ManageView
    {
        /// <summary>
        /// Required designer variable.
        /// </summary>
        private System.ComponentModel.IContainer components = null;

        /// <summary>
        /// Clean up any resources being used.
        /// </summary>
        /// <param name="disposing">true if managed resources should be disposed; otherwise, false.</param>
        protected override void Dispose(bool disposing)
        {
            if (disposing && (components != null))
            {
                components.Dispose();
            }
            base.Dispose(disposing);
        }

        #region Component Designer generated code

        /// <summary>
        /// Required method for Designer support - do not modify
        /// the contents of this method with the code editor.
        /// </summary>
        private void InitializeComponent()
        {
            this.components = new System.ComponentModel.Container();
            System.ComponentModel.ComponentResourceManager resources = new System.ComponentModel.ComponentResourceManager(typeof(ManageView));
            this.splitContainer1 = new System.Windows.Forms.SplitContainer();
            this.panel1 = new System.Windows.Forms.Panel();
            this.btnReader = new System.Windows.Forms.Button();
            this.cboReader = new System.Windows.Forms.ComboBox();
            this.lblReader = new System.Windows.Forms.Label();
            this.panel2 = new System.Windows.Forms.Panel();
            this.btnDisconnect = new System.Windows.Forms.Button();
            this.btnConnect = new System.Windows.Forms.Button();
            this.tabControl1 = new System.Windows.Forms.TabControl();
            this.tabCert = new System.Windows.Forms.TabPage();
            this.splitContainer2 = new System.Windows.Forms.SplitContainer();
            this.treeCert = new System.Windows.Forms.TreeView();
            this.imageList1 = new System.Windows.Forms.ImageList(this.components);
            this.btnSign = new System.Windows.Forms.Button();
            this.btnInit = new System.Windows.Forms.Button();
            this.btnImport = new System.Windows.Forms.Button();
            this.btnGenKeyPair = new System.Windows.Forms.Button();
            this.btnRefresh = new System.Windows.Forms.Button();
            this.tabPIN = new System.Windows.Forms.TabPage();
            this.btnOK = new System.Windows.Forms.Button();
            this.txtConfirmPIN = new System.Windows.Forms.TextBox();
            this.label1 = new System.Windows.Forms.Label();
            this.txtNewPIN = new System.Windows.Forms.TextBox();
            this.lblNew = new System.Windows.Forms.Label();
            this.tabApply = new System.Windows.Forms.TabPage();
            this.panelApplyStatus = new System.Windows.Forms.Panel();
            this.pgbApply = new System.Windows.Forms.ProgressBar();
            this.lblMessage = new System.Windows.Forms.Label();
            this.lblStatus = new System.Windows.Forms.Label();
            this.panelApply = new System.Windows.Forms.Panel();
            this.btnApply = new System.Windows.Forms.Button();
            this.txtEmail = new System.Windows.Forms.TextBox();
            this.lblEmail = new System.Windows.Forms.Label();
            this.txtCN = new System.Windows.Forms.TextBox();
            this.lblCN = new System.Windows.Forms.Label();
            this.openFileDialog1 = new System.Windows.Forms.OpenFileDialog();
            this.bw = new System.ComponentModel.BackgroundWorker();
            this.splitContainer1.Panel1.SuspendLayout();
            this.splitContainer1.Panel2.SuspendLayout();
            this.splitContainer1.SuspendLayout();
            this.panel1.SuspendLayout();
            this.panel2.SuspendLayout();
            this.tabControl1.SuspendLayout();
            this.tabCert.SuspendLayout();
            this.splitContainer2.Panel1.SuspendLayout();
            this.splitContainer2.Panel2.SuspendLayout();
            this.splitContainer2.SuspendLayout();
            this.tabPIN.SuspendLayout();
            this.tabApply.SuspendLayout();
            this.panelApplyStatus.SuspendLayout();
            this.panelApply.SuspendLayout();
            this.SuspendLayout();
            // 
            // splitContainer1
            // 
            resources.ApplyResources(this.splitContainer1, "splitContainer1");
            this.splitContainer1.FixedPanel = System.Windows.Forms.FixedPanel.Panel1;
            this.splitContainer1.Name = "splitContainer1";
            // 
            // splitContainer1.Panel1
            // 
            resources.ApplyResources(this.splitContainer1.Panel1, "splitContainer1.Panel1");
            this.splitContainer1.Panel1.Controls.Add(this.panel1);
            this.splitContainer1.Panel1.Controls.Add(this.panel2);
            // 
            // splitContainer1.Panel2
            // 
            resources.ApplyResources(this.splitContainer1.Panel2, "splitContainer1.Panel2");
            this.splitContainer1.Panel2.Controls.Add(this.tabControl1);
            // 
            // panel1
            // 
            resources.ApplyResources(this.panel1, "panel1");
            this.panel1.Controls.Add(this.btnReader);
            this.panel1.Controls.Add(this.cboReader);
            this.panel1.Controls.Add(this.lblReader);
            this.panel1.Name = "panel1";
            // 
            // btnReader
            // 
            resources.ApplyResources(this.btnReader, "btnReader");
            this.btnReader.Name = "btnReader";
            this.btnReader.UseVisualStyleBackColor = true;
            this.btnReader.Click += new System.EventHandler(this.btnReader_Click);
            // 
            // cboReader
            // 
            resources.ApplyResources(this.cboReader, "cboReader");
            this.cboReader.DropDownHeight = 120;
            this.cboReader.DropDownStyle = System.Windows.Forms.ComboBoxStyle.DropDownList;
            this.cboReader.FormattingEnabled = true;
            this.cboReader.Name = "cboReader";
            // 
            // lblReader
            // 
            resources.ApplyResources(this.lblReader, "lblReader");
            this.lblReader.Name = "lblReader";
            // 
            // panel2
            // 
            resources.ApplyResources(this.panel2, "panel2");
            this.panel2.Controls.Add(this.btnDisconnect);
            this.panel2.Controls.Add(this.btnConnect);
            this.panel2.Name = "panel2";
            // 
            // btnDisconnect
            // 
            resources.ApplyResources(this.btnDisconnect, "btnDisconnect");
            this.btnDisconnect.Name = "btnDisconnect";
            this.btnDisconnect.UseVisualStyleBackColor = true;
            this.btnDisconnect.Click += new System.EventHandler(this.btnDisconnect_Click);
            // 
            // btnConnect
            // 
            resources.ApplyResources(this.btnConnect, "btnConnect");
            this.btnConnect.Name = "btnConnect";
            this.btnConnect.UseVisualStyleBackColor = true;
            this.btnConnect.Click += new System.EventHandler(this.btnConnect_Click);
            // 
            // tabControl1
            // 
            resources.ApplyResources(this.tabControl1, "tabControl1");
            this.tabControl1.Controls.Add(this.tabCert);
            this.tabControl1.Controls.Add(this.tabPIN);
            this.tabControl1.Controls.Add(this.tabApply);
            this.tabControl1.Name = "tabControl1";
            this.tabControl1.SelectedIndex = 0;
            // 
            // tabCert
            // 
            resources.ApplyResources(this.tabCert, "tabCert");
            this.tabCert.Controls.Add(this.splitContainer2);
            this.tabCert.Name = "tabCert";
            this.tabCert.UseVisualStyleBackColor = true;
            // 
            // splitContainer2
            // 
            resources.ApplyResources(this.splitContainer2, "splitContainer2");
            this.splitContainer2.Name = "splitContainer2";
            // 
            // splitContainer2.Panel1
            // 
            resources.ApplyResources(this.splitContainer2.Panel1, "splitContainer2.Panel1");
            this.splitContainer2.Panel1.Controls.Add(this.treeCert);
            // 
            // splitContainer2.Panel2
            // 
            resources.ApplyResources(this.splitContainer2.Panel2, "splitContainer2.Panel2");
            this.splitContainer2.Panel2.Controls.Add(this.btnSign);
            this.splitContainer2.Panel2.Controls.Add(this.btnInit);
            this.splitContainer2.Panel2.Controls.Add(this.btnImport);
            this.splitContainer2.Panel2.Controls.Add(this.btnGenKeyPair);
            this.splitContainer2.Panel2.Controls.Add(this.btnRefresh);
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
            this.btnSign.Click += new System.EventHandler(this.btnSign_Click);
            // 
            // btnInit
            // 
            resources.ApplyResources(this.btnInit, "btnInit");
            this.btnInit.Name = "btnInit";
            this.btnInit.UseVisualStyleBackColor = true;
            this.btnInit.Click += new System.EventHandler(this.btnInit_Click);
            // 
            // btnImport
            // 
            resources.ApplyResources(this.btnImport, "btnImport");
            this.btnImport.Name = "btnImport";
            this.btnImport.UseVisualStyleBackColor = true;
            this.btnImport.Click += new System.EventHandler(this.btnImport_Click);
            // 
            // btnGenKeyPair
            // 
            resources.ApplyResources(this.btnGenKeyPair, "btnGenKeyPair");
            this.btnGenKeyPair.BackColor = System.Drawing.Color.Transparent;
            this.btnGenKeyPair.Name = "btnGenKeyPair";
            this.btnGenKeyPair.UseVisualStyleBackColor = false;
            this.btnGenKeyPair.Click += new System.EventHandler(this.btnGenKeyPair_Click);
            // 
            // btnRefresh
            // 
            resources.ApplyResources(this.btnRefresh, "btnRefresh");
            this.btnRefresh.Name = "btnRefresh";
            this.btnRefresh.UseVisualStyleBackColor = true;
            this.btnRefresh.Click += new System.EventHandler(this.btnRefresh_Click);
            // 
            // tabPIN
            // 
            resources.ApplyResources(this.tabPIN, "tabPIN");
            this.tabPIN.Controls.Add(this.btnOK);
            this.tabPIN.Controls.Add(this.txtConfirmPIN);
            this.tabPIN.Controls.Add(this.label1);
            this.tabPIN.Controls.Add(this.txtNewPIN);
            this.tabPIN.Controls.Add(this.lblNew);
            this.tabPIN.Name = "tabPIN";
            this.tabPIN.UseVisualStyleBackColor = true;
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
            // tabApply
            // 
            resources.ApplyResources(this.tabApply, "tabApply");
            this.tabApply.Controls.Add(this.panelApplyStatus);
            this.tabApply.Controls.Add(this.panelApply);
            this.tabApply.Name = "tabApply";
            this.tabApply.UseVisualStyleBackColor = true;
            // 
            // panelApplyStatus
            // 
            resources.ApplyResources(this.panelApplyStatus, "panelApplyStatus");
            this.panelApplyStatus.Controls.Add(this.pgbApply);
            this.panelApplyStatus.Controls.Add(this.lblMessage);
            this.panelApplyStatus.Controls.Add(this.lblStatus);
            this.panelApplyStatus.Name = "panelApplyStatus";
            // 
            // pgbApply
            // 
            resources.ApplyResources(this.pgbApply, "pgbApply");
            this.pgbApply.Name = "pgbApply";
            this.pgbApply.Step = 20;
            // 
            // lblMessage
            // 
            resources.ApplyResources(this.lblMessage, "lblMessage");
            this.lblMessage.Name = "lblMessage";
            // 
            // lblStatus
            // 
            resources.ApplyResources(this.lblStatus, "lblStatus");
            this.lblStatus.Name = "lblStatus";
            // 
            // panelApply
            // 
            resources.ApplyResources(this.panelApply, "panelApply");
            this.panelApply.Controls.Add(this.btnApply);
            this.panelApply.Controls.Add(this.txtEmail);
            this.panelApply.Controls.Add(this.lblEmail);
            this.panelApply.Controls.Add(this.txtCN);
            this.panelApply.Controls.Add(this.lblCN);
            this.panelApply.Name = "panelApply";
            // 
            // btnApply
            // 
            resources.ApplyResources(this.btnApply, "btnApply");
            this.btnApply.Name = "btnApply";
            this.btnApply.UseVisualStyleBackColor = true;
            this.btnApply.Click += new System.EventHandler(this.btnApply_Click);
            // 
            // txtEmail
            // 
            resources.ApplyResources(this.txtEmail, "txtEmail");
            this.txtEmail.Name = "txtEmail";
            // 
            // lblEmail
            // 
            resources.ApplyResources(this.lblEmail, "lblEmail");
            this.lblEmail.Name = "lblEmail";
            // 
            // txtCN
            // 
            resources.ApplyResources(this.txtCN, "txtCN");
            this.txtCN.Name = "txtCN";
            // 
            // lblCN
            // 
            resources.ApplyResources(this.lblCN, "lblCN");
            this.lblCN.Name = "lblCN";
            // 
            // openFileDialog1
            // 
            resources.ApplyResources(this.openFileDialog1, "openFileDialog1");
            // 
            // ManageView
            // 
            resources.ApplyResources(this, "$this");
            this.AutoScaleMode = System.Windows.Forms.AutoScaleMode.Font;
            this.Controls.Add(this.splitContainer1);
            this.Name = "ManageView";
            this.Load += new System.EventHandler(this.ManageView_Load);
            this.splitContainer1.Panel1.ResumeLayout(false);
            this.splitContainer1.Panel2.ResumeLayout(false);
            this.splitContainer1.ResumeLayout(false);
            this.panel1.ResumeLayout(false);
            this.panel1.PerformLayout();
            this.panel2.ResumeLayout(false);
            this.tabControl1.ResumeLayout(false);
            this.tabCert.ResumeLayout(false);
            this.splitContainer2.Panel1.ResumeLayout(false);
            this.splitContainer2.Panel2.ResumeLayout(false);
            this.splitContainer2.ResumeLayout(false);
            this.tabPIN.ResumeLayout(false);
            this.tabPIN.PerformLayout();
            this.tabApply.ResumeLayout(false);
            this.panelApplyStatus.ResumeLayout(false);
            this.panelApplyStatus.PerformLayout();
            this.panelApply.ResumeLayout(false);
            this.panelApply.PerformLayout();
            this.ResumeLayout(false);

        }

        #endregion

        private System.Windows.Forms.ImageList imageList1;
        private System.Windows.Forms.Button btnApply;
        private System.Windows.Forms.TextBox txtEmail;
        private System.Windows.Forms.Label lblEmail;
        private System.Windows.Forms.TextBox txtCN;
        private System.Windows.Forms.Panel panelApply;
        private System.Windows.Forms.Label lblCN;
        private System.Windows.Forms.ProgressBar pgbApply;
        private System.Windows.Forms.Label lblMessage;
        private System.Windows.Forms.Label lblStatus;
        private System.Windows.Forms.Panel panelApplyStatus;
        private System.Windows.Forms.TabPage tabApply;
        private System.Windows.Forms.TabPage tabPIN;
        private System.Windows.Forms.Button btnOK;
        private System.Windows.Forms.TextBox txtConfirmPIN;
        private System.Windows.Forms.Label label1;
        private System.Windows.Forms.TextBox txtNewPIN;
        private System.Windows.Forms.Label lblNew;
        private System.Windows.Forms.SplitContainer splitContainer1;
        private System.Windows.Forms.Panel panel1;
        private System.Windows.Forms.ComboBox cboReader;
        private System.Windows.Forms.Label lblReader;
        private System.Windows.Forms.Button btnConnect;
        private System.Windows.Forms.TabControl tabControl1;
        private System.Windows.Forms.TabPage tabCert;
        private System.Windows.Forms.SplitContainer splitContainer2;
        private System.Windows.Forms.TreeView treeCert;
        private System.Windows.Forms.Button btnSign;
        private System.Windows.Forms.Button btnInit;
        private System.Windows.Forms.Button btnImport;
        private System.Windows.Forms.Button btnGenKeyPair;
        private System.Windows.Forms.Button btnRefresh;
        private System.Windows.Forms.Button btnDisconnect;
        private System.Windows.Forms.Button btnReader;
        private System.Windows.Forms.Panel panel2;
        private System.Windows.Forms.OpenFileDialog openFileDialog1;
        private System.ComponentModel.BackgroundWorker bw;
    }
}
