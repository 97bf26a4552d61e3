/*
 * Window that exports the entries listed as Elenco prezzi, Computo, Sommario and Capitoli from an
 * opened model to an Excel file. App.start assigns the static component before construction. The
 * constructor then binds the window to itself and lists four entries whose labels show counts read
 * from that component. After btnSelectFileOut_Click records a path, Button_Click runs export,
 * which sends the labels of the ticked entries to Xls.exportCmp.
 */
using selbeZa;
using Microsoft.Win32;
using System.Collections.Generic;
using System.IO;
using System.Windows;
using System.Windows.Controls;

namespace pririZo
{
    public partial class Cmp2Xls : Window
    {
        /// <summary>
        /// Must be set before new Cmp2Xls(), because the constructor reads it.
        /// </summary>
        public static csiComponent component;

        public IList<CheckboxData> Checkboxes { get; set; } = new List<CheckboxData>();
        private string filenameOut = "";

        public Cmp2Xls()
        {
            InitializeComponent();
            this.DataContext = this;
            filterElements();
            if (component != null)
                lblModel.Content = "Modello: " + component.getActiveFileName(0);
        }

        /// <summary>
        /// Each count is read once here, through getDataCount with a numeric type code, and is not
        /// refreshed later. With no component nothing is listed.
        /// </summary>
        private void filterElements()
        {
            if (component == null)
                return;

            Checkboxes.Add(new CheckboxData { Id = 0, Label = "Elenco prezzi: " + component.getDataCount(101).ToString() });
            Checkboxes.Add(new CheckboxData { Id = 1, Label = "Computo: " + component.getDataCount(102).ToString()  });
            Checkboxes.Add(new CheckboxData { Id = 2, Label = "Sommario: " + component.getDataCount(122).ToString() });
            Checkboxes.Add(new CheckboxData { Id = 3, Label = "Capitoli: " + component.getDataCount(121).ToString()  });
        }

        private void export()
        {
            // With no path chosen, nothing is exported and the user is prompted instead.
            if (!filenameOut.Equals(""))
            {
                List<string> tagExport = new List<string>();
                foreach (CheckboxData cb in Checkboxes)
                {
                    // Tags are the full labels, so a ticked first entry is sent as "Elenco prezzi:
                    // " followed by its count.
                    if (cb.Checked) tagExport.Add(cb.Label);

                }
                if (tagExport.Count > 0)
                {
                    // The success message is shown once Xls.exportCmp returns.
                    Xls.exportCmp(component, filenameOut, tagExport.ToArray());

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
            var dialog = new SaveFileDialog();
            dialog.Filter = "File excel(*.xls*)|*.xls*";
            var result = dialog.ShowDialog();
            if (result == true)
            {
                filenameOut = dialog.FileName;
                // The label only reports the path; export reads filenameOut.
                lblFileOut.Content = "Output: " + dialog.FileName;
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
