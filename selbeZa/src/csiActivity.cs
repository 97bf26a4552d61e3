/*
 * Models an activity whose code is its name, whose duration and cost can be derived from linked
 * records of type 396, and which draws itself as a rectangle in a CAD view. Static fields, set per
 * project, supply the names, icon, default link, resource types and risk list shared by all
 * instances. getCommands builds the command list with sequential numbers. ExecuteAction turns an
 * incoming action number back into that list's key before acting, so both must see the same list.
 * calc answers derived values, find answers lookups, and draw lays out the rectangle with its
 * duration label.
 */
using System;
using System.Collections.Generic;
using System.Data;
using System.ComponentModel;
using System.Drawing.Design;
using System.Runtime.CompilerServices;
using System.IO;

using selbeZa;

namespace selbeZa
{
    public class csiActivity : csiWp
    {
        /// <summary>
        /// These statics are shared by every instance; objectName, objectListName and getIcon
        /// return them, and set assigns all three together.
        /// </summary>
        public static string _objectName = "Activity";
        public static string _objectListName = "Activity";
        public static int _getIcon = 390;

        //----------INIZIO DEI CAMPI SPECIALIZZABILI TRAMITE FILE XML PER OGNUN PROGETTO-------
        //.........i file xml devono avere un nome con inizio uguale al nome della classe
        //selbeZa.Consulenze.XXX.dll

        /// Array di Tipo Resources
        /// Il secondo elemento del vettore è il nome della proprietà dove recuperare l'elenco degli elementi da aggiungere all'elenco delle risorse disponibili per l'attività
        public static string[,] _ListofTipoResources = null;

        //Se definito determina automaticamente l'attributo Link
        //$Versione_2017_11_06
        public static string _linkProcess = "";

        //vector oggetto
        public static DataTable _data = null;

        //Elenco Rischi
        public static string[] _ListofRisks = null;

        //********FINE DEI CAMPI SPECIALIZZABILI TRAMITE FILE XML PER OGNUN PROGETTO*********

        // .....metodi comuni per tutti gli oggetti findable.............

        //$Versione2013_09_11
        public class objStringConverter : StringConverter
        {
            /// <summary>
            /// Makes the property grid offer a closed drop-down: standard values are supported and
            /// exclusive. Only the Rischi property gets a list, built from _ListofRisks; every
            /// other property gets null.
            /// </summary>
            public override bool GetStandardValuesSupported(ITypeDescriptorContext context)
            {
                return true;
            }

            public override bool GetStandardValuesExclusive(ITypeDescriptorContext context)
            {
                return true;
            }

            public override TypeConverter.StandardValuesCollection
                GetStandardValues(ITypeDescriptorContext context)
            {
                if (context.PropertyDescriptor.Name.Equals("Rischi"))
                    return new StandardValuesCollection(_ListofRisks);
                else
                    return null;
            }
        }

        /// <summary>
        /// Unlike the indexed constructor, this one passes index 0 and does not call init.
        /// </summary>
        public csiActivity(csiComponent component) : base(component, 0) 
        {
        }

        public csiActivity(csiComponent component, int index) : base(component, index)
        {
            init();
        }

        /// <summary>
        /// Order matters: base defaults come first, then values copied from the component's
        /// template object of the same type (380), then Link from _linkProcess. That last step
        /// overrides any link the copy brought and assigns "" when _linkProcess is empty.
        /// </summary>
        public override void setDefault()
        {
            base.setDefault();
            copyFrom(component.getObject(csiType()));
            Link = _linkProcess;
        }

        public override void init()
        {
            base.init();
        }

        public override string objectName()
        {
            return _objectName;
        }

        public override string objectListName()
        {
            return _objectListName;
        }

        public override int getIcon(int mode)
        {
            return _getIcon;
        }

        public override int csiType()
        {
            return 380;
        }

        public override string getName()
        {
            return Codice;
        }

        public override string getPropKeyName()
        {
            return @"Codice";
        }

