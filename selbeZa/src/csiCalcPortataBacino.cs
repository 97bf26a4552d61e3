/*
 * Estimates a catchment's peak flow: a concentration time from one of several selectable methods,
 * a rainfall intensity from the rain law at that time, then a flow from area, runoff coefficient
 * and intensity. Nothing is cached in recalc; reading Q calls Ip, which calls Tc, which runs
 * calcTc for the selected method, and each getter writes its value back to the variable store as a
 * side effect. Metodo drives everything: it chooses the formula, the inputs left visible by
 * getHideProperties and the edit template suffix. Under "Razionale" the concentration time is
 * entered by the user instead of computed.
 */
using System;
using System.Collections.Generic;
using System.Linq;
using System.Web.UI;
using System.ComponentModel;
using System.Windows.Forms;
using System.Drawing.Design;
using System.Web.UI.Design;

namespace selbeZa
{
    public class csiCalcPortataBacino : csiCalcObject
    {
        public csiCalcPortataBacino(csiComponent component) : base(component, 0) { }
        public csiCalcPortataBacino(csiComponent component, int index) : base(component, index) { }
        public csiCalcPortataBacino(csiComponent component, int index, bool bInit) : base(component, index) { }
        /// <summary>
        /// Method names in the order used by the converter drop-down, by the template suffix index
        /// and by the fallback in the Metodo getter; reordering them changes which template each
        /// method gets.
        /// </summary>
        private static string[] _ListofMetodo = { "Giandotti", "Ventura", "Pasini", "Kirpich", "Viparelli", "Razionale" };
        /// <summary>
        /// After the base defaults, values come from the object the component returns for this
        /// type, the name is replaced by the next free one, and any field still at zero gets a
        /// default.
        /// </summary>
        public override void setDefault()
        {
            base.setDefault();
            copyFrom(component.getObject(csiType()));
            Nome = component.getNextName(csiType(), "");
            if (Area == 0) Area = 1;
            if (Phi == 0) Phi = 0.30;
            if (a == 0) a = 62.00;
            if (n == 0) n = 0.5;
            if (H == 0) H = 50;
            if (L == 0) L = 1.0;
        }

        public override int getIcon(int mode)
        {
            return 1166;
        }

        public override string objectName() { return "CalcPortataBacino"; }

        public override int csiType() { return 3269; }

        public override csiCheck getCheck(csiObject.checkMode mode)
        {
            if (mode == csiObject.checkMode.insert)
            {
                if (component.getDataCount(csiType(), "Nome", Nome) > 0)
                    return csiCheck.getFalse("Nome già utilizzato");
                if (Nome.Equals("")) return csiCheck.getFalse("Nome non assegnato");
                csiCheck.getTrue();
            }
            return csiCheck.getTrue();
        }
        /// <summary>
        /// The cast requires another csiCalcPortataBacino and throws otherwise; only the name,
        /// method, area, runoff coefficient and rain coefficients are copied, so basin geometry
        /// such as L, H or Im keeps its own values.
        /// </summary>
        public override void copyFrom(csiObject csiObj)
        {
            base.copyFrom(csiObj);
            csiCalcPortataBacino cp = (csiCalcPortataBacino)csiObj;
            Nome = cp.Nome;
            Metodo = cp.Metodo;
            Area = cp.Area;
            Phi = cp.Phi;
            a = cp.a;
            n = cp.n;
        }
        /// <summary>
        /// Each list hides the inputs the chosen method does not use, leaving for example Area, L
        /// and H for Giandotti and Zmax, Zo, L and Lm for Kirpich, matching the arguments in
        /// calcTc. An unlisted method hides nothing.
        /// </summary>
        public override string[] getHideProperties()
        {
            List<string> s = new List<string>();

            if (Metodo.Equals("Giandotti")) s.AddRange(new string[] { "Im", "Alfa", "Zmax", "Zo", "Lm", "V" });
            else if (Metodo.Equals("Ventura")) s.AddRange(new string[] { "Alfa", "Zmax", "Zo", "Lm", "V", "L", "H" });
            else if (Metodo.Equals("Pasini")) s.AddRange(new string[] { "H", "Zmax", "Zo", "Lm", "V" });
            else if (Metodo.Equals("Kirpich")) s.AddRange(new string[] { "H", "Im", "Alfa", "V" });
            else if (Metodo.Equals("Viparelli")) s.AddRange(new string[] { "Im", "Alfa", "Zmax", "Zo", "Lm", "H" });
            else if (Metodo.Equals("Razionale")) s.AddRange(new string[] { "Lm", "Im", "H", "L", "V", "Im", "Alfa", "Zmax", "Zo" });

            return s.ToArray();
        }

        public override string getDataEditTemplate(int mode)
        {
            string fileXml = component.getDataEditTemplateFilename(this, mode);
            if (!fileXml.Equals(""))
            {
                // The suffix is the method's position in _ListofMetodo, so "Pasini" gives "_2".
                int index = ExtStrings.indexOf(Metodo, _ListofMetodo);
                fileXml = ExtPath.AppendTo(fileXml,"_"+index.ToString());
            }
            return fileXml;
        }

