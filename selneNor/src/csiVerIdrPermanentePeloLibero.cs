/*
 * Holds the inputs of a permanent free-surface flow check on its component: name, formula, slope,
 * flow, initial depth and length. It derives results from the cross section returned by getSez,
 * which is virtual and returns null in this class. The read-only results Qmax, hu, hc and Alveo
 * are recomputed from getSez() on every read and written back as variables. recalc("@profilo")
 * runs a profile calculation and replaces the component's 3167 data with one row per result. The
 * "Risultati" command runs that recalculation and then opens a list editor on the same data type.
 */
using System;
using System.Collections.Generic;
using System.Linq;
using System.ComponentModel;
using selneNor.Common;
using selneNor.core;
using selneNor.SharedObj;

namespace selneNor
{
    public class csiVerIdrPermanentePeloLibero : csiObject
    {
        #region variabili
        /// <summary>
        /// Only the non-profile branch of recalc assigns this field; the derived properties call
        /// getSez directly instead of reading it.
        /// </summary>
        public selviRen.sezIdr sez = null;
        #endregion
        #region costruttori
        /// <summary>
        /// Unlike the indexed constructor, this one passes index 0 and never calls init.
        /// </summary>
        public csiVerIdrPermanentePeloLibero(csiComponent component) : base(component, 0)
        {

        }

        public csiVerIdrPermanentePeloLibero(csiComponent component, int index) : base(component, index)
        {
            init();
        }

        public override void setDefault()
        {
            base.setDefault();
        }
        public override void init()
        {
            base.init();
        }
        #endregion
        #region overrides
        public override bool isSingle()
        {
            // Returns true when the model extension string contains either "hydrocalc" or "mapps".
            if (component.getModelExt().Contains("hydrocalc") || component.getModelExt().Contains("mapps")) return true;
            else return false;
        }
        /// <summary>
        /// Only insert mode is validated; every other mode passes.
        /// </summary>
        public override csiCheck getCheck(checkMode mode)
        {
            if (mode == checkMode.insert)
            {
                // The duplicate check runs before the empty check, so an empty name that is
                // already in use reports "Nome già utilizzato".
                if (component.getDataCount(csiType(), "Nome", Nome) > 0) return csiCheck.getFalse("Nome già utilizzato");
                if (Nome.Equals("")) return csiCheck.getFalse("Nome non assegnato");

                csiCheck.getTrue();
            }

            return csiCheck.getTrue();
        }
        #endregion
        #region actions
        /// <summary>
        /// The letter prefixes set the order of the property categories; Condotta and Canale share
        /// "C)".
        /// </summary>
        public const string catGenerale = "A) Generale";
        public const string catSezione = "B) Sezione";
        public const string catCondotta = "C) Condotta";
        public const string catCanale = "C) Canale";
        public const string catVerifica = "D) Verifica";
        public const string catProfilo = "E) Profilo";
        /// <summary>
        /// Builds a new dictionary on each call with a single command, numbered 1 because Count is
        /// 0 when it is created. ExecuteAction maps an action number back to this dictionary's
        /// title key.
        /// </summary>
        public override Dictionary<string, csiActionCommand> getCommands()
        {
            Dictionary<string, csiActionCommand> commands = new Dictionary<string, csiActionCommand>();
            csiActionCommand cmd = new csiActionCommand(component, this);
            cmd.cmd = commands.Count + 1;
            cmd.bSend2obj = true;
            cmd.ot_type = 3167;
            cmd.icon = 248;
            cmd.title = "Risultati";
            cmd.bDataEditView = true;
            commands.Add(cmd.title, cmd);
            return commands;
        }

        public override bool ExecuteAction(object sender, int action, int param1, int param2, string param3)
        {
            string key = component.getCommandKey(getCommands(), action);
            // Action 99 bypasses the command table and passes param3 straight to recalc as the
            // name.
            if (action == 99) return recalc(param3);
            else if (key.Equals("Risultati"))
            {
                // The editor opens only when recalc succeeds, but the action reports true either
                // way.
                if (recalc("@profilo")) csiActionCommand.ShowListEditor(component, this, 3167, key, true);
                return true;
            }

            return base.ExecuteAction(sender, action, param1, param2, param3);
        }
        #endregion
        #region metodi
        public virtual selviRen.sezIdr getSez()
        {
            return null;
        }
        public override bool recalc(string name)
        {
            if (name.Equals("@profilo"))
            {
                // A zero initial depth stops the profile, and the false result keeps the results
                // editor closed.
                if (ho == 0) return false;

                selviRen.PrfCor pg = new selviRen.PrfCor();
                pg.tipocalcolo = 0;
                pg.ho = this.ho;
                // Slope is stored as a percentage and converted to a fraction, so 0.5 becomes
                // 0.005; every section call uses the same conversion.
                pg.pend = Pendenza / 100;
                pg.Q = this.Q;
                pg.sez = getSez();
                pg.L = this.L;
                pg.Calculate();
                // Old 3167 rows are cleared only when the calculation returns results, so an empty
                // run leaves the previous profile in place and still returns true.
                if (pg.results.Count > 0)
                {
                    component.clearData(3167);
                    foreach (selviRen.PrfCor.DatiProfilo D in pg.results)
                    {
                        csiPrfCorData.add(component, D.h, D.E, D.DE, D.J, D.Jm, D.DS, D.S, D.Spinta);
                    }
                }
                return true;
            }
            else
            {
                // Caches the section in sez and stores the maximum flow for the current slope.
                sez = getSez();
                setVar("Qmax", sez.getQuMax(Pendenza / 100));
            }

            return true;
        }