        public override void copyFrom(csiObject csiObj)
        {
            base.copyFrom(csiObj);
            // The cast requires csiObj to be a csiActivity and throws InvalidCastException for any
            // other type.
            csiActivity myObj = (csiActivity) csiObj;

            Descrizione = myObj.Descrizione;
            // An empty copied description is replaced by the title.
            if (Descrizione.Equals("")) Descrizione = Titolo;
        }

        public override string find(object sender, string varname, string value)
        {
            if (varname.Equals("Classificazione"))
            {
                // Only Classificazione triggers a lookup: a list editor over cmpTipiBase,
                // restricted to categories starting with Lavorazioni. The chosen csiTipo's Nome
                // becomes the value, or "" if nothing is chosen. Every other variable returns
                // value unchanged.
                csiTipo ret = (csiTipo)csiActionCommand.SelectByListEditor(component.cmpTipiBase, this,
                        "Seleziona da lista", 262, "Categoria Like 'Lavorazioni%'", true, null, false);
                if (ret != null)
                    return ret.Nome;
                else
                    return "";
            }
            else
                return value;
        }

        public override double calc(object sender, string varname, double value)
        {
            // Injected delegates take precedence: fDurata computes duration from Costo and fCosto
            // computes cost from Durata.
            if (varname.Equals("Durata") && csiWp.fDurata != null)
            {
                return csiWp.fDurata(Costo);
            }
            else
                if (varname.Equals("Costo") && csiWp.fCosto != null)
                {
                    return csiWp.fCosto(Durata);
                }
                else
                    if (varname.Equals("Durata"))
                    {
                        // Without delegates, both values come from records of type 396 whose Link
                        // equals this activity's link. When there are no such records or no
                        // statistics, the passed value is returned.
                        if (component.getDataCount(396, "Link", getLink()) > 0)
                        {
                            // Duration is element 1 of the Ore statistics divided by 8, so 40
                            // gives 5; cost below uses element 1 of Importo undivided.
                            double[] sum = component.getStatisticData2(396, "Ore", "Link", getLink());
                            if (sum != null)
                                return sum[1] / 8;
                            else
                                return value;
                        }
                        else
                            return value;
                    }
                    else
                        if (varname.Equals("Costo"))
                        {
                            if (component.getDataCount(396, "Link", getLink()) > 0)
                            {
                                double[] sum = component.getStatisticData2(396, "Importo", "Link", getLink());
                                if (sum != null)
                                    return sum[1];
                                else
                                    return value;
                            }
                            else
                                return value;
                        }
                        else
                            return value;
        }

        /// <summary>
        /// Renames and re-icons the class for every instance, since all three targets are static.
        /// </summary>
        public static void set(string oname, string olistname, int icon)
        {
            _objectName = oname;
            _objectListName = olistname;
            _getIcon = icon;
        }

        [Editor(typeof(edsFindObjectEditor), typeof(UITypeEditor))]
        [Description("Classificazione dell'attività")]
        [Category("A) Generale")]
        [Position(0, -1, 0)]
        public string Classificazione
        {
            get { return getVarS("Classificazione"); }
            set { setVar("Classificazione", value); }
        }

        [Editor(typeof(edsTextEditor), typeof(UITypeEditor))]
        [TypeConverter(typeof(edsMultilineStringConverter))]
        [Description("Descrizione")]
        [Category("A) Generale")]
        public string Descrizione
        {
            get { return getVarS("Descrizione"); }
            set { setVar("Descrizione", value); }
        }

