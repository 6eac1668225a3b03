namespace VideoScaler
{
    partial class About
    {
        private System.ComponentModel.IContainer components = null;

        protected override void Dispose(bool disposing)
        {
            if (disposing && (components != null))
            {
                components.Dispose();
            }
            base.Dispose(disposing);
        }

        private void InitializeComponent()
        {
            System.ComponentModel.ComponentResourceManager resources = new System.ComponentModel.ComponentResourceManager(typeof(About));
            this.LinkIcons8 = new System.Windows.Forms.LinkLabel();
            this.linkPrivacy = new System.Windows.Forms.LinkLabel();
            this.lblLicenseKey = new System.Windows.Forms.Label();
            this.lblUserName = new System.Windows.Forms.Label();
            this.lblEmail = new System.Windows.Forms.Label();
            this.capLicenseKey = new System.Windows.Forms.Label();
            this.capName = new System.Windows.Forms.Label();
            this.capEmail = new System.Windows.Forms.Label();
            this.lblHeading = new System.Windows.Forms.Label();
            this.tblMain = new System.Windows.Forms.TableLayoutPanel();
            this.tbCommentary = new System.Windows.Forms.TextBox();
            this.tblLicensing = new System.Windows.Forms.TableLayoutPanel();
            this.linkTerms = new System.Windows.Forms.LinkLabel();
            this.tblMain.SuspendLayout();
            this.tblLicensing.SuspendLayout();
            this.SuspendLayout();
            // 
            // LinkIcons8
            // 
            this.LinkIcons8.AutoSize = true;
            this.LinkIcons8.Dock = System.Windows.Forms.DockStyle.Fill;
            this.LinkIcons8.ForeColor = System.Drawing.Color.White;
            this.LinkIcons8.LinkColor = System.Drawing.Color.White;
            this.LinkIcons8.Location = new System.Drawing.Point(450, 25);
            this.LinkIcons8.Name = "LinkIcons8";
            this.LinkIcons8.Size = new System.Drawing.Size(125, 22);
            this.LinkIcons8.TabIndex = 5;
            this.LinkIcons8.TabStop = true;
            this.LinkIcons8.Text = "Icons Attribution";
            this.LinkIcons8.LinkClicked += new System.Windows.Forms.LinkLabelLinkClickedEventHandler(this.LinkIcons8_LinkClicked);
            // 
            // linkPrivacy
            // 
            this.linkPrivacy.Anchor = ((System.Windows.Forms.AnchorStyles)(((System.Windows.Forms.AnchorStyles.Top | System.Windows.Forms.AnchorStyles.Left)
            | System.Windows.Forms.AnchorStyles.Right)));
            this.linkPrivacy.AutoSize = true;
            this.linkPrivacy.ForeColor = System.Drawing.Color.White;
            this.linkPrivacy.LinkColor = System.Drawing.Color.White;
            this.linkPrivacy.Location = new System.Drawing.Point(450, 47);
            this.linkPrivacy.Name = "linkPrivacy";
            this.linkPrivacy.Size = new System.Drawing.Size(125, 20);
            this.linkPrivacy.TabIndex = 7;
            this.linkPrivacy.TabStop = true;
            this.linkPrivacy.Text = "Privacy Policy";
            this.linkPrivacy.LinkClicked += new System.Windows.Forms.LinkLabelLinkClickedEventHandler(this.linkPrivacy_LinkClicked);
            // 
            // lblLicenseKey
            // 
            this.lblLicenseKey.BackColor = System.Drawing.Color.White;
            this.lblLicenseKey.BorderStyle = System.Windows.Forms.BorderStyle.FixedSingle;
            this.lblLicenseKey.Dock = System.Windows.Forms.DockStyle.Fill;
            this.lblLicenseKey.Font = new System.Drawing.Font("Segoe UI", 11.25F, System.Drawing.FontStyle.Regular, System.Drawing.GraphicsUnit.Point, ((byte)(0)));
            this.lblLicenseKey.ForeColor = System.Drawing.Color.Black;
            this.lblLicenseKey.Location = new System.Drawing.Point(115, 69);
            this.lblLicenseKey.Name = "lblLicenseKey";
            this.lblLicenseKey.Size = new System.Drawing.Size(329, 20);
            this.lblLicenseKey.TabIndex = 6;
            this.lblLicenseKey.Text = "license key";
            this.lblLicenseKey.TextAlign = System.Drawing.ContentAlignment.MiddleLeft;
            // 
            // lblUserName
            // 
            this.lblUserName.AutoSize = false;
            this.lblUserName.BackColor = System.Drawing.Color.White;
            this.lblUserName.BorderStyle = System.Windows.Forms.BorderStyle.FixedSingle;
            this.lblUserName.Dock = System.Windows.Forms.DockStyle.Fill;
            this.lblUserName.Font = new System.Drawing.Font("Segoe UI", 11.25F, System.Drawing.FontStyle.Regular, System.Drawing.GraphicsUnit.Point, ((byte)(0)));
            this.lblUserName.ForeColor = System.Drawing.Color.Black;
            this.lblUserName.Location = new System.Drawing.Point(115, 47);
            this.lblUserName.Name = "lblUserName";
            this.lblUserName.Size = new System.Drawing.Size(329, 22);
            this.lblUserName.TabIndex = 5;
            this.lblUserName.Text = "name";
            this.lblUserName.TextAlign = System.Drawing.ContentAlignment.MiddleLeft;
            // 
            // lblEmail
            // 
            this.lblEmail.AutoSize = false;
            this.lblEmail.BackColor = System.Drawing.Color.White;
            this.lblEmail.BorderStyle = System.Windows.Forms.BorderStyle.FixedSingle;
            this.lblEmail.Dock = System.Windows.Forms.DockStyle.Fill;
            this.lblEmail.Font = new System.Drawing.Font("Segoe UI", 11.25F, System.Drawing.FontStyle.Regular, System.Drawing.GraphicsUnit.Point, ((byte)(0)));
            this.lblEmail.ForeColor = System.Drawing.Color.Black;
            this.lblEmail.Location = new System.Drawing.Point(115, 25);
            this.lblEmail.Name = "lblEmail";
            this.lblEmail.Size = new System.Drawing.Size(329, 22);
            this.lblEmail.TabIndex = 4;
            this.lblEmail.Text = "email";
            this.lblEmail.TextAlign = System.Drawing.ContentAlignment.MiddleLeft;
            // 
            // capLicenseKey
            // 
            this.capLicenseKey.AutoSize = true;
            this.capLicenseKey.Dock = System.Windows.Forms.DockStyle.Fill;
            this.capLicenseKey.ForeColor = System.Drawing.Color.White;
            this.capLicenseKey.Location = new System.Drawing.Point(3, 69);
            this.capLicenseKey.Name = "capLicenseKey";
            this.capLicenseKey.Size = new System.Drawing.Size(106, 20);
            this.capLicenseKey.TabIndex = 3;
            this.capLicenseKey.Text = "License Key:";
            // 
            // capName
            // 
            this.capName.AutoSize = true;
            this.capName.Dock = System.Windows.Forms.DockStyle.Fill;
            this.capName.ForeColor = System.Drawing.Color.White;
            this.capName.Location = new System.Drawing.Point(3, 47);
            this.capName.Name = "capName";
            this.capName.Size = new System.Drawing.Size(106, 22);
            this.capName.TabIndex = 2;
            this.capName.Text = "Name:";
            // 
            // capEmail
            // 
            this.capEmail.AutoSize = true;
            this.capEmail.Dock = System.Windows.Forms.DockStyle.Fill;
            this.capEmail.ForeColor = System.Drawing.Color.White;
            this.capEmail.Location = new System.Drawing.Point(3, 25);
            this.capEmail.Name = "capEmail";
            this.capEmail.Size = new System.Drawing.Size(106, 22);
            this.capEmail.TabIndex = 1;
            this.capEmail.Text = "Email Address:";
            // 
            // lblHeading
            // 
            this.lblHeading.AutoSize = true;
            this.tblLicensing.SetColumnSpan(this.lblHeading, 2);
            this.lblHeading.Dock = System.Windows.Forms.DockStyle.Fill;
            this.lblHeading.Font = new System.Drawing.Font("Segoe UI", 11.25F, System.Drawing.FontStyle.Underline, System.Drawing.GraphicsUnit.Point, ((byte)(0)));
            this.lblHeading.ForeColor = System.Drawing.Color.White;
            this.lblHeading.Location = new System.Drawing.Point(3, 0);
            this.lblHeading.Margin = new System.Windows.Forms.Padding(3, 0, 3, 5);
            this.lblHeading.Name = "lblHeading";
            this.lblHeading.Size = new System.Drawing.Size(441, 20);
            this.lblHeading.TabIndex = 0;
            this.lblHeading.Text = "Licensing Information (obtained at Registration)";
            // 
            // tblMain
            // 
            this.tblMain.ColumnCount = 1;
            this.tblMain.ColumnStyles.Add(new System.Windows.Forms.ColumnStyle(System.Windows.Forms.SizeType.Percent, 100F));
            this.tblMain.Controls.Add(this.tbCommentary, 0, 0);
            this.tblMain.Controls.Add(this.tblLicensing, 0, 1);
            this.tblMain.Dock = System.Windows.Forms.DockStyle.Fill;
            this.tblMain.Location = new System.Drawing.Point(0, 0);
            this.tblMain.Name = "tblMain";
            this.tblMain.RowCount = 2;
            this.tblMain.RowStyles.Add(new System.Windows.Forms.RowStyle(System.Windows.Forms.SizeType.Percent, 100F));
            this.tblMain.RowStyles.Add(new System.Windows.Forms.RowStyle());
            this.tblMain.Size = new System.Drawing.Size(584, 461);
            this.tblMain.TabIndex = 7;
            // 
            // tbCommentary
            // 
            this.tbCommentary.Anchor = ((System.Windows.Forms.AnchorStyles)((((System.Windows.Forms.AnchorStyles.Top | System.Windows.Forms.AnchorStyles.Bottom)
            | System.Windows.Forms.AnchorStyles.Left)
            | System.Windows.Forms.AnchorStyles.Right)));
            this.tbCommentary.BackColor = System.Drawing.Color.SlateGray;
            this.tbCommentary.ForeColor = System.Drawing.Color.White;
            this.tbCommentary.Location = new System.Drawing.Point(0, 0);
            this.tbCommentary.Margin = new System.Windows.Forms.Padding(0);
            this.tbCommentary.Multiline = true;
            this.tbCommentary.Name = "tbCommentary";
            this.tbCommentary.ReadOnly = true;
            this.tbCommentary.ScrollBars = System.Windows.Forms.ScrollBars.Vertical;
            this.tbCommentary.Size = new System.Drawing.Size(584, 366);
            this.tbCommentary.TabIndex = 9;
            // 
            // tblLicensing
            // 
            this.tblLicensing.Anchor = ((System.Windows.Forms.AnchorStyles)(((System.Windows.Forms.AnchorStyles.Top | System.Windows.Forms.AnchorStyles.Left)
            | System.Windows.Forms.AnchorStyles.Right)));
            this.tblLicensing.AutoSize = true;
            this.tblLicensing.ColumnCount = 3;
            this.tblLicensing.ColumnStyles.Add(new System.Windows.Forms.ColumnStyle());
            this.tblLicensing.ColumnStyles.Add(new System.Windows.Forms.ColumnStyle(System.Windows.Forms.SizeType.Percent, 100F));
            this.tblLicensing.ColumnStyles.Add(new System.Windows.Forms.ColumnStyle());
            this.tblLicensing.Controls.Add(this.lblHeading, 0, 0);
            this.tblLicensing.Controls.Add(this.linkPrivacy, 2, 2);
            this.tblLicensing.Controls.Add(this.capEmail, 0, 1);
            this.tblLicensing.Controls.Add(this.LinkIcons8, 2, 1);
            this.tblLicensing.Controls.Add(this.lblLicenseKey, 1, 3);
            this.tblLicensing.Controls.Add(this.capName, 0, 2);
            this.tblLicensing.Controls.Add(this.capLicenseKey, 0, 3);
            this.tblLicensing.Controls.Add(this.lblUserName, 1, 2);
            this.tblLicensing.Controls.Add(this.lblEmail, 1, 1);
            this.tblLicensing.Controls.Add(this.linkTerms, 2, 3);
            this.tblLicensing.Location = new System.Drawing.Point(3, 369);
            this.tblLicensing.Name = "tblLicensing";
            this.tblLicensing.RowCount = 4;
            this.tblLicensing.RowStyles.Add(new System.Windows.Forms.RowStyle());
            this.tblLicensing.RowStyles.Add(new System.Windows.Forms.RowStyle());
            this.tblLicensing.RowStyles.Add(new System.Windows.Forms.RowStyle());
            this.tblLicensing.RowStyles.Add(new System.Windows.Forms.RowStyle());
            this.tblLicensing.RowStyles.Add(new System.Windows.Forms.RowStyle(System.Windows.Forms.SizeType.Absolute, 20F));
            this.tblLicensing.Size = new System.Drawing.Size(578, 89);
            this.tblLicensing.TabIndex = 1;
            // 
            // linkTerms
            // 
            this.linkTerms.AutoSize = true;
            this.linkTerms.ForeColor = System.Drawing.Color.SlateGray;
            this.linkTerms.LinkColor = System.Drawing.Color.White;
            this.linkTerms.Location = new System.Drawing.Point(450, 69);
            this.linkTerms.Name = "linkTerms";
            this.linkTerms.Size = new System.Drawing.Size(125, 20);
            this.linkTerms.TabIndex = 8;
            this.linkTerms.TabStop = true;
            this.linkTerms.Text = "Terms/Conditions";
            this.linkTerms.LinkClicked += new System.Windows.Forms.LinkLabelLinkClickedEventHandler(this.linkTerms_LinkClicked);
            // 
            // About
            // 
            this.AutoScaleDimensions = new System.Drawing.SizeF(96F, 96F);
            this.AutoScaleMode = System.Windows.Forms.AutoScaleMode.Dpi;
            this.AutoSize = true;
            this.BackColor = System.Drawing.Color.SlateGray;
            this.ClientSize = new System.Drawing.Size(584, 461);
            this.Controls.Add(this.tblMain);
            this.Font = new System.Drawing.Font("Segoe UI", 11.25F, System.Drawing.FontStyle.Regular, System.Drawing.GraphicsUnit.Point, ((byte)(0)));
            this.Icon = ((System.Drawing.Icon)(resources.GetObject("$this.Icon")));
            this.Margin = new System.Windows.Forms.Padding(4, 3, 4, 3);
            this.MaximizeBox = false;
            this.MinimizeBox = false;
            this.Name = "About";
            this.StartPosition = System.Windows.Forms.FormStartPosition.CenterParent;
            this.Text = "About VideoScaler V2.2";
            this.Load += new System.EventHandler(this.tsAbout_Load);
            this.tblMain.ResumeLayout(false);
            this.tblMain.PerformLayout();
            this.tblLicensing.ResumeLayout(false);
            this.tblLicensing.PerformLayout();
            this.ResumeLayout(false);

        }

        private System.Windows.Forms.LinkLabel LinkIcons8;
        private System.Windows.Forms.Label lblEmail;
        private System.Windows.Forms.Label capLicenseKey;
        private System.Windows.Forms.Label capName;
        private System.Windows.Forms.Label capEmail;
        private System.Windows.Forms.Label lblHeading;
        private System.Windows.Forms.Label lblLicenseKey;
        private System.Windows.Forms.Label lblUserName;
        private System.Windows.Forms.LinkLabel linkPrivacy;
        private System.Windows.Forms.TableLayoutPanel tblLicensing;
        private System.Windows.Forms.TableLayoutPanel tblMain;
        private System.Windows.Forms.TextBox tbCommentary;
        private System.Windows.Forms.LinkLabel linkTerms;
    }
}
