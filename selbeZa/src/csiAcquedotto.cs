/*
 * Defines the water-supply network object: its view modes, its command list, the actions behind
 * those commands, its modelling settings and the calculation-report printing. getCommands builds a
 * title-keyed command list. The second ExecuteAction maps an incoming action number back to a
 * title through that list, so both must agree on titles and order. ViewOption carries display
 * flags between the static flags on csiEMTrasporto and csiCondottaPressione and a property grid.
 * getViewOptionObject fills it from those flags, and ExecuteAction(object) and draw write it back.
 * init and the pozzHautom and pozzDH setters copy this network's settings into static members of
 * csiPozzetto and csiReteTrasporto, so whichever network sets them last decides them for every
 * network.
 */
using System;
using System.Collections.Generic;
using System.ComponentModel;
using System.Text;
using DocumentFormat.OpenXml;
using System.Windows.Forms;
using selbeZa;
using System.Linq;
using System.IO;
using System.Drawing.Design;
namespace selbeZa
{
    /// <summary>
    /// A transport-network subtype whose type code, icon, commands and print templates are fixed by
    /// the overrides below. Its settings are read and written through getVar, setVar and the
    /// related base helpers, under the names Ambito, Zini, deltaZ, pozzHautom and pozzDH.
    /// </summary>
    public class csiAcquedotto : csiReteTrasporto
    {
        /// <summary>
        /// Unlike the indexed constructor, this one does not call init, so the static list and well
        /// settings below are left as they were.
        /// </summary>
        public csiAcquedotto(csiComponent component) : base(component)
        {
        }
        /// <summary>
        /// Builds the network on the given component at the given index and then runs init, which
        /// pushes this network's settings into shared static state.
        /// </summary>
        public csiAcquedotto(csiComponent component, int index) : base(component, index)
        {
            init();
        }
        /// <summary>
        /// Runs the base initialisation first, then replaces the shared type list and well-height
        /// settings. Any network of another kind initialised earlier loses its own values.
        /// </summary>
        public override void init()
        {
            base.init();
            // csiReteTrasporto._ListofTipo is static, so this assignment changes the Tipo choices
            // offered for all transport networks, not only this one.
            csiReteTrasporto._ListofTipo = AcqNet._ListofTipo;
            // Both values are read through the properties, so the well class picks up the stored
            // automatic-height flag and depth offset of the network initialised last.
            csiPozzetto.bHautom=pozzHautom;
            csiPozzetto.DHAutom=pozzDH;
        }
        /// <summary>
        /// Base defaults are applied first, so the Ambito value set here overrides whatever the
        /// base may have set.
        /// </summary>
        public override void setDefault()
        {
            base.setDefault();
            Ambito = "urbano";
        }
        public override string objectName() { return "Acquedotto"; }
        public override int csiType() { return 5020; }
        public override int getIcon(int mode) { return 176; }
        /// <summary>
        /// Snapshots the current static display flags into a fresh ViewOption. BloccoVertice and
        /// ScalaBloccoVertice keep their field defaults of an empty string and 10, because no
        /// static source is copied into them.
        /// </summary>
        public override object getViewOptionObject(IEdsView view)
        {
            ViewOption viewOption = new ViewOption();
            viewOption.VisualizzaVerticiInterni = csiEMTrasporto.bVisualizzaVertici;
            viewOption.VisualizzaBlocchiAncoraggio = csiCondottaPressione.bVisualizzaBlocchiAncoraggio;
            viewOption.VisualizzaPezziSpeciali = csiCondottaPressione.bVisualizzaPezziSpeciali;
            viewOption.VisualizzaSfiati = csiCondottaPressione.bVisualizzaSfiati;
            viewOption.VisualizzaScarichi = csiCondottaPressione.bVisualizzaScarichi;
            viewOption.VisualizzaValvole = csiCondottaPressione.bVisualizzaValvole;
            viewOption.VisualizzaIdranti = csiCondottaPressione.bVisualizzaIdranti;
            viewOption.VisualizzaVenturimetri = csiCondottaPressione.bVisualizzaVenturimetri;
            return viewOption;
        }
        /// <summary>
        /// A property-grid bag of drawing options. The attributes give each property its label,
        /// help text and category, and the categories "B) Planimetria" and "C) Elementi interni
        /// condotta" order the groups in the grid.
        /// </summary>
        public class ViewOption
        {
            public ViewOption() { }
            /// <summary>
            /// Field defaults apply only when the object is created. getViewOptionObject then
            /// overwrites every boolean except none, so these values matter mainly for
            /// BloccoVertice and the block scale.
            /// </summary>
            public bool _VisualizzaVerticiInterni = false;
            public string _BloccoVertice = "";
            public double _ScalaBloccoVertice = 10;
            public bool _VisualizzaBocchiAncoraggio = true;
            public bool _VisualizzaPezziSpeciali = true;
            public bool _VisualizzaSfiati = true;
            public bool _VisualizzaScarichi = true;
            public bool _VisualizzaValvole = true;
            public bool _VisualizzaIdranti = true;
            public bool _VisualizzaVenturimetri = true;

            [TypeConverter(typeof(edsBooleanConverter))]
            [DisplayName("Visualizza vertici interni")]
            [Description("Visualizza i vertici interni con il blocco di riferimento")]
            [Category("B) Planimetria")]
            public bool VisualizzaVerticiInterni
            {
                get { return _VisualizzaVerticiInterni; }
                set { _VisualizzaVerticiInterni = value; }
            }

