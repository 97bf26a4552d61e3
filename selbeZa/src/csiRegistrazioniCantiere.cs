/*
 * Records site work in bulk over a date period. Tipo selects one of four kinds: workers,
 * equipment, materials or events. Code fields are filled by picking an object from a list (find),
 * and unit costs are copied from the referenced objects (calc). getHideProperties shows only the
 * fields of the chosen kind. The "Registra" command from getCommands reaches ExecuteAction, which
 * loops over the weekdays from DataIni to DataEnd and creates one daily registration record per
 * day through the add methods of the matching registration classes.
 */
using System;
using selbeZa;
using System.ComponentModel;
using System.Drawing.Design; // required to implement editors
using System.Collections.Generic;

namespace selbeZa
{
    public class csiRegistrazioniCantiere : csiObject
    {
        /// <summary>
        /// Unlike the index constructors, this one never calls init, so the caller must initialise
        /// the object if it needs defaults.
        /// </summary>
        public csiRegistrazioniCantiere(csiComponent component)
            : base(component, 0)
        {
        }

        public csiRegistrazioniCantiere(csiComponent component, int index)
            : base(component, index)
        {
            // This constructor always runs init, while the three-argument one leaves it to the
            // bInit flag.
            init();
        }

        public csiRegistrazioniCantiere(csiComponent component, int index, bool bInit)
            : base(component, index)
        {
            if (bInit) init();
        }

        public override void setDefault()
        {
            base.setDefault();
        }

        public override void init()
        {
            base.init();
        }
        public override string objectName()
        {
            return "RegistrazioniCantiere";
        }
        public override int csiType()
        {
            return 360;
        }
        public override int getIcon(int mode)
        {
            return 478;
        }
        /// <summary>
        /// Returning true marks the type as single, which the component may use to treat it as one
        /// record instead of a list.
        /// </summary>
        public override bool isSingle()
        {
            return true;
        }

        /// <summary>
        /// Serves the fields that use edsFindObjectEditor and returns the Codice of the picked
        /// object. Cancelling the list returns "", which clears the field. Any other field name
        /// gets its current value back unchanged. The type codes 363, 318 and 227 match the lookups
        /// in the helper region.
        /// </summary>
        public override string find(object sender, string varname, string value)
        {
            if (varname.Equals("Addetto"))
            {
                csiAddetto o = (csiAddetto)csiActionCommand.SelectByListEditor(component, this, "Seleziona da lista", 363, "", true);
                if (!object.Equals(o, null)) return o.Codice;
                return "";
            }
            else if (varname.Equals("Attrezzatura"))
            {
                csiAttrezzatura o = (csiAttrezzatura)csiActionCommand.SelectByListEditor(component, this, "Seleziona da lista", 318, "", true);
                if (!object.Equals(o, null)) return o.Codice;
                return "";
            }
            else if (varname.Equals("Materiale"))
            {
                csiMateriale o = (csiMateriale)csiActionCommand.SelectByListEditor(component, this, "Seleziona da lista", 227, "", true);
                if (!object.Equals(o, null)) return o.Codice;
                return "";
            }
            else if (varname.Equals("Lavorazione"))
            {
                // Lavorazione is the only branch that uses a named type constant instead of a
                // numeric code.
                csiActivity o = (csiActivity)csiActionCommand.SelectByListEditor(component, this, "Seleziona da lista", coObjectType.cotLavorazione, "", true);
                if (!object.Equals(o, null)) return o.Codice;
                return "";
            }
            else return value;
        }

        /// <summary>
        /// Serves the fields that use edsCalcObjectEditor and copies the unit cost from the
        /// referenced object. For example, with Addetto empty or "0", getAddetto returns null and
        /// cOrd keeps the value it already had.
        /// </summary>
        public override double calc(object sender, string varname, double value)
        {
            if (varname.Equals("cOrd"))
            {
                csiAddetto o = getAddetto();
                if (!object.Equals(o, null)) return o.CostoOrd;
                else return value;
            }
            else if (varname.Equals("CostoAtt"))
            {
                csiAttrezzatura o = getAttrezzatura();
                if (!object.Equals(o, null)) return o.Costo;
                else return value;
            }
            else if (varname.Equals("CostoMat"))
            {
                csiMateriale o = getMateriale();
                if (!object.Equals(o, null)) return o.Costo;
                else return value;
            }
            else return value;
        }

