/*
 * Window that exports chosen sections of an opened model to an Excel file. App.start assigns the
 * static component before constructing the window. The constructor binds the window to itself and
 * builds the Checkboxes list from that component. btnSelectFileOut_Click records the target path,
 * and Button_Click calls export, which passes the labels of the ticked entries to Xls.exportAcq
 * and reports the outcome in a message box.
 */
using selbeZa;
using Microsoft.Win32;
using System.Collections.Generic;
using System.IO;
using System.Windows;
using System.Windows.Controls;

namespace pririZo
{
    public partial class Acq2Xls : Window
    {
        /// <summary>
        /// Shared by every instance and read by the constructor and by export, so it must be set
        /// before new Acq2Xls().
        /// </summary>
        public static csiComponent component;

        public IList<CheckboxData> Checkboxes { get; set; } = new List<CheckboxData>();
        private string filenameOut = "";

        public Acq2Xls()
        {
            InitializeComponent();
            // Binding to itself lets the window's markup reach the Checkboxes property.
            this.DataContext = this;
            filterElements();
            if (component != null)
                lblModel.Content = "Modello: " + component.getActiveFileName(0);
        }

        /// <summary>
        /// With no component the list stays empty, so export can never find a ticked entry. The
        /// counts in the labels are fixed at construction. Id is not read here; only Label and
        /// Checked are.
        /// </summary>
        private void filterElements()
        {
            if (component == null)
                return;

            Checkboxes.Add(new CheckboxData { Id = 0, Label = "Territorio" });
            Checkboxes.Add(new CheckboxData { Id = 1, Label = "Acquedotto" });
            Checkboxes.Add(new CheckboxData { Id = 3, Label = "Calcolo" });
            Checkboxes.Add(new CheckboxData { Id = 4, Label = "Punti: " + component.getDataCount(csiPuntoTopografico.CSI_TYPE).ToString() });
            Checkboxes.Add(new CheckboxData { Id = 5, Label = "Pozzetti: " + component.getDataCount(csiEntities.csiPozzettoAcquedotto).ToString() });
            Checkboxes.Add(new CheckboxData { Id = 6, Label = "Condotte: " + component.getDataCount(124).ToString() });
            Checkboxes.Add(new CheckboxData { Id = 7, Label = "Verifica" });
        }

        private void export()
        {
            // An empty filenameOut means no file has been picked yet.
            if (!filenameOut.Equals(""))
            {
                List<string> tagExport = new List<string>();
                foreach (CheckboxData cb in Checkboxes)
                {
                    // The label text itself is the tag, counts included, so a ticked points entry
                    // is passed as e.g. "Punti: 12". Editing a label changes what Xls.exportAcq
                    // receives.
                    if (cb.Checked) tagExport.Add(cb.Label);
                    
                }
                if (tagExport.Count > 0)
                {
                    Xls.exportAcq(component, filenameOut, tagExport.ToArray());
                    
                    MessageBox.Show("File esportato con successo");
                }
                else
                    MessageBox.Show("Selezionare almeno un elemento");
            }
            else
            {
                MessageBox.Show("Selezionare un file di output");
            }
        }
        private void selectOutput()
        {
            var dialog = new SaveFileDialog
            {
                DefaultExt = "xlsx",
                Filter = "File excel|*.xlsx"
            };
            var result = dialog.ShowDialog();
            if (result == true)
                filenameOut = dialog.FileName;
        }

        private void Button_Click(object sender, RoutedEventArgs e)
        {
            export();
        }

        private void btnSelectFileOut_Click(object sender, RoutedEventArgs e)
        {
            var dialog = new Microsoft.Win32.SaveFileDialog();
            // The pattern *.xls* lets both .xls and .xlsx names through.
            dialog.Filter = "File excel(*.xls*)|*.xls*";
            var result = dialog.ShowDialog();
            if (result == true)
            {
                filenameOut = dialog.FileName;
                lblFileOut.Content = "File excel: " + dialog.FileName;
            }
        }

        public class CheckboxData
        {
            public int Id { get; set; }
            public string Label { get; set; }
            public bool Checked { get; set; }
        }
    }
}
