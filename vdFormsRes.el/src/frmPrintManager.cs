/*
 * Gives the inherited print-manager dialog Greek captions and changes the size and position of
 * many of its controls. Every control used here is declared by the base dialog, and this subclass
 * only assigns their Text, Size and Location. The constructor calls InitializeComponent, which
 * also wires the Load handler. That handler sets the same captions again just before the form is
 * first shown.
 */
using System;
using System.Windows.Forms;

namespace vdFormsRes
{
	/// <summary>
	/// Summary description for frmPrintManager.
	/// </summary>
	public class frmPrintManager : VectorDraw.Professional.Dialogs.frmPrintManager
	{
		private System.ComponentModel.IContainer components;
		public frmPrintManager()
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
		/// <summary>
		/// Each group box and the two ISupportInitialize controls are suspended first and then
		/// resumed at the end. This lets the many size and position changes lay out once rather
		/// than after each assignment, so every Begin or Suspend here needs its matching End or
		/// Resume.
		/// </summary>
		private void InitializeComponent()
		{
            ((System.ComponentModel.ISupportInitialize)this.picPreview).BeginInit();
            this.groupPrintArea.SuspendLayout();
            this.groupBox1.SuspendLayout();
            this.groupScale.SuspendLayout();
            this.groupBox2.SuspendLayout();
            this.groupBox3.SuspendLayout();
            this.groupBox4.SuspendLayout();
            this.groupBox5.SuspendLayout();
            ((System.ComponentModel.ISupportInitialize)(this.textCopies)).BeginInit();
            this.SuspendLayout();
            // 
            // butExit
            // 
            this.butExit.Text = "Έξοδος";
            // 
            // groupPrintArea
            // 
            this.groupPrintArea.Text = "Περιοχή εκτύπωσης";
            // 
            // radioWindow
            // 
            this.radioWindow.Location = new System.Drawing.Point(6, 33);
            this.radioWindow.Size = new System.Drawing.Size(76, 17);
            this.radioWindow.Text = "Παράθυρο";
            // 
            // radioExtends
            // 
            this.radioExtends.Location = new System.Drawing.Point(6, 14);
            this.radioExtends.Size = new System.Drawing.Size(93, 17);
            this.radioExtends.Text = "Όρια σχεδίου";
            // 
            // butPick
            // 
            this.butPick.Location = new System.Drawing.Point(134, 16);
            this.butPick.Text = "Επιλογή";
            // 
            // groupBox1
            // 
            this.groupBox1.Text = "Επιλογές απεικόνισης";
            // 
            // checkBnW
            // 
            this.checkBnW.Location = new System.Drawing.Point(2, 17);
            this.checkBnW.Size = new System.Drawing.Size(89, 17);
            this.checkBnW.Text = "Ασπρόμαυρο";
            // 
            // butPen
            // 
            this.butPen.Location = new System.Drawing.Point(91, 13);
            this.butPen.Size = new System.Drawing.Size(139, 23);
            this.butPen.Text = "Αντιστοίχηση Γραφίδων";
            // 
            // groupScale
            // 
            this.groupScale.Text = "Κλίμακα";
            // 
            // textDunits
            // 
            this.textDunits.Location = new System.Drawing.Point(106, 39);
            this.textDunits.Size = new System.Drawing.Size(80, 20);
            // 
            // textPunits
            // 
            this.textPunits.Location = new System.Drawing.Point(106, 13);
            this.textPunits.Size = new System.Drawing.Size(80, 20);
            // 
            // checkFit
            // 
            this.checkFit.Size = new System.Drawing.Size(127, 17);
            this.checkFit.Text = "Να χωράει ολόκληρο";
            // 
            // label2
            // 
            this.label2.Location = new System.Drawing.Point(6, 42);
            this.label2.Size = new System.Drawing.Size(98, 13);
            this.label2.Text = "Μονάδες σχεδίου:";
            // 
            // label1
            // 
            this.label1.Size = new System.Drawing.Size(107, 13);
            this.label1.Text = "Μονάδες εκτυπωτή:";
            // 
            // groupBox2
            // 
            this.groupBox2.Text = "Προσανατολισμός";
            // 
            // radioLand
            // 
            this.radioLand.Size = new System.Drawing.Size(74, 17);
            this.radioLand.Text = "Οριζόντια";
            // 
            // radioPortrait
            // 
            this.radioPortrait.Size = new System.Drawing.Size(63, 17);
            this.radioPortrait.Text = "Κάθετα";
            // 
            // groupBox3
            // 
            this.groupBox3.Text = "Όρια Εκτύπωσης";
            // 
            // radioinches
            // 
            this.radioinches.Size = new System.Drawing.Size(59, 17);
            this.radioinches.Text = "ίντσες";
            // 
            // radiomm
            // 
            this.radiomm.Size = new System.Drawing.Size(37, 17);
            this.radiomm.Text = "μμ";
            // 
            // textMarTop
            // 
            this.textMarTop.Location = new System.Drawing.Point(75, 42);
            this.textMarTop.Size = new System.Drawing.Size(50, 20);
            // 
            // label3
            // 
            this.label3.Location = new System.Drawing.Point(17, 43);
            this.label3.Size = new System.Drawing.Size(53, 17);
            this.label3.Text = "Επάνω:";
            // 
            // label4
            // 
            this.label4.Size = new System.Drawing.Size(70, 17);
            this.label4.Text = "Αριστερά:";
            // 
            // label5
            // 
            this.label5.Location = new System.Drawing.Point(130, 43);
            this.label5.Size = new System.Drawing.Size(45, 17);
            this.label5.Text = "Κάτω:";
            // 
            // textMarLeft
            // 
            this.textMarLeft.Location = new System.Drawing.Point(75, 79);
            this.textMarLeft.Size = new System.Drawing.Size(50, 20);
            // 
            // label6
            // 
            this.label6.Location = new System.Drawing.Point(131, 79);
            this.label6.Size = new System.Drawing.Size(46, 17);
            this.label6.Text = "Δεξιά:";
            // 
            // butPrint
            // 
            this.butPrint.Location = new System.Drawing.Point(329, 579);
            this.butPrint.Size = new System.Drawing.Size(68, 25);
            this.butPrint.Text = "Εκτύπωση";
            // 
            // butSelPrinter
            // 
            this.butSelPrinter.Location = new System.Drawing.Point(403, 578);
            this.butSelPrinter.Size = new System.Drawing.Size(120, 25);
            this.butSelPrinter.Text = "Επιλογή εκτυπωτή";
            // 
            // butUpdate
            // 
            this.butUpdate.Location = new System.Drawing.Point(170, 578);
            this.butUpdate.Size = new System.Drawing.Size(153, 25);
            this.butUpdate.Text = "Ανανέωση προεπισκόπησης";
            // 
            // checkAsBitmap
            // 
            this.checkAsBitmap.Location = new System.Drawing.Point(141, 37);
            this.checkAsBitmap.Size = new System.Drawing.Size(76, 17);
            this.checkAsBitmap.Text = "ως εικόνα";
            // 
            // radioPreview
            // 
            this.radioPreview.Size = new System.Drawing.Size(59, 17);
            this.radioPreview.Text = "Μερική";
            // 
            // radioPreview1
            // 
            this.radioPreview1.Size = new System.Drawing.Size(61, 17);
            this.radioPreview1.Text = "Πλήρης";
            // 
            // groupBox4
            // 
            this.groupBox4.Size = new System.Drawing.Size(152, 33);
            this.groupBox4.Text = "Επιλογές προεπισκόπησης";
            // 
            // button1
            // 
            this.button1.Location = new System.Drawing.Point(113, 105);
            this.button1.Size = new System.Drawing.Size(113, 23);
            this.button1.Text = "Κεντρικά στο χαρτί";
            // 
            // groupBox5
            // 
            this.groupBox5.Text = "Χαρτί";
            // 
            // checkCustom
            // 
            this.checkCustom.Size = new System.Drawing.Size(49, 17);
            this.checkCustom.Text = "Άλλο";
            // 
            // butUpsideDown
            // 
            this.butUpsideDown.Text = "Ανάποδα";
            // 
            // labelCopies
            // 
            this.labelCopies.Location = new System.Drawing.Point(379, 199);
            this.labelCopies.Size = new System.Drawing.Size(69, 13);
            this.labelCopies.Text = "Αντίγραφα :";
            // 
            // checkGrayScale
            // 
            this.checkGrayScale.Location = new System.Drawing.Point(2, 37);
            this.checkGrayScale.Size = new System.Drawing.Size(117, 17);
            this.checkGrayScale.Text = "Σε γκρί απόχρωση";
            // 
            // chkIgnoreGradientBG
            // 
            this.chkIgnoreGradientBG.Location = new System.Drawing.Point(6, 61);
            this.chkIgnoreGradientBG.Size = new System.Drawing.Size(209, 17);
            this.chkIgnoreGradientBG.Text = "Αγνόηση gradient χρώμα του φόντου";
            // 
            // frmPrintManager
            // 
            this.AutoScaleDimensions = new System.Drawing.SizeF(6F, 13F);
            this.ClientSize = new System.Drawing.Size(605, 610);
            this.Name = "frmPrintManager";
            this.Text = "Διαχείρηση Εκτύπωσης";
            this.Load += new System.EventHandler(this.frmPrintManager_Load);
            ((System.ComponentModel.ISupportInitialize)(this.picPreview)).EndInit();
            this.groupPrintArea.ResumeLayout(false);
            this.groupPrintArea.PerformLayout();
            this.groupBox1.ResumeLayout(false);
            this.groupBox1.PerformLayout();
            this.groupScale.ResumeLayout(false);
            this.groupScale.PerformLayout();
            this.groupBox2.ResumeLayout(false);
            this.groupBox2.PerformLayout();
            this.groupBox3.ResumeLayout(false);
            this.groupBox3.PerformLayout();
            this.groupBox4.ResumeLayout(false);
            this.groupBox4.PerformLayout();
            this.groupBox5.ResumeLayout(false);
            this.groupBox5.PerformLayout();
            ((System.ComponentModel.ISupportInitialize)(this.textCopies)).EndInit();
            this.ResumeLayout(false);
            this.PerformLayout();

		}

