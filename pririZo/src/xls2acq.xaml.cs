/*
 * WPF window that lets the user pick an Excel file, lists that file's sheet names as checkable
 * items and passes the checked names to Xls.importAcq together with the shared static component.
 * Picking a file calls filterElements, which rebuilds Checkboxes. The import button reads the
 * Checked flags back from the same collection. component must be assigned before the window is
 * built for the model label to be filled, and while component is null no sheets are listed.
 */
using selbeZa;
using Microsoft.Win32;
using System.Collections.Generic;
using System.Collections.ObjectModel;
using System.Windows;

namespace pririZo
{
    public partial class Xls2Acq : Window
    {
        /// <summary>
        /// Shared by every instance of the window; when it is null the model label is not set and
        /// filterElements leaves the list empty.
        /// </summary>
        public static csiComponent component;

        /// <summary>
        /// An ObservableCollection, so that Clear and Add in filterElements reach the bound list;
        /// import reads each item's Checked value back from it.
        /// </summary>
        public IList<CheckboxData> Checkboxes { get; set; } = new ObservableCollection<CheckboxData>();
        private string filenameIn = "";

        public Xls2Acq()
        {
            InitializeComponent();
            // Binds the XAML to this window's own properties, such as Checkboxes.
            this.DataContext = this;
            if (component != null)
                lblModel.Content = "Modello: " + component.getActiveFileName(0);
        }

        private void filterElements()
        {
            // Clearing comes first, so the sheets of a previous file are removed even when the
            // method returns early.
            Checkboxes.Clear();
            if (component == null || filenameIn.Equals(""))
                return;

            // Ids start at 0 and follow the key order returned by getSheetsList.
            int id = 0;
            foreach (string sheet in Xls.getSheetsList(filenameIn).Keys)
                Checkboxes.Add(new CheckboxData { Id = id++, Label = sheet });
        }

        private void import()
        {
            if (!filenameIn.Equals(""))
            {
                List<string> tagImport = new List<string>();
                foreach (CheckboxData cb in Checkboxes)
                {
                    if (cb.Checked) tagImport.Add(cb.Label);
                }
                if (tagImport.Count > 0)
                {
                    Xls.importAcq(component, filenameIn, tagImport.ToArray());

                    MessageBox.Show("File importato con successo");
                }
                else
                    MessageBox.Show("Selezionare almeno un elemento");
            }
            else
            {
                MessageBox.Show("Selezionare un file di input");
            }
        }

        private void Button_Click(object sender, RoutedEventArgs e)
        {
            import();
        }

        private void btnSelectFileIn_Click(object sender, RoutedEventArgs e)
        {
            var dialog = new OpenFileDialog();
            dialog.Filter = "File excel(*.xls*)|*.xls*";
            var result = dialog.ShowDialog();
            if (result == true)
            {
                filenameIn = dialog.FileName;
                lblFileIn.Content = "File excel: " + dialog.FileName;
                filterElements();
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