            /// <summary>
            /// The nested objStringConverter limits this property to the names in
            /// csiComponent._ListofBlocks, and the user cannot type a free value.
            /// </summary>
            [DisplayName("Nome del blocco vertice")]
            [Description("Nome del blocco per la visualizzazione del vertice interno")]
            [Category("B) Planimetria")]
            [TypeConverter(typeof(objStringConverter))]
            public string BloccoVertice
            {
                get { return _BloccoVertice; }
                set { _BloccoVertice = value; }
            }

            [DisplayName("Scala del blocco vertice")]
            [Description("Scala del blocco per la visualizzazione del vertice interno")]
            [Category("B) Planimetria")]
            public double ScalaBloccoVertice
            {
                get { return _ScalaBloccoVertice; }
                set { _ScalaBloccoVertice = value; }
            }

            /// <summary>
            /// The backing field is _VisualizzaBocchiAncoraggio, which is written as it is named
            /// here. getViewOptionObject, ExecuteAction and draw reach it only through this
            /// property.
            /// </summary>
            [TypeConverter(typeof(edsBooleanConverter))]
            [DisplayName("Visualizza blocchi")]
            [Description("Visualizza i blocchi di ancoraggio")]
            [Category("C) Elementi interni condotta")]
            public bool VisualizzaBlocchiAncoraggio
            {
                get { return _VisualizzaBocchiAncoraggio; }
                set { _VisualizzaBocchiAncoraggio = value; }
            }

            [TypeConverter(typeof(edsBooleanConverter))]
            [DisplayName("Visualizza pezzi speciali")]
            [Description("Visualizza i pezzi speciali")]
            [Category("C) Elementi interni condotta")]
            public bool VisualizzaPezziSpeciali
            {
                get { return _VisualizzaPezziSpeciali; }
                set { _VisualizzaPezziSpeciali = value; }
            }

            [TypeConverter(typeof(edsBooleanConverter))]
            [DisplayName("Visualizza sfiati")]
            [Description("Visualizza gli sfiati")]
            [Category("C) Elementi interni condotta")]
            public bool VisualizzaSfiati
            {
                get { return _VisualizzaSfiati; }
                set { _VisualizzaSfiati = value; }
            }

            [TypeConverter(typeof(edsBooleanConverter))]
            [DisplayName("Visualizza scarichi")]
            [Description("Visualizza gli scarichi")]
            [Category("C) Elementi interni condotta")]
            public bool VisualizzaScarichi
            {
                get { return _VisualizzaScarichi; }
                set { _VisualizzaScarichi = value; }
            }

            [TypeConverter(typeof(edsBooleanConverter))]
            [DisplayName("Visualizza valvole")]
            [Description("Visualizza le valvole")]
            [Category("C) Elementi interni condotta")]
            public bool VisualizzaValvole
            {
                get { return _VisualizzaValvole; }
                set { _VisualizzaValvole = value; }
            }

            [TypeConverter(typeof(edsBooleanConverter))]
            [DisplayName("Visualizza idranti")]
            [Description("Visualizza gli idranti")]
            [Category("C) Elementi interni condotta")]
            public bool VisualizzaIdranti
            {
                get { return _VisualizzaIdranti; }
                set { _VisualizzaIdranti = value; }
            }

            [TypeConverter(typeof(edsBooleanConverter))]
            [DisplayName("Visualizza venturimetri")]
            [Description("Visualizza i venturimetri")]
            [Category("C) Elementi interni condotta")]
            public bool VisualizzaVenturimetri
            {
                get { return _VisualizzaVenturimetri; }
                set { _VisualizzaVenturimetri = value; }
            }

            /// <summary>
            /// Converter used only inside ViewOption. Returning true from both Supported and
            /// Exclusive turns the grid cell into a closed drop-down list.
            /// </summary>
            private class objStringConverter : StringConverter
            {
                public override bool GetStandardValuesSupported(ITypeDescriptorContext context)
                {
                    return true;
                }
                public override bool GetStandardValuesExclusive(ITypeDescriptorContext context)
                {
                    return true;
                }
                public override StandardValuesCollection GetStandardValues(ITypeDescriptorContext context)
                {
                    // Only BloccoVertice gets a list. For any other property the converter returns
                    // null, which gives no standard values.
                    if (context.PropertyDescriptor.Name.Equals("BloccoVertice")) return new StandardValuesCollection(csiComponent._ListofBlocks);
                    else return null;
                }
            }
        }