        /// <summary>
        /// Builds the list of properties to hide by excluding every kind except the current Tipo.
        /// For example, Tipo "Materiali" hides the three worker fields, the four equipment fields
        /// and Evento, which is eight names in all. Tipo carries Refresh(true, false, false), so
        /// changing it rebuilds this list in the grid.
        /// </summary>
        public override string[] getHideProperties()
        {
            List<String> props = new List<string>();
            if (!Tipo.Equals("Addetti")) props.AddRange(new string[] {"Addetto","hOrd","cOrd"});
            if (!Tipo.Equals("Attrezzature")) props.AddRange(new string[] { "Attrezzatura", "UdmAtt", "QtaAtt","CostoAtt" });
            if (!Tipo.Equals("Materiali")) props.AddRange(new string[] { "Materiale", "UdmMat", "QtaMat", "CostoMat" });
            if (!Tipo.Equals("Eventi")) props.AddRange(new string[] { "Evento" });
            return props.ToArray();
        }

        public override Dictionary<string, csiActionCommand> getCommands()
        {
            Dictionary<string, csiActionCommand> cmds = base.getCommands();
            // The base may return null, so a fresh dictionary is created and "Registra" can still
            // be added.
            if (object.Equals(cmds, null)) cmds = new Dictionary<string, csiActionCommand>();
            csiActionCommand ac;
            ac = new csiActionCommand(component, this);
            ac.bSend2obj = true;
            // Numbering after the inherited commands keeps the code distinct from theirs.
            // ExecuteAction still finds this command by its title through getCommandKey, not by
            // the number.
            ac.cmd = cmds.Count + 1;
            ac.icon = 85;
            ac.ot_type = csiType();
            ac.title = "Registra";
            ac.bDataEditView = true;
            cmds.Add(ac.title, ac);
            return cmds;
        }

        public override bool ExecuteAction(object sender, int action, int param1, int param2, string param3)
        {
            // Inherited commands are handled first, and only an action the base does not claim is
            // checked for "Registra".
            if (base.ExecuteAction(sender, action, param1, param2, param3)) return true;
            String key = component.getCommandKey(getCommands(), action);
            // Contains matches any key that includes "Registra", not only the exact title.
            if (key.Contains("Registra"))
            {
                if (Tipo.Equals("Addetti"))
                {
                    // Both ends of the period are included. For example, a Friday-to-Monday period
                    // creates records for Friday and Monday only, and a DataEnd earlier than
                    // DataIni creates none. Every record takes the same hOrd and cOrd.
                    for (DateTime d = DataIni; d <= DataEnd; d = d.AddDays(1))
                    {
                        // escludo i fine settimana
                        if ((d.DayOfWeek == DayOfWeek.Saturday) || (d.DayOfWeek == DayOfWeek.Sunday)) continue;
                        csiRegistrazioneAddettoCantiere ra = csiRegistrazioneAddettoCantiere.add(component, d, Addetto, hOrd,cOrd,0,0,0);
                        // add can return null, and Lavorazione is copied only when it is set, so
                        // an empty value leaves the new record's own Lavorazione untouched.
                        if (!object.Equals(ra,null)&&(!Lavorazione.Equals("")))
                            ra.Lavorazione = Lavorazione;
                    }
                }
                else if (Tipo.Equals("Attrezzature"))
                {
                    for (DateTime d = DataIni; d <= DataEnd; d = d.AddDays(1))
                    {
                        // escludo i fine settimana
                        if ((d.DayOfWeek == DayOfWeek.Saturday) || (d.DayOfWeek == DayOfWeek.Sunday)) continue;
                        // Each weekday receives the full QtaAtt and CostoAtt, so the values act as
                        // per-day amounts.
                        csiRegistrazioneAttrezzaturaCantiere ra = csiRegistrazioneAttrezzaturaCantiere.add(component, d, Attrezzatura, QtaAtt, CostoAtt);
                        if (!object.Equals(ra, null) && (!Lavorazione.Equals("")))
                            ra.Lavorazione = Lavorazione;
                    }

                }
                else if (Tipo.Equals("Materiali"))
                {
                    for (DateTime d = DataIni; d <= DataEnd; d = d.AddDays(1))
                    {
                        // escludo i fine settimana
                        if ((d.DayOfWeek == DayOfWeek.Saturday) || (d.DayOfWeek == DayOfWeek.Sunday)) continue;
                        csiRegistrazioneMaterialeCantiere ra = csiRegistrazioneMaterialeCantiere.add(component, d, Materiale, QtaMat, CostoMat);
                        if (!object.Equals(ra, null) && (!Lavorazione.Equals("")))
                            ra.Lavorazione = Lavorazione;
                    }
                }
                else if (Tipo.Equals("Eventi"))
                {
                    for (DateTime d = DataIni; d <= DataEnd; d = d.AddDays(1))
                    {
                        // escludo i fine settimana
                        if ((d.DayOfWeek == DayOfWeek.Saturday) || (d.DayOfWeek == DayOfWeek.Sunday)) continue;
                    }
                }
                // Once the key matches, the command counts as handled whatever Tipo holds.
                return true;
            }
            return false;
        }
        #region helper

