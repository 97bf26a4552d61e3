/*
 * Gives the inherited pen-assignment dialog Greek captions and adjusts a few label sizes and one
 * text box position. The constructor applies these through InitializeComponent, and the Load
 * handler sets the same captions again just before the form is first shown.
 */
using System;
using System.Windows.Forms;

namespace vdFormsRes
{
	/// <summary>
	/// Summary description for frmPenAsigment.
	/// </summary>
	public class frmPenAsigment : VectorDraw.Professional.Dialogs.frmPenAsigment
	{
		private System.ComponentModel.IContainer components;
		public frmPenAsigment()
		{
			// 
			// Required for Windows Form Designer support
			//
			InitializeComponent();
		}
		/// <summary>
		/// cleans up any resources being used.
		/// </summary>
		protected override void Dispose( bool disposing )
		{
			if( disposing )
			{
				if(components != null)
				{
					components.Dispose();
				}
			}
			base.Dispose( disposing );
		}

		#region Windows Form Designer generated code
		private void InitializeComponent()
		{
            ((System.ComponentModel.ISupportInitialize)this.picColor).BeginInit();
            this.SuspendLayout();
            // 
            // butCancel
            // 
            this.butCancel.Text = "Άκυρο";
            // 
            // butOk
            // 
            this.butOk.Text = "Ένταξει";
            // 
            // label1
            // 
            this.label1.Size = new System.Drawing.Size(54, 17);
            this.label1.Text = "Χρώμα:";
            // 
            // label2
            // 
            this.label2.Size = new System.Drawing.Size(52, 17);
            this.label2.Text = "Πάχος:";
            // 
            // textWidth
            // 
            this.textWidth.Location = new System.Drawing.Point(186, 59);
            // 
            // label3
            // 
            this.label3.Size = new System.Drawing.Size(174, 13);
            this.label3.Text = "Δείκτης χρώματος / Πάχος σε μμ";
            // 
            // label4
            // 
            this.label4.Size = new System.Drawing.Size(22, 13);
            this.label4.Text = " μμ";
            // 
            // frmPenAsigment
            // 
            this.AutoScaleDimensions = new System.Drawing.SizeF(6F, 13F);
            this.ClientSize = new System.Drawing.Size(291, 178);
            this.Name = "frmPenAsigment";
            this.Text = "Αντιστοίχηση Γραφίδων";
            this.Load += new System.EventHandler(this.frmPenAsigment_Load);
            ((System.ComponentModel.ISupportInitialize)(this.picColor)).EndInit();
            this.ResumeLayout(false);
            this.PerformLayout();

		}

        #endregion
        /// <summary>
        /// Runs when the form is first shown, after construction, so these captions replace any
        /// text put on the inherited controls in between.
        /// </summary>
        private void frmPenAsigment_Load(object sender, EventArgs e)
        {
            this.Text = "Αντιστοίχηση Γραφίδων";
            label1.Text = "Χρώμα:";
            label2.Text = "Πάχος";
            label3.Text = "Δείκτης χρώματος / Πάχος σε μμ";
            label4.Text = " μμ";
            butOk.Text = "Έντάξει";
            butCancel.Text = "Άκυρο";
        }
	}
}
