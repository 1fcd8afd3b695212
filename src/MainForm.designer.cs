namespace DSHWInfo
{
    partial class MainForm
    {
        /// <summary>
        /// Required designer variable.
        /// </summary>
        private System.ComponentModel.IContainer components = null;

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
            this.GetInfoBtn = new System.Windows.Forms.Button();
            this.infoGridView = new System.Windows.Forms.DataGridView();
            this.Gruppo = new System.Windows.Forms.DataGridViewTextBoxColumn();
            this.Nome = new System.Windows.Forms.DataGridViewTextBoxColumn();
            this.Riferimento = new System.Windows.Forms.DataGridViewTextBoxColumn();
            this.Valore = new System.Windows.Forms.DataGridViewTextBoxColumn();
            this.label1 = new System.Windows.Forms.Label();
            this.ckbSoloDifferenze = new System.Windows.Forms.CheckBox();
            this.XlsxExportBtn = new System.Windows.Forms.Button();
            ((System.ComponentModel.ISupportInitialize)(this.infoGridView)).BeginInit();
            this.SuspendLayout();
            // 
            // GetInfoBtn
            // 
            this.GetInfoBtn.Location = new System.Drawing.Point(12, 12);
            this.GetInfoBtn.Name = "GetInfoBtn";
            this.GetInfoBtn.Size = new System.Drawing.Size(75, 23);
            this.GetInfoBtn.TabIndex = 0;
            this.GetInfoBtn.Text = "SCAN";
            this.GetInfoBtn.UseVisualStyleBackColor = true;
            this.GetInfoBtn.Click += new System.EventHandler(this.GetInfoBtn_Click);
            // 
            // infoGridView
            // 
            this.infoGridView.AllowUserToAddRows = false;
            this.infoGridView.AllowUserToDeleteRows = false;
            this.infoGridView.AllowUserToOrderColumns = true;
            this.infoGridView.Anchor = ((System.Windows.Forms.AnchorStyles)((((System.Windows.Forms.AnchorStyles.Top | System.Windows.Forms.AnchorStyles.Bottom) 
            | System.Windows.Forms.AnchorStyles.Left) 
            | System.Windows.Forms.AnchorStyles.Right)));
            this.infoGridView.AutoSizeColumnsMode = System.Windows.Forms.DataGridViewAutoSizeColumnsMode.AllCells;
            this.infoGridView.ColumnHeadersHeightSizeMode = System.Windows.Forms.DataGridViewColumnHeadersHeightSizeMode.AutoSize;
            this.infoGridView.Columns.AddRange(new System.Windows.Forms.DataGridViewColumn[] {
            this.Gruppo,
            this.Nome,
            this.Riferimento,
            this.Valore});
            this.infoGridView.Location = new System.Drawing.Point(12, 53);
            this.infoGridView.Name = "infoGridView";
            this.infoGridView.ReadOnly = true;
            this.infoGridView.Size = new System.Drawing.Size(778, 385);
            this.infoGridView.TabIndex = 1;
            this.infoGridView.CellFormatting += new System.Windows.Forms.DataGridViewCellFormattingEventHandler(this.infoGridView_CellFormatting);
            // 
            // Gruppo
            // 
            this.Gruppo.DataPropertyName = "Gruppo";
            this.Gruppo.FillWeight = 7F;
            this.Gruppo.HeaderText = "Gruppo";
            this.Gruppo.Name = "Gruppo";
            this.Gruppo.ReadOnly = true;
            this.Gruppo.Width = 67;
            // 
            // Nome
            // 
            this.Nome.DataPropertyName = "Nome";
            this.Nome.FillWeight = 7.614212F;
            this.Nome.HeaderText = "Nome";
            this.Nome.Name = "Nome";
            this.Nome.ReadOnly = true;
            this.Nome.Width = 60;
            // 
            // Riferimento
            // 
            this.Riferimento.DataPropertyName = "Riferimento";
            this.Riferimento.HeaderText = "Riferimento";
            this.Riferimento.Name = "Riferimento";
            this.Riferimento.ReadOnly = true;
            this.Riferimento.Width = 85;
            // 
            // Valore
            // 
            this.Valore.DataPropertyName = "Valore";
            this.Valore.FillWeight = 7.614212F;
            this.Valore.HeaderText = "Valore";
            this.Valore.Name = "Valore";
            this.Valore.ReadOnly = true;
            this.Valore.Width = 62;
            // 
            // label1
            // 
            this.label1.AutoSize = true;
            this.label1.Location = new System.Drawing.Point(102, 17);
            this.label1.Name = "label1";
            this.label1.Size = new System.Drawing.Size(35, 13);
            this.label1.TabIndex = 3;
            this.label1.Text = "label1";
            // 
            // ckbSoloDifferenze
            // 
            this.ckbSoloDifferenze.Anchor = ((System.Windows.Forms.AnchorStyles)((System.Windows.Forms.AnchorStyles.Top | System.Windows.Forms.AnchorStyles.Right)));
            this.ckbSoloDifferenze.AutoSize = true;
            this.ckbSoloDifferenze.Location = new System.Drawing.Point(580, 16);
            this.ckbSoloDifferenze.Name = "ckbSoloDifferenze";
            this.ckbSoloDifferenze.Size = new System.Drawing.Size(96, 17);
            this.ckbSoloDifferenze.TabIndex = 4;
            this.ckbSoloDifferenze.Text = "Solo differenze";
            this.ckbSoloDifferenze.UseVisualStyleBackColor = true;
            this.ckbSoloDifferenze.CheckedChanged += new System.EventHandler(this.ckbSoloDifferenze_CheckedChanged);
            // 
            // XlsxExportBtn
            // 
            this.XlsxExportBtn.Location = new System.Drawing.Point(682, 12);
            this.XlsxExportBtn.Name = "XlsxExportBtn";
            this.XlsxExportBtn.Size = new System.Drawing.Size(108, 23);
            this.XlsxExportBtn.TabIndex = 5;
            this.XlsxExportBtn.Text = "XLSX EXPORT";
            this.XlsxExportBtn.UseVisualStyleBackColor = true;
            this.XlsxExportBtn.Click += new System.EventHandler(this.XlsxExportBtn_Click);
            // 
            // MainForm
            // 
            this.AutoScaleDimensions = new System.Drawing.SizeF(6F, 13F);
            this.AutoScaleMode = System.Windows.Forms.AutoScaleMode.Font;
            this.ClientSize = new System.Drawing.Size(803, 450);
            this.Controls.Add(this.XlsxExportBtn);
            this.Controls.Add(this.ckbSoloDifferenze);
            this.Controls.Add(this.label1);
            this.Controls.Add(this.infoGridView);
            this.Controls.Add(this.GetInfoBtn);
            this.Name = "MainForm";
            this.Text = "Form1";
            this.Load += new System.EventHandler(this.MainForm_Load);
            ((System.ComponentModel.ISupportInitialize)(this.infoGridView)).EndInit();
            this.ResumeLayout(false);
            this.PerformLayout();

        }

        #endregion

        private System.Windows.Forms.Button GetInfoBtn;
        private System.Windows.Forms.DataGridView infoGridView;
        private System.Windows.Forms.Label label1;
        private System.Windows.Forms.DataGridViewTextBoxColumn Gruppo;
        private System.Windows.Forms.DataGridViewTextBoxColumn Nome;
        private System.Windows.Forms.DataGridViewTextBoxColumn Riferimento;
        private System.Windows.Forms.DataGridViewTextBoxColumn Valore;
        private System.Windows.Forms.CheckBox ckbSoloDifferenze;
        private System.Windows.Forms.Button XlsxExportBtn;
    }
}