        public override Dictionary<string, csiActionCommand> getCommands()
        {
            Dictionary<string, csiActionCommand> cmds = base.getCommands();
            return cmds;
        }

        public override csiActionCommand checkActionCommand(csiActionCommand ac)
        {
            // For command 1 in mode 0 the columns are set to a semicolon-separated list of
            // property names.
            if (ac.cmd == 1)
            {
                if (ac.mode == 0) ac.columns = "Nome;Metodo;Area;Phi;a;n;Tc;Q";
            }
            return ac;
        }

        public override bool ExecuteAction(object sender, int action, int param1, int param2, string param3)
        {
            string keycode = component.getCommandKey(getCommands(), action);
            // Action 99 runs recalc with param3 as the name; every other action goes to the base
            // class.
            if (action == 99) return recalc(param3);
            else return base.ExecuteAction(sender, action, param1, param2, param3);
        }

        /// <summary>
        /// Dispatches on Metodo to the library formula with only the inputs that method uses;
        /// "Razionale" matches no branch and yields 0, as does any name outside the list.
        /// </summary>
        public double calcTc()
        {
            double tc = 0;
            if (Metodo.Equals("Giandotti")) tc = libf_QPioggia.calcTc_Giandotti(Area, L, H);
            else if (Metodo.Equals("Ventura")) tc = libf_QPioggia.calcTc_Ventura(Area,Im);
            else if (Metodo.Equals("Pasini")) tc = libf_QPioggia.calcTc_Pasini(Alfa, Area, L, Im);
            else if (Metodo.Equals("Kirpich")) tc = libf_QPioggia.calcTc_Kirpich(Zmax,Zo,L,Lm);
            else if (Metodo.Equals("Viparelli")) tc = libf_QPioggia.calcTc_Viparelli(L, V);
            return tc;
        }
        public double calcQ()
        {
            double Q = 0;
            // Same formula as the Q getter, but the result is not stored.
            Q = libf_QPioggia.calcQBacino_razionale(Area, Phi, Ip);
            return Q;
        }
        public void resetCalc()
        {

        }
        /// <summary>
        /// Always returns true; the results need no update here because Tc, Ip and Q are recomputed
        /// each time they are read.
        /// </summary>
        public override bool recalc(string name)
        {
            resetCalc();
            return true;
        }


        /// <summary>
        /// Makes Metodo a drop-down limited to the names in _ListofMetodo: both flags are true, so
        /// the list is offered and only its values are accepted.
        /// </summary>
        private class objStringConverter : StringConverter
        {
            public override bool
            GetStandardValuesSupported(ITypeDescriptorContext context)
            {
                return true;
            }
            public override bool GetStandardValuesExclusive(ITypeDescriptorContext context)
            {
                return true;
            }
            public override StandardValuesCollection
                GetStandardValues(ITypeDescriptorContext context)
            {
                // Any other property using this converter gets no standard values.
                if (context.PropertyDescriptor.Name.Equals("Metodo"))
                    return new StandardValuesCollection(csiCalcPortataBacino._ListofMetodo);
                else
                    return null;
            }
        }

        #region public Property


        [DisplayName("Metodo di calcolo")]
        [Description("Metodo di calcolo della portata")]
        [Category("A) Generale")]
        [TypeConverter(typeof(objStringConverter))]
        [Refresh(true,false,false)]
        public string Metodo
        {
            get
            {
                // "Giandotti", the first list entry, is passed as the fallback for an unset
                // method.
                return getCheckString("Metodo", _ListofMetodo[0]);
            }
            set
            {
                setVar("Metodo", value);
            }
        }

        /// <summary>
        /// Area in km^2 with six decimals shown, so small catchments in the m^2 range stay visible.
        /// </summary>
        [SdM(uSdM.kmq, uSdM.kmq)]
        [Description("Area del bacino")]
        [Category(catBacino)]
        [TypeConverter(typeof(selneNorDoubleConverter))]
        [Decimal(6)]
        public double Area
        {
            get
            {
                return getVarD("Area");
            }
            set
            {
                setVar("Area", value);
            }
        }

        [DisplayName("Coeff. di afflusso")]
        [Description("Coefficiente di afflusso [adim]")]
        [Category(catBacino)]
        public double Phi
        {
            get
            {
                return getVarD("Phi");
            }
            set
            {
                setVar("Phi", value);
            }
        }


        [SdM(uSdM.mm_h, uSdM.mm_h)]
        [DisplayName("Coeff. a")]
        [Description("a")]
        [Category(catPioggia)]
        public double a
        {
            get
            {
                return getVarD("a");
            }
            set
            {
                setVar("a", value);
            }
        }

        [DisplayName("Coeff. n")]
        [Description("n [adim]")]
        [Category(catPioggia)]
        public double n
        {
            get
            {
                return getVarD("n");
            }
            set
            {
                setVar("n", value);
            }
        }

