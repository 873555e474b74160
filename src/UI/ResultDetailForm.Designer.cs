using System;
using System.Collections.Generic;
using System.ComponentModel;
using System.Drawing;
using System.Windows.Forms;

namespace SFAdministrationTool.UI
{
    partial class ResultDetailForm
    {
        /// <summary>
        /// 必要なデザイナ変数です。
        /// </summary>
        private System.ComponentModel.IContainer components = null;

        private DataGridView dataGridView;
        private Button button_OK;

        private Button button_SaveXML;

        private DataGridViewTextBoxColumn Column_IPAddress;
        private DataGridViewTextBoxColumn Column_Result;
        private DataGridViewTextBoxColumn Column_Status;
        private DataGridViewTextBoxColumn Column_ErrorNo;
        private DataGridViewTextBoxColumn Column_ErrorDetail;

        /// <summary>
        /// 使用されているリソースに対してクリーンアップを実行します。
        /// </summary>
        /// <param name="disposing">マネージ リソースが破棄される場合 true、破棄されない場合は false です。</param>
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
            this.dataGridView = new DataGridView();
            this.Column_IPAddress = new DataGridViewTextBoxColumn();
            this.Column_Result = new DataGridViewTextBoxColumn();
            this.Column_Status = new DataGridViewTextBoxColumn();
            this.Column_ErrorNo = new DataGridViewTextBoxColumn();
            this.Column_ErrorDetail = new DataGridViewTextBoxColumn();
            this.button_OK = new Button();

            this.button_SaveXML = new Button();
            ((System.ComponentModel.ISupportInitialize)(this.dataGridView)).BeginInit();
            this.SuspendLayout();

            this.dataGridView.AllowUserToAddRows = false;
            this.dataGridView.AllowUserToDeleteRows = false;

            this.dataGridView.Anchor = AnchorStyles.Top | AnchorStyles.Bottom | AnchorStyles.Left | AnchorStyles.Right;
            this.dataGridView.ColumnHeadersHeightSizeMode = DataGridViewColumnHeadersHeightSizeMode.AutoSize;
            this.dataGridView.Columns.AddRange(new DataGridViewColumn[] {
                Column_IPAddress,
                Column_Result,
                Column_Status,
                Column_ErrorNo,
                Column_ErrorDetail
            });

            this.dataGridView.Location = new Point(16, 23);
            this.dataGridView.Name = "dataGridView";

            this.dataGridView.RowHeadersVisible = false;
            this.dataGridView.RowTemplate.Height = 21;
            this.dataGridView.Size = new Size(964, 278);
            this.dataGridView.StandardTab = true;
            this.dataGridView.TabIndex = 1;

            Column_IPAddress.AutoSizeMode = DataGridViewAutoSizeColumnMode.Fill;
            Column_IPAddress.HeaderText = "Column1";
            Column_IPAddress.Name = "Column_IPAddress";
            Column_IPAddress.ReadOnly = true;


            Column_Result.AutoSizeMode = DataGridViewAutoSizeColumnMode.Fill;
            Column_Result.FillWeight = 50F;
            Column_Result.HeaderText = "Column1";
            Column_Result.Name = "Column_Result";
            Column_Result.ReadOnly = true;


            Column_Status.AutoSizeMode = DataGridViewAutoSizeColumnMode.Fill;
            Column_Status.HeaderText = "Column1";
            Column_Status.Name = "Column_Status";
            Column_Status.ReadOnly = true;
            

            Column_ErrorNo.AutoSizeMode = DataGridViewAutoSizeColumnMode.Fill;
            Column_ErrorNo.FillWeight = 50F;
            Column_ErrorNo.HeaderText = "Column1";
            Column_ErrorNo.Name = "Column_ErrorNo";
            Column_ErrorNo.ReadOnly = true;
            

            Column_ErrorDetail.AutoSizeMode = DataGridViewAutoSizeColumnMode.Fill;
            Column_ErrorDetail.FillWeight = 180F;
            Column_ErrorDetail.HeaderText = "Column1";
            Column_ErrorDetail.Name = "Column_ErrorDetail";
            Column_ErrorDetail.ReadOnly = true;
            

            this.button_OK.Anchor = AnchorStyles.Bottom | AnchorStyles.Right;
            this.button_OK.AutoSize = true;
            this.button_OK.DialogResult = DialogResult.Cancel;
            this.button_OK.Location = new Point(890, 309);
            this.button_OK.Name = "button_OK";
            this.button_OK.Size = new Size(90, 27);
            this.button_OK.TabIndex = 0;
            this.button_OK.Text = "OK";
            this.button_OK.UseVisualStyleBackColor = true;
            this.button_OK.Click += new System.EventHandler(button_Return_Click);

            this.button_SaveXML.Anchor = AnchorStyles.Bottom | AnchorStyles.Right;
            this.button_SaveXML.AutoSize = true;
            this.button_SaveXML.Location = new Point(794, 309);
            this.button_SaveXML.Name = "button_SaveXML";
            this.button_SaveXML.Size = new Size(90, 27);
            this.button_SaveXML.TabIndex = 2;
            this.button_SaveXML.Text = "Save";
            this.button_SaveXML.UseVisualStyleBackColor = true;
            this.button_SaveXML.Click += new System.EventHandler(button_SaveXML_Click);

            AcceptButton = button_OK;
            this.AutoScaleDimensions = new SizeF(7.0F, 14.0F);
            this.AutoScaleMode = AutoScaleMode.Font;

            this.ClientSize = new System.Drawing.Size(992, 348);

            this.Controls.Add(this.button_SaveXML);

            this.Controls.Add(this.button_OK);
            this.Controls.Add(this.dataGridView);
            this.Font = new System.Drawing.Font("Tahoma", 9F, FontStyle.Regular, GraphicsUnit.Point, ((byte)(0)));
            this.MinimumSize = new System.Drawing.Size(1008, 387);
            this.Name = "ResultDetailForm";
            this.ShowIcon = false;
            this.ShowInTaskbar = false;
            this.Text = "ResultDetail";
            ((System.ComponentModel.ISupportInitialize)(this.dataGridView)).EndInit();
            this.ResumeLayout(false);
            this.PerformLayout();
        }
        #endregion
    }
}
