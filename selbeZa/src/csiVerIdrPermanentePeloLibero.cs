/*
 * Holds a steady free-surface flow check on a section: name, formula, slope in percent, discharge
 * Q, and the start depth ho and length L for a water profile. The section comes from getSez, which
 * returns null here. So Qmax, hu, hc, Alveo and the non-profile branch of recalc need an override
 * that supplies a section. recalc("@profilo") runs a PrfCor computation and rewrites the
 * PrfCorData rows, which the Risultati command then shows in a list editor. Slopes are stored in
 * percent and divided by 100 wherever a section or PrfCor receives them.
 */
using selbeZa;
using System;
using System.Collections.Generic;
using System.ComponentModel;
using System.Linq;

namespace selbeZa
{
    public class csiVerIdrPermanentePeloLibero : csiObject
    {
        /// <summary>
        /// Filled by the non-profile branch of recalc with the section from getSez. The computed
        /// properties call getSez themselves instead of reading this field.
        /// </summary>
        public sezIdr sez = null;

        public const string catGenerale = "A) Generale";
        public const string catSezione = "B) Sezione";
        public const string catCondotta = "C) Condotta";
        public const string catCanale = "C) Canale";
        public const string catVerifica = "D) Verifica";
        public const string catProfilo = "E) Profilo";

        public csiVerIdrPermanentePeloLibero(csiComponent component) : base(component, 0) { }
        public csiVerIdrPermanentePeloLibero(csiComponent component, int index) : base(component, index) { init(); }
		
        public override void setDefault() { base.setDefault(); }
		public override void init() { base.init(); }


		/// <summary>
		/// The object is single only when the model extension contains hydrocalc or mapps; in any
		/// other model several may exist.
		/// </summary>
		public override bool isSingle() {
            if (component.getModelExt().Contains("hydrocalc") || component.getModelExt().Contains("mapps"))
                return true;
            else
                return false;
        }

        public override csiCheck getCheck(checkMode mode)
        {
            // Only insertion is checked. A name already used by an object of this type is rejected
            // first, then an empty name. Every other mode passes.
            if (mode == checkMode.insert)
            {
                if (component.getDataCount(csiType(), "Nome", Nome) > 0)
                    return csiCheck.getFalse("Nome già utilizzato");

                if (Nome.Equals(""))
                    return csiCheck.getFalse("Nome non assegnato");

                csiCheck.getTrue();
            }

            return csiCheck.getTrue();
        }

        public override Dictionary<string, csiActionCommand> getCommands()
        {
            Dictionary<string, csiActionCommand> cmds = new Dictionary<string, csiActionCommand>();
            csiActionCommand cmd;

            // cmds is empty at this point, so the only command gets number 1. Its title is both
            // the dictionary key and the string that ExecuteAction matches.
            cmd = new csiActionCommand(component, this);
            cmd.cmd = cmds.Count + 1;
            cmd.bSend2obj = true;
            cmd.ot_type = 3167;
            cmd.icon = 248;
            cmd.title = "Risultati";
            cmd.bDataEditView = true;
            cmds.Add(cmd.title, cmd);


            return cmds;
        }

        public override bool ExecuteAction(object sender, int action, int param1, int param2, string param3)
        {
            string cmd = component.getCommandKey(getCommands(), action);

            // Action 99 skips the command match and recalculates for whatever name param3 carries.
            if (action == 99) return recalc(param3);
            else if (cmd.Equals("Risultati"))
            {
                // The results list opens only when the profile was computed. With ho at 0 nothing
                // is shown, but true is still returned.
                if (recalc("@profilo"))
                    csiActionCommand.ShowListEditor(component,this, iTypes.PrfCorData, cmd, true);
                return true;
                
            }

            return base.ExecuteAction(sender, action, param1, param2, param3);
        }

        /// <summary>
        /// Returns no section. The Verifica properties and the non-profile branch of recalc call
        /// methods on this result.
        /// </summary>
        public virtual sezIdr getSez() {
            return null;
        }