        public csiAddetto getAddetto()
        {
            // Both "" and "0" mean no reference, so no lookup is made for them.
            if ((Addetto.Equals("")) || (Addetto.Equals("0"))) return null;
            return (csiAddetto)component.getObject(363, "Codice", Addetto);
        }

        public csiAttrezzatura getAttrezzatura()
        {
            if ((Attrezzatura.Equals("")) || (Attrezzatura.Equals("0"))) return null;
            return (csiAttrezzatura)component.getObject(318, "Codice", Attrezzatura);
        }

        public csiMateriale getMateriale()
        {
            if ((Materiale.Equals("")) || (Materiale.Equals("0"))) return null;
            return (csiMateriale)component.getObject(227, "Codice", Materiale);
        }

        #endregion
        #region ShadowProperties

        /// <summary>
        /// The first entry is also the fallback that the Tipo getter passes to getCheckString.
        /// </summary>
        public static String[] _ListofTipo = new String[] { "Addetti", "Attrezzature", "Materiali", "Eventi" };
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
                // The list is chosen by property name, so the grid gets no dropdown for any other
                // property that uses this converter.
                if (context.PropertyDescriptor.Name.Equals("Tipo"))
                    return new StandardValuesCollection(_ListofTipo);
                else return null;
            }
        }

        public const String catRegistrazione = "A) Registrazione";
        public const String catAddetti = "A.1) Addetti";
        public const String catAttrezzature = "A.2) Attrezzature";
        public const String catMateriali = "A.3) Materiali";
        public const String catEventi = "A.4) Eventi";

        // -------------------------------------------------------------------- Scheda
        [DisplayName("Tipo di registrazione"), Description("Tipo"), Category(catRegistrazione), TypeConverter(typeof(objStringConverter)), Refresh(true, false, false)]
        public String Tipo { get { return getCheckString("Tipo",_ListofTipo[0]); } set { setVar("Tipo", value); } }
        
        [Editor(typeof(csiDateTimeEditor), typeof(UITypeEditor)), DisplayName("Inizio periodo"), Description("Data"), Category(catRegistrazione)]
        public DateTime DataIni { get { return getVarDateTime("DataIni"); } set { setVar("DataIni", value); } }
        
        [Editor(typeof(csiDateTimeEditor), typeof(UITypeEditor)), DisplayName("Fine periodo"), Description("Data"), Category(catRegistrazione)]
        public DateTime DataEnd { get { return getVarDateTime("DataEnd"); } set { setVar("DataEnd", value); } }


        /// <summary>
        /// Holds the Codice of the selected activity, which ExecuteAction copies onto each new
        /// record.
        /// </summary>
        [Editor(typeof(edsFindObjectEditor), typeof(UITypeEditor)), Description("Lavorazione"), Category(catRegistrazione)]
        public String Lavorazione { get { return getVarS("Lavorazione"); } set { setVar("Lavorazione", value); } }

        /// <summary>
        /// Holds a Codice that getAddetto resolves against type 363. calc and ExecuteAction both
        /// depend on that resolution.
        /// </summary>
        [Editor(typeof(edsFindObjectEditor), typeof(UITypeEditor)), Description("Addetto"), Category(catAddetti)]
        public String Addetto { get { return getVarS("Addetto"); } set { setVar("Addetto", value); } }
        [DisplayName("Ore al giorno"), Description("Numero di ore ordinarie per ogni giorno lavorativo del periodo"), Category(catAddetti)]
        public Double hOrd { get { return getVarD("hOrd"); } set { setVar("hOrd", value); } }
        
        [Editor(typeof(edsCalcObjectEditor), typeof(UITypeEditor)), DisplayName("costo ore"), Description("Costo unitario ore ordinarie"), Category(catAddetti)]
        public Double cOrd { get { return getVarD("cOrd"); } set { setVar("cOrd", value); } }

        [Editor(typeof(edsFindObjectEditor), typeof(UITypeEditor)), Description("Attrezzatura"), Category(catAttrezzature)]
        public String Attrezzatura { get { return getVarS("Attrezzatura"); } set {String current= getVarS("Attrezzatura"); setVar("Attrezzatura", value); } }
        [DisplayName("Udm"), Description("Unità di misura"), Category(catAttrezzature)]
        public String UdmAtt { get { csiAttrezzatura att = getAttrezzatura(); if (!object.Equals(att, null)) return setVarS("UdmAtt", att.Udm); else return setVarS("UdmAtt",""); } }
        [DisplayName("Quantità"), Description("Quantità utilizzata"), Category(catAttrezzature)]
        public Double QtaAtt { get { return getVarD("QtaAtt"); } set { setVar("QtaAtt", value); } }
        [Editor(typeof(edsCalcObjectEditor), typeof(UITypeEditor)), DisplayName("Costo"), Description("Costo applicato per la quantità utilizzata"), Category(catAttrezzature)]
        public Double CostoAtt { get { return getVarD("CostoAtt"); } set { setVar("CostoAtt", value); } }

        [Editor(typeof(edsFindObjectEditor), typeof(UITypeEditor)), Description("Materiale"), Category(catMateriali)]
        public String Materiale { get { return getVarS("Materiale"); } set { String current= getVarS("Materiale"); setVar("Materiale", value); } }
        [DisplayName("Udm"), Description("Unità di misura"), Category(catMateriali)]
        public String UdmMat { get { csiMateriale mat = getMateriale(); 
            // Like UdmAtt, each read stores the unit of the referenced material, or "" when
            // Materiale does not resolve.
            if (!object.Equals(mat, null)) return setVarS("UdmMat", mat.Udm); else return setVarS("UdmMat", ""); } }
        [DisplayName("Quantità"), Description("Quantità utilizzata"), Category(catMateriali)]
        public Double QtaMat { get { return getVarD("QtaMat"); } set { setVar("QtaMat", value); } }
        [Editor(typeof(edsCalcObjectEditor), typeof(UITypeEditor)), DisplayName("Costo"), Description("Costo applicato per la quantità utilizzata"), Category(catMateriali)]
        public Double CostoMat { get { return getVarD("CostoMat"); } set { setVar("CostoMat", value); } }

        [Description("Evento"), Category(catEventi)]
        public String Evento { get { return getVarS("Evento"); } set { setVar("Evento", value); } }
        #endregion
    }



}