        //Comandi dei dati di ambito software
        public override Dictionary<string, csiActionCommand> getCommands()
        {
            // The list is rebuilt on each call, and cmd numbers follow insertion order as
            // list.Count + 1, so with three base commands the first resource command gets 4.
            // ExecuteAction maps action back to a key through this same list, so the order of
            // additions must stay the same between calls.
            Dictionary<string, csiActionCommand> list = base.getCommands();
            if (_ListofTipoResources != null)
            {
                for (int i = 1; i <= _ListofTipoResources.GetLength(0); i++)
                {
                    // Each row of _ListofTipoResources holds the type name in column 0, the
                    // property used for the association query in column 1, and the objectName the
                    // row applies to in column 2. Rows for other object names are skipped.
                    string forWhat = _ListofTipoResources[i - 1, 2];
                    if (!forWhat.Equals(objectName())) continue;
                    string otn = _ListofTipoResources[i - 1, 0];
                    // A type name the component cannot resolve yields 0 and the row is skipped, as
                    // is a type without a template object.
                    int ot = component.getCsiTypeByName(otn);
                    if (ot == 0) continue;
                    csiObject csio = component.getObject(ot);
                    if (csio != null)
                    {
                        csiActionCommand ac = new csiActionCommand(component, this);
                        ac.cmd = list.Count + 1;
                        ac.bSend2obj = true;
                        ac.bDataEditView = true;
                        ac.bDataListView = true;
                        ac.icon = csio.getIcon(0);
                        ac.ot_type = csio.csiType();
                        ac.title = csio.objectListName();
                        // Keys are list titles, and Dictionary.Add throws on a title already
                        // present. So two rows resolving to the same list name, or a name equal to
                        // a base command's, throw here.
                        list.Add(ac.title, ac);
                    }
                }
            }

            //$Modifica 
            csiActionCommand acs = new csiActionCommand(component, this);
            acs.cmd = list.Count + 1;
            acs.bSend2obj = true;
            acs.bDataEditView = true;
            acs.bDataListView = true;
            acs.icon = 118;
            acs.ot_type = 396;
            acs.title = "Costi";
            list.Add(acs.title, acs);

            acs = new csiActionCommand(component, this);
            acs.bSend2obj = true;
            acs.cmd = list.Count + 1;
            acs.bCADView = true;
            acs.bDataEditView = true;
            acs.bDataListView = true;
            acs.icon = 1089;
            acs.ot_type = csiType();
            // The risk command carries this object's type and ID; ExecuteAction recognises it by
            // the substring Rischi in its key.
            acs.objID = ID;
            acs.title = "Visualizza Rischi";
            acs.bRefreshView = true;
            list.Add(acs.title, acs);

            return list;
        }