        public override bool recalc(string name)
        {
            
            if (name.Equals("@profilo"))
            {
                // A zero start depth skips the computation and returns false, leaving the earlier
                // profile rows in place.
                if (ho==0)
                    return false;

                PrfCor e = new PrfCor();
                e.tipocalcolo = 0;
                e.ho =ho;
                // Pendenza is in percent, so 0.5 becomes a slope of 0.005.
                e.pend = Pendenza / 100;
                e.Q =Q;
                e.sez = getSez();
                e.L = L;
                e.Calculate();

                // Old rows are cleared only when the new run produced results, so an empty result
                // keeps the previous profile. One PrfCorData row is added per computed point, in
                // result order.
                if (e.results.Count > 0) {
                    component.clearData(iTypes.PrfCorData);
                    foreach (PrfCor.DatiProfilo profilo in e.results)
                    {
                        csiPrfCorData.add(component, profilo.h, profilo.E, profilo.DE, profilo.J, profilo.Jm, profilo.DS, profilo.S, profilo.Spinta);
                    }
                }
                return true;
            }
            else {
                // Any name other than @profilo refreshes sez and stores Qmax for the current
                // slope.
                sez = getSez();
                setVar("Qmax", sez.getQuMax(Pendenza / 100));

                return true;
            }

        }

        private class objStringConverter : StringConverter
        {
            public override bool GetStandardValuesSupported(ITypeDescriptorContext context) { return true; }
            public override bool GetStandardValuesExclusive(ITypeDescriptorContext context) { return true; }
            public override StandardValuesCollection GetStandardValues(ITypeDescriptorContext context)
            {

                // Only Formula gets a dropdown, filled from DefNet._ListofFormula.
                if (context.PropertyDescriptor.Name.Equals("Formula")) return new StandardValuesCollection(DefNet._ListofFormula);

                return null;

            }
        }

        [Description("Nome della verifica")]
        [Category(catGenerale)]
        [Position(1, 1)]
        public string Nome { get { return getVarS("Nome"); } set { setVar("Nome", value); } }

        [Description("Formula di calcolo")]
        [Category(catCondotta)]
        [TypeConverter(typeof(objStringConverter))]
        [RefKey(1, "Gauckler-Strickler;Manning-Strickler;Chezy-Bazin;Chezy-Kutter")]
        public string Formula { get { return getCheckString("Formula", DefNet._ListofFormula[0]); } set { setVar("Formula", value); } }

        [Description("Pendenza [%]")]
        [Category(catCondotta)]
        [Range("[0.01;100]")]
        [Position(-1, 1)]
        public double Pendenza { get => getVarD("Pendenza"); set { if (checkRange("Pendenza", value)) setVar("Pendenza", value); else showRange("Pendenza"); } }

        #region "Verifica"
        [SdMAttribute(uSdM.mc_sec, uSdM.mc_sec)]
        [Decimal(2)]
        [DisplayName("Portata")]
        [Description("Portata")]
        [Category(catVerifica)]
        public double Q { get { return getVarD("Q"); } set { setVar("Q", value); } }

        [SdMAttribute(uSdM.mc_sec, uSdM.mc_sec)]
        [DisplayName("Portata massima")]
        [Description("Portata massima")]
        [Category(catVerifica)]
        [TypeConverter(typeof(selneNorDoubleConverter))]
        public double Qmax { get { return setVarD("Qmax", getSez().getQuMax(Pendenza/100)); } }

        [SdMAttribute(uSdM.m, uSdM.ft)]
        [DisplayName("Altezza di moto uniforme")]
        [Description("Altezza di moto uniforme")]
        [Category(catVerifica)]
        [TypeConverter(typeof(selneNorDoubleConverter))]
        public double hu { get { return setVarD("hu", getSez().gethu(Q, Pendenza / 100)); } }

        [SdMAttribute(uSdM.m, uSdM.ft)]
        [DisplayName("Altezza di stato critico")]
        [Description("Altezza di stato critico")]
        [Category(catVerifica)]
        [TypeConverter(typeof(selneNorDoubleConverter))]
        public double hc { get { return setVarD("hc", getSez().gethc(Q)); } }

        /// <summary>
        /// Channel type for the current Q and slope, stored through setVarS on each read.
        /// </summary>
        [DisplayName("Tipo di alveo")]
        [Description("Tipo di alveo")]
        [Category(catVerifica)]
        public string Alveo { get { return setVarS("Alveo", getSez().getTipoAlveo(Q, Pendenza / 100)); } }
        #endregion


        #region "Profilo"
        [SdMAttribute(uSdM.m, uSdM.ft)]
        [DisplayName("Tirante idrico iniziale")]
        [Description("Tirante idrico iniziale")]
        [Category(catProfilo)]
        public double ho { get { return getVarD("ho"); } set { setVar("ho", value); } }

        /// <summary>
        /// Passed to PrfCor as the profile length.
        /// </summary>
        [SdMAttribute(uSdM.m, uSdM.ft)]
        [DisplayName("Lunghezza")]
        [Description("Lunghezza")]
        [Category(catProfilo)]
        public double L { get { return getVarD("L"); } set { setVar("L", value); } }

        #endregion

    }

}
