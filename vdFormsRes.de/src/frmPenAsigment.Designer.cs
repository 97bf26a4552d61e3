using System;


namespace vdFormsRes {
    public partial class frmPenAsigment {
        private System.ComponentModel.IContainer components = null;

        protected override void Dispose(bool disposing) {
            if (disposing && components != null) {
                components.Dispose();
            }
            base.Dispose(disposing);
        }

        private void InitializeComponent() {
            ((System.ComponentModel.ISupportInitialize)(this.picColor)).BeginInit();
            this.SuspendLayout();
            // 
            // butCancel
            // 
            this.butCancel.Size = new System.Drawing.Size(65, 25);
            this.butCancel.Text = "Stornieren";
            // 
            // picColor
            // 
            this.picColor.Location = new System.Drawing.Point(190, 20);
            // 
            // label1
            // 
            this.label1.Size = new System.Drawing.Size(49, 17);
            this.label1.Text = "Farbe:";
            // 
            // label2
            // 
            this.label2.Size = new System.Drawing.Size(43, 17);
            this.label2.Text = "Dicke";
            // 
            // textWidth
            // 
            this.textWidth.Location = new System.Drawing.Point(185, 59);
            // 
            // label3
            // 
            this.label3.Size = new System.Drawing.Size(121, 13);
            this.label3.Text = "Farbindex / Breite in mm";
            // 
            // frmPenAsigment
            // 
            this.AutoScaleDimensions = new System.Drawing.SizeF(6F, 13F);
            this.ClientSize = new System.Drawing.Size(291, 178);
            this.Name = "frmPenAsigment";
            this.Text = "Unterstützung von Strichstärken";
            this.Load += new System.EventHandler(this.frmPenAsigment_Load);
            ((System.ComponentModel.ISupportInitialize)(this.picColor)).EndInit();
            this.ResumeLayout(false);
            this.PerformLayout();
        }
    }
}
