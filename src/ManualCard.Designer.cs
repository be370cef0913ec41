namespace Zalmerel
{
    partial class ManualCard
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

        #region Windows Form Designer generated code

        private void InitializeComponent()
        {
            System.Windows.Forms.DataGridViewCellStyle dataGridViewCellStyle1 = new System.Windows.Forms.DataGridViewCellStyle();
            this.txt_cardNumber = new System.Windows.Forms.TextBox();
            this.txt_name = new System.Windows.Forms.TextBox();
            this.lbl_cardNumber = new System.Windows.Forms.Label();
            this.lbl_name = new System.Windows.Forms.Label();
            this.lbl_expiration = new System.Windows.Forms.Label();
            this.paymentImage = new System.Windows.Forms.PictureBox();
            this.dgv_installments = new System.Windows.Forms.DataGridView();
            this.installment_name = new System.Windows.Forms.DataGridViewTextBoxColumn();
            this.installment_total = new System.Windows.Forms.DataGridViewTextBoxColumn();
            this.btn_cancel = new System.Windows.Forms.Button();
            this.btn_confirm = new System.Windows.Forms.Button();
            this.lbl_cardDescription = new System.Windows.Forms.Label();
            this.txt_expiration = new System.Windows.Forms.MaskedTextBox();
            this.lbl_identification = new System.Windows.Forms.Label();
            this.txt_identification = new System.Windows.Forms.TextBox();
            this.lbl_total = new System.Windows.Forms.Label();
            ((System.ComponentModel.ISupportInitialize)(this.paymentImage)).BeginInit();
            ((System.ComponentModel.ISupportInitialize)(this.dgv_installments)).BeginInit();
            this.SuspendLayout();
            // 
            // txt_cardNumber
            // 
            this.txt_cardNumber.Location = new System.Drawing.Point(12, 34);
            this.txt_cardNumber.Name = "txt_cardNumber";
            this.txt_cardNumber.Size = new System.Drawing.Size(188, 20);
            this.txt_cardNumber.TabIndex = 0;
            this.txt_cardNumber.TextChanged += new System.EventHandler(this.txt_cardNumber_TextChanged);
            this.txt_cardNumber.KeyPress += new System.Windows.Forms.KeyPressEventHandler(this.txt_cardNumber_KeyPress);
            // 
            // txt_name
            // 
            this.txt_name.Location = new System.Drawing.Point(12, 89);
            this.txt_name.Name = "txt_name";
            this.txt_name.Size = new System.Drawing.Size(241, 20);
            this.txt_name.TabIndex = 1;
            this.txt_name.TextChanged += new System.EventHandler(this.txt_name_TextChanged);
            // 
            // lbl_cardNumber
            // 
            this.lbl_cardNumber.AutoSize = true;
            this.lbl_cardNumber.ForeColor = System.Drawing.Color.FromArgb(((int)(((byte)(111)))), ((int)(((byte)(0)))), ((int)(((byte)(255)))));
            this.lbl_cardNumber.Location = new System.Drawing.Point(12, 18);
            this.lbl_cardNumber.Name = "lbl_cardNumber";
            this.lbl_cardNumber.Size = new System.Drawing.Size(95, 13);
            this.lbl_cardNumber.TabIndex = 3;
            this.lbl_cardNumber.Text = "Número de Tarjeta";
            // 
            // lbl_name
            // 
            this.lbl_name.AutoSize = true;
            this.lbl_name.ForeColor = System.Drawing.Color.FromArgb(((int)(((byte)(111)))), ((int)(((byte)(0)))), ((int)(((byte)(255)))));
            this.lbl_name.Location = new System.Drawing.Point(12, 73);
            this.lbl_name.Name = "lbl_name";
            this.lbl_name.Size = new System.Drawing.Size(92, 13);
            this.lbl_name.TabIndex = 4;
            this.lbl_name.Text = "Nombre y Apellido";
            // 
            // lbl_expiration
            // 
            this.lbl_expiration.AutoSize = true;
            this.lbl_expiration.ForeColor = System.Drawing.Color.FromArgb(((int)(((byte)(111)))), ((int)(((byte)(0)))), ((int)(((byte)(255)))));
            this.lbl_expiration.Location = new System.Drawing.Point(181, 118);
            this.lbl_expiration.Name = "lbl_expiration";
            this.lbl_expiration.Size = new System.Drawing.Size(65, 13);
            this.lbl_expiration.TabIndex = 6;
            this.lbl_expiration.Text = "Vencimiento";
            // 
            // paymentImage
            // 
            this.paymentImage.BackgroundImageLayout = System.Windows.Forms.ImageLayout.Zoom;
            this.paymentImage.Location = new System.Drawing.Point(218, 15);
            this.paymentImage.Name = "paymentImage";
            this.paymentImage.Size = new System.Drawing.Size(57, 53);
            this.paymentImage.TabIndex = 9;
            this.paymentImage.TabStop = false;
            // 
            // dgv_installments
            // 
            this.dgv_installments.AllowUserToAddRows = false;
            this.dgv_installments.AllowUserToDeleteRows = false;
            this.dgv_installments.AllowUserToResizeColumns = false;
            this.dgv_installments.AllowUserToResizeRows = false;
            this.dgv_installments.AutoSizeColumnsMode = System.Windows.Forms.DataGridViewAutoSizeColumnsMode.Fill;
            this.dgv_installments.AutoSizeRowsMode = System.Windows.Forms.DataGridViewAutoSizeRowsMode.AllCells;
            this.dgv_installments.BackgroundColor = System.Drawing.SystemColors.ControlLightLight;
            this.dgv_installments.BorderStyle = System.Windows.Forms.BorderStyle.None;
            this.dgv_installments.CellBorderStyle = System.Windows.Forms.DataGridViewCellBorderStyle.SingleHorizontal;
            this.dgv_installments.ColumnHeadersBorderStyle = System.Windows.Forms.DataGridViewHeaderBorderStyle.None;
            this.dgv_installments.ColumnHeadersHeightSizeMode = System.Windows.Forms.DataGridViewColumnHeadersHeightSizeMode.AutoSize;
            this.dgv_installments.Columns.AddRange(new System.Windows.Forms.DataGridViewColumn[] {
            this.installment_name,
            this.installment_total});
            dataGridViewCellStyle1.Alignment = System.Windows.Forms.DataGridViewContentAlignment.MiddleLeft;
            dataGridViewCellStyle1.BackColor = System.Drawing.SystemColors.Window;
            dataGridViewCellStyle1.Font = new System.Drawing.Font("Microsoft Sans Serif", 8.25F, System.Drawing.FontStyle.Regular, System.Drawing.GraphicsUnit.Point, ((byte)(0)));
            dataGridViewCellStyle1.ForeColor = System.Drawing.SystemColors.ControlText;
            dataGridViewCellStyle1.SelectionBackColor = System.Drawing.SystemColors.Highlight;
            dataGridViewCellStyle1.SelectionForeColor = System.Drawing.SystemColors.HighlightText;
            dataGridViewCellStyle1.WrapMode = System.Windows.Forms.DataGridViewTriState.True;
            this.dgv_installments.DefaultCellStyle = dataGridViewCellStyle1;
            this.dgv_installments.Location = new System.Drawing.Point(12, 164);
            this.dgv_installments.MultiSelect = false;
            this.dgv_installments.Name = "dgv_installments";
            this.dgv_installments.ReadOnly = true;
            this.dgv_installments.RowHeadersVisible = false;
            this.dgv_installments.ScrollBars = System.Windows.Forms.ScrollBars.Vertical;
            this.dgv_installments.SelectionMode = System.Windows.Forms.DataGridViewSelectionMode.FullRowSelect;
            this.dgv_installments.ShowEditingIcon = false;
            this.dgv_installments.Size = new System.Drawing.Size(308, 137);
            this.dgv_installments.TabIndex = 4;
            this.dgv_installments.SelectionChanged += new System.EventHandler(this.dgv_installments_SelectionChanged);
            // 
            // installment_name
            // 
            this.installment_name.FillWeight = 155.33F;
            this.installment_name.HeaderText = "Plan";
            this.installment_name.Name = "installment_name";
            this.installment_name.ReadOnly = true;
            // 
            // installment_total
            // 
            this.installment_total.FillWeight = 44.67006F;
            this.installment_total.HeaderText = "Total";
            this.installment_total.Name = "installment_total";
            this.installment_total.ReadOnly = true;
            this.installment_total.Resizable = System.Windows.Forms.DataGridViewTriState.True;
            // 
            // btn_cancel
            // 
            this.btn_cancel.DialogResult = System.Windows.Forms.DialogResult.Cancel;
            this.btn_cancel.FlatAppearance.BorderColor = System.Drawing.Color.FromArgb(((int)(((byte)(111)))), ((int)(((byte)(0)))), ((int)(((byte)(255)))));
            this.btn_cancel.FlatAppearance.BorderSize = 2;
            this.btn_cancel.FlatStyle = System.Windows.Forms.FlatStyle.Flat;
            this.btn_cancel.Font = new System.Drawing.Font("Microsoft Sans Serif", 8.25F, System.Drawing.FontStyle.Bold, System.Drawing.GraphicsUnit.Point, ((byte)(0)));
            this.btn_cancel.Location = new System.Drawing.Point(35, 337);
            this.btn_cancel.Name = "btn_cancel";
            this.btn_cancel.Size = new System.Drawing.Size(112, 29);
            this.btn_cancel.TabIndex = 11;
            this.btn_cancel.Text = "Cancelar";
            this.btn_cancel.UseVisualStyleBackColor = true;
            this.btn_cancel.Click += new System.EventHandler(this.btn_cancel_Click);
            // 
            // btn_confirm
            // 
            this.btn_confirm.BackColor = System.Drawing.SystemColors.ControlLightLight;
            this.btn_confirm.FlatAppearance.BorderColor = System.Drawing.Color.FromArgb(((int)(((byte)(111)))), ((int)(((byte)(0)))), ((int)(((byte)(255)))));
            this.btn_confirm.FlatAppearance.BorderSize = 2;
            this.btn_confirm.FlatStyle = System.Windows.Forms.FlatStyle.Flat;
            this.btn_confirm.Font = new System.Drawing.Font("Microsoft Sans Serif", 8.25F, System.Drawing.FontStyle.Bold, System.Drawing.GraphicsUnit.Point, ((byte)(0)));
            this.btn_confirm.Location = new System.Drawing.Point(184, 337);
            this.btn_confirm.Name = "btn_confirm";
            this.btn_confirm.Size = new System.Drawing.Size(112, 29);
            this.btn_confirm.TabIndex = 12;
            this.btn_confirm.Text = "Confirmar";
            this.btn_confirm.UseVisualStyleBackColor = false;
            this.btn_confirm.Click += new System.EventHandler(this.btn_confirm_Click);
            // 
            // lbl_cardDescription
            // 
            this.lbl_cardDescription.AutoSize = true;
            this.lbl_cardDescription.Font = new System.Drawing.Font("Microsoft Sans Serif", 6.75F, System.Drawing.FontStyle.Regular, System.Drawing.GraphicsUnit.Point, ((byte)(0)));
            this.lbl_cardDescription.ForeColor = System.Drawing.SystemColors.ControlDark;
            this.lbl_cardDescription.Location = new System.Drawing.Point(23, 56);
            this.lbl_cardDescription.Name = "lbl_cardDescription";
            this.lbl_cardDescription.Size = new System.Drawing.Size(73, 12);
            this.lbl_cardDescription.TabIndex = 13;
            this.lbl_cardDescription.Text = "card_description";
            // 
            // txt_expiration
            // 
            this.txt_expiration.Location = new System.Drawing.Point(184, 134);
            this.txt_expiration.Mask = "00/00";
            this.txt_expiration.Name = "txt_expiration";
            this.txt_expiration.Size = new System.Drawing.Size(44, 20);
            this.txt_expiration.TabIndex = 3;
            this.txt_expiration.TextChanged += new System.EventHandler(this.txt_expiration_TextChanged);
            // 
            // lbl_identification
            // 
            this.lbl_identification.AutoSize = true;
            this.lbl_identification.ForeColor = System.Drawing.Color.FromArgb(((int)(((byte)(111)))), ((int)(((byte)(0)))), ((int)(((byte)(255)))));
            this.lbl_identification.Location = new System.Drawing.Point(12, 118);
            this.lbl_identification.Name = "lbl_identification";
            this.lbl_identification.Size = new System.Drawing.Size(124, 13);
            this.lbl_identification.TabIndex = 16;
            this.lbl_identification.Text = "Documento de Identidad";
            // 
            // txt_identification
            // 
            this.txt_identification.Location = new System.Drawing.Point(12, 134);
            this.txt_identification.Name = "txt_identification";
            this.txt_identification.Size = new System.Drawing.Size(124, 20);
            this.txt_identification.TabIndex = 2;
            this.txt_identification.TextChanged += new System.EventHandler(this.txt_identification_TextChanged);
            this.txt_identification.KeyPress += new System.Windows.Forms.KeyPressEventHandler(this.txt_identification_KeyPress);
            // 
            // lbl_total
            // 
            this.lbl_total.AutoSize = true;
            this.lbl_total.Font = new System.Drawing.Font("Microsoft Sans Serif", 9.75F, System.Drawing.FontStyle.Bold, System.Drawing.GraphicsUnit.Point, ((byte)(0)));
            this.lbl_total.Location = new System.Drawing.Point(174, 311);
            this.lbl_total.Name = "lbl_total";
            this.lbl_total.Size = new System.Drawing.Size(48, 16);
            this.lbl_total.TabIndex = 17;
            this.lbl_total.Text = "Total:";
            // 
            // ManualCard
            // 
            this.AutoScaleDimensions = new System.Drawing.SizeF(6F, 13F);
            this.AutoScaleMode = System.Windows.Forms.AutoScaleMode.Font;
            this.BackColor = System.Drawing.SystemColors.ControlLightLight;
            this.CancelButton = this.btn_cancel;
            this.ClientSize = new System.Drawing.Size(335, 377);
            this.Controls.Add(this.lbl_total);
            this.Controls.Add(this.lbl_identification);
            this.Controls.Add(this.txt_identification);
            this.Controls.Add(this.txt_expiration);
            this.Controls.Add(this.lbl_cardDescription);
            this.Controls.Add(this.btn_confirm);
            this.Controls.Add(this.btn_cancel);
            this.Controls.Add(this.dgv_installments);
            this.Controls.Add(this.paymentImage);
            this.Controls.Add(this.lbl_expiration);
            this.Controls.Add(this.lbl_name);
            this.Controls.Add(this.lbl_cardNumber);
            this.Controls.Add(this.txt_name);
            this.Controls.Add(this.txt_cardNumber);
            this.FormBorderStyle = System.Windows.Forms.FormBorderStyle.None;
            this.Name = "ManualCard";
            this.ShowInTaskbar = false;
            this.StartPosition = System.Windows.Forms.FormStartPosition.CenterScreen;
            this.Text = "Manual";
            ((System.ComponentModel.ISupportInitialize)(this.paymentImage)).EndInit();
            ((System.ComponentModel.ISupportInitialize)(this.dgv_installments)).EndInit();
            this.ResumeLayout(false);
            this.PerformLayout();
        }

        #endregion

        private System.Windows.Forms.TextBox txt_cardNumber;
        private System.Windows.Forms.TextBox txt_name;
        private System.Windows.Forms.Label lbl_cardNumber;
        private System.Windows.Forms.Label lbl_name;
        private System.Windows.Forms.Label lbl_expiration;
        private System.Windows.Forms.PictureBox paymentImage;
        private System.Windows.Forms.DataGridView dgv_installments;
        private System.Windows.Forms.Button btn_cancel;
        private System.Windows.Forms.Button btn_confirm;
        private System.Windows.Forms.Label lbl_cardDescription;
        private System.Windows.Forms.MaskedTextBox txt_expiration;
        private System.Windows.Forms.Label lbl_identification;
        private System.Windows.Forms.TextBox txt_identification;
        private System.Windows.Forms.Label lbl_total;
        private System.Windows.Forms.DataGridViewTextBoxColumn installment_name;
        private System.Windows.Forms.DataGridViewTextBoxColumn installment_total;
    }
}
