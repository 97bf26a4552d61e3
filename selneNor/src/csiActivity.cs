/*
 * Models a schedulable activity whose properties live in the object's variable store through
 * getVarS and setVar. New instances copy defaults from the component's template object for their
 * type and take their link from the static _linkProcess, which callers set before creation. calc
 * derives Durata and Costo either from the fDurata and fCosto delegates or from cost records of
 * type 396 that share this activity's link. getCommands builds the action menu, and ExecuteAction
 * rebuilds it to map an action number back to a title and then dispatches on that title, so both
 * depend on the same titles being produced. draw renders the activity as a bar whose width scales
 * with Durata.
 */
using System;
using System.Collections.Generic;
using System.Data;
using System.Drawing.Design;
using System.IO;
using selneNor.core;

namespace selneNor
{
    public class csiActivity : csiWp
    {
        public static string _objectName= "Activity";
        public static string _objectListName = "Activity";
        public static int _getIcon= 390;

        /// <summary>
        /// Rows of resource types: column 0 is the type name, column 1 the link name used in
        /// association queries, and column 2 the owning object name. getCommands and ExecuteAction
        /// use only rows whose column 2 equals objectName().
        /// </summary>
        public static string[,] _ListofTipoResources = null;
        public static string _linkProcess = "";
        public static DataTable _data = null;

        /// <summary>
        /// Values offered, through objStringConverter, for a property named Rischi.
        /// </summary>
        public static string[] _ListofRisks = null;
        /// <summary>
        /// Gives the property grid a closed drop-down, because the standard list is exclusive. Only
        /// the property named Rischi gets a list; any other property gets null.
        /// </summary>
        public class objStringConverter : System.ComponentModel.StringConverter
        {
            public override bool GetStandardValuesSupported(System.ComponentModel.ITypeDescriptorContext context)
            { return true; }

            public override bool GetStandardValuesExclusive(System.ComponentModel.ITypeDescriptorContext context)
            {
                return true;
            }

