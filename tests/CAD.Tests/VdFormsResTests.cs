/*
 * Shows the French, German and Greek builds of the vdFormsRes print-manager and pen-assignment
 * dialogs, loaded side by side through extern aliases, and checks each dialog's title and the
 * caption of one named control.
 */
extern alias fr;
extern alias de;
extern alias el;

using System.Windows.Forms;
using Xunit;

namespace CAD.Tests
{
    public class VdFormsResTests
    {
        // Run under xvfb: each translated dialog shows with its title and captions in its language.
        [Fact]
        public void Translated_dialogs_show_in_their_language()
        {
            Shows(new fr::vdFormsRes.frmPrintManager(), "Gestion d’impression", "label3", "Haut:");
            Shows(new fr::vdFormsRes.frmPenAsigment(), "Affectation de plumes", "butCancel", "Annuler");
            Shows(new de::vdFormsRes.frmPrintManager(), "Print Manager", "groupBox3", "Druckränder");
            Shows(new de::vdFormsRes.frmPenAsigment(), "Unterstützung von Strichstärken", "butCancel", "Stornieren");
            Shows(new el::vdFormsRes.frmPrintManager(), "Διαχείρηση Εκτύπωσης", "butPrint", "Εκτύπωση");
            Shows(new el::vdFormsRes.frmPenAsigment(), "Αντιστοίχηση Γραφίδων", "butCancel", "Άκυρο");
        }

        private static void Shows(Form form, string title, string control, string caption)
        {
            // The using block disposes the form even when an assertion throws, so a failing case
            // leaves no window open for the next one.
            using (form)
            {
                form.Show();
                // Processes pending window messages so the form has been shown before it is
                // checked.
                Application.DoEvents();
                Assert.True(form.Visible);
                Assert.Equal(title, form.Text);
                // Find with true also searches nested controls, so a caption inside a group box is
                // found; an unknown name leaves the array empty and [0] throws.
                Assert.Equal(caption, form.Controls.Find(control, true)[0].Text);
                form.Close();
            }
        }
    }
}
