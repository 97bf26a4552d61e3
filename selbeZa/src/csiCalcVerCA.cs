/*
 * Holds concrete and reinforcing-steel data for a property grid and derives their design
 * strengths. find is the picker path: choosing a material sets its name and copies fck and fctm,
 * or fyk and Es, into the sheet, whereas a name typed directly is stored alone. fcd and fyd are
 * recomputed from the stored values on every read and passed to setVarD under their own keys. init
 * builds the two reinforcement objects from the strings stored under Aft and Afc, and setDefault
 * supplies partial factors and default material names.
 */
using System;
using System.ComponentModel;
using System.Drawing.Design;

using Newtonsoft.Json;

namespace selbeZa {
	public class csiCalcVerCA : csiCalcObject {
        /// <summary>
        /// These are assigned only in init, from the strings stored under Aft and Afc, so they stay
        /// null until init has run.
        /// </summary>
        public csiFerriCA iAft;
        public csiFerriCA iAfc;

        /// <summary>
        /// The letter prefixes keep the grid categories in this order, since the property grid
        /// sorts them alphabetically.
        /// </summary>
        public const string catCls = "B) Calcestruzzo";
        public const string catAcciaio = "C) Acciaio";
        public const string catGeometria = "D) Geometria";
        public const string catArmature = "E) Armature";
        public const string catSollecitazioni = "F) Sollecitazioni";
        public const string catVerifiche = "G) Verifiche";
		public csiCalcVerCA(csiComponent  component) : base(component,0) { }
		public csiCalcVerCA(csiComponent  component,int index) : base(component,index) { }
 		public csiCalcVerCA(csiComponent  component,int index,bool bInit) : base(component,index) { if (bInit) init(); }

        public override void init() {
            base.init();

            iAft = new csiFerriCA(this,"Aft", getVarS("Aft"), false);
            iAfc = new csiFerriCA(this,"Afc", getVarS("Afc"), false);
            
        }
		public override void setDefault() {
            base.setDefault();
            // Only the material names are set here; fck, fctm, fyk and Es are left unfilled,
            // because only find copies them from the material list.
            gammaAcciaio = 1.15;
            gammaCls = 1.5;
            alfaCls = 0.85;
            Calcestruzzo = "C20_25";
            Acciaio = "B450A";

        }

        public override string find(object sender,string varname,string value)
        {
            if (varname.Equals("Calcestruzzo")){
                // The list is filtered to the concrete category. When an entry is selected, its
                // fck and fctm overwrite the current values, and its name is returned as the new
                // field value.
                csiTipo cls = (csiTipo)csiActionCommand.SelectByListEditor(component.cmpTipiBase, this, "Seleziona", 262, "Categoria='Calcestruzzi'", true);
                // When nothing is selected, the stored strengths are left untouched and an empty
                // string is returned.
                if (!Object.Equals(cls, null))
                {
                    this.fck = cls.getParameter("fck");
                    this.fctm = cls.getParameter("fctm");
                    return cls.Nome;
                }
                else
                    return "";
            }
            if (varname.Equals("Acciaio"))
            {
                // The same pattern is used for reinforcing steel, reading fyk and Es from the
                // chosen entry.
                csiTipo ac = (csiTipo)csiActionCommand.SelectByListEditor(component.cmpTipiBase, this, "Seleziona", 262, "Categoria='Acciai.ca'", true);
                if (!Object.Equals(ac, null))
                {
                    this.fyk = ac.getParameter("fyk");
                    this.Es = ac.getParameter("Es");
                    return ac.Nome;
                }
                else
                    return "";
            }
            // Any other variable keeps the value it was given.
            return value;
        }

        public void getParametriMateriali()
        {
            
        }

        #region Proprietà

        #region Calcestruzzo

        [Editor(typeof(edsFindObjectEditor), typeof(UITypeEditor))]
        [Description("Calcestruzzo")]
        [Category(catCls)]
        public string Calcestruzzo
        {
            get { return getVarS("Calcestruzzo"); }
            set
            {
                setVar("Calcestruzzo", value);
            }
        }

