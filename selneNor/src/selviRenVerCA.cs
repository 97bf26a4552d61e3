/*
 * Holds the material data for a reinforced-concrete check in the base class's named-variable store
 * and derives design strengths from it. Defaults set the partial factors and the catalogue names.
 * When the user looks up a concrete or a steel, find copies that entry's strengths into the store.
 * The fcd and fyd getters recompute from the current inputs on every read, so they follow any edit
 * without a separate recalculation step.
 */
using selviRen;
using selneNor.core;
using System;
using System.ComponentModel;
using System.Drawing.Design;

namespace selneNor
{
    public class selviRenVerCA : selviRenObject
    {
        /// <summary>
        /// Both reinforcement objects are created in init and stay null until it runs, so any code
        /// that reads them needs init first.
        /// </summary>
        public csiFerriCA iAft;
        public csiFerriCA iAfc;

        /// <summary>
        /// These are category labels for the property grid; the letter prefix keeps the groups in
        /// this order when categories are sorted alphabetically.
        /// </summary>
        public const string catCls = "B) Calcestruzzo";
        public const string catAcciaio = "C) Acciaio";
        public const string catGeometria = "D) Geometria";
        public const string catArmature = "E) Armature";
        public const string catSollecitazioni = "F) Sollecitazioni";
        public const string catVerifiche = "G) Verifiche";

        public selviRenVerCA(csiComponent component) : base(component, 0) { }
        public selviRenVerCA(csiComponent component, int index) : base(component, index) { }

        public override void init()
        {
            base.init();

            // Each object is built from the string stored under its own key at the moment init
            // runs, and within this class a later change to Aft or Afc does not rebuild it.
            iAft = new csiFerriCA(this, "Aft", getVarS("Aft"), false);
            iAfc = new csiFerriCA(this, "Afc", getVarS("Afc"), false);
        }


        public override void setDefault()
        {
            base.setDefault();

            // These factors feed fyd and fcd. Only the material names are set here; in this class
            // fck, fctm, fyk and Es are written only by find.
            gammaAcciaio = 1.15;
            gammaCls = 1.5;
            alfaCls = 0.85;
            Calcestruzzo = "C20_25";
            Acciaio = "B450A";
        }


        public override string find(object sender, string varname, string value)
        {
            // The comparisons are case-sensitive, so varname must match the property key exactly.
            // Any other variable returns its value unchanged.
            if (varname.Equals("Calcestruzzo"))
            {
                csiTipo ftype = (csiTipo)csiActionCommand.SelectByListEditor(component.cmpTipologie, this, "Seleziona", 262, "Categoria='Calcestruzzi'", true);
                if (!Object.Equals(ftype, null))
                {
                    fck = ftype.getParameter("fck");
                    fctm = ftype.getParameter("fctm");
                    return ftype.Nome;
                }
                else return "";
            }
            else if (varname.Equals("Acciaio"))
            {
                csiTipo ftype = (csiTipo)csiActionCommand.SelectByListEditor(component.cmpTipologie, this, "Seleziona", 262, "Categoria='Acciai.ca'", true);
                if (!Object.Equals(ftype, null))
                {
                    fyk = ftype.getParameter("fyk");
                    Es = ftype.getParameter("Es");
                    return ftype.Nome;
                }
                else return "";
            }
            else return value;
        }

        public void getParametriMateriali() {

        }

        #region proprietà

        #region Calcestruzzo

        [Editor(typeof(edsFindObjectEditor), typeof(UITypeEditor))]
        [Description("Calcestruzzo"), Category(catCls)]
        public string Calcestruzzo { get => getVarS("Calcestruzzo"); set => setVar("Calcestruzzo", value); }
            
        /// <summary>
        /// find fills this from the catalogue parameter of the same name, and fcd depends on it.
        /// </summary>
        [SdM(uSdM.N_mmq)]
        [DisplayName("Resistenza cilindrica")]
        [Description("Resistenza caratteristica cilindrica del cls"), Category(catCls)]
        public double fck { get => getVarD("fck"); set => setVar("fck", value); }

        [SdM(uSdM.N_mmq)]
        [DisplayName("Resistenza a trazione")]
        [Description("Resistenza caratteristica a trazione del cls"), Category(catCls)]
        public double fctm { get => getVarD("fctm"); set => setVar("fctm", value); }

        [DisplayName("Coefficiente parziale")]
        [Description("Coefficiente parziale di sicurezza del cls"), Category(catCls)]
        public double gammaCls { get => getVarD("gammaCls"); set => setVar("gammaCls", value); }

        [DisplayName("Coefficiente riduttivo")]
        [Description("Coefficiente riduttivo per le resistenze di lunga durata del cls"), Category(catCls)]
        public double alfaCls { get => getVarD("alfaCls"); set => setVar("alfaCls", value); }

        /// <summary>
        /// The value is recomputed on each read as fck / gammaCls * alfaCls and passed through
        /// setVarD. For example, fck 20, gammaCls 1.5 and alfaCls 0.85 give 20 / 1.5 = 13.33, times
        /// 0.85 = 11.33 N/mm². A zero gammaCls gives an infinite double rather than an exception.
        /// </summary>
        [SdM(uSdM.N_mmq)]
        [DisplayName("Resistenza di progetto")]
        [Description("Resistenza di progetto del cls")]
        [TypeConverter(typeof(selneNorDoubleConverter))]
        [Category(catCls)]
        public double fcd { get => setVarD("fcd", fck / gammaCls * alfaCls); }


        #endregion
        #region Acciaio

        [Editor(typeof(edsFindObjectEditor), typeof(UITypeEditor))]
        [Description("Acciaio"), Category(catAcciaio)]
        public string Acciaio { get => getVarS("Acciaio"); set => setVar("Acciaio", value); }

        /// <summary>
        /// fyk and Es come from the selected steel catalogue entry in find, and fyd depends on fyk.
        /// </summary>
        [SdM(uSdM.N_mmq)]
        [DisplayName("Tensione di snervamento")]
        [Description("Tensione caratteristica di snervamento dell'acciaio"), Category(catAcciaio)]
        public double fyk { get => getVarD("fyk"); set => setVar("fyk", value); }

        [SdM(uSdM.N_mmq)]
        [DisplayName("Modulo elastico")]
        [Description("Modulo elastico dell'acciaio"), Category(catAcciaio)]
        public double Es { get => getVarD("Es"); set => setVar("Es", value); }

        [DisplayName("Coefficiente parziale")]
        [Description("Coefficiente parziale di sicurezza dell'acciaio"), Category(catAcciaio)]
        public double gammaAcciaio { get => getVarD("gammaAcciaio"); set => setVar("gammaAcciaio", value); }

        /// <summary>
        /// This follows the same pattern as fcd but with no long-term factor: fyk / gammaAcciaio,
        /// so for example 450 / 1.15 = 391.3.
        /// </summary>
        [SdM(uSdM.MPa)]
        [DisplayName("Resistenza di progetto")]
        [Description("Resistenza di progetto dell'acciaio")]
        [TypeConverter(typeof(selneNorDoubleConverter))]
        [Category(catAcciaio)]
        public double fyd { get => setVarD("fyd", fyk / gammaAcciaio); }

        #endregion

        #endregion
    }
}
