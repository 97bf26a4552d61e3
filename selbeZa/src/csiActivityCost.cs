/*
 * Holds a cost item of an activity, with every field kept in the base object's named variables
 * through getVarS/getVarD and setVar. setDefault copies all fields from the object the component
 * returns for type 396, then puts the shared static link into Link when one is set. Importo is
 * never entered directly: each read recomputes it from the other numeric fields and writes it
 * back.
 */
using System;
using System.ComponentModel;
using System.Drawing.Design;

namespace selbeZa
{
    public class csiActivityCost : csiObject
    {
        //$$Versione_2017_11_07
        //Il link è determinato dall'attività a cui il costo è connesso
        public static string _linkActivity = "";

        /// <summary>
        /// Unlike the other constructors, this one never calls init and always passes index 0.
        /// </summary>
        public csiActivityCost(csiComponent component) 
            : base(component, 0) 
        {
        }

        public csiActivityCost(csiComponent component, int index) : base(component, index)
        {
            init();
        }

        /// <summary>
        /// Passing false skips init and leaves the object as the base constructor built it.
        /// </summary>
        public csiActivityCost(csiComponent component, int index, bool bInit) : base(component, index)
        {
            if (bInit) init();
        }

        public override void setDefault()
        {
            base.setDefault();
            // Copies every field, Link included, from the component's object of this type; the
            // static link then replaces Link only if it is not empty.
            copyFrom(component.getObject(csiType()));
            if (!_linkActivity.Equals(""))
                Link = _linkActivity;
        }

        public override void init()
        {
            base.init();
        }
        
        public override string objectName()
        {
            return "ActivityCost";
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
        {
            return 396;
        }

        public override void copyFrom(csiObject csiObj)
        {
            base.copyFrom(csiObj);
            // The cast throws InvalidCastException when csiObj is some other csiObject type, so
            // callers must pass a csiActivityCost.
            csiActivityCost myObj = (csiActivityCost)csiObj;

            Descrizione = myObj.Descrizione;
            Costo = myObj.Costo;
            Ore = myObj.Ore;
            Risorse = myObj.Risorse;
            Tariffa = myObj.Tariffa;
            Qta = myObj.Qta;
            Prezzo = myObj.Prezzo;
            Link = myObj.Link;
        }
        
        public override csiCheck getCheck(csiObject.checkMode mode)
        {
            // Cost items pass the check in every mode.
            return csiCheck.getTrue();
        }

        [Editor(typeof(edsTextEditor), typeof(UITypeEditor))]
        [TypeConverter(typeof(edsMultilineStringConverter))]
        [Description("Descrizione")]
        [Category("A) Generale")]
        [Position(1, 1)]
        public string Descrizione
        {
            get { return getVarS("Descrizione"); }
            set { setVar("Descrizione", value); }
        }

        [Description("Costo fisso")]
        [Category("A) Generale")]
        public double Costo
        {
            get { return getVarD("Costo"); }
            set { setVar("Costo", value); }
        }

        [Description("Numero di ore per ogni risorsa")]
        [Category("A) Generale")]
        public double Ore
        {
            get { return getVarD("Ore"); }
            set { setVar("Ore", value); }
        }

        [Description("Numero di risorse")]
        [Category("A) Generale")]
        public double Risorse
        {
            get { return getVarD("Risorse"); }
            set { setVar("Risorse", value); }
        }

        [Description("Tariffa media per le risorse")]
        [Category("A) Generale")]
        public double Tariffa
        {
            get { return getVarD("Tariffa"); }
            set { setVar("Tariffa", value); }
        }

        [DisplayName("Quantità")]
        [Description("Quantità di materiali/noli/servizi")]
        [Category("A) Generale")]
        public double Qta
        {
            get { return getVarD("Qta"); }
            set { setVar("Qta", value); }
        }

        [Description("Prezzo relativo alla quantità di materiali/noli/servizi")]
        [Category("A) Generale")]
        public double Prezzo
        {
            get { return getVarD("Prezzo"); }
            set { setVar("Prezzo", value); }
        }

        [Description("Importo pari a: costo+Ore*Risorse*Tariffa+Quantità*Prezzo")]
        [Category("A) Generale")]
        public double Importo
        {
            // Read-only: the sum is stored under Importo by setVarD and what that call returns is
            // passed back. For example, Costo 100, Ore 8, Risorse 2, Tariffa 25, Qta 10 and Prezzo
            // 3 give 100 + 400 + 30 = 530.
            get { return setVarD("Importo", Costo + Ore * Risorse * Tariffa + Qta * Prezzo); }
        }
    }
}
