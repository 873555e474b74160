using System;
using System.ComponentModel;
using System.Drawing;
using System.Windows.Forms;

namespace SFAdministrationTool.UI
{
    partial class SetDomainCredentialsForm
    {
        private System.ComponentModel.IContainer components = null;
        private Label label_Description;
        private Label label_DomainUsername;
        private Label label_Password;
        private TextBox textBox_DomainUsername;
        private TextBox textBox_Password;
        private Button button_Cancel;
        private Button button_OK;

        protected override void Dispose(bool disposing)
        {
            if (disposing && (components != null))
            {
                components.Dispose();
            }
            base.Dispose(disposing);
        }

        #region Windows フォーム デザイナで生成されたコード

        /// <summary>
        /// デザイナ サポートに必要なメソッドです。このメソッドの内容を
        /// コード エディタで変更しないでください。
        /// </summary>
        private void InitializeComponent()
        {
            this.label_Description = new Label();
            this.label_DomainUsername = new Label();
            this.label_Password = new Label();
            this.textBox_DomainUsername = new TextBox();
            this.textBox_Password = new TextBox();
            this.button_Cancel = new Button();
            this.button_OK = new Button();
            this.SuspendLayout();

            this.label_Description.Location = new System.Drawing.Point(13, 13);
            this.label_Description.Name = "label_Description";
            this.label_Description.Size = new System.Drawing.Size(309, 14);
            this.label_Description.TabIndex = 0;
            this.label_Description.Text = "Enter domain credentials to access listed devices.";

            this.label_DomainUsername.AutoSize = true;
            this.label_DomainUsername.Location = new System.Drawing.Point(43, 50);
            this.label_DomainUsername.Name = "label_DomainUsername";
            this.label_DomainUsername.Size = new System.Drawing.Size(119, 14);
            this.label_DomainUsername.TabIndex = 1;
            this.label_DomainUsername.Text = "Domain\\User name :";

            this.label_Password.AutoSize = true;
            this.label_Password.Location = new System.Drawing.Point(96, 86);
            this.label_Password.Name = "label_Password";
            this.label_Password.Size = new System.Drawing.Size(66, 14);
            this.label_Password.TabIndex = 2;
            this.label_Password.Text = "Password :";

            this.textBox_DomainUsername.Location = new System.Drawing.Point(168, 47);
            this.textBox_DomainUsername.Name = "textBox_DomainUsername";
            this.textBox_DomainUsername.Size = new System.Drawing.Size(306, 22);
            this.textBox_DomainUsername.TabIndex = 3;

            this.textBox_Password.Location = new System.Drawing.Point(168, 83);
            this.textBox_Password.Name = "textBox_Password";
            this.textBox_Password.PasswordChar = '*';
            this.textBox_Password.Size = new System.Drawing.Size(306, 22);
            this.textBox_Password.TabIndex = 4;


            this.button_Cancel.DialogResult = DialogResult.Cancel;
            this.button_Cancel.Location = new System.Drawing.Point(367, 124);
            this.button_Cancel.Name = "button_Cancel";
            this.button_Cancel.Size = new System.Drawing.Size(107, 23);
            this.button_Cancel.TabIndex = 5;
            this.button_Cancel.Text = "Cancel";
            this.button_Cancel.UseVisualStyleBackColor = true;
            this.button_Cancel.Click += new System.EventHandler(this.button_Cancel_Click);

            this.button_OK.Location = new System.Drawing.Point(254, 124);
            this.button_OK.Name = "button_OK";
            this.button_OK.Size = new System.Drawing.Size(107, 23);
            this.button_OK.TabIndex = 6;
            this.button_OK.Text = "OK";
            this.button_OK.UseVisualStyleBackColor = true;
            this.button_OK.Click += new System.EventHandler(this.button_OK_Click);


            this.AcceptButton = this.button_OK;
            this.AutoScaleDimensions = new System.Drawing.SizeF(7F, 14F);
            this.AutoScaleMode = System.Windows.Forms.AutoScaleMode.Font;
            this.CancelButton = this.button_Cancel;
            this.ClientSize = new System.Drawing.Size(493, 159);
            this.Controls.Add(this.button_OK);
            this.Controls.Add(this.button_Cancel);
            this.Controls.Add(this.textBox_Password);
            this.Controls.Add(this.textBox_DomainUsername);
            this.Controls.Add(this.label_Password);
            this.Controls.Add(this.label_DomainUsername);
            this.Controls.Add(this.label_Description);
            this.Font = new System.Drawing.Font("Tahoma", 9F, FontStyle.Regular, GraphicsUnit.Point, ((byte)(0)));
            this.FormBorderStyle = FormBorderStyle.FixedDialog;
            this.MaximizeBox = false;
            this.MinimizeBox = false;
            this.Name = "SetDomainCredentialsForm";
            this.ShowIcon = false;
            this.ShowInTaskbar = false;
            this.Text = "Set Domain Credentials";
            this.ResumeLayout(false);
            this.PerformLayout();

        }

        #endregion
    }
}
