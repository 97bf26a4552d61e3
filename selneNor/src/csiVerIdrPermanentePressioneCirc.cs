/*
 * Models a steady-state head-loss check for a full circular pressure pipe. The user sets diameter,
 * formula, roughness, flow and length as stored variables, and recalc builds a circular section
 * calculator from them to produce the unit loss J and the total loss DH. setDefault seeds a new
 * object by copying from the component's object of this type and then applying default values.
 * Choosing a formula resets the roughness, so the order in which Formula and K are assigned
 * matters wherever both are set. The nested converter feeds the formula dropdown in the property
 * grid.
 */
using System;
using System.ComponentModel;
using System.Windows.Forms;
using selneNor.core;
using selneNor.calc;

namespace selneNor
{
    public class csiVerIdrPermanentePressioneCirc : csiObject
    {
        //
        // categorie
        public const string catGenerale = "A) Generale";
        public const string catSezione = "B) Sezione";
        public const string catCondotta = "C) Condotta";
        public const string catVerifica = "D) Verifica";
        //
        // istanza calcolatore
        private selviRen.sezCirc sez = null;
        // costruttori
        public csiVerIdrPermanentePressioneCirc(csiComponent component) : base(component, 0) { }
        public csiVerIdrPermanentePressioneCirc(csiComponent component, int index) : base(component, index) { }
        public override void setDefault()
        {
            base.setDefault();
            // Values first come from the object the component returns for this type; then the name
            // and the defaults below override them. Setting Formula also resets K to that
            // formula's default roughness.
            copyFrom(component.getObject(csiType()));
            Nome = component.getNextName(csiType(), "");
            D = 0.3;
            Formula = selviRen.AcqNet._ListofFormulaEx[0];
            L = 100;
            Q = 5;
        }
        // restituisce il nome dell'oggetto
        public override string objectName()
        {
            return "VerIdrPermanentePressioneCirc";
        }
        // resrituisce il tipo dell'oggetto
        public override int csiType()
        {
            return 3268;
        }
        // restituisce true se puo' essere, creato, copiato ecc. solo in un esemplare nel progetto
        public override bool isSingle()
        {
            // The object is limited to one instance when the model extension contains either
            // "hydrocalc" or "mapps".
            if (component.getModelExt().Contains("hydrocalc") || component.getModelExt().Contains("mapps")) return true;
            else return false;
        }
        // restiuisce l'icona da utilizzare nell'esplora oggetti
        public override int getIcon(int mode)
        {
            return 76;
        }
        // verifiche
        public override csiCheck getCheck(checkMode mode)
        {
            // On insert a zero diameter is rejected, and on verify a zero flow is rejected; every
            // other mode passes.
            if (mode == checkMode.insert && D == 0) return csiCheck.getFalse("Diametro nulla");
            else if (mode == checkMode.verify && Q == 0) return csiCheck.getFalse("Portata nulla");
            else return csiCheck.getTrue();
        }
        // effettua copia
        public override void copyFrom(csiObject csiObj)
        {
            base.copyFrom(csiObj);
            // 
            csiVerIdrPermanentePressioneCirc obj = (csiVerIdrPermanentePressioneCirc)csiObj;
            Link = obj.Link;
            // utente
            Nome = obj.Nome;
            // Formula must be copied before K, because the Formula setter overwrites K with the
            // formula default. Reversing these two lines would lose the copied roughness.
            Formula = obj.Formula;
            K = obj.K;
            D = obj.D;
            Q = obj.Q;
            L = obj.L;
        }
        // esecuzione comando
        public override bool ExecuteAction(object sender, int action, int param1, int param2, string param3)
        {
            // cerca la chiave
            string key = component.getCommandKey(getCommands(), action);
            // Action 99 triggers a recalculation, with param3 passed as the changed variable name;
            // every other action goes to the base class.
            if (action == 99) return recalc(param3);
            else return base.ExecuteAction(sender, action, param1, param2, param3);
        }
        // controllo e modifica della seconda parte dell'actionCommand
        public override csiActionCommand checkActionCommand(csiActionCommand ac)
        {
            if (ac.cmd == 1)
            {
                // For command 1 in mode 0, the list view shows these columns.
                if (ac.mode == 0)
                    ac.columns = "Nome;Diametro;L;Q;DH";
            }
            return ac;
        }
        // ricalcola
        public override bool recalc(string name)
        {
            //
            // crea la sezione
            sez = new selviRen.sezCirc(Nome, D, selviRen.AcqNet.getTipoFormula(Formula), K);
            //
            // ricalcola la perdita specifica
            double J = sez.getJ(Q / 1000.0);
            // Q is kept in litres per second, so it is divided by 1000 before getJ is called; the
            // default Q = 5 reaches the section as 0.005. The section is rebuilt on every call, so
            // changes to D, Formula or K are always picked up.
            setVar("J", J);
            // DH is the unit loss times the length; for example, J = 0.002 m/m over L = 100 m
            // gives DH = 0.2 m.
            setVar("DH", J * L);
            return true;
        }
        // proprieta personalizzate
        #region "Custom Properties"
        [Description("Nome della verifica")]
        [Category(catGenerale)]
        [Position(1, 1)]
        public string Nome
        {
            get { return this.getVarS("Nome"); }
            set { setVar("Nome", value); }
        }
        [SdM(uSdM.m, uSdM.ft)]
        [Range("[0.01;3]")]
        [DisplayName("Diametro"), Description("Diametro")]
        [Category(catSezione)]
        public double D
        {
            get { return this.getVarD("D"); }
            set {
                // Values outside the [0.01;3] range declared above are not stored; showRange
                // reports the range and D keeps its previous value.
                if (checkRange("D", value)) setVar("D", value);
                else showRange("D");
            }
        }
        [Description("Formula di calcolo")]
        [Category(catCondotta)]
        [TypeConverter(typeof(objStringConverter))]
        [RefKey(1, "Darcy-Weisbach-Colebrook;Gauckler-Strickler;Hazen-Williams")]
        public string Formula
        {
            // When no formula is stored, the first entry of the formula list is returned.
            get { return this.getCheckString("Formula", selviRen.AcqNet._ListofFormulaEx[0]); }
            set {
                setVar("Formula", value);
                // Every formula change replaces K with that formula's default roughness,
                // discarding any value set by hand.
                K = selviRen.AcqNet.getDefaultScabrezza(Formula);
            }
        }
        [DisplayName("Coeff.Scabrezza"), Description("Coefficiente di scabrezza")]
        [Category(catCondotta)]
        public double K
        {
            get { return this.getVarD("K"); }
            set {
                // checkScabrezza returns an empty string when the value is acceptable for the
                // current formula. Otherwise its message is shown and K is left unchanged.
                string msg = selviRen.AcqNet.checkScabrezza(Formula, value);
                if (!msg.Equals("")) csiActionCommand.ShowMessage(component, this, msg);
                else setVar("K", value);
            }
        }
        [SdM(uSdM.litri_sec, uSdM.litri_sec)]
        [Decimal(2)]
        [DisplayName("Portata"), Description("Portata")]
        [Category(catCondotta)]
        public double Q
        {
            get { return this.getVarD("Q"); }
            set {
                setVar("Q", value);
            }
        }
        [SdM(uSdM.m, uSdM.ft)]
        [DisplayName("Lunghezza"), Description("Lunghezza della condotta")]
        [Category(catCondotta)]
        public double L
        {
            get { return this.getVarD("L"); }
            set {
                setVar("L", value);
            }
        }

        // risultati
        [Decimal(6)]
        [TypeConverter(typeof(selneNorDoubleConverter))]
        [DisplayName("Perdita specifica"), Description("Perdita di carico unitaria [m/m]")]
        [Category(catVerifica)]
        public double J
        {
            // J and DH have only getters; recalc writes them through setVar.
            get { return this.getVarD("J"); }
        }
        [SdM(uSdM.m, uSdM.ft)]
        [TypeConverter(typeof(selneNorDoubleConverter))]
        [DisplayName("Perdita complessiva"), Description("Perdita di carico totale")]
        [Category(catVerifica)]
        public double DH
        {
            get { return this.getVarD("DH"); }
        }


        // converter
        #region "converter"
        class objStringConverter : StringConverter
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
                // The dropdown is exclusive and lists the formula names only for the Formula
                // property; no standard values are supplied for any other property.
                if (context.PropertyDescriptor.Name.Equals("Formula"))
                    return new StandardValuesCollection(selviRen.AcqNet._ListofFormulaEx);
                else return null;
            }
        }
        #endregion
        #endregion
    }
}