        /// <summary>
        /// The hidden set depends on the simple type name of the owning component. Inside a
        /// csiMultiComponent, Zini and deltaZ are hidden. Elsewhere Aggregazione and Elementi are
        /// hidden. PendCalcAutom is hidden in both cases.
        /// </summary>
        public override string[] getHideProperties()
        {
            if (!this.component.GetType().Name.Equals("csiMultiComponent")) return new string[]{
                "Aggregazione", "PendCalcAutom","Elementi"
            };
            else return new string[]{
                "Zini","deltaZ","PendCalcAutom"
            };
        }
        /// <summary>
        /// Appends the wells under "Pozzetti" and then the pipes under "Condotte", reusing the
        /// builder that each call returns so both sections land in the same output.
        /// </summary>
        public override StringBuilder childrenToJson(StringBuilder strJson)
        {
            strJson = component.childrenToJson(strJson, "Pozzetti", csiEntities.csiPozzettoAcquedotto, "", "");
            strJson = component.childrenToJson(strJson, "Condotte", 124, "", "");
            return strJson;
        }
        public override int getBIMManagerType() { return 296; }
        /// <summary>
        /// Returns view modes only for drawmode 0; any other drawmode gives an empty list.
        /// "Modello" always comes first, and the rest depend on the running task and, for one task
        /// kind, on the file extension.
        /// </summary>
        public override List<string> getViewMode(int drawmode)
        {
            List<string> viewmodes = new List<string>();
            if (drawmode == 0)
            {
                viewmodes.Add("Modello");
                // In this branch availability follows the active file's extension: a "prfacq" file
                // offers profile definition and an "acq" file offers the hydraulic check.
                if (csiTaskManager.isSS())
                {
                    if(getExt().Equals("prfacq")) viewmodes.Add("Definizione profili");
                    if(getExt().Equals("acq")) viewmodes.Add("Verifica idraulica");
                }
                else if (csiTaskManager.isEI())
                {
                    // In this branch availability follows the app feature flags instead of the
                    // extension. "Analisi" and "Progetto" are always added here.
                    if(csiTaskManager.app.getFlag("ACQ.6")) viewmodes.Add("Definizione profili");
                    if(csiTaskManager.app.getFlag("ACQ.2")) viewmodes.Add("Verifica idraulica");
                    if (csiTaskManager.app.getFlag("ACQ.14")) viewmodes.Add("Verifica statica");
                    viewmodes.Add("Analisi");
                    viewmodes.Add("Progetto");
                }
            }
            return viewmodes;
        }
        /// <summary>
        /// Names the configuration element kinds that can be modified for this network.
        /// </summary>
        public override string[] getConfigurationElementsForModify()
        {
            return new string[] { "Condotta", "PozzettoAcquedotto","VerticeCondotta"};
        }
        /// <summary>
        /// Starts from the base command list and appends this network's commands in a fixed order.
        /// Several commands number themselves from cmds.Count + 1, so inserting or reordering
        /// entries shifts those numbers. Dictionary.Add throws if a title already exists, so titles
        /// must stay unique across base and derived commands.
        /// </summary>
        public override Dictionary<string, csiActionCommand> getCommands()
        {
            Dictionary<string, csiActionCommand> cmds = base.getCommands();
            // The base may return null, so an empty dictionary stands in to keep Add and Count
            // usable.
            if (object.Equals(cmds, null)) cmds = new Dictionary<string, csiActionCommand>();
            csiActionCommand actCommand;

            actCommand = new csiActionCommand(component, this);
            // Numbered from the current count. With three base commands, for example, this becomes
            // 4, and ExecuteAction resolves that action number back to "Traslazione rete" through
            // getCommandKey.
            actCommand.cmd = cmds.Count + 1;
            actCommand.bSend2obj = true;
            actCommand.ot_type = this.csiType();
            actCommand.objID = ID;
            actCommand.title = "Traslazione rete";
            actCommand.bCADView = true;
            actCommand.icon = 1056;
            actCommand.bDataTreeView = false;
            cmds.Add(actCommand.title, actCommand);

            // Profile commands appear under the same conditions that add the "Definizione profili"
            // view mode in getViewMode.
            if((csiTaskManager.isSS() && this.getExt().Equals("prfacq")) ||
                (csiTaskManager.isEI() && csiTaskManager.app.getFlag("ACQ.6")))
            {
                actCommand = new csiActionCommand(component, this);
                actCommand.cmd = 17;
                actCommand.cmd_cad = 11;
                actCommand.ot_type = this.csiType();
                actCommand.objID = ID;
                actCommand.icon = 328;
                // This command carries its sequence number in action rather than cmd. Following
                // the earlier example, it would get 5, since the translation command has already
                // been added.
                actCommand.action = cmds.Count + 1;
                actCommand.title = "Definisci Profilo";
                actCommand.bCADView = true;
                actCommand.bDataTreeView = false;
                cmds.Add(actCommand.title, actCommand);

                // This command is addressed to object type 3184 with objID 1 rather than to this
                // network's ID.
                actCommand = new csiActionCommand(component, this);
                actCommand.cmd = 6;
                actCommand.ot_type = 3184;
                actCommand.objID = 1;
                actCommand.icon = 1056;
                actCommand.title = "Crea Profilo semplificato";
                actCommand.bCADView = true;
                actCommand.bDataTreeView = false;
                cmds.Add(actCommand.title, actCommand);
            }

            // Matches the condition that adds the "Verifica idraulica" view mode, so "Calcolo"
            // exists exactly where that mode does.
            if ((csiTaskManager.isSS() && this.getExt().Equals("acq")) || (csiTaskManager.isEI() && csiTaskManager.app.getFlag("ACQ.2")))
            {
                actCommand = new csiActionCommand(component, this);
                actCommand.cmd = 6;
                actCommand.ot_type = 3132;
                actCommand.objID = 1;
                actCommand.icon = 1055;
                actCommand.title = "Calcolo";
                actCommand.bDataEditView = true;
                actCommand.bCADView = true;
                cmds.Add(actCommand.title, actCommand);
            }

            // Export is offered only in an "acq" file, and only when the app also has the "prfacq"
            // domain enabled, so the exported copy can be opened as a profile file.
            if (csiTaskManager.isSS() && this.getExt().Equals("acq") && csiTaskManager.app.getDomainEnabled("prfacq"))
            {
                actCommand = new csiActionCommand(component, this);
                actCommand.cmd = cmds.Count + 1;
                actCommand.bSend2obj = true;
                actCommand.ot_type = this.csiType();
                actCommand.objID = ID;
                actCommand.title = "Esporta per profili";
                actCommand.bDataEditView = true;
                actCommand.icon = 248;
                cmds.Add(actCommand.title, actCommand);
            }

            // The feature flags decide these commands. "Esplora" is added whenever this task kind
            // is active, regardless of any flag.
            if (csiTaskManager.isEI())
            {
                if (csiTaskManager.app.getFlag("ACQ.7"))
                {
                    actCommand = new csiActionCommand(component, this);
                    actCommand.cmd = 6;
                    actCommand.ot_type = 3170;
                    actCommand.objID = 1;
                    actCommand.icon = 1191;
                    actCommand.title = "Analisi";
                    actCommand.bDataEditView = true;
                    actCommand.bCADView = true;
                    cmds.Add(actCommand.title, actCommand);

                    actCommand = new csiActionCommand(component, this);
                    actCommand.cmd = 6;
                    actCommand.ot_type = 3171;
                    actCommand.objID = 1;
                    actCommand.icon = 1192;
                    actCommand.title = "Progetto";
                    actCommand.bDataEditView = true;
                    actCommand.bCADView = true;
                    cmds.Add(actCommand.title, actCommand);
                }

                if (csiTaskManager.app.getFlag("ACQ.8"))
                {
                    actCommand = new csiActionCommand(component, this);
                    actCommand.cmd = 6;
                    actCommand.ot_type = 3172;
                    actCommand.icon = 270;
                    actCommand.title = "Computo";
                    actCommand.bDataEditView = true;
                    cmds.Add(actCommand.title, actCommand);
                }

                if (csiTaskManager.app.getFlag("ACQ.9"))
                {
                    actCommand = new csiActionCommand(component, this);
                    actCommand.cmd = 6;
                    actCommand.ot_type = 183;
                    actCommand.objID = 1;
                    actCommand.icon = 264;
                    actCommand.title = "Simulazione";
                    actCommand.bDataEditView = true;
                    cmds.Add(actCommand.title, actCommand);
                }

                    actCommand = new csiActionCommand(component, this);
                    actCommand.cmd = 62;
                    actCommand.ot_type = csiType();
                    actCommand.icon = 320;
                    actCommand.title = "Esplora";
                    actCommand.bDataEditView = true;
                    actCommand.bCADView = true;
                    cmds.Add(actCommand.title, actCommand);
            }
             
            return cmds;
        }
        /// <summary>
        /// Writes a ViewOption back into the static display flags that getViewOptionObject reads.
        /// The argument must be a ViewOption. Any other object becomes null through "as", and the
        /// first property read then throws.
        /// </summary>
        public override bool ExecuteAction(object csiViewOptionObject)
        {
            ViewOption viewOption = csiViewOptionObject as ViewOption;
            csiEMTrasporto.bVisualizzaVertici = viewOption.VisualizzaVerticiInterni;
            csiCondottaPressione.bVisualizzaBlocchiAncoraggio = viewOption.VisualizzaBlocchiAncoraggio;
            csiCondottaPressione.bVisualizzaPezziSpeciali = viewOption.VisualizzaPezziSpeciali;
            csiCondottaPressione.bVisualizzaSfiati = viewOption.VisualizzaSfiati;
            csiCondottaPressione.bVisualizzaScarichi = viewOption.VisualizzaScarichi;
            csiCondottaPressione.bVisualizzaValvole = viewOption.VisualizzaValvole;
            csiCondottaPressione.bVisualizzaIdranti = viewOption.VisualizzaIdranti;
            csiCondottaPressione.bVisualizzaVenturimetri = viewOption.VisualizzaVenturimetri;
            return true;
        }
        /// <summary>
        /// Enables commands by the current view-mode name, matching titles with Contains, Equals or
        /// StartsWith as written. Any view mode not listed falls through to true, so every command
        /// is enabled there.
        /// </summary>
        public override bool isEnabledCommand(string title, csiDrawMode mode)
        {
            // An empty name and "Default" are treated the same as the model view. Only properties,
            // checks, schema commands and, under the profile conditions, "Crea Profilo
            // semplificato" are enabled.
            if (mode.viewmodeName.Equals("Modello") || mode.viewmodeName.Equals("") || mode.viewmodeName.Equals("Default"))
            {
                if (title.Contains("Proprietà")) return true;
                else if (title.Contains("Check")) return true;
                else if (title.Contains("schema")) return true;
                else if (title.Equals("Crea Profilo semplificato")) return getExt().Equals("prfacq") || (csiTaskManager.isEI() && csiTaskManager.app.getFlag("ACQ.6"));
                return false;
            }
            else if (mode.viewmodeName.Equals("Definizione profili"))
            {
                // "Definisci Profilo" also needs at least one object of type code 124, the code
                // used for the "Condotte" children, before the profile conditions are tested.
                if (title.Contains("Proprietà")) return true;
                else if (title.Contains("Check")) return true;
                else if (title.Equals("Definisci Profilo") && component.getDataCount(124) > 0) return getExt().Equals("prfacq") || (csiTaskManager.isEI() && csiTaskManager.app.getFlag("ACQ.6"));
                else return false;
            }
            else if (mode.viewmodeName.StartsWith("Verifica idraulica"))
            {
                // StartsWith lets variants of the hydraulic-check mode name share these rules.
                // "Calcolo" repeats the condition under which getCommands adds that command.
                if (title.Contains("Proprietà")) return true;
                else if (title.Contains("Check")) return true;
                else if (title.Contains("Vertici")) return true;
                else if (title.Contains("Calcolo")) return (csiTaskManager.isSS() && getExt().Equals("acq")) || (csiTaskManager.isEI() && csiTaskManager.app.getFlag("ACQ.2"));
                return false;
            }
            else if (mode.viewmodeName.StartsWith("Verifica statica"))
            {
                if (title.Contains("Proprietà")) return true;
                else if (title.Contains("Check")) return true;
                return false;
            }
            else if (mode.viewmodeName.Equals("Analisi"))
            {
                if (title.Contains("Proprietà")) return true;
                else if (title.Contains("Check")) return true;
                else if (title.Contains("Analisi")) return true;
                else if (title.Contains("Esplora")) return true;
                return false;
            }
            else if (mode.viewmodeName.Equals("Progetto"))
            {
                if (title.Contains("Proprietà")) return true;
                else if (title.Contains("Check")) return true;
                else if (title.Contains("Progetto")) return true;
                else if (title.Contains("Esplora")) return true;
                return false;
            }
            return true;
        }
        /// <summary>
        /// View modes are never disabled here; getViewMode alone decides which ones exist.
        /// </summary>
        public override bool isEnabledViewMode(string title, csiDrawMode mode)
        {
            return true;
        }
        /// <summary>
        /// Handles a numbered command by rebuilding the command list and looking up the title that
        /// matches the action number. Because of this, the numbering in getCommands must be the
        /// same on every call. Titles not handled here go to the base implementation.
        /// </summary>
        public override bool ExecuteAction(object sender, int action, int param1, int param2, string param3)
        {
            // getCommands is called again here, so its numbering must not depend on anything that
            // changed since the menu was built.
            string sCommand = component.getCommandKey(getCommands(), action);
            if (Log.bActive)
            {
                Log.add("->csiAcquedotto.ExecuteAction(" + sender.ToString() + "|" + action.ToString() + "|" + param1.ToString() + "|" + param2.ToString() + "|" + param3 + ")");
                Log.add("key=" + sCommand); 
            }
            // Tested before the other branches, so any title containing "Check" always runs the
            // network check.
            if (sCommand.Contains("Check"))
            {
                component.ExecuteAction(this, 2001, 0, 0, "Check rete");
                return true;
            }
            else if (sCommand.StartsWith("Calcolo"))
            {
                component.ExecuteAction(this, 2002, 0, 0, "Calcolo rete");
                return true;
            }
            else if (sCommand.Contains("Traslazione"))
            {
                // An empty string from either prompt counts as a cancel, and nothing moves. The
                // vertical shift dZ stays 0, so only horizontal translation is possible from here.
                string resX = csiActionCommand.getInputNumber(component, this, "DX[m]", "", "0", 0);
                if (!resX.Equals(""))
                {
                    string resY = csiActionCommand.getInputNumber(component, this, "DY[m]", "", "0", 0);
                    if (!resY.Equals(""))
                    {
                        double dX = 0, dY = 0, dZ = 0;
                        // double.TryParse uses the current culture. If either value fails to
                        // parse, the translation is skipped without a message, but the method
                        // still returns true. For example, DX "12.5" and DY "-3" call
                        // traslateElements(12.5, -3, 0).
                        if (double.TryParse(resX, out dX) && double.TryParse(resY, out dY))
                        {
                            component.traslateElements(dX, dY, dZ);
                            csiActionCommand.ShowMessage(component, this, "Traslazione eseguita con successo");
                        }
                    }
                }
                return true;
            }
            else if (sCommand.Equals("Definisci Profilo"))
            {
                // param3 is passed straight through to csiProfilo.add. A success message is shown
                // only when a profile object comes back.
                csiObject objprofilo = csiProfilo.add(component, 2, "", param3);
                if (!object.Equals(objprofilo, null)) csiActionCommand.ShowMessage(component, this, "Profilo <" + objprofilo.getName() + "> creato con successo");
                return true;
            }
            else if (sCommand.Equals("Esporta per profili"))
            {
                // An empty file name means the dialog was cancelled.
                string sFileName = csiActionCommand.SaveFileDialog(component, this, "Seleziona nome", "file profili *prfacq|*.prfacq");
                if (!sFileName.Equals(""))
                {
                    string sAcqFileName = component.getActiveFileName(0);
                    // Copies the active model file to the chosen name, overwriting any existing
                    // file, and then opens the copy as a new component.
                    File.Copy(sAcqFileName, sFileName, true);
                    // The optional ".default" sidecar is copied only if it exists beside the
                    // source, so the exported file keeps the same defaults.
                    if (File.Exists(sAcqFileName + ".default")) File.Copy(sAcqFileName + ".default", sFileName + ".default",true);
                    csiActionCommand.openComponent(component, this, sFileName);
                }
                return true;
            }
            else if (sCommand.StartsWith("Utenze"))
            {
                if (!param3.Equals(""))
                {
                    // param3 names the object to look up. Nothing happens if it is empty or no
                    // object is found, and true is still returned.
                    csiObject obj = csiObjectLink.getCsiObject(component, param3);
                    if (!object.Equals(obj, null))
                    {
                        // Clears the current selection for data type 496 before selecting the
                        // objects associated with the found object whose names match "Utenza.*",
                        // and then shows them in a list editor.
                        component.resetSelectedData(496);
                        component.selectedObjectsAssociate(obj.getAssociationName(), "Associa a", "Utenza.*");
                        csiActionCommand.ShowListEditorSelected(component, this, 496, sCommand);
                    }
                }
                return true;
            }
            else
            {
                // For this title, the well whose ID equals param2 is renamed with the next "P"
                // name and marked as an intake. The base action still runs afterwards, since
                // control falls through to it.
                if (sCommand.Equals("Pozzetto di presa"))
                {
                    csiPozzettoAcquedotto pozzetto = (csiPozzettoAcquedotto)component.getObject(csiEntities.csiPozzettoAcquedotto, "ID", param2.ToString());
                    if (!object.Equals(pozzetto, null))
                    {
                        pozzetto.Nome = component.getNextName(pozzetto.csiType(), "P");
                        pozzetto.setVar("Funzione", "presa");
                        pozzetto.redraw(sender);
                    }
                }
                 return base.ExecuteAction(sender, action, param1, param2, param3);
            }
        }
        /// <summary>
        /// Children are shown only in the model view, where an empty or "Default" name also counts
        /// as the model view.
        /// </summary>
        public override bool isEnabledChild(string child, csiDrawMode mode)
        {
            if (!(mode.viewmodeName.Equals("Modello") || mode.viewmodeName.Equals("") || mode.viewmodeName.Equals("Default"))) return false;
            return true;
        }
        /// <summary>
        /// Closed drop-down lists for this class's own string properties. Tipo and Ambito come from
        /// AcqNet's static lists. Comune takes the "Nome" column values of the "Comune" data on the
        /// edited object's component.
        /// </summary>
        private class objStringConverter : StringConverter
        {
            public override bool GetStandardValuesSupported(ITypeDescriptorContext context)
            {
                return true;
            }
            public override bool GetStandardValuesExclusive(ITypeDescriptorContext context)
            {
                return true;
            }
            public override StandardValuesCollection GetStandardValues(ITypeDescriptorContext context)
            {
                // Any other property gets null, which gives no standard values. The Comune branch
                // assumes the grid instance is a csiObject.
                if (context.PropertyDescriptor.Name.Equals("Tipo")) return new StandardValuesCollection(AcqNet._ListofTipo);
                else if (context.PropertyDescriptor.Name.Equals("Ambito")) return new StandardValuesCollection(AcqNet._ListofAmbito);
                else if (context.PropertyDescriptor.Name.Equals("Comune")) return new StandardValuesCollection(((csiObject)context.Instance).component.getDataColumnsValues("Comune", "Nome"));
                return null;
            }
        }
        /// <summary>
        /// Prepares wizard data with the next free network name, created with an empty prefix.
        /// </summary>
        public override object getWizardData()
        {
            csiWizardDataAcqNet data = new csiWizardDataAcqNet(component);
            data.Nome = component.getNextName(csiType(), "");
            // The single sub-component fills in its part only when there is exactly one and it is
            // not null; with zero or several, it is skipped.
            if (component.subComponents.Count == 1) if (!object.Equals(component.subComponents[0], null)) component.subComponents[0].initWizardData(data);
            return data;
        }
        /// <summary>
        /// Applies the wizard's general fields to this network. The data must be a
        /// csiWizardDataAcqNet, or the cast throws.
        /// </summary>
        public override void setWizardData(object data)
        {
            csiWizardDataAcqNet wizardData = (csiWizardDataAcqNet)data;
            this.Comune = wizardData.Comune;
            this.Nome = wizardData.Nome;
            this.Tipo = wizardData.Tipo;
            this.Ambito = wizardData.Ambito;
            // The roughness formula goes on object type 3132 with ID 1, the same object
            // printRelazioneCalcolo later makes current. It is skipped if that object is missing.
            csiObject csiObjScabrezza = component.getObject(3132, 1); 
            if (csiObjScabrezza != null)
            {
                // Any exception from setting the formula is swallowed, so the rest of the wizard
                // data is still applied.
                try
                {
                    csiObjScabrezza.setVar("Formula", wizardData.FormulaScabrezza);
                }
                catch
                {
                }
            }
            // A pipe given by the wizard becomes the component's default pipe object, and a null
            // pipe leaves the current default alone.
            if (wizardData.condotta != null) component.setDefaultObject(wizardData.condotta);
            if (component.subComponents.Count == 1) component.subComponents[0].applyWizardData(wizardData);
        }
        /// <summary>
        /// Reads "key=value" lines from a text file into this network's settings. It returns false
        /// only when the file does not exist, and otherwise returns true even if no key matched.
        /// </summary>
        public override bool loadExternalData(string filename)
        {
            // fileInfo and fileLength are read but not used afterwards.
            if (!File.Exists(filename)) return false;
            FileInfo fileInfo = new FileInfo(filename);
            long fileLength = fileInfo.Length;
            using (StreamReader sRead = new StreamReader(filename))
            {
            string t = sRead.ReadLine();
            int index = 0;
            while (!object.Equals(t, null))
            {
                // Blank lines and lines starting with '#' are skipped. The empty check runs first,
                // so t[0] is never read on an empty line.
                if (t.Equals("") || t[0] == '#') { t = sRead.ReadLine(); continue; }
                // RemoveEmptyEntries together with the length-2 test means "Tipo=" gives one token
                // and "Nome=a=b" gives three. Both lines are ignored.
                string[] token = t.Split(new char[] { '=' }, StringSplitOptions.RemoveEmptyEntries);
                if (token.Length == 2)
                {
                    string variable = token[0];
                    string value = token[1];
                    if (variable.Equals("Nome")) setVar("Nome", value);
                    else if (variable.Equals("Tipo")) this.Tipo = value;
                    else if (variable.Equals("Ambito")) this.Ambito = value;
                    else if (variable.StartsWith("Affondamento")) this.Zini = Convert.ToDouble(value);
                    else if (variable.StartsWith("Passo")) this.deltaZ = Convert.ToDouble(value);
                    index++;
                }
                t = sRead.ReadLine();
            }
            sRead.Close();
            }
            return true;
        }
        /// <summary>
        /// The objStringConverter attribute gives Ambito a closed list drawn from
        /// AcqNet._ListofAmbito, and the Json attribute includes the property in JSON output.
        /// </summary>
        [DescriptionAttribute("Ambito della rete")]
        [CategoryAttribute("A) Generale")]
        [TypeConverterAttribute(typeof(objStringConverter))]
        [Json(true)]
        public string Ambito
        {
            // The first entry of AcqNet._ListofAmbito is passed to getCheckString as the fallback
            // value.
            get { return getCheckString("Ambito", AcqNet._ListofAmbito[0]); }
            set { setVar("Ambito", value); }
        }

