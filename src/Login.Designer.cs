namespace Zalmerel
{
    partial class Login
    {
        /// <summary>
        /// Variable del diseñador necesaria.
        /// </summary>
        private System.ComponentModel.IContainer components = null;

        /// <summary>
        /// Limpiar los recursos que se estén usando.
        /// </summary>
        /// <param name="disposing">true si los recursos administrados se deben desechar; false en caso contrario.</param>
        protected override void Dispose(bool disposing)
        {
            if (disposing && (components != null))
            {
                components.Dispose();
            }
            base.Dispose(disposing);
        }



        #region Código generado por el Diseñador de Windows Forms

        /// <summary>
        /// Método necesario para admitir el Diseñador. No se puede modificar
        /// el contenido de este método con el editor de código.
        /// </summary>
        private void InitializeComponent()
        {
            System.ComponentModel.ComponentResourceManager resources = new System.ComponentModel.ComponentResourceManager(typeof(Login));
            this.lbl_usuario = new System.Windows.Forms.Label();
            this.txt_user = new System.Windows.Forms.TextBox();
            this.btn_login = new System.Windows.Forms.Button();
            this.picture_zalmerel = new System.Windows.Forms.PictureBox();
            this.txt_pin_1 = new System.Windows.Forms.TextBox();
            this.txt_pin_2 = new System.Windows.Forms.TextBox();
            this.txt_pin_3 = new System.Windows.Forms.TextBox();
            this.txt_pin_4 = new System.Windows.Forms.TextBox();
            this.txt_error = new System.Windows.Forms.TextBox();
            ((System.ComponentModel.ISupportInitialize)(this.picture_zalmerel)).BeginInit();
            this.SuspendLayout();
            // 
            // lbl_usuario
            // 
            this.lbl_usuario.AutoSize = true;
            this.lbl_usuario.Font = new System.Drawing.Font("Candara", 11.25F, System.Drawing.FontStyle.Bold, System.Drawing.GraphicsUnit.Point, ((byte)(0)));
            this.lbl_usuario.ForeColor = System.Drawing.Color.Black;
            this.lbl_usuario.Location = new System.Drawing.Point(12, 91);
            this.lbl_usuario.Name = "lbl_usuario";
            this.lbl_usuario.Size = new System.Drawing.Size(57, 18);
            this.lbl_usuario.TabIndex = 1;
            this.lbl_usuario.Text = "Usuario";
            // 
            // txt_user
            // 
            this.txt_user.BackColor = System.Drawing.SystemColors.Window;
            this.txt_user.Font = new System.Drawing.Font("Candara", 9.75F, System.Drawing.FontStyle.Regular, System.Drawing.GraphicsUnit.Point, ((byte)(0)));
            this.txt_user.Location = new System.Drawing.Point(12, 112);
            this.txt_user.Name = "txt_user";
            this.txt_user.Size = new System.Drawing.Size(386, 23);
            this.txt_user.TabIndex = 2;
            // 
            // btn_login
            // 
            this.btn_login.BackColor = System.Drawing.Color.BlueViolet;
            this.btn_login.BackgroundImageLayout = System.Windows.Forms.ImageLayout.Zoom;
            this.btn_login.FlatAppearance.BorderColor = System.Drawing.Color.BlueViolet;
            this.btn_login.FlatStyle = System.Windows.Forms.FlatStyle.Flat;
            this.btn_login.Font = new System.Drawing.Font("Candara", 12F, System.Drawing.FontStyle.Bold, System.Drawing.GraphicsUnit.Point, ((byte)(0)));
            this.btn_login.ForeColor = System.Drawing.SystemColors.ControlLightLight;
            this.btn_login.Location = new System.Drawing.Point(164, 153);
            this.btn_login.Name = "btn_login";
            this.btn_login.Size = new System.Drawing.Size(97, 33);
            this.btn_login.TabIndex = 3;
            this.btn_login.Text = "Ingresar";
            this.btn_login.UseVisualStyleBackColor = false;
            this.btn_login.Click += new System.EventHandler(this.btn_login_Click);
            // 
            // picture_zalmerel
            // 
            this.picture_zalmerel.Image = global::Zalmerel.Properties.Resources.zalmerel_logo;
            this.picture_zalmerel.Location = new System.Drawing.Point(128, 12);
            this.picture_zalmerel.Name = "picture_zalmerel";
            this.picture_zalmerel.Size = new System.Drawing.Size(153, 68);
            this.picture_zalmerel.SizeMode = System.Windows.Forms.PictureBoxSizeMode.Zoom;
            this.picture_zalmerel.TabIndex = 0;
            this.picture_zalmerel.TabStop = false;
            // 
            // txt_pin_1
            // 
            this.txt_pin_1.Font = new System.Drawing.Font("Candara", 14.25F, System.Drawing.FontStyle.Regular, System.Drawing.GraphicsUnit.Point, ((byte)(0)));
            this.txt_pin_1.Location = new System.Drawing.Point(127, 108);
            this.txt_pin_1.Name = "txt_pin_1";
            this.txt_pin_1.Size = new System.Drawing.Size(31, 31);
            this.txt_pin_1.TabIndex = 5;
            this.txt_pin_1.TextAlign = System.Windows.Forms.HorizontalAlignment.Center;
            this.txt_pin_1.Visible = false;
            this.txt_pin_1.KeyPress += new System.Windows.Forms.KeyPressEventHandler(this.txt_pin_1_KeyPress);
            // 
            // txt_pin_2
            // 
            this.txt_pin_2.Font = new System.Drawing.Font("Candara", 14.25F, System.Drawing.FontStyle.Regular, System.Drawing.GraphicsUnit.Point, ((byte)(0)));
            this.txt_pin_2.Location = new System.Drawing.Point(173, 108);
            this.txt_pin_2.Name = "txt_pin_2";
            this.txt_pin_2.Size = new System.Drawing.Size(31, 31);
            this.txt_pin_2.TabIndex = 6;
            this.txt_pin_2.TextAlign = System.Windows.Forms.HorizontalAlignment.Center;
            this.txt_pin_2.Visible = false;
            this.txt_pin_2.KeyPress += new System.Windows.Forms.KeyPressEventHandler(this.txt_pin_2_KeyPress);
            // 
            // txt_pin_3
            // 
            this.txt_pin_3.Font = new System.Drawing.Font("Candara", 14.25F, System.Drawing.FontStyle.Regular, System.Drawing.GraphicsUnit.Point, ((byte)(0)));
            this.txt_pin_3.Location = new System.Drawing.Point(220, 108);
            this.txt_pin_3.Name = "txt_pin_3";
            this.txt_pin_3.Size = new System.Drawing.Size(31, 31);
            this.txt_pin_3.TabIndex = 7;
            this.txt_pin_3.TextAlign = System.Windows.Forms.HorizontalAlignment.Center;
            this.txt_pin_3.Visible = false;
            this.txt_pin_3.KeyPress += new System.Windows.Forms.KeyPressEventHandler(this.txt_pin_3_KeyPress);
            // 
            // txt_pin_4
            // 
            this.txt_pin_4.Font = new System.Drawing.Font("Candara", 14.25F, System.Drawing.FontStyle.Regular, System.Drawing.GraphicsUnit.Point, ((byte)(0)));
            this.txt_pin_4.Location = new System.Drawing.Point(267, 108);
            this.txt_pin_4.Name = "txt_pin_4";
            this.txt_pin_4.Size = new System.Drawing.Size(31, 31);
            this.txt_pin_4.TabIndex = 8;
            this.txt_pin_4.TextAlign = System.Windows.Forms.HorizontalAlignment.Center;
            this.txt_pin_4.Visible = false;
            this.txt_pin_4.KeyPress += new System.Windows.Forms.KeyPressEventHandler(this.txt_pin_4_KeyPress);
            // 
            // txt_error
            // 
            this.txt_error.BackColor = System.Drawing.SystemColors.InfoText;
            this.txt_error.BorderStyle = System.Windows.Forms.BorderStyle.None;
            this.txt_error.Font = new System.Drawing.Font("Candara", 9.75F, System.Drawing.FontStyle.Regular, System.Drawing.GraphicsUnit.Point, ((byte)(0)));
            this.txt_error.ForeColor = System.Drawing.SystemColors.ControlLightLight;
            this.txt_error.Location = new System.Drawing.Point(3, 193);
            this.txt_error.Multiline = true;
            this.txt_error.Name = "txt_error";
            this.txt_error.Size = new System.Drawing.Size(404, 31);
            this.txt_error.TabIndex = 9;
            this.txt_error.Visible = false;
            // 
            // Login
            // 
            this.AutoScaleDimensions = new System.Drawing.SizeF(6F, 13F);
            this.AutoScaleMode = System.Windows.Forms.AutoScaleMode.Font;
            this.BackColor = System.Drawing.SystemColors.ControlLightLight;
            this.ClientSize = new System.Drawing.Size(410, 227);
            this.Controls.Add(this.txt_error);
            this.Controls.Add(this.txt_pin_4);
            this.Controls.Add(this.txt_pin_3);
            this.Controls.Add(this.txt_pin_2);
            this.Controls.Add(this.txt_pin_1);
            this.Controls.Add(this.txt_user);
            this.Controls.Add(this.lbl_usuario);
            this.Controls.Add(this.btn_login);
            this.Controls.Add(this.picture_zalmerel);
            this.ForeColor = System.Drawing.Color.Black;
            this.FormBorderStyle = System.Windows.Forms.FormBorderStyle.FixedDialog;
            this.Icon = ((System.Drawing.Icon)(resources.GetObject("$this.Icon")));
            this.MaximizeBox = false;
            this.MinimizeBox = false;
            this.Name = "Login";
            this.StartPosition = System.Windows.Forms.FormStartPosition.CenterParent;
            this.Text = "Login - Zalmerel";
            ((System.ComponentModel.ISupportInitialize)(this.picture_zalmerel)).EndInit();
            this.ResumeLayout(false);
            this.PerformLayout();

        }

        #endregion
        private System.Windows.Forms.PictureBox picture_zalmerel;
        private System.Windows.Forms.Label lbl_usuario;
        private System.Windows.Forms.TextBox txt_user;
        private System.Windows.Forms.Button btn_login;
        private System.Windows.Forms.TextBox txt_pin_1;
        private System.Windows.Forms.TextBox txt_pin_2;
        private System.Windows.Forms.TextBox txt_pin_3;
        private System.Windows.Forms.TextBox txt_pin_4;
        private System.Windows.Forms.TextBox txt_error;
    }
}
