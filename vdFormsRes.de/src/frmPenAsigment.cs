/*
 * Gives the pen-width assignment dialog German captions: the constructor runs the designer layout
 * and hooks up the Load handler, which sets the title and control texts again when the form first
 * loads.
 */
using System;

namespace vdFormsRes {
	/// <summary>
	/// This class contains a system form for assigning pen widths for printing. Please, 
	/// read: "How to use VectorDraw's System Forms" in the VectorDraw Control Help.
	/// </summary>
	public partial class frmPenAsigment :
				   VectorDraw.Professional.Dialogs.frmPenAsigment {
		/// <summary>
		/// This method constructs the form.
		/// </summary>
		public frmPenAsigment() {
			InitializeComponent();
		}
		/// <summary>
		/// Besides repeating the designer captions, this is the only place that sets label4 and
		/// butOk.
		/// </summary>
		private void frmPenAsigment_Load(object sender, System.EventArgs e) {
			this.Text = "Unterstützung von Strichstärken";
			label1.Text = "Farbe:";
			label2.Text = "Dicke";
			label3.Text = "Farbindex / Breite in mm";
			label4.Text = " mm";
			butOk.Text = "OK";
			butCancel.Text = "Stornieren";
		}
	}
}