        /// <summary>
        /// Default pipe depth in metres, limited to [0;2]. A value out of range, such as 2.5, is
        /// not stored, and showRange is called instead.
        /// </summary>
        [DisplayName("Affondamento delle condotte")]
        [DescriptionAttribute("Affondamento di default")]
        [CategoryAttribute("M) Modellazione")]
        [Range("[0;2]")]
        [SdM(uSdM.m, uSdM.m)]
        public double Zini
        {
            get { return getVarD("Zini"); }
            // checkRange reads the limits from the Range attribute under this property name, so
            // the name passed here must match the property name.
            set { if (checkRange("Zini", value)) setVar("Zini", value); else showRange("Zini"); }
        }

        /// <summary>
        /// Step in metres, limited to [0;1], by which the move up and down commands shift a pipe.
        /// It follows the same reject-and-show rule as Zini.
        /// </summary>
        [DisplayName("Passo di elevazione della condotta")]
        [DescriptionAttribute("Passo di elevazione con i comandi sposta giù/su")]
        [CategoryAttribute("M) Modellazione")]
        [Range("[0;1]")]
        [SdM(uSdM.m, uSdM.m)]
        public double deltaZ
        {
            get { return getVarD("deltaZ"); }
            set { if (checkRange("deltaZ", value)) setVar("deltaZ", value); else showRange("deltaZ"); }
        }