        #endregion

        #region proprieta
        [System.ComponentModel.Description("Nome della verifica")]
        [System.ComponentModel.Category(catGenerale)]
        [Position(1, 1)]
        public string Nome { get { return (string)getVarS("Nome"); } set { setVar("Nome", value); } }


        /// <summary>
        /// Gives a drop-down restricted to its listed values, but only for the Formula property;
        /// any other property gets null.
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
                if (context.PropertyDescriptor.Name.Equals("Formula")) return new StandardValuesCollection(selviRen.DefNet._ListofFormula as System.Collections.ICollection);
                else return null;
            }
        }
        [System.ComponentModel.TypeConverter(typeof(objStringConverter)), RefKey(1, "Gauckler-Strickler;Manning-Strickler;Chezy-Bazin;Chezy-Kutter")]
        [System.ComponentModel.Description("Formula di calcolo")]
        [System.ComponentModel.Category(catCondotta)]
        public string Formula { get { return getCheckString("Formula", selviRen.DefNet._ListofFormula[0]); } set { setVar("Formula", value); } }


        [System.ComponentModel.Description("Pendenza [%]")]
        [System.ComponentModel.Category(catCondotta)]
        [Range("[0.01;100]"), Position(-1, 1)]
        public double Pendenza { get { return (double)getVarD("Pendenza"); } set { if (checkRange("Pendenza", value)) setVar("Pendenza", value); else showRange("Pendenza"); } }
        [SdM(core.uSdM.mc_sec, core.uSdM.mc_sec), Decimal(2)]
        [DisplayName("Portata"),
        Description("Portata"),
        Category(catVerifica)]
        public double Q { get { return (double)getVarD("Q"); } set { setVar("Q", value); } }
        [SdM(core.uSdM.mc_sec, core.uSdM.mc_sec)]
        [DisplayName("Portata massima")]
        [Description("Portata massima")]
        [Category(catVerifica)]
        [TypeConverter(typeof(selneNorDoubleConverter))]
        public double Qmax { get { return setVarD("Qmax", (double)getSez().getQuMax(Pendenza / 100)); } }

        [SdM(core.uSdM.m, core.uSdM.ft)]
        [DisplayName("Altezza di moto uniforme")]
        [Description("Altezza di moto uniforme")]
        [Category(catVerifica)]
        [TypeConverter(typeof(selneNorDoubleConverter))]
        public double hu { get { return setVarD("hu", (double)getSez().gethu(Q, Pendenza / 100)); } }

        [SdM(core.uSdM.m, core.uSdM.ft)]
        [DisplayName("Altezza di stato critico")]
        [Description("Altezza di stato critico")]
        [Category(catVerifica)]
        [TypeConverter(typeof(selneNorDoubleConverter))]
        public double hc { get { return setVarD("hc", (double)getSez().gethc(Q)); } }

        [System.ComponentModel.DisplayName("Tipo di alveo")]
        [System.ComponentModel.Description("Tipo di alveo")]
        [System.ComponentModel.Category(catVerifica)]
        public string Alveo { get { return setVarS("Alveo", getSez().getTipoAlveo(Q, Pendenza / 100)); } }

        [SdM(core.uSdM.m, core.uSdM.ft)]
        [DisplayName("Tirante idrico iniziale")]
        [Description("Tirante idrico iniziale")]
        [Category(catProfilo)]
        public double ho { get { return (double)getVarD("ho"); } set { setVar("ho", value); } }

        [SdM(core.uSdM.m, core.uSdM.ft)]
        [DisplayName("Lunghezza")]
        [Description("Lunghezza")]
        [Category(catProfilo)]
        public double L { get { return (double)getVarD("L"); } set { setVar("L", value); } }

        #endregion
    }
}
