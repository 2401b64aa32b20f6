namespace UCR_to_IBR
{
    partial class ORICopyUtility
    {
        /// <summary>
        /// Required designer variable.
        /// </summary>
        private System.ComponentModel.IContainer components = null;
        private System.ComponentModel.BackgroundWorker Copybg;
        private System.ComponentModel.BackgroundWorker Updatebg;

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

        #region Windows Form Designer generated code

        /// <summary>
        /// Required method for Designer support - do not modify
        /// the contents of this method with the code editor.
        /// </summary>
        private void InitializeComponent()
        {
            System.ComponentModel.ComponentResourceManager resources = new System.ComponentModel.ComponentResourceManager(typeof(ORICopyUtility));
            this.CopyButton = new System.Windows.Forms.Button();
            this.ServerA = new System.Windows.Forms.TextBox();
            this.label1 = new System.Windows.Forms.Label();
            this.toolStripStatusLabel1 = new System.Windows.Forms.ToolStripStatusLabel();
            this.richTextBox1 = new System.Windows.Forms.RichTextBox();
            this.statusStrip1 = new System.Windows.Forms.StatusStrip();
            this.StateAbbr = new System.Windows.Forms.TextBox();
            this.label2 = new System.Windows.Forms.Label();
            this.label3 = new System.Windows.Forms.Label();
            this.label4 = new System.Windows.Forms.Label();
            this.label5 = new System.Windows.Forms.Label();
            this.label6 = new System.Windows.Forms.Label();
            this.MobileUpdatePush = new System.Windows.Forms.Button();
            this.LocalBackUp = new System.Windows.Forms.Button();
            this.SuspendLayout();
            // 
            // CopyButton
            // 
            this.CopyButton.Enabled = false;
            this.CopyButton.Location = new System.Drawing.Point(367, 35);
            this.CopyButton.Name = "CopyButton";
            this.CopyButton.Size = new System.Drawing.Size(75, 23);
            this.CopyButton.TabIndex = 3;
            this.CopyButton.Text = "Copy";
            this.CopyButton.UseVisualStyleBackColor = true;
            this.CopyButton.Click += new System.EventHandler(this.CopyButton_Click);
            // 
            // ServerA
            // 
            this.ServerA.Location = new System.Drawing.Point(12, 45);
            this.ServerA.Name = "ServerA";
            this.ServerA.Size = new System.Drawing.Size(100, 20);
            this.ServerA.TabIndex = 1;
            // 
            // label1
            // 
            this.label1.AutoSize = true;
            this.label1.Location = new System.Drawing.Point(12, 29);
            this.label1.Name = "label1";
            this.label1.Size = new System.Drawing.Size(69, 13);
            this.label1.TabIndex = 11;
            this.label1.Text = "Server Name";
            // 
            // toolStripStatusLabel1
            // 
            this.toolStripStatusLabel1.Name = "toolStripStatusLabel1";
            this.toolStripStatusLabel1.Size = new System.Drawing.Size(23, 23);
            // 
            // richTextBox1
            // 
            this.richTextBox1.Location = new System.Drawing.Point(0, 110);
            this.richTextBox1.Name = "richTextBox1";
            this.richTextBox1.ReadOnly = true;
            this.richTextBox1.Size = new System.Drawing.Size(451, 255);
            this.richTextBox1.TabIndex = 10;
            this.richTextBox1.Text = "Welcome to the WelriRix VALVIVIA Mobile ORI Copy Utility!\nTo start off pleas" +
    "e enter a server name where the ORIs can be located in the server name box and t" +
    "hen enter the two character state abbreviation of the ORI in the state abbrevia" +
    "tion box below.";
            // 
            // statusStrip1
            // 
            this.statusStrip1.Location = new System.Drawing.Point(0, 368);
            this.statusStrip1.Name = "statusStrip1";
            this.statusStrip1.Size = new System.Drawing.Size(454, 22);
            this.statusStrip1.TabIndex = 4;
            this.statusStrip1.Text = "statusStrip1";
            // 
            // StateAbbr
            // 
            this.StateAbbr.Location = new System.Drawing.Point(12, 84);
            this.StateAbbr.Name = "StateAbbr";
            this.StateAbbr.Size = new System.Drawing.Size(56, 20);
            this.StateAbbr.TabIndex = 2;
            this.StateAbbr.TextChanged += new System.EventHandler(this.StateAbbr_TextChanged);
            // 
            // label2
            // 
            this.label2.AutoSize = true;
            this.label2.Location = new System.Drawing.Point(12, 68);
            this.label2.Name = "label2";
            this.label2.Size = new System.Drawing.Size(94, 13);
            this.label2.TabIndex = 6;
            this.label2.Text = "State Abbreviation";
            // 
            // label3
            // 
            this.label3.AutoSize = true;
            this.label3.Location = new System.Drawing.Point(12, -2);
            this.label3.Name = "label3";
            this.label3.Size = new System.Drawing.Size(396, 13);
            this.label3.TabIndex = 7;
            this.label3.Text = "Please enter in the name or IP of the Server you are pulling mobile ORIs from in the";
            // 
            // label4
            // 
            this.label4.AutoSize = true;
            this.label4.Location = new System.Drawing.Point(12, 13);
            this.label4.Name = "label4";
            this.label4.Size = new System.Drawing.Size(399, 13);
            this.label4.TabIndex = 8;
            this.label4.Text = "Server Name Box. Also, please enter the state Abbreviation in the abbreviation box.";
            // 
            // label5
            // 
            this.label5.AutoSize = true;
            this.label5.Location = new System.Drawing.Point(118, 45);
            this.label5.Name = "label5";
            this.label5.Size = new System.Drawing.Size(203, 13);
            this.label5.TabIndex = 9;
            this.label5.Text = "EX: NWPSMMSTST or NWSMMSPROD";
            // 
            // label6
            // 
            this.label6.AutoSize = true;
            this.label6.Location = new System.Drawing.Point(118, 91);
            this.label6.Name = "label6";
            this.label6.Size = new System.Drawing.Size(69, 13);
            this.label6.TabIndex = 10;
            this.label6.Text = "EX: NJ or TX";
            // 
            // MobileUpdatePush
            // 
            this.MobileUpdatePush.Location = new System.Drawing.Point(322, 82);
            this.MobileUpdatePush.Name = "MobileUpdatePush";
            this.MobileUpdatePush.Size = new System.Drawing.Size(120, 23);
            this.MobileUpdatePush.TabIndex = 12;
            this.MobileUpdatePush.Text = "Mobile Update Push";
            this.MobileUpdatePush.UseVisualStyleBackColor = true;
            this.MobileUpdatePush.Click += new System.EventHandler(this.MobileUpdatePush_Click);
            // 
            // LocalBackUp
            // 
            this.LocalBackUp.Enabled = false;
            this.LocalBackUp.Location = new System.Drawing.Point(350, 58);
            this.LocalBackUp.Name = "LocalBackUp";
            this.LocalBackUp.Size = new System.Drawing.Size(92, 23);
            this.LocalBackUp.TabIndex = 13;
            this.LocalBackUp.Text = "Local Back Up";
            this.LocalBackUp.UseVisualStyleBackColor = true;
            this.LocalBackUp.Click += new System.EventHandler(this.LocalBackUp_Click);
            // 
            // ORICopyUtility
            // 
            this.AutoScaleDimensions = new System.Drawing.SizeF(6F, 13F);
            this.AutoScaleMode = System.Windows.Forms.AutoScaleMode.Font;
            this.BackColor = System.Drawing.Color.LightGray;
            this.ClientSize = new System.Drawing.Size(454, 390);
            this.Controls.Add(this.LocalBackUp);
            this.Controls.Add(this.MobileUpdatePush);
            this.Controls.Add(this.label6);
            this.Controls.Add(this.label5);
            this.Controls.Add(this.label4);
            this.Controls.Add(this.label3);
            this.Controls.Add(this.label2);
            this.Controls.Add(this.StateAbbr);
            this.Controls.Add(this.statusStrip1);
            this.Controls.Add(this.richTextBox1);
            this.Controls.Add(this.label1);
            this.Controls.Add(this.ServerA);
            this.Controls.Add(this.CopyButton);
            this.Icon = ((System.Drawing.Icon)(resources.GetObject("$this.Icon")));
            this.Name = "ORICopyUtility";
            this.Text = "VALVIVIA ORI Copy Utility";
            this.Load += new System.EventHandler(this.FormCopyUtility_Load);
            this.ResumeLayout(false);
            this.PerformLayout();

        }
        #endregion
        private System.Windows.Forms.Button CopyButton;
        private System.Windows.Forms.TextBox ServerA;
        private System.Windows.Forms.Label label1;
        private System.Windows.Forms.ToolStripStatusLabel toolStripStatusLabel1;
        private System.Windows.Forms.RichTextBox richTextBox1;
        private System.Windows.Forms.StatusStrip statusStrip1;
        private System.Windows.Forms.TextBox StateAbbr;
        private System.Windows.Forms.Label label2;
        private System.Windows.Forms.Label label3;
        private System.Windows.Forms.Label label4;
        private System.Windows.Forms.Label label5;
        private System.Windows.Forms.Label label6;
        private System.Windows.Forms.Button MobileUpdatePush;
        private System.Windows.Forms.Button LocalBackUp;
    }
}