        [SdM(uSdM.m, uSdM.m)]
        [DisplayName("Dislivello medio")]
        [Description("Dislivello medio rispetto alla sezione di chiusura")]
        [Category(catBacino)]
        [TypeConverter(typeof(selneNorDoubleConverter))]
        public double H
        {
            get
            {
                return getVarD("H");
            }
            set
            {
                setVar("H", value);
            }
        }
        [SdM(uSdM.m, uSdM.m)]
        [DisplayName("Quota massima")]
        [Description("Quota massima nel bacino")]
        [Category(catBacino)]
        public double Zmax
        {
            get
            {
                return getVarD("Zmax");
            }
            set
            {
                setVar("Zmax", value);
            }
        }
        [SdM(uSdM.m, uSdM.m)]
        [DisplayName("Quota minima")]
        [Description("Quota minima nella sezione di chiusura")]
        [Category(catBacino)]
        public double Zo
        {
            get
            {
                return getVarD("Zo");
            }
            set
            {
                setVar("Zo", value);
            }
        }
        [SdM(uSdM.m_sec, uSdM.m_sec)]
        [DisplayName("Velocità di percorrenza")]
        [Description("Velocità di percorrenza")]
        [Category(catBacino)]
        public double V
        {
            get
            {
                return getVarD("V");
            }
            set
            {
                setVar("V", value);
            }
        }
        [SdM(uSdM.km, uSdM.mi)]
        [DisplayName("Lunghezza asta principale")]
        [Description("Lunghezza asta principale")]
        [Category(catBacino)]
        [TypeConverter(typeof(selneNorDoubleConverter))]
        [Decimal(3)]
        public double L
        {
            get
            {
                return getVarD("L");
            }
            set
            {
                setVar("L", value);
            }
        }
        [DisplayName("Pendenza media asta principale")]
        [Description("Pendenza media asta principale [m/m]")]
        [Category(catBacino)]
        [TypeConverter(typeof(selneNorDoubleConverter))]
        public double Im
        {
            get
            {
                return getVarD("Im");
            }
            set
            {
                setVar("Im", value);
            }
        }

        [DisplayName("Coeff. Pasini")]
        [Description("Coeff. Pasini")]
        [Category(catBacino)]
        public double Alfa
        {
            get
            {
                return getVarD("Alfa");
            }
            set
            {
                setVar("Alfa", value);
            }
        }

        [SdM(uSdM.km, uSdM.mi)]
        [DisplayName("Massima distanza")]
        [Description("Massima distanza percorsa dall'acqua")]
        [Category(catBacino)]
        [TypeConverter(typeof(selneNorDoubleConverter))]
        public double Lm
        {
            get
            {
                return getVarD("Lm");
            }
            set
            {
                setVar("Lm", value);
            }
        }

        [SdM(uSdM.ore, uSdM.ore)]
        [DisplayName("Tempo di corrivazione")]
        [Description("Tempo di corrivazione")]
        [Category(catBacino)]
        [TypeConverter(typeof(selneNorDoubleConverter))]
        public double Tc
        {
            get
            {
                // Only under "Razionale" is the stored value returned; every other method
                // recomputes the time with calcTc and stores it, and the value returned by setVarD
                // becomes the result.
                if (Metodo.Equals("Razionale")) return getVarD("Tc");
                else return setVarD("Tc",calcTc());
            }
            set
            {
                // Writes are kept only under "Razionale", since every other method recomputes Tc
                // on each read.
                if (Metodo.Equals("Razionale")) setVar("Tc", value);
            }
        }

        [SdM(uSdM.mm_h, uSdM.mm_h)]
        [DisplayName("Intensità di pioggia")]
        [Description("Intensità di pioggia")]
        [Category(catRisultati)]
        [TypeConverter(typeof(selneNorDoubleConverter))]
        public double Ip
        {
            get
            {
                // Intensity from the rain coefficients at the current Tc; reading Tc here may
                // recompute and store it first.
                double ip = libf_QPioggia.calcIp(a, n, Tc);
                setVar("Ip", ip);
                return ip;
            }
        }

        [SdM(uSdM.mc_sec, uSdM.mc_sec)]
        [DisplayName("Portata")]
        [Description("Portata del bacino")]
        [Category(catRisultati)]
        [TypeConverter(typeof(selneNorDoubleConverter))]
        [Decimal(4)]
        public double Q
        {
            get
            {
                // Reading Q runs the whole chain Ip then Tc then calcTc, and stores Q, Ip and Tc
                // as it goes.
                double Q = libf_QPioggia.calcQBacino_razionale(Area, Phi, Ip);
                setVar("Q",Q);
                return Q;
            }
        }
        #endregion

        #region Costant

        /// <summary>
        /// Category labels used by the property attributes above; the letter prefix sorts basin,
        /// rain law and results within the categories of the class.
        /// </summary>
        private const string catBacino = "B) Bacino";
        private const string catPioggia = "L) Legge di pioggia";
        private const string catRisultati = "R) Risultati";
        #endregion
    }
}