        /// <summary>
        /// Switches automatic well heights on or off. The setting is stored on the object and also
        /// mirrored into static members of csiPozzetto.
        /// </summary>
        [DisplayName("Assegnazione automatica altezza pozzetti")]
        [DescriptionAttribute("Attiva/Disattiva l'assegnazione automatica dell'altezza pozzetti")]
        [CategoryAttribute("M) Modellazione")]
        [TypeConverterAttribute(typeof(edsBooleanConverter))]
        public bool pozzHautom
        {
            get { return getVarB("pozzHautom"); }
            set
            {
                setVar("pozzHautom", value);
                // DHAutom is refreshed as well, so the well class never sees this network's flag
                // paired with another network's depth offset.
                csiPozzetto.bHautom=value;
                csiPozzetto.DHAutom=pozzDH;
            }
        }

        /// <summary>
        /// Offset in metres, limited to [0;2], by which automatic-height wells sit below the lowest
        /// pipe. The static copy is updated only when the value passes the range check.
        /// </summary>
        [DisplayName("Abbassamento pozzetti")]
        [DescriptionAttribute("Abbassamento rispetto al collettore più in basso assegnata ai pozzetti in modalità automatica")]
        [CategoryAttribute("M) Modellazione")]
        [Range("[0;2]")]
        [SdM(uSdM.m, uSdM.m)]
        public double pozzDH
        {
            get { return getVarD("pozzDH"); }
            set 
            { 
                if (checkRange("pozzDH", value))
                {
                    setVar("pozzDH", value);
                    csiPozzetto.DHAutom = value;
                }
                else showRange("pozzDH"); 
            }
        }

