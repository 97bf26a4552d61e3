/*
 * Defines the cost records that attach to activities, plus a work-item variant of csiActivity.
 * csiActivityCost, type 396, holds fixed-cost, labour and material inputs and computes Importo
 * from them. Its Link ties it to an activity and is taken from the static _linkActivity when a
 * record is defaulted. csiLavorazione reuses csiActivity behaviour under its own names, type 310
 * and icon, and counts the Addetto objects associated with it.
 */
using System;
using System.Drawing.Design;
using selneNor.core;

namespace selneNor
{
    public class csiActivityCost : csiObject
    {
        /// <summary>
        /// csiActivity writes this before opening the cost view. The value is never cleared here,
        /// so later defaulted records keep receiving the last link written.
        /// </summary>
        public static string _linkActivity = "";

        /// <summary>
        /// The index-0 constructor does not call init, unlike the indexed one.
        /// </summary>
        public csiActivityCost(csiComponent component)
            : base(component, 0)
        {
        }
        public csiActivityCost(csiComponent component, int index)
            : base(component, index)
        {
            init();
        }
        public override void setDefault()
        {
            base.setDefault();
            copyFrom(component.getObject(csiType()));
            // An empty static leaves the link copied from the template.
            if (!_linkActivity.Equals("")) Link = _linkActivity;
        }
        public override void init()
        {
            base.init();
        }
        public override string objectName()
        {
            return "Costi";
        }
        public override string objectListName()
        {
            return "Costi";
        }
        public override int getIcon(int mode)
        {
            return 118;
        }
        public override int csiType()
        { return 396; }
        public override void copyFrom(csiObject csiObj)
        {
            base.copyFrom(csiObj);
            // The cast throws InvalidCastException if the source is not a csiActivityCost.
            csiActivityCost element = (csiActivityCost)csiObj;

            Descrizione = element.Descrizione;
            Costo = element.Costo;
            Ore = element.Ore;
            Risorse = element.Risorse;
            Tariffa = element.Tariffa;
            Qta = element.Qta;
            Prezzo = element.Prezzo;
            Link = element.Link;
        }
        public override csiCheck getCheck(checkMode mode)
        {
            // Returns csiCheck.getTrue() for every mode.
            return csiCheck.getTrue();
        }        

        [System.ComponentModel.Editor(typeof(edsTextEditor), typeof(System.Drawing.Design.UITypeEditor))]
        [System.ComponentModel.TypeConverter(typeof(edsMultilineStringConverter))]
        [System.ComponentModel.Description("Descrizione")]
        [System.ComponentModel.Category("A) Generale")]
        [Position(1,1)]
        public string Descrizione
        {
            get { return getVarS("Descrizione"); }
            set { setVar("Descrizione", value); }
        }
        [System.ComponentModel.Description("Costo fisso")]
        [System.ComponentModel.Category("A) Generale")]
        public double Costo
        {
            get { return getVarD("Costo"); }
            set { setVar("Costo", value); }
        }
        [System.ComponentModel.Description("Numero di ore per ogni risorsa")]
        [System.ComponentModel.Category("A) Generale")]
        public double Ore
        {
            get { return getVarD("Ore"); }
            set { setVar("Ore", value); }
        }
        [System.ComponentModel.Description("Numero di risorse")]
        [System.ComponentModel.Category("A) Generale")]
        public double Risorse
        {
            get { return getVarD("Risorse"); }
            set { setVar("Risorse", value); }
        }
        [System.ComponentModel.Description("Tariffa media per le risorse")]
        [System.ComponentModel.Category("A) Generale")]
        public double Tariffa
        {
            get { return getVarD("Tariffa"); }
            set { setVar("Tariffa", value); }
        }
        [System.ComponentModel.DisplayName("Quantità")]
        [System.ComponentModel.Description("Quantità di materiali/noli/servizi")]
        [System.ComponentModel.Category("A) Generale")]
        public double Qta
        {
            get { return getVarD("Qta"); }
            set { setVar("Qta", value); }
        }
        [System.ComponentModel.Description("Prezzo relativo alla quantità di materiali/noli/servizi")]
        [System.ComponentModel.Category("A) Generale")]
        public double Prezzo
        {
            get { return getVarD("Prezzo"); }
            set { setVar("Prezzo", value); }
        }
        [System.ComponentModel.Description("Importo pari a: costo+Ore*Risorse*Tariffa+Quantità*Prezzo")]
        [System.ComponentModel.Category("A) Generale")]
        public double Importo
        {
            // Each read recomputes the sum, stores it through setVarD and returns that call's
            // result. For example, Costo 100, Ore 8, Risorse 2, Tariffa 30, Qta 10 and Prezzo 5
            // give 100 + 480 + 50 = 630. csiActivity.calc reads Importo statistics from these
            // records.
            get { return setVarD("Importo", Costo + Ore * Risorse * Tariffa + Qta * Prezzo); }
        }
    }

    /// <summary>
    /// Its names, type and icon are overridden, so the static csiActivity.set does not reach it.
    /// Resource rows must name 'Lavorazione' in column 2 to add commands here.
    /// </summary>
    public class csiLavorazione : csiActivity
    {
        public csiLavorazione(csiComponent component)
            : base(component, 0)
        {
        }
        public csiLavorazione(csiComponent component, int index)
            : base(component, index)
        {
            init();
        }
        public override void init()
        {
            base.init();
        }
        public override string objectName()
        {
            return "Lavorazione";
        }
        public override string objectListName()
        {
            return "Lavorazioni";
        }
        public override int csiType()
        { return 310; }
        public override int getIcon(int mode)
        {
            return 1197;
        }
        public int getNumAddetti()
        {
            // Counts Addetto associations with link name 'Includi in' that point at this object's
            // association name, giving zero when there are none.
            return component.queryAssociazioni("Addetto", "Includi in", getAssociationName()).Length;
        }
    }
}
