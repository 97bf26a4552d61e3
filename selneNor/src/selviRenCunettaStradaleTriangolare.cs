/*
 * Models a road gutter whose values live in the base object and are read and written by name
 * through getVarD and setVar. setDefault fills empty values, and getCheck rejects a duplicate or
 * empty name on insert. Action 99 reaches recalc with the changed property name. recalc builds a
 * hydraulic section from B, H, Ks and, for the double-slope shape, b1 and h1, then stores velocity
 * V and flow Q for depth h at slope Pendenza. The Tipo dropdown and getHideProperties keep the
 * shape and the visible fields in step.
 */
using selbeZa;
using selneNor.core;
using System;
using System.Collections.Generic;
using System.ComponentModel;

namespace selneNor {

    public class selviRenCunettaStradaleTriangolare : selviRenObject {

        #region Categorie di proprietà

        /// <summary>
        /// Dati generali: quelli tipici del computo
        /// </summary>
        public const string catGenerale = "A) Generale";

        /// <summary>
        /// Dati della sezione
        /// </summary>
        public const string catSezione = "B) Sezione";

        /// <summary>
        /// Dati di progetto
        /// </summary>
        public const string catProgetto = "C) Progetto";

        /// <summary>
        /// Risutlati della verifica
        /// </summary>
        public const string catRisultati = "D) Risultati";
        #endregion

        /// <summary>
        /// Lista delle possibili forme della cunetta
        /// </summary>
        public static string[] _ListofTipo = new string[] {"semplice","a doppia pendenza"};

        /// <summary>
        /// Conversione della forma della cunetta
        /// </summary>
        class objStringConverter : System.ComponentModel.StringConverter {
            /// <summary>
            /// Returning true here and from GetStandardValuesExclusive makes the property grid show
            /// a dropdown and accept only the listed values.
            /// </summary>
            public override bool GetStandardValuesSupported(System.ComponentModel.ITypeDescriptorContext context) {
                return true;
            }

            public override bool GetStandardValuesExclusive(System.ComponentModel.ITypeDescriptorContext context) {
                return true;
            }

            public override System.ComponentModel.TypeConverter.StandardValuesCollection GetStandardValues(System.ComponentModel.ITypeDescriptorContext context) {
                // Only the Tipo property gets the shape list; any other property using this
                // converter gets null, so it gets no list.
                if (context.PropertyDescriptor.Name.Equals("Tipo"))
                    return new StandardValuesCollection(_ListofTipo);
                else
                    return null;
            }
        }

        /// <summary>
        /// Costruttore
        /// </summary>
        /// <param name="component">Il componente gestito dall'oggetto</param>
        public selviRenCunettaStradaleTriangolare(csiComponent component) : base(component,0) {
        }

        /// <summary>
        /// Costruttore
        /// </summary>
        /// <param name="component">Il componente gestito dall'oggetto</param>
        /// <param name="index">numero progressivo nella lista degli oggetti</param>
        public selviRenCunettaStradaleTriangolare(csiComponent component,int index) : base(component,index) {
        }

        /// <summary>
        /// Il nome del tipo di oggetto
        /// </summary>
        public override string objectName() {
            return "CalcCunettaStradaleTriangolare";
        }

        /// <summary>
        /// Il codice del tipo da csiMeta
        /// </summary>
        public override int csiType() {
            // setDefault and getCheck use this code to fetch template data, generate the next name
            // and count existing names for this object type.
            return 3258;
        }

        /// <summary>
        /// L'icona relativa alla sezione
        /// </summary>
        public override int getIcon(int mode) {
            return 1224;
        }

        /// <summary>
        /// Imposta i valori di default della cunetta
        /// </summary>
        public override void setDefault() {
            // Base defaults come first, then the values returned by component.getObject for this
            // type, then a fresh name.
            base.setDefault();
            copyFrom(component.getObject(csiType()));
            Nome = component.getNextName(csiType(),"");
            // The defaults below only fill values still empty or zero after copying, so copied
            // values survive. H is set before h because h is derived from it: with H = 0.5 the
            // default depth is 0.8 × 0.5 = 0.4.
            if (Tipo.Equals(""))
                setVar("Tipo", _ListofTipo[0]);
            if (B == 0)
                setVar("B",0.3);
            if (H == 0)
                setVar("H",0.5);
            if (Ks == 0)
                setVar("Ks",70);
            if (Pendenza == 0)
                setVar("Pendenza",1);
            if (h == 0)
                setVar("h",0.8*H);
        }

        /// <summary>
        /// Dati di contoll dell'oggeto
        /// </summary>
        /// <returns>Eventuali errori: vuoto Ok</returns>
        public override csiCheck getCheck(checkMode mode) {
            // Checks run only in insert mode. The duplicate check comes first, so an empty name
            // that already exists is reported as already used and not as unassigned.
            if (mode == checkMode.insert) {
                if (component.getDataCount(csiType(),"Nome",Nome) > 0)
                    return csiCheck.getFalse("Nome già utilizzato");
                if (Nome.Equals(""))
                    return csiCheck.getFalse("Nome non assegnato");
                return csiCheck.getTrue();
            }
            return csiCheck.getTrue();
        }


        public override string[] getHideProperties() {
            List<string> l = new List<string>();
            // The literal matches _ListofTipo[0], so b1 and h1 stay visible for the double-slope
            // shape.
            if (Tipo.Equals("semplice"))
                l.AddRange(new string[] {"b1","h1"});
            return l.ToArray();
        }