        /// <summary>
        /// Clears the static rif and territorio references on the well and transport classes before
        /// the base draw. Applies the vertex flag from the view options when they are present.
        /// </summary>
        public override void draw(csiDrawMode mode)
        {
            if (Log.bActive) Log.add("->Acquedotto.Draw()");
            csiPozzetto.rif = null;
            csiPozzetto.territorio = null;
            csiEMTrasporto.territorio = null;
            csiEMTrasporto.rif = null;
            // The options must be a ViewOption or null; an object of another type makes this cast
            // throw.
            ViewOption viewOption = (ViewOption)mode.viewObjectOptions;
            if (!object.Equals(viewOption, null)) csiEMTrasporto.bVisualizzaVertici = viewOption.VisualizzaVerticiInterni;
            base.draw(mode);
            if (Log.bActive) Log.add("<-Acquedotto.Draw()");
        }
        /// <summary>
        /// Builds the template path and runs the report chosen by index through PrintProcess. With
        /// an output path of "C:\out\", a model extension of ".acq" and index 3, the path is
        /// "C:\out\acq\object.Template.3.docx". Indexes 1 and 2 both print the calculation report,
        /// 3 prints the check, and any other index does nothing. The method always returns an empty
        /// string.
        /// </summary>
        public override string printDocument(int index, string title, int mode)
        {
            string sOutputPath = component.getOutputPath();
            string sTemplatePath = sOutputPath + component.getModelExt().Substring(1) + "\\" + "object.Template." + index + ".docx";
            csiObject objreteacqeff = component.getObject(3170, 1);
            csiActionCommand action = new csiActionCommand(component, this);
            switch (index)
            {
                case 1:
                    // If the network is not calculated, the user is asked first, and answering no
                    // ends the method before anything prints.
                    if (!component.bCalculate) if (!csiActionCommand.ShowQueryYesNo(component, this, "La rete non è calcolata. Continuare?")) return "";
                    action.PrintProcess(title, new csiPrintDocument.printDocDelegate(printRelazioneCalcolo), sTemplatePath, mode);
                    break;
                case 2:
                    if (!component.bCalculate) if (!csiActionCommand.ShowQueryYesNo(component, this, "La rete non è calcolata. Continuare?")) return "";
                    action.PrintProcess(title, new csiPrintDocument.printDocDelegate(printRelazioneCalcolo), sTemplatePath, mode);
                    break;
                case 3:
                    if (!component.bCalculate) if (!csiActionCommand.ShowQueryYesNo(component, this, "La rete non è calcolata. Continuare?")) return "";
                    action.PrintProcess(title, new csiPrintDocument.printDocDelegate(printVerifica), sTemplatePath, mode);
                    break;
            }
            return "";
        }
        /// <summary>
        /// Produces the calculation report and reports progress through component.printProcess,
        /// from 0 to 100, with a label for each stage. It prepares the resistance-formula and
        /// pipe-section documents in the template folder, then builds the main document from the
        /// given template. It returns the final file path, the temporary output path if the final
        /// copy fails, or an empty string if the template cannot be opened.
        /// </summary>
        public string printRelazioneCalcolo(string template, int mode)
        {
            component.printProcess = 0;
            string sTemplatePath = component.getOutputPath() + component.getModelExt().Substring(1) + "\\";
            string sFormulaResistenza = csiParser.resolve(component, "CalcoloReteAcquedotto.Formula");
            component.printProcess = 5;
            component.printProcessLabel = "Tipologie utilizzate...";
            component.printProcess = 10;
            component.printProcessLabel = "Aggiornamento vertici...";
            component.printProcess = 20;
            component.printProcessLabel = "Formule di resistenza...";
            // The formula name is resolved from the model and looked up in
            // AcqNet._ListofFormulaEx. Only an index above 0 copies the numbered file, for example
            // formulaResistenza2.docx, over formulaResistenza.docx. Otherwise the existing file
            // stays as it is.
            int indexFormula = ExtStrings.indexOf(sFormulaResistenza, AcqNet._ListofFormulaEx);
            if (indexFormula > 0) File.Copy(sTemplatePath + "formulaResistenza" + indexFormula + ".docx", sTemplatePath + "formulaResistenza.docx",true);
            string[] sTipologie = { "Circolare cava" };
            // Only the "Circolare cava" section type is processed. A type whose list template is
            // missing is skipped without error.
            foreach (string tipologia in sTipologie)
            {
                string sTemplateSezione = sTemplatePath + "list.Tipologia.Forma2D." + tipologia + ".docx";
                if (File.Exists(sTemplateSezione))
                {
                    // Usage flags are refreshed first, so the Utilizzata=true filter on data type
                    // 208 lists only the section types that pipes actually use.
                    component.UpdateUtilizzoTipologie(tipologia, "Condotta");
                    csiPrintDocument printSezione = new csiPrintDocument(component, "Tipologia", 1);
                    printSezione.setFormatExt("docx");
                    printSezione.addFilter(208, "Utilizzata=true");
                    printSezione.open(sTemplateSezione);
                    printSezione.expandTables(true);
                    printSezione.convertText();
                    printSezione.close();
                    // The section result is written into the template folder under the section
                    // type's name, overwriting any earlier one.
                    File.Copy(printSezione.getOutput(), sTemplatePath + tipologia + ".docx",true);
                }
            }
            component.printProcess = 25;
            // Makes objects 3170 and 3132, each with ID 1, current before the main document is
            // built.
            component.setCurrentObject(3170, 1);
            component.setCurrentObject(3132, 1);
            csiPrintDocument print = new csiPrintDocument(component, "Acquedotto", index);
            // Uses the configured view format, defaulting to pdf. Mode 1 switches to the
            // configured edit format, defaulting to docx.
            print.setFormatExt(csiConfig.getValue("Document.ViewFormat", "pdf"));
            if (mode == 1) print.setFormatExt(csiConfig.getValue("Document.EditFormat", "docx"));
            // The final name joins two parts of the active file name with ".Relazione di calcolo."
            // and the chosen extension.
            string sOutputFileName = component.getActiveFileName(3)+component.getActiveFileName(2)+".Relazione di calcolo." + print.formatExt;
            if (print.open(template, component.getOutputPath() + "acq\\"))
            {
                component.printProcessLabel = "Inclusione file...";
                print.checkInclude();
                component.printProcess = 30;
                component.printProcessLabel = "Espansione blocchi...";
                print.expandBlocks();
                component.printProcess = 35;
                component.printProcessLabel = "Espansione tabelle...";
                print.expandTables(true);
                component.printProcess = 85;
                component.printProcessLabel = "Conversione testo...";
                print.convertText();
                component.printProcess = 95;
                component.printProcessLabel = "Chiusura...";
                print.close();
                component.printProcess = 100;
                // Copies the result to the final name and removes the temporary output. If either
                // step throws, the temporary output path is returned instead.
                try
                {
                    File.Copy(print.getOutput(), sOutputFileName, true);
                    File.Delete(print.getOutput());
                    return sOutputFileName;
                }
                catch
                {
                    return print.getOutput();
                }
            }
            else
            {
                component.printProcessLabel = "Impossibile creare il documento";
                component.printProcess = 100;
                return "";
            }
        }
        /// <summary>
        /// A shorter version of the same pipeline without progress reporting or renaming. It
        /// returns the document's own output path, or an empty string if the template cannot be
        /// opened. The document is created with this object's index member.
        /// </summary>
        public string printVerifica(string template, int mode)
        {
            csiPrintDocument print = new csiPrintDocument(component,"Acquedotto",index);
            print.setFormatExt(csiConfig.getValue("Document.ViewFormat", "pdf"));
            if (mode == 1) print.setFormatExt(csiConfig.getValue("Document.EditFormat", "docx"));
            if (print.open(template))
            {
                print.checkInclude();
                print.expandBlocks();
                print.expandTables(true);
                print.convertText();
                print.close();
                return print.getOutput();
            }
            else return "";
        }
    }
}