        #endregion
        /// <summary>
        /// Runs when the form is first shown, after construction, so these captions replace any
        /// text put on the inherited controls between the constructor and display.
        /// </summary>
        private void frmPrintManager_Load(object sender, EventArgs e)
        {
            this.Text = "Διαχείρηση Εκτύπωσης";
            groupBox3.Text = "Όρια Εκτύπωσης";
            radiomm.Text = "μμ";
            radioinches.Text = "ίντσες";
            label3.Text = "Επάνω:";
            label5.Text = "Κάτω:";
            label4.Text = "Αριστερά:";
            label6.Text = "Δεξιά:";
            butUpsideDown.Text = "Ανάποδα";
            button1.Text = "Κεντρικά στο χαρτί";
            labelCopies.Text = "Αντίγραφα :";
            groupBox2.Text = "Προσανατολισμός";
            radioPortrait.Text = "Κάθετα";
            radioLand.Text = "Οριζόντια";
            groupBox5.Text = "Χαρτί";
            checkCustom.Text = "Άλλο";
            groupBox4.Text = "Επιλογές προεπισκόπησης";
            radioPreview.Text = "Μερική";
            radioPreview1.Text = "Πλήρης";
            butSelPrinter.Text = "Επιλογή εκτυπωτή";
            butExit.Text = "Έξοδος";
            butPrint.Text = "Εκτύπωση";
            butUpdate.Text = "Ανανέωση προεπισκόπησης";
            groupScale.Text = "Κλίμακα";
            label1.Text = "Μονάδες εκτυπωτή:";
            label2.Text = "Μονάδες σχεδίου:";
            checkFit.Text = "Να χωράει ολόκληρο";
            checkBnW.Text = "Ασπρόμαυρο";
            checkAsBitmap.Text = "ως εικόνα";
            groupBox1.Text = "Επιλογές απεικόνισης";
            checkGrayScale.Text = "Σε γκρί απόχρωση";
            groupPrintArea.Text = "Περιοχή εκτύπωσης";
            radioExtends.Text = "Όρια σχεδίου";
            radioWindow.Text = "Παράθυρο";
            butPick.Text = "Επιλογή";
            butPen.Text = "Αντιστοίχηση Γραφίδων";
            chkIgnoreGradientBG.Text = "Αγνόηση gradient χρώμα του φόντου";
        }
    }
}