        [SdM(uSdM.N_mmq, uSdM.N_mmq)]
        [DisplayName("Resistenza cilindrica")]
        [Description("Resistenza caratteristica cilindrica del cls")]
        [Category(catCls)]
        public double fck
        {
            get { return getVarD("fck"); }
            set
            {
                setVar("fck", value);
            }
        }


        [SdM(uSdM.N_mmq, uSdM.N_mmq)]
        [DisplayName("Resistenza a trazione")]
        [Description("Resistenza caratteristica a trazione del cls")]
        [Category(catCls)]
        public double fctm
        {
            get { return getVarD("fctm"); }
            set
            {
                setVar("fctm", value);
            }
        }
        [DisplayName("Coefficiente parziale")]
        [Description("Coefficiente parziale di sicurezza del cls")]
        [Category(catCls)]
        public double gammaCls
        {
            get { return getVarD("gammaCls"); }
            set
            {
                setVar("gammaCls", value);
            }
        }
        [DisplayName("Coefficiente riduttivo")]
        [Description("Coefficiente riduttivo per le resistenze di lunga durata del cls")]
        [Category(catCls)]
        public double alfaCls
        {
            get { return getVarD("alfaCls"); }
            set
            {
                setVar("alfaCls", value);
            }
        }

        [SdM(uSdM.N_mmq, uSdM.N_mmq)]
        [DisplayName("Resistenza di progetto")]
        [Description("Resistenza di progetto del cls")]
        [Category(catCls)]
        [TypeConverter(typeof(selneNorDoubleConverter))]
        public double fcd
        {
            // Computes (fck / gammaCls) * alfaCls from left to right and passes it to setVarD
            // under fcd on every read, returning what that call returns. With the defaults and fck
            // = 25: 25 / 1.5 = 16.67, times 0.85 gives about 14.17. A gammaCls of 0 yields
            // infinity, or NaN if fck is also 0.
            get { return setVarD("fcd", (this.fck / this.gammaCls * this.alfaCls)); }
        }

        #endregion
        #region Acciaio
        [Editor(typeof(edsFindObjectEditor), typeof(UITypeEditor))]
        [Description("Acciaio")]
        [Category(catAcciaio)]
        public string Acciaio
        {
            get { return getVarS("Acciaio"); }
            set
            {
                setVar("Acciaio", value);
            }
        }

        [SdM(uSdM.N_mmq, uSdM.N_mmq)]
        [DisplayName("Tensione di snervamento")]
        [Description("Tensione caratteristica di snervamento dell'acciaio")]
        [Category(catAcciaio)]
        public double fyk
        {
            get { return getVarD("fyk"); }
            set
            {
                setVar("fyk", value);
            }
        }

        [SdM(uSdM.N_mmq, uSdM.N_mmq)]
        [DisplayName("Modulo elastico")]
        [Description("Modulo elastico dell'acciaio")]
        [Category(catAcciaio)]
        public double Es
        {
            get { return getVarD("Es"); }
            set
            {
                setVar("Es", value);
            }
        }

        [DisplayName("Coefficiente parziale")]
        [Description("Coefficiente parziale di sicurezza dell'acciaio")]
        [Category(catAcciaio)]
        public double gammaAcciaio
        {
            get { return getVarD("gammaAcciaio"); }
            set
            {
                setVar("gammaAcciaio", value);
            }
        }

        [SdM(uSdM.MPa, uSdM.MPa)]
        [DisplayName("Resistenza di progetto")]
        [Description("Resistenza di progetto dell'acciaio")]
        [Category(catAcciaio)]
        [TypeConverter(typeof(selneNorDoubleConverter))]
        public double fyd
        {
            // Computes fyk / gammaAcciaio and passes it to setVarD under fyd on each read; with
            // fyk = 450 and the default 1.15 the result is about 391.3. A zero factor gives
            // infinity or NaN, as for fcd.
            get { return setVarD("fyd", (this.fyk / this.gammaAcciaio)); }
        }
        #endregion

        #endregion

    }

}
