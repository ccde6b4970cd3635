namespace MetaCleanForOutlook
{
    partial class BuyForm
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
            System.ComponentModel.ComponentResourceManager resources = new System.ComponentModel.ComponentResourceManager(typeof(BuyForm));
            this.textBoxMetaCleanID = new System.Windows.Forms.TextBox();
            this.textBoxActivationCode = new System.Windows.Forms.TextBox();
            this.labelMetaCleanID = new System.Windows.Forms.Label();
            this.labelActivationCode = new System.Windows.Forms.Label();
            this.labelSalir = new System.Windows.Forms.Label();
            this.labelComprar = new System.Windows.Forms.Label();
            this.labelActivate = new System.Windows.Forms.Label();
            this.SuspendLayout();
            // 
            // textBoxMetaCleanID
            // 
            this.textBoxMetaCleanID.Location = new System.Drawing.Point(15, 40);
            this.textBoxMetaCleanID.Name = "textBoxMetaCleanID";
            this.textBoxMetaCleanID.ReadOnly = true;
            this.textBoxMetaCleanID.Size = new System.Drawing.Size(424, 20);
            this.textBoxMetaCleanID.TabIndex = 1;
            // 
            // textBoxActivationCode
            // 
            this.textBoxActivationCode.Location = new System.Drawing.Point(17, 102);
            this.textBoxActivationCode.Name = "textBoxActivationCode";
            this.textBoxActivationCode.Size = new System.Drawing.Size(422, 20);
            this.textBoxActivationCode.TabIndex = 2;
            // 
            // labelMetaCleanID
            // 
            this.labelMetaCleanID.AutoSize = true;
            this.labelMetaCleanID.Location = new System.Drawing.Point(13, 21);
            this.labelMetaCleanID.Name = "labelMetaCleanID";
            this.labelMetaCleanID.Size = new System.Drawing.Size(75, 13);
            this.labelMetaCleanID.TabIndex = 3;
            this.labelMetaCleanID.Text = "MetaClean ID:";
            // 
            // labelActivationCode
            // 
            this.labelActivationCode.AutoSize = true;
            this.labelActivationCode.Location = new System.Drawing.Point(16, 84);
            this.labelActivationCode.Name = "labelActivationCode";
            this.labelActivationCode.Size = new System.Drawing.Size(85, 13);
            this.labelActivationCode.TabIndex = 4;
            this.labelActivationCode.Text = "Activation Code:";
            // 
            // labelSalir
            // 
            this.labelSalir.Cursor = System.Windows.Forms.Cursors.Hand;
            this.labelSalir.Image = MetaCleanForOutlook.Properties.Resources.atras;
            this.labelSalir.ImageAlign = System.Drawing.ContentAlignment.TopCenter;
            this.labelSalir.Location = new System.Drawing.Point(14, 145);
            this.labelSalir.Name = "labelSalir";
            this.labelSalir.Size = new System.Drawing.Size(43, 54);
            this.labelSalir.TabIndex = 14;
            this.labelSalir.Text = "Exit";
            this.labelSalir.TextAlign = System.Drawing.ContentAlignment.BottomCenter;
            this.labelSalir.Click += new System.EventHandler(this.labelSalir_Click);
            this.labelSalir.MouseEnter += new System.EventHandler(this.labelSalir_MouseEnter);
            this.labelSalir.MouseLeave += new System.EventHandler(this.labelSalir_MouseLeave);
            // 
            // labelComprar
            // 
            this.labelComprar.Cursor = System.Windows.Forms.Cursors.Hand;
            this.labelComprar.Image = MetaCleanForOutlook.Properties.Resources.carrito;
            this.labelComprar.ImageAlign = System.Drawing.ContentAlignment.TopCenter;
            this.labelComprar.Location = new System.Drawing.Point(286, 145);
            this.labelComprar.Name = "labelComprar";
            this.labelComprar.Size = new System.Drawing.Size(67, 54);
            this.labelComprar.TabIndex = 13;
            this.labelComprar.Text = "Buy Product";
            this.labelComprar.TextAlign = System.Drawing.ContentAlignment.BottomCenter;
            this.labelComprar.Click += new System.EventHandler(this.labelComprar_Click);
            this.labelComprar.MouseEnter += new System.EventHandler(this.labelComprar_MouseEnter);
            this.labelComprar.MouseLeave += new System.EventHandler(this.labelComprar_MouseLeave);
            // 
            // labelActivate
            // 
            this.labelActivate.Cursor = System.Windows.Forms.Cursors.Hand;
            this.labelActivate.Image = MetaCleanForOutlook.Properties.Resources.activate;
            this.labelActivate.ImageAlign = System.Drawing.ContentAlignment.TopCenter;
            this.labelActivate.Location = new System.Drawing.Point(370, 145);
            this.labelActivate.Name = "labelActivate";
            this.labelActivate.Size = new System.Drawing.Size(78, 54);
            this.labelActivate.TabIndex = 12;
            this.labelActivate.Text = "Activate";
            this.labelActivate.TextAlign = System.Drawing.ContentAlignment.BottomCenter;
            this.labelActivate.Click += new System.EventHandler(this.labelActivate_Click);
            this.labelActivate.MouseEnter += new System.EventHandler(this.labelActivate_MouseEnter);
            this.labelActivate.MouseLeave += new System.EventHandler(this.labelActivate_MouseLeave);
            // 
            // BuyForm
            // 
            this.AutoScaleDimensions = new System.Drawing.SizeF(6F, 13F);
            this.AutoScaleMode = System.Windows.Forms.AutoScaleMode.Font;
            this.ClientSize = new System.Drawing.Size(460, 211);
            this.Controls.Add(this.labelSalir);
            this.Controls.Add(this.labelComprar);
            this.Controls.Add(this.labelActivate);
            this.Controls.Add(this.labelActivationCode);
            this.Controls.Add(this.labelMetaCleanID);
            this.Controls.Add(this.textBoxActivationCode);
            this.Controls.Add(this.textBoxMetaCleanID);
            this.Icon = ((System.Drawing.Icon)(resources.GetObject("$this.Icon")));
            this.Name = "BuyForm";
            this.StartPosition = System.Windows.Forms.FormStartPosition.CenterParent;
            this.Text = "MetaClean Activation";
            this.Load += new System.EventHandler(this.BuyForm_Load);
            this.Shown += new System.EventHandler(this.BuyForm_Shown);
            this.ResumeLayout(false);
            this.PerformLayout();

        }



        private System.Windows.Forms.Label labelComprar;
        private System.Windows.Forms.Label labelActivate;
        public System.Windows.Forms.TextBox textBoxMetaCleanID;
        private System.Windows.Forms.TextBox textBoxActivationCode;
        private System.Windows.Forms.Label labelMetaCleanID;
        private System.Windows.Forms.Label labelActivationCode;
        private System.Windows.Forms.Label labelSalir;


        #endregion
    }
}
