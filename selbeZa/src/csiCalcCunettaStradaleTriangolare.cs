/*
 * Computes the velocity and discharge of a road gutter whose section is either a single triangle
 * or a triangle with a change of slope. Every input and result is a named variable, read through
 * getVarD or getCheckString and written through setVar. setDefault copies the stored object of
 * this type, takes the next free name and fills zero inputs with defaults. recalc then builds a
 * section object from the geometry and roughness and asks it for velocity and discharge at depth
 * h. The formula-recalc action 99 reaches recalc through ExecuteAction, and recalc is the only
 * writer of V and Q here, since those properties have no setters.
 */
using System;
using System.Collections.Generic;
using System.Linq;
using System.ComponentModel;

namespace selbeZa
{
    public class csiCalcCunettaStradaleTriangolare : csiCalcObject
    {
        public const string catGenerale = "A) Generale";
        public const string catSezione = "B) Sezione";
        public const string catProgetto = "C) Progetto";
        public const string catRisultati = "D) Risultati";
        /// <summary>
        /// Holds the section built by the last recalc that ran with a nonzero slope, and stays null
        /// until then.
        /// </summary>
        public sezIdr sez = null;

        public csiCalcCunettaStradaleTriangolare(csiComponent component) : base(component, 0)
        {
        }

        public csiCalcCunettaStradaleTriangolare(csiComponent component, int index) : base(component, index)
        {
        }

        public csiCalcCunettaStradaleTriangolare(csiComponent component, int index, bool bInit) : base(component, index)
        {
        }

        public override void setDefault()
        {
            base.setDefault();
            copyFrom(component.getObject(csiType()));
            Nome = component.getNextName(csiType(), "");

            if (Tipo.Equals("")) setVar("Tipo", _ListofTipo[0]);
            // These defaults go through setVar directly, so they skip the roughness and range
            // checks in the Ks and Pendenza setters.
            if (B == 0) setVar("B", 0.30);
            if (H == 0) setVar("H", 0.50);
            if (Ks == 0) setVar("Ks", 70);
            if (Pendenza == 0) setVar("Pendenza", 1);
            // h is derived after H has its default, so a zero H of 0.50 yields a depth of 0.8 ×
            // 0.50 = 0.40.
            if (h == 0) setVar("h", 0.8 * H);
        }

        public override string objectName()
        {
            return "CalcCunettaStradaleTriangolare";
        }

        public override int csiType()
        {
            return 3258;
        }

        public override int getIcon(int mode)
        {
            return 1224;
        }

        public override csiCheck getCheck(csiObject.checkMode mode)
        {
            // Only insertion is validated. The duplicate-name test runs before the empty-name
            // test, and every other mode passes.
            if (mode == csiObject.checkMode.insert)
            {
                if (component.getDataCount(csiType(), "Nome", Nome) > 0) return csiCheck.getFalse("Nome già utilizzato");
                if (Nome.Equals("")) return csiCheck.getFalse("Nome non assegnato");
                csiCheck.getTrue();
            }

            return csiCheck.getTrue();
        }

        public override string[] getHideProperties()
        {
            List<string> list = new List<string>();

            // b1 and h1 only feed the two-slope section, so the single-slope type hides them.
            if (Tipo.Equals("semplice")) list.AddRange(new string[] { "b1", "h1" });

            return list.ToArray();
        }

        public override bool ExecuteAction(object sender, int action, int param1, int param2, string param3)
        {
            string cmdKey = component.getCommandKey(getCommands(), action);
            if (action == 99) return recalc(param3);

            return base.ExecuteAction(sender, action, param1, param2, param3);
        }

        public override csiActionCommand checkActionCommand(csiActionCommand ac)
        {
            if (ac.cmd == 1)
            {
                // Only command 1 in mode 0 sets the table columns. Any other command comes back
                // unchanged.
                if (ac.mode == 0) ac.columns = "Nome;B;H;Q";
            }

            return ac;
        }

