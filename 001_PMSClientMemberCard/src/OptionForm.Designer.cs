namespace PMS.Client.MemberCard
{
    partial class OptionForm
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
            this.memberCardTypeLbl = new System.Windows.Forms.Label();
            this.memberCardTypeCmb = new System.Windows.Forms.ComboBox();
            this.disabledChk = new System.Windows.Forms.CheckBox();
            this.noteLbl = new System.Windows.Forms.Label();
            this.okBtn = new System.Windows.Forms.Button();
            this.cancelBtn = new System.Windows.Forms.Button();
            this.SuspendLayout();
            // 
            // memberCardTypeLbl
            // 
            this.memberCardTypeLbl.AutoSize = true;
            this.memberCardTypeLbl.Location = new System.Drawing.Point(12, 15);
            this.memberCardTypeLbl.Name = "memberCardTypeLbl";
            this.memberCardTypeLbl.Text = "会员卡型号:";
            // 
            // memberCardTypeCmb
            // 
            this.memberCardTypeCmb.DropDownStyle = System.Windows.Forms.ComboBoxStyle.DropDownList;
            this.memberCardTypeCmb.Location = new System.Drawing.Point(90, 12);
            this.memberCardTypeCmb.Name = "memberCardTypeCmb";
            this.memberCardTypeCmb.Size = new System.Drawing.Size(160, 20);
            this.memberCardTypeCmb.TabIndex = 0;
            // 
            // disabledChk
            // 
            this.disabledChk.AutoSize = true;
            this.disabledChk.Location = new System.Drawing.Point(90, 40);
            this.disabledChk.Name = "disabledChk";
            this.disabledChk.TabIndex = 1;
            this.disabledChk.Text = "禁用会员卡";
            // 
            // noteLbl
            // 
            this.noteLbl.AutoSize = true;
            this.noteLbl.Location = new System.Drawing.Point(12, 68);
            this.noteLbl.Name = "noteLbl";
            this.noteLbl.Text = "设置在程序下次启动时生效";
            // 
            // okBtn
            // 
            this.okBtn.Location = new System.Drawing.Point(94, 92);
            this.okBtn.Name = "okBtn";
            this.okBtn.Size = new System.Drawing.Size(75, 23);
            this.okBtn.TabIndex = 2;
            this.okBtn.Text = "确定";
            this.okBtn.Click += new System.EventHandler(this.okBtn_Click);
            // 
            // cancelBtn
            // 
            this.cancelBtn.DialogResult = System.Windows.Forms.DialogResult.Cancel;
            this.cancelBtn.Location = new System.Drawing.Point(175, 92);
            this.cancelBtn.Name = "cancelBtn";
            this.cancelBtn.Size = new System.Drawing.Size(75, 23);
            this.cancelBtn.TabIndex = 3;
            this.cancelBtn.Text = "取消";
            // 
            // OptionForm
            // 
            this.AcceptButton = this.okBtn;
            this.CancelButton = this.cancelBtn;
            this.ClientSize = new System.Drawing.Size(264, 127);
            this.Controls.Add(this.memberCardTypeLbl);
            this.Controls.Add(this.memberCardTypeCmb);
            this.Controls.Add(this.disabledChk);
            this.Controls.Add(this.noteLbl);
            this.Controls.Add(this.okBtn);
            this.Controls.Add(this.cancelBtn);
            this.FormBorderStyle = System.Windows.Forms.FormBorderStyle.FixedDialog;
            this.MaximizeBox = false;
            this.MinimizeBox = false;
            this.Name = "OptionForm";
            this.StartPosition = System.Windows.Forms.FormStartPosition.CenterParent;
            this.Text = "选项";
            this.ResumeLayout(false);
            this.PerformLayout();
        }

        private System.Windows.Forms.Label memberCardTypeLbl;
        private System.Windows.Forms.ComboBox memberCardTypeCmb;
        private System.Windows.Forms.CheckBox disabledChk;
        private System.Windows.Forms.Label noteLbl;
        private System.Windows.Forms.Button okBtn;
        private System.Windows.Forms.Button cancelBtn;
    }
}
