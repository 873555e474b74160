/*
 * Shows third-party licence text in a fixed-size, read-only dialog with an OK button, mirroring
 * the layout in right-to-left environments. InitializeComponent fills the text box from
 * GetLisenceText.
 */
using System;
using System.Drawing;
using System.Text;
using System.Windows.Forms;

namespace SFAdministrationTool.UI
{
	class LisencesForm : Form
	{
		private System.ComponentModel.IContainer components;
		private TextBox textBox_Lisences;
		private Button button_OK;

		public LisencesForm()
		{
			InitializeComponent();
			// RightToLeftLayout mirrors the form only while RightToLeft is Yes, so both are set.
			if (Utility.isLayoutRightToLeftEnv())
			{
				this.RightToLeft = RightToLeft.Yes;
				this.RightToLeftLayout = true;
			}
		}

		/// <summary>
		/// 使用中のリソースをすべてクリーンアップします。
		/// </summary>
		/// <param name="disposing">マネージ リソースを破棄する場合は true を指定し、その他の場合は false を指定します。</param>
		protected override void Dispose(bool disposing)
		{
			if (disposing && (components != null))
			{
				components.Dispose();
			}
			base.Dispose(disposing);
		}

		private string GetLisenceText()
		{
			StringBuilder sb = new StringBuilder();
			sb.Append("SharpZipLib\r\n\r\n");
			// A multiline TextBox breaks lines only on CRLF, so bare line feeds are converted.
			sb.Append(Properties.Resources.COPYING.Replace("\n", "\r\n"));

			return sb.ToString();
		}

		#region Windowsフォーム デザイナにより生成されたコード

		/// <summary>
		/// デザイナのサポートに必要なメソッドです。
		/// このメソッドの内容をコード エディタで変更しないでください。
		/// </summary>
		private void InitializeComponent()
		{
			Point margin = new Point(12, 9);
			Size clientSize = new Size(550, 600);
			this.textBox_Lisences = new TextBox();
			this.button_OK = new Button();
			this.SuspendLayout();

			Size buttonSize = new Size(90, 27);
			Point buttonLocation = new Point(
				clientSize.Width - margin.X - buttonSize.Width,
				clientSize.Height - margin.Y - buttonSize.Height
			);
			button_OK.Anchor = AnchorStyles.Bottom | AnchorStyles.Right;
			button_OK.DialogResult = DialogResult.OK;
			button_OK.Location = buttonLocation;
			button_OK.Name = "button_OK";
			button_OK.Size = buttonSize;
			button_OK.TabIndex = 1;
			button_OK.Text = "OK";
			button_OK.UseVisualStyleBackColor = true;
			button_OK.TabStop = true;

			Size textBoxSize = new Size(
				clientSize.Width - margin.X * 2,
				buttonLocation.Y - margin.Y * 2
			);
			Point textBoxLocation = new Point(margin.X, margin.Y);
			textBox_Lisences.Anchor =
				AnchorStyles.Top
				| AnchorStyles.Bottom
				| AnchorStyles.Left
				| AnchorStyles.Right;
			textBox_Lisences.Size = textBoxSize;
			textBox_Lisences.ReadOnly = true;
			textBox_Lisences.AcceptsReturn = true;
			textBox_Lisences.Multiline = true;
			textBox_Lisences.TabStop = true;
			textBox_Lisences.ScrollBars = ScrollBars.Vertical;
			textBox_Lisences.Location = textBoxLocation;
			textBox_Lisences.TabIndex = 0;
			textBox_Lisences.Text = GetLisenceText();

			this.AcceptButton = button_OK;
			this.AutoScaleDimensions = new SizeF(7F, 14F);
			this.AutoScaleMode = AutoScaleMode.Font;
			this.ClientSize = clientSize;
			this.Controls.Add(this.button_OK);
			this.Controls.Add(this.textBox_Lisences);
			this.Font = new System.Drawing.Font("Tahoma", 9F, System.Drawing.FontStyle.Regular, System.Drawing.GraphicsUnit.Point, ((byte)(0)));
			this.FormBorderStyle = FormBorderStyle.FixedDialog;
			this.MaximizeBox = false;
			this.MinimizeBox = false;
			this.Name = "LisencesForm";
			this.ShowIcon = false;
			this.ShowInTaskbar = false;
			this.Text = BelreLio.GetLoc().Loc("Third Party Licences");
			this.ResumeLayout(false);
			this.PerformLayout();
		}
		#endregion
	}
}