        public override bool recalc(string name)
        {
            // A change of type seeds only zero b1 and h1 with half of B and H, so B 0.30 and H
            // 0.50 give b1 0.15 and h1 0.25. It then falls through to the full calculation.
            if (name.Equals("Tipo"))
            {
                if (b1 == 0) setVar("b1", B * 0.50);
                if (h1 == 0) setVar("h1", H * 0.50);
            }

            // With a zero slope nothing is computed, and V and Q keep their earlier values.
            if (!(Pendenza == 0))
            {
                // Only the first list entry selects the single-slope section. Any other Tipo value
                // builds the two-slope section with b1 and h1.
                if (Tipo.Equals(_ListofTipo[0])) sez = new sezCunettaT("Sez", B, H, sezIdr.TipoFormulaPL.GS, Ks);
                else sez = new sezCunettaT2("Sez", B, H, b1, h1, sezIdr.TipoFormulaPL.GS, Ks);

                // The slope is stored in percent, so a value of 1 reaches the section as 0.01.
                double V = sez.getVu(h, Pendenza / 100);
                // The discharge is scaled by 1000 before storing, to match the litres-per-second
                // unit declared on Q.
                double Q = sez.getQu(h, Pendenza / 100) * 1000;
                setVar("V", V);
                setVar("Q", Q);
            }

            return true;
        }

        // Properties

        // A) Generale
        // B) Sezione

        public static string[] _ListofTipo = new string[] {"semplice", "a doppia pendenza"};

        /// <summary>
        /// Offers the type list as the only allowed choices for Tipo, and returns null for any
        /// other property.
        /// </summary>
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
                if (context.PropertyDescriptor.Name.Equals("Tipo")) return new StandardValuesCollection(csiCalcCunettaStradaleTriangolare._ListofTipo);
                else return null;
            }
        }

        [DisplayName("Tipo")]
        [Description("Tipo di cunetta")]
        [Category(catSezione)]
        [TypeConverter(typeof(objStringConverter))]
        [Refresh(true, false, false)]
        public string Tipo
        {
            get { return getCheckString("Tipo", _ListofTipo [0]); }
            set { setVar("Tipo", value); }
        }

        [SdMAttribute(uSdM.m, uSdM.yd)]
        [DisplayName("Larghezza")]
        [Description("Larghezza massima in superficie")]
        [Category(catSezione)]
        public double B
        {
            get { return getVarD("B"); }
            set { setVar("B", value); }
        }

        [SdMAttribute(uSdM.m, uSdM.yd)]
        [DisplayName("Altezza")]
        [Description("Altezza")]
        [Category(catSezione)]
        public double H
        {
            get { return getVarD("H"); }
            set { setVar("H", value); }
        }

        [SdMAttribute(uSdM.m, uSdM.yd)]
        [DisplayName("Larghezza primo tratto")]
        [Description("Larghezza del primo tratto fino al cambio pendenza")]
        [Category(catSezione)]
        public double b1
        {
            get { return getVarD("b1"); }
            set { setVar("b1", value); }
        }

        [SdMAttribute(uSdM.m, uSdM.yd)]
        [DisplayName("Altezza intermedia")]
        [Description("Altezza d'acqua in corrispondenza del cambio pendenza")]
        [Category(catSezione)]
        public double h1
        {
            get { return getVarD("h1"); }
            set { setVar("h1", value); }
        }

        [Description("Coefficiente di scabrezza GS")]
        [Category(catSezione)]
        public double Ks
        {
            get { return getVarD("Ks"); }
            set
            {
                // The roughness is validated for the GS formula. A nonempty error message is
                // shown, and the old value stays.
                string err = DefNet.checkScabrezza("GS", value);
                if (!err.Equals("")) csiActionCommand.ShowMessage(component, this, err);
                else setVar("Ks", value);
            }
        }

        // C) Progetto

        [Description("Pendenza della cunetta [%]")]
        [Category(catProgetto)]
        [Range("[0.01;100]")]
        public double Pendenza
        {
            get { return getVarD("Pendenza"); }
            set
            {
                // checkRange tests against the Range attribute [0.01;100]. Out-of-range input
                // shows the allowed range and leaves the old slope in place.
                if (checkRange("Pendenza", value)) setVar("Pendenza", value);
                else showRange("Pendenza");
            }
        }

        [SdMAttribute(uSdM.m, uSdM.yd)]
        [DisplayName("Tirante idrico")]
        [Description("Tirante idrico")]
        [Category(catProgetto)]
        public double h
        {
            get { return getVarD("h"); }
            set { setVar("h", value); }
        }

        // D) Risultati

        [SdMAttribute(uSdM.m_sec, uSdM.m_sec)]
        [DisplayName("Velocità")]
        [Description("Velocità")]
        [Category(catRisultati)]
        [TypeConverter(typeof(selneNorDoubleConverter))]
        public double V
        {
            get { return getVarD("V"); }
        }

        [SdMAttribute(uSdM.litri_sec, uSdM.litri_sec)]
        [DisplayName("Portata")]
        [Description("Portata")]
        [Category(catRisultati)]
        [TypeConverter(typeof(selneNorDoubleConverter))]
        public double Q
        {
            get { return getVarD("Q"); }
        }
    }
}