        /// <summary>
        /// Esegue un comando sull'oggetto
        /// </summary>
        public override bool ExecuteAction(object sender, int action, int param1, int param2, string param3) {
            string key = component.getCommandKey(getCommands(), action);
            // Action 99 recalculates, with param3 carrying the name of the changed property. Every
            // other action goes to the base class.
            if (action == 99)
                return recalc(param3);
            else
                return base.ExecuteAction(sender, action, param1, param2, param3);
        }

        public override csiActionCommand checkActionCommand(csiActionCommand ac) {
            // Only command 1 in mode 0 is changed: its column list becomes the name, width, height
            // and flow. Other commands are returned untouched.
            if (ac.cmd == 1) {
                if (ac.mode == 0)
                    ac.columns = "Nome;B;H;Q";
            }
            return ac;
        }

        /// <summary>
        /// Ricalcola velocità e portata della cunetta
        /// </summary>
        /// <param name="name">Nome della proprietà modificata</param>
        public override bool recalc(string name) {
            // A change of shape seeds b1 and h1 at half of B and H when they are zero. For
            // example, B = 0.3 and H = 0.5 give b1 = 0.15 and h1 = 0.25. Values already set are
            // kept.
            if (name.Equals("Tipo")) {
                if (b1 == 0)
                    setVar("b1",B * 0.5);
                if (h1 == 0)
                    setVar("h1",H * 0.5);
            }
            // With zero slope no section is built, and V and Q keep their previous values.
            if (Pendenza != 0) {
                // Any Tipo other than the first list entry builds the double-slope section.
                if (Tipo.Equals(_ListofTipo[0]))
                    sez = new selviRen.sezCunettaT("Sez",B,H,selviRen.sezIdr.TipoFormulaPL.GS,Ks);
                else
                    sez = new selviRen.sezCunettaT2("Sez",B,H,b1,h1,selviRen.sezIdr.TipoFormulaPL.GS,Ks);
                // Pendenza is stored as a percent and divided by 100 here, so 1 % becomes 0.01.
                // The flow is then multiplied by 1000 before it is stored in Q, which is declared
                // in litres per second.
                double vel = sez.getVu(h,Pendenza / 100);
                double qu = sez.getQu(h,Pendenza / 100) * 1000;
                setVar("V",vel);
                setVar("Q",qu);
            }
            // The method reports success whether or not a calculation ran.
            return true;
        }

        /// <summary>
        /// Holds the last section built by recalc. It stays null until recalc runs with a nonzero
        /// slope.
        /// </summary>
        public selviRen.sezIdr sez = null;

        [DisplayName("Tipo")]
        [Description("Tipo di cunetta")]
        [Category(catSezione)]
        [TypeConverter(typeof(objStringConverter))]
        [Refresh(true,false,false)]
        public string Tipo {
            // The first list entry is passed as the fallback for the stored shape.
            get { return getCheckString("Tipo",_ListofTipo[0]); }
            set { setVar("Tipo",value); }
        }

        [SdM(uSdM.m,uSdM.yd)]
        [DisplayName("Larghezza")]
        [Description("Larghezza massima in superficie")]
        [Category(catSezione)]
        public double B {
            get { return getVarD("B"); }
            set { setVar("B",value); }
        }

        [SdM(uSdM.m,uSdM.yd)]
        [DisplayName("Altezza")]
        [Description("Altezza")]
        [Category(catSezione)]
        public double H {
            get { return getVarD("H"); }
            set { setVar("H",value); }
        }

        [SdM(uSdM.m,uSdM.yd)]
        [DisplayName("Larghezza primo tratto")]
        [Description("Larghezza del primo tratto fino al cambio pendenza")]
        [Category(catSezione)]
        public double b1 {
            get { return getVarD("b1"); }
            set { setVar("b1",value); }
        }

        [SdM(uSdM.m,uSdM.yd)]
        [DisplayName("Altezza intermedia")]
        [Description("Altezza d'acqua in corrispondenza del cambio pendenza")]
        [Category(catSezione)]
        public double h1 {
            get { return getVarD("h1"); }
            set { setVar("h1",value); }
        }

        [Description("Coefficiente di scabrezza GS")]
        [Category(catSezione)]
        public double Ks {
            get { return getVarD("Ks"); }
            set {
                // A non-empty error string shows a message and leaves the stored roughness
                // unchanged.
                string err = selviRen.DefNet.checkScabrezza("GS",value);
                if (!err.Equals(""))
                    csiActionCommand.ShowMessage(component,this,err);
                else
                    setVar("Ks",value);
            }
        }

        [Description("Pendenza della cunetta [%]")]
        [Category(catProgetto)]
        [Range("[0.01;100]")]
        public double Pendenza {
            get { return getVarD("Pendenza"); }
            // A value outside the declared range [0.01;100] is not stored, and showRange reports
            // the allowed range instead.
            set { if (checkRange("Pendenza",value))
                    setVar("Pendenza",value);
                else
                    showRange("Pendenza");
            }
        }

        [SdM(uSdM.m,uSdM.yd)]
        [DisplayName("Tirante idrico")]
        [Description("Tirante idrico")]
        [Category(catProgetto)]
        public double h {
            get { return getVarD("h"); }
            set { setVar("h",value); }
        }

        [SdM(uSdM.m_sec,uSdM.m_sec)]
        [DisplayName("Velocità")]
        [Description("Velocità")]
        [Category(catRisultati)]
        [TypeConverter(typeof(selneNorDoubleConverter))]
        public double V {
            // V and Q have no setters; only recalc writes them through setVar.
            get { return getVarD("V"); }
        }

        [SdM(uSdM.litri_sec,uSdM.litri_sec)]
        [DisplayName("Portata")]
        [Description("Portata")]
        [Category(catRisultati)]
        [TypeConverter(typeof(selneNorDoubleConverter))]
        public double Q {
            get { return getVarD("Q"); }
        }
    }

}
