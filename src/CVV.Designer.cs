namespace Zalmerel
{
    partial class CVV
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
            this.lbl_cvv = new System.Windows.Forms.Label();
            this.txt_cvv = new System.Windows.Forms.TextBox();
            this.btn_cancelar = new System.Windows.Forms.Button();
            this.btn_confirm = new System.Windows.Forms.Button();
            this.lbl_card = new System.Windows.Forms.Label();
            this.lbl_cvv_digits = new System.Windows.Forms.Label();
            this.SuspendLayout();
            // 
            // lbl_cvv
            // 
            this.lbl_cvv.AutoSize = true;
            this.lbl_cvv.ForeColor = System.Drawing.Color.FromArgb(111, 0, 255);
            this.lbl_cvv.Location = new System.Drawing.Point(12, 36);
            this.lbl_cvv.Name = "lbl_cvv";
            this.lbl_cvv.Size = new System.Drawing.Size(106, 13);
            this.lbl_cvv.TabIndex = 0;
            this.lbl_cvv.Text = "Código de Seguridad";
            // 
            // txt_cvv
            // 
            this.txt_cvv.Location = new System.Drawing.Point(124, 33);
            this.txt_cvv.Name = "txt_cvv";
            this.txt_cvv.PasswordChar = '*';
            this.txt_cvv.Size = new System.Drawing.Size(61, 20);
            this.txt_cvv.TabIndex = 1;
            this.txt_cvv.UseSystemPasswordChar = true;
            this.txt_cvv.TextChanged += new System.EventHandler(this.txt_cvv_TextChanged);
            // 
            // btn_cancelar
            // 
            this.btn_cancelar.BackColor = System.Drawing.SystemColors.ControlLightLight;
            this.btn_cancelar.DialogResult = System.Windows.Forms.DialogResult.Cancel;
            this.btn_cancelar.FlatAppearance.BorderColor = System.Drawing.Color.FromArgb(111, 0, 255);
            this.btn_cancelar.FlatAppearance.BorderSize = 2;
            this.btn_cancelar.FlatStyle = System.Windows.Forms.FlatStyle.Flat;
            this.btn_cancelar.Font = new System.Drawing.Font("Microsoft Sans Serif", 8.25F, System.Drawing.FontStyle.Bold, System.Drawing.GraphicsUnit.Point, ((byte)(0)));
            this.btn_cancelar.Location = new System.Drawing.Point(15, 67);
            this.btn_cancelar.Name = "btn_cancelar";
            this.btn_cancelar.Size = new System.Drawing.Size(87, 23);
            this.btn_cancelar.TabIndex = 2;
            this.btn_cancelar.Text = "Cancelar";
            this.btn_cancelar.UseVisualStyleBackColor = false;
            this.btn_cancelar.Click += new System.EventHandler(this.btn_cancelar_Click);
            // 
            // btn_confirm
            // 
            this.btn_confirm.BackColor = System.Drawing.SystemColors.ControlLightLight;
            this.btn_confirm.FlatAppearance.BorderColor = System.Drawing.Color.FromArgb(111, 0, 255);
            this.btn_confirm.FlatAppearance.BorderSize = 2;
            this.btn_confirm.FlatStyle = System.Windows.Forms.FlatStyle.Flat;
            this.btn_confirm.Font = new System.Drawing.Font("Microsoft Sans Serif", 8.25F, System.Drawing.FontStyle.Bold, System.Drawing.GraphicsUnit.Point, ((byte)(0)));
            this.btn_confirm.Location = new System.Drawing.Point(124, 67);
            this.btn_confirm.Name = "btn_confirm";
            this.btn_confirm.Size = new System.Drawing.Size(133, 23);
            this.btn_confirm.TabIndex = 3;
            this.btn_confirm.Text = "Confirmar Operación";
            this.btn_confirm.UseVisualStyleBackColor = false;
            this.btn_confirm.Click += new System.EventHandler(this.btn_confirm_Click);
            // 
            // lbl_card
            // 
            this.lbl_card.AutoSize = true;
            this.lbl_card.Font = new System.Drawing.Font("Microsoft Sans Serif", 8.25F, System.Drawing.FontStyle.Bold, System.Drawing.GraphicsUnit.Point, ((byte)(0)));
            this.lbl_card.Location = new System.Drawing.Point(12, 9);
            this.lbl_card.Name = "lbl_card";
            this.lbl_card.Size = new System.Drawing.Size(51, 13);
            this.lbl_card.TabIndex = 4;
            this.lbl_card.Text = "Tarjeta:";
            // 
            // lbl_cvv_digits
            // 
            this.lbl_cvv_digits.AutoSize = true;
            this.lbl_cvv_digits.Location = new System.Drawing.Point(191, 36);
            this.lbl_cvv_digits.Name = "lbl_cvv_digits";
            this.lbl_cvv_digits.Size = new System.Drawing.Size(0, 13);
            this.lbl_cvv_digits.TabIndex = 5;
            // 
            // CVV
            // 
            this.AutoScaleDimensions = new System.Drawing.SizeF(6F, 13F);
            this.AutoScaleMode = System.Windows.Forms.AutoScaleMode.Font;
            this.BackColor = System.Drawing.SystemColors.ControlLightLight;
            this.CancelButton = this.btn_cancelar;
            this.ClientSize = new System.Drawing.Size(286, 102);
            this.Controls.Add(this.lbl_cvv_digits);
            this.Controls.Add(this.lbl_card);
            this.Controls.Add(this.btn_confirm);
            this.Controls.Add(this.btn_cancelar);
            this.Controls.Add(this.txt_cvv);
            this.Controls.Add(this.lbl_cvv);
            this.FormBorderStyle = System.Windows.Forms.FormBorderStyle.None;
            this.Name = "CVV";
            this.ShowInTaskbar = false;
            this.StartPosition = System.Windows.Forms.FormStartPosition.CenterScreen;
            this.Text = "CVV";
            this.Load += new System.EventHandler(this.CVV_Load);
            this.ResumeLayout(false);
            this.PerformLayout();
        }

        private System.Windows.Forms.Label lbl_cvv;
        private System.Windows.Forms.TextBox txt_cvv;
        private System.Windows.Forms.Button btn_cancelar;
        private System.Windows.Forms.Button btn_confirm;
        private System.Windows.Forms.Label lbl_card;
        private System.Windows.Forms.Label lbl_cvv_digits;
    }
}