        public override bool ExecuteAction(object sender, int action, int param1, int param2, string param3)
        {
            csiActionCommand ac;
            // action is turned back into the title under which getCommands stored it.
            string key = component.getCommandKey(getCommands(), action);

            if (key.Equals("Costi"))
            {
                // The static link is assigned before handleCommand, so it is in place while cmd 54
                // for type 396 runs.
                csiActivityCost._linkActivity = getLink();
                ac = new csiActionCommand(component, this);
                ac.cmd = 54;
                ac.ot_type = 396;
                ac.csiObj = this;
                component.handleCommand(ac);
                return true;
            }
            else
            {
                if (_ListofTipoResources != null)
                {
                    for (int i = 1; i <= _ListofTipoResources.GetLength(0); i++)
                    {
                        string forWhat = _ListofTipoResources[i - 1, 2];
                        if (!forWhat.Equals(objectName())) continue;

                        string otn = _ListofTipoResources[i - 1, 0];
                        string propn = _ListofTipoResources[i - 1, 1];

                        int ot = component.getCsiTypeByName(otn);
                        if (ot == 0) continue;
                        csiObject csio = component.getObject(ot);
                        if (csio != null)
                        {
                            if (key.Equals(csio.objectListName()))
                            {
                                // Associations are searched on property propn with value
                                // objectName.getName(), for example "Activity.A01" for code A01
                                // under the default names.
                                csiObject[] results = component.queryAssociazioni(csio.objectName(), propn,
                                        objectName() + "." + getName());
                                // An empty result shows a message and moves on to the next row
                                // rather than returning.
                                if (results.Length == 0)
                                {
                                    csiActionCommand.ShowMessage(component, this, "Non sono presenti elementi");
                                    continue;
                                }
                                // The Link1 values of the associations become a named selection,
                                // "associazioni", which is then shown in the data edit view for
                                // the resource type.
                                List<string> selRic = component.getSelectionByAssociazioni(results, "Link1");
                                if (selRic.Count > 0)
                                {
                                    component.addSelection("associazioni", selRic);
                                    csiActionCommand.ShowDataEditSelection(component, this, csio.csiType(), "associazioni");
                                }
                                else
                                    csiActionCommand.ShowMessage(component, this, "Non sono presenti elementi");
                            }
                        }
                    }
                }

                // A matched resource key does not return inside the loop: control reaches this
                // check and, unless the key contains Rischi, goes on to base.ExecuteAction.
                if (key.Contains("Rischi"))
                {
                    csiTipo t = component.getTipo("Lavorazioni", Classificazione);
                    if (t != null)
                    {
                        // The risk document is the classification type's Nome plus .docx, appended
                        // to getSicurezzaPath(""). It is filled through printTemplate and opened
                        // only if the resulting file exists.
                        string fp = component.getSicurezzaPath("") + t.Nome + ".docx";
                        if (!fp.Equals("") && File.Exists(fp))
                        {
                            fp = t.printTemplate(fp, 0);
                            if (File.Exists(fp))
                            {
                                csiActionCommand cac = new csiActionCommand(component, this);
                                cac.ShowDocumentEditor(fp, false);
                            }
                        }
                        else
                            csiActionCommand.ShowMessage(component, this, "Impossibile visualizzare il documento rischi");
                    }
                    else
                        csiActionCommand.ShowMessage(component, this, "Classificazione non corretta. Impossibile visualizzare i rischi");
                    return true;
                }
                else
                    return base.ExecuteAction(sender, action, param1, param2, param3);
            }
        }

        //Rettangolo con la durata al centro
        //$Modifica 2015_01_22
        public override void draw(csiDrawMode mode)
        {
            //Variabili locali
            IEdsCADView cadView = mode.cadView;
            // Placement comes from the drawing object: r.x and r.y give the corner, the width is
            // Durata times r.sc and the height is r.sc2. So a duration of 5 with sc 2 draws a
            // rectangle 10 units wide.
            csiObject dwObj = component.getDrawObject(cadView);
            csiRifInfo r = dwObj.getChildRif(this);
            double h = r.sc2;
            double w = Durata * r.sc;

            cadView.setTooltip(getTooltip(mode));
            cadView.setLink(getLink());

            //Parte grafica

            //Tipologia di attività
            csiTipo t = component.getTipo("Lavorazioni", Classificazione);
            // The pattern string passed to addRectangle is "//" when the classification resolves
            // to a type and "X" otherwise.
            string strFont = "X";
            if (t != null)
            {
                strFont = "//";
            }

            cadView.addRectangle(csiColor.byLayer, strFont, r.x, r.y, w, h, 0.0);

            //Scrittura durata
            cadView.setTextJustify(HTextJustifyStyle.center, VTextJustifyStyle.baseline);
            string txt = Durata.ToString() + "gg";
            // The label shrinks to fit. "5gg" needs w of at least length × h/4 × 0.8, which is 2.4
            // when h is 4. A width of 2 therefore drops to "5", which needs only 0.8 and fits;
            // narrower still, no text is drawn.
            if (w < txt.Length * h / 4 * 0.8) txt = Durata.ToString();
            if (w < txt.Length * h / 4 * 0.8) txt = "";
            cadView.addText(r.x + w / 2, r.y + h / 3, txt, h / 4);
            // Justification and colour are reset so the next object drawn in this view does not
            // inherit them.
            cadView.setTextJustify(HTextJustifyStyle.def, VTextJustifyStyle.def);
            cadView.setColor(csiColor.byLayer);
        }
    }
}