            public override System.ComponentModel.TypeConverter.StandardValuesCollection GetStandardValues(System.ComponentModel.ITypeDescriptorContext context)
            {
                if (context.PropertyDescriptor.Name.Equals("Rischi")) return new System.ComponentModel.TypeConverter.StandardValuesCollection(_ListofRisks);

                return null;
            }
        }
        /// <summary>
        /// The index-0 constructor does not call init, unlike the indexed one below.
        /// </summary>
        public csiActivity(csiComponent component)
            : base(component, 0)
        {
        }
        public csiActivity(csiComponent component, int index)
            : base(component, index)
        {
            init();
        }
        public override void setDefault()
        {
            base.setDefault();
            // Defaults come from the object the component returns for this type code. The link is
            // then overwritten unconditionally, so an empty _linkProcess gives an empty link,
            // unlike csiActivityCost, which keeps the template link in that case.
            copyFrom(component.getObject(csiType()));

            // se in input c'è il link alle origine processo da cui provengo assegno la proprietà link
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
        { return 380; }
        public override string getName()
        {
            return Codice;
        }
        public override string getPropKeyName()
        {
            return "Codice";
        }
        public override void copyFrom(csiObject csiObj)
        {
            base.copyFrom(csiObj);
            // The cast throws InvalidCastException if the source is not a csiActivity.
            csiActivity element = (csiActivity)csiObj;

            Descrizione = element.Descrizione;
            // An empty description falls back to Titolo, so Titolo 'Scavo' with no description
            // yields Descrizione 'Scavo'.
            if (Descrizione.Equals("")) Descrizione = Titolo;
        }
        public override string find(object sender, string varname, string value)
        {
            // For Classificazione this opens a list selector over cmpTipiBase, filtered to
            // categories starting with Lavorazioni. It returns the chosen type's Nome, or an empty
            // string when nothing is chosen, while any other variable keeps its incoming value.
            if (varname.Equals("Classificazione"))
            {
                csiTipo item = (csiTipo)csiActionCommand.SelectByListEditor(component.cmpTipiBase, this, "Seleziona da lista", 262,
                    "Categoria Like 'Lavorazioni%'", true, null, false);
                if (item != null) return item.Nome;
                return "";
            }
            return value;
        }
        /// <summary>
        /// draw and the risk command both match the stored name with component.getTipo under the
        /// Lavorazioni category.
        /// </summary>
        [System.ComponentModel.Editor(typeof(edsFindObjectEditor), typeof(System.Drawing.Design.UITypeEditor))]
        [System.ComponentModel.Description("Classificazione dell'attività")]
        [System.ComponentModel.Category("A) Generale")]
        [Position(0, -1, 0)]
        public string Classificazione
        {
            get { return getVarS("Classificazione"); }
            set { setVar("Classificazione", value); }
        }
        [System.ComponentModel.Editor(typeof(edsTextEditor), typeof(System.Drawing.Design.UITypeEditor))]
        [System.ComponentModel.TypeConverter(typeof(edsMultilineStringConverter))]
        [System.ComponentModel.Description("Descrizione")]
        [System.ComponentModel.Category("A) Generale")]
        public string Descrizione
        {
            get { return getVarS("Descrizione"); }
            set { setVar("Descrizione", value); }
        }
        public override double calc(object sender, string varname, double value)
        {
            // The delegates take precedence: fDurata derives Durata from Costo and fCosto derives
            // Costo from Durata. Cost records are consulted only when the matching delegate is
            // absent.
            if (varname.Equals("Durata") && !object.Equals(fDurata, null))
            {
                return fDurata(Costo);
            }
            else if (varname.Equals("Costo") && !object.Equals(fCosto, null))
            {
                return fCosto(Durata);
            }
            else if (varname.Equals("Durata"))
            {
                // The statistic is used only when at least one type-396 record carries this
                // activity's link; otherwise the incoming value is kept.
                if(component.getDataCount(396, "Link", getLink())>0)
                {
                    double[] result = component.getStatisticData2(396, "Ore", "Link", getLink());
                    // Element 1 of the Ore statistic is divided by 8 to turn hours into days, so
                    // 40 gives 5. A null result keeps the incoming value.
                    if (result != null) return result[1]/8.0;
                    return value;
                }
                return value;
            }
            else if (varname.Equals("Costo"))
            {
                if(component.getDataCount(396, "Link", getLink())>0)
                {
                    double[] result = component.getStatisticData2(396, "Importo", "Link", getLink());
                    // Element 1 of the Importo statistic becomes the cost directly, with no unit
                    // conversion.
                    if (result != null) return result[1];
                    return value;
                }
                return value;
            }
            return value;
        }


        /// <summary>
        /// Because the fields are static, this renames and re-icons every instance at once.
        /// Subclasses such as csiLavorazione override these members and are unaffected.
        /// </summary>
        public static void set(string oname, string olistname, int icon)
        {
            _objectName = oname;
            _objectListName = olistname;
            _getIcon = icon;
        }
        public override Dictionary<string, csiActionCommand> getCommands()
        {
            Dictionary<string, csiActionCommand> list = base.getCommands();

            csiActionCommand item = null;

            // Adds one command for each matching row whose type name resolves to a non-zero type
            // that has a template object. The title is that type's objectListName, which is also
            // the key ExecuteAction compares against.
            if (!object.Equals(_ListofTipoResources, null))
            {
                for (int i = 1; i <= _ListofTipoResources.GetLength(0); i++)
                {
                    string associationName = _ListofTipoResources[i - 1, 2];
                    if (!associationName.Equals(objectName())) continue;

                    string nomeTipo = _ListofTipoResources[i - 1, 0];
                    int objType = component.getCsiTypeByName(nomeTipo);
                    if (objType == 0) continue;

                    csiObject csiObj = component.getObject(objType);
                    if (!object.Equals(csiObj, null))
                    {
                        item = new csiActionCommand(component, this);
                        // Command numbers follow the current list size, so they depend on how many
                        // entries the base class and earlier rows added.
                        item.cmd = list.Count + 1;
                        item.bSend2obj = true;
                        item.bDataEditView = true;
                        item.bDataListView = true;
                        item.icon = csiObj.getIcon(0);
                        item.ot_type = csiObj.csiType();
                        item.title = csiObj.objectListName();
                        // Dictionary.Add throws ArgumentException if the title is already present.
                        // Two rows resolving to the same list name, or a list name equal to a base
                        // command title, therefore fail here.
                        list.Add(item.title, item);
                    }
                }
            }

            item = new csiActionCommand(component, this);
            // Tipologia uses a fixed command number instead of the list-size numbering the other
            // entries use.
            item.cmd = 31;
            item.ot_type = csiType();
            item.objID = ID;
            item.title = "Tipologia";
            item.bDataListView = true;
            item.bCADView = true;
            item.bDataEditView = true;
            item.icon = 159;            
            list.Add(item.title, item);

            // Costi targets type 396, the cost records that ExecuteAction opens.
            item = new csiActionCommand(component, this);
            item.cmd = list.Count + 1;
            item.bSend2obj = true;
            item.bDataEditView = true;
            item.bDataListView = true;
            item.icon = 118;            
            item.ot_type = 396;
            item.title = "Costi";
            list.Add(item.title, item);

            item = new csiActionCommand(component, this);
            item.bSend2obj = true;
            item.cmd = list.Count + 1;
            item.bCADView = true;
            item.bDataEditView = true;
            item.bDataListView = true;
            item.icon = 1089;
            item.ot_type = csiType();
            item.objID = ID;
            item.title = "Visualizza Rischi";
            item.bRefreshView = true;

            list.Add(item.title, item);

            return list;
        }
        public override bool ExecuteAction(object sender, int action, int param1, int param2, string param3)
        {
            // getCommands is rebuilt here to turn the action number back into a title; every
            // branch below compares titles, not numbers.
            string key = component.getCommandKey(getCommands(), action);
            if (key.Equals("Costi"))
            {
                // This is set before handleCommand so that cost records created from that view
                // pick up this activity's link in csiActivityCost.setDefault.
                csiActivityCost._linkActivity = getLink();

                csiActionCommand ac1 = new csiActionCommand(component, this);
                ac1.cmd = 54;
                ac1.ot_type = 396;
                ac1.csiObj = this;
                component.handleCommand(ac1);
                return true;
            }
            if (!object.Equals(_ListofTipoResources, null))
            {
                for (int i = 1; i <= _ListofTipoResources.GetLength(0); i++)
                {
                    string associationName = _ListofTipoResources[i - 1, 2];
                    if (!associationName.Equals(objectName())) continue;

                    string nomeTipo = _ListofTipoResources[i - 1, 0];
                    string linkName = _ListofTipoResources[i - 1, 1];
                    int objType = component.getCsiTypeByName(nomeTipo);
                    if (objType == 0) continue;

                    csiObject csiObj = component.getObject(objType);
                    if (!object.Equals(csiObj, null))
                        if (key.Equals(csiObj.objectListName()))
                        {
                            // Associations are looked up by objectName, a dot and Codice, so the
                            // default name gives 'Activity.A01' for code A01. The Link1 ids of the
                            // matches are stored as the 'associazioni' selection, which is then
                            // shown.
                            csiObject[] arr = component.queryAssociazioni(csiObj.objectName(), linkName, this.objectName() + "." + getName());

                            if (arr.Length > 0)
                            {
                                List<string> ids = component.getSelectionByAssociazioni(arr, "Link1");
                                if (ids.Count > 0)
                                {
                                    component.addSelection("associazioni", ids);
                                    csiActionCommand.ShowDataEditSelection(component, this, csiObj.csiType(), "associazioni");
                                }
                                else csiActionCommand.ShowMessage(component, this, "Non sono presenti elementi");
                            }
                            else csiActionCommand.ShowMessage(component, this, "Non sono presenti elementi");
                        }
                }
            }
            // This is a substring match, so 'Visualizza Rischi' and any other title containing
            // Rischi land here. A resource command handled above also reaches this test, because
            // that branch does not return.
            if (key.Contains("Rischi"))
            {
                csiTipo tipo = component.getTipo("Lavorazioni", Classificazione);
                if (tipo != null)
                {
                    // The document path is the security folder, the type name and '.doc', so Nome
                    // 'Scavo' gives 'Scavo.doc' in that folder. printTemplate returns a path, and
                    // that path is opened only if the file exists.
                    string fileName = component.getSicurezzaPath("") + tipo.Nome + ".doc";

                    if (!fileName.Equals("") && System.IO.File.Exists(fileName))
                    {
                        fileName = tipo.printTemplate(fileName, 0);
                        if (System.IO.File.Exists(fileName))
                        {
                             csiActionCommand ac = new csiActionCommand(component, this);
                            ac.ShowDocumentEditor(fileName, false);
                        }
                    }
                    else csiActionCommand.ShowMessage(component, this, "Impossibile visualizzare il documento rischi");
                }
                else csiActionCommand.ShowMessage(component, this, "Classificazione non corretta. Impossibile visualizzare i rischi");

                // Returns true whether or not the document was shown.
                return true;
            }
            return base.ExecuteAction(sender, action, param1, param2, param3);
        }

        public override void draw(csiDrawMode mode)
        {
            IEdsCADView cadView = mode.cadView;
            csiObject csiDrawObj = component.getDrawObject(cadView);
            csiRifInfo rif = csiDrawObj.getChildRif(this);
        
            // Height comes from the reference's sc2, and width is Durata times sc, so Durata 5
            // with sc 10 gives width 50.
            double height = rif.sc2;
            double width = Durata*rif.sc;

            cadView.setTooltip(getTooltip(mode));
            cadView.setLink(getLink());

            csiTipo tipo = component.getTipo("Lavorazioni", Classificazione);

            // Line type 'X' marks an activity whose Classificazione matches no Lavorazioni type;
            // '//' is used when it does.
            string ltype = "X";
            if (!object.Equals(tipo, null))
            {
                ltype = "//";
            }

            cadView.addRectangle(csiColor.byLayer, ltype, rif.x, rif.y, width, height);
            cadView.setTextJustify(HTextJustifyStyle.center, VTextJustifyStyle.baseline);
            string text = Durata.ToString() + "gg";
            // The label shrinks to fit. With height 8, the label '5gg' needs width 3*8/4*0.8 =
            // 4.8. If the bar is narrower, '5' is tried against 1.6, and below that no label is
            // drawn.
            if (width < text.Length * height / 4 * 0.8) text = Durata.ToString();
            if (width < text.Length * height / 4 * 0.8) text = "";

            // The text is centred at mid-width, a third of the way up the bar, with a size of a
            // quarter of the bar height.
            cadView.addText(rif.x + width / 2, rif.y + height / 3, text, height / 4);
            // Justification and colour are reset so that later drawing on the shared view is not
            // affected.
            cadView.setTextJustify(HTextJustifyStyle.def, VTextJustifyStyle.def);
            cadView.setColor(csiColor.byLayer);
        }
    }
}
