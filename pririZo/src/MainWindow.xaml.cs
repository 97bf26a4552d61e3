/*
 * Front window where the user picks a model type and then one of the operations listed for it.
 * btnSelectModel_Click opens a model file filtered by the chosen type and loads it as a component.
 * btnExecute_Click hands that component, through a static field, to the matching dialog and shows
 * the dialog modally. Changing the type clears the loaded component, so the file must be chosen
 * after the type. Listed operations without a branch show a "not supported" message.
 */
using Microsoft.Win32;
using System;
using System.Collections.Generic;
using System.IO;
using System.Windows;
using System.Windows.Controls;
using selbeZa;

namespace pririZo
{
    /// <summary>
    /// Logica di interazione per MainWindow.xaml
    /// </summary>
    public partial class MainWindow : Window
    {
        csiVersionInfo versionInfo;
        csiComponent component;
        private string modelFileName = "";
        /// <summary>
        /// Maps each model type to the operation labels offered for it; btnExecute_Click compares
        /// against these exact strings.
        /// </summary>
        Dictionary<string, string[]> maps = new Dictionary<string, string[]>();
        string appPath = @"D:\NorvalixRelease\WeltetiaStudio\bin\WeltetiaStudio.exe";
        public MainWindow()
        {
            InitializeComponent();
            maps.Add("Acquedotto", new string[] { "Esportazione in xls","Importazione da xls" });
            maps.Add("Fognatura", new string[] { "Esportazione in xls", "Importazione da xls","Esporta come shapefile" });
            maps.Add("Computo metrico", new string[] { "Esportazione in xls","Esportazione in xpwe" });
            cmbModel.ItemsSource = maps.Keys;
        }



        private void cmbModel_SelectionChanged(object sender, SelectionChangedEventArgs e)
        {
            string[] s = null;
            // Dropping the component and file name keeps a model loaded for a different type from
            // being passed to the next dialog.
            component = null;
            modelFileName = "";

            if (maps.TryGetValue((string)cmbModel.SelectedValue, out s))
                cmbOperation.ItemsSource = s;
        }

        private void btnExecute_Click(object sender, RoutedEventArgs e)
        {
            // Convert.ToString turns no selection into "", which matches no operation and so
            // reaches the message box.
            string operation = Convert.ToString(cmbOperation.SelectedValue);
            switch (cmbModel.SelectedValue as string)
            {
                case "Acquedotto":
                    if (operation == "Esportazione in xls")
                    {
                        // The static field is set before the dialog is constructed, so the dialog
                        // can see it; it holds null if no file was loaded.
                        Acq2Xls.component = component;
                        var acq = new Acq2Xls();
                        acq.ShowDialog();
                    }
                    else if (operation == "Importazione da xls")
                    {
                        Xls2Acq.component = component;
                        var acq1 = new Xls2Acq();
                        acq1.ShowDialog();
                    }
                    else
                        MessageBox.Show("Modalità non supportata");
                    break;
                case "Fognatura":
                    if (operation == "Esportazione in xls")
                    {
                        Fgn2Xls.component = component;
                        var fgn = new Fgn2Xls();
                        fgn.ShowDialog();
                    }
                    else
                        MessageBox.Show("Modalità non supportata");
                    break;

                case "Computo metrico":
                    if (operation == "Esportazione in xls")
                    {
                        Cmp2Xls.component = component;
                        var computo = new Cmp2Xls();
                        computo.ShowDialog();
                    }
                    else
                        MessageBox.Show("Modalità non supportata");
                    break;
                default:
                    break;
            }
        }

        private void btnSelectModel_Click(object sender, RoutedEventArgs e)
        {
            OpenFileDialog openFileDlg = new OpenFileDialog();
            openFileDlg.Filter = "";
            if ("Acquedotto".Equals(cmbModel.SelectedValue))
                openFileDlg.Filter = "File acquedotto(*.acq)|*.acq";
            else if ("Fognatura".Equals(cmbModel.SelectedValue))
                openFileDlg.Filter = "File fognatura(*.fgn)|*.fgn";
            else if ("Computo metrico".Equals(cmbModel.SelectedValue))
                openFileDlg.Filter = "File computo(*.computo)|*.computo";
            Nullable<bool> result = openFileDlg.ShowDialog();
            if (result == true)
            {
                modelFileName = openFileDlg.FileName;
                // The component is replaced only when the user confirms the file dialog;
                // cancelling keeps the previous one.
                component = csiTaskManager.OpenCsiComponent(
                this,
                modelFileName,
                false,
                true
                );
            }
        }
    }
}
