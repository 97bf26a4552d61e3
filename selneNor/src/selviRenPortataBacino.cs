/*
 * Computes a catchment's peak flow Q from its area, runoff coefficient Phi and a rain intensity
 * taken from coefficients a, n and the time of concentration Tc. Metodo chooses how Tc is found.
 * calcTc calls the matching selviRen.libf_QPioggia routine, except for Razionale, where Tc is typed
 * in. Results are not produced by recalc. Reading Q reads Ip, which reads Tc, and each getter
 * recomputes and stores its value, so readers always see results from the current inputs. Metodo
 * also decides which inputs are hidden and which edit template is used.
 */
using selneNor.core;
using System;
using System.Collections.Generic;
using System.ComponentModel;

namespace selneNor
{
    public class selviRenPortataBacino : selviRenObject
    {
        public selviRenPortataBacino(csiComponent component) : base(component,0)
        {
        }

        public selviRenPortataBacino(csiComponent component, int index) : base(component, index)
        {
        }

        public override void setDefault()
        {
            base.setDefault();
            // Starts from the object component.getObject returns for this type, then takes the
            // next free name. Only inputs still at zero get the defaults below, so copied nonzero
            // values are kept.
            copyFrom(component.getObject(csiType()));
            Nome = component.getNextName(csiType(), "");
            if (Area == 0) Area = 1;
            if (Phi == 0) Phi = 0.3;
            if (a == 0) a = 62;
            if (n == 0) n = 0.5;
            if (H == 0) H = 50;
            if (L == 0) L = 1;
        }

        public override int getIcon(int mode)
        {
            return (int)uSdM.uIcon.uCalcInvarianza;
        }

        public override string objectName()
        {
            return "CalcPortataBacino";
        }

        public override int csiType()
        {
            return (int)uSdM.utypes.uCalcPortataBacino;
        }

        public override csiCheck getCheck(csiObject.checkMode mode)
        {
            if (mode == csiObject.checkMode.insert)
            {
                // Names are checked only on insert: a duplicate within this type or an empty name
                // is refused. Every other mode passes.
                if (component.getDataCount(csiType(), "Nome", this.Nome) > 0) return csiCheck.getFalse("Nome già utilizzato");
                if (Nome.Equals("")) return csiCheck.getFalse("Nome non assegnato");
                csiCheck.getTrue();
            }
            return csiCheck.getTrue();
        }

        public override void copyFrom(csiObject csiObj)
        {
            base.copyFrom(csiObj);
            // The cast throws InvalidCastException unless csiObj is a selviRenPortataBacino. After
            // base.copyFrom, only these six values are set explicitly.
            selviRenPortataBacino source = (selviRenPortataBacino)csiObj;
            Nome = source.Nome;
            Metodo = source.Metodo;
            Area = source.Area;
            Phi = source.Phi;
            a = source.a;
            n = source.n;
        }

        public override string[] getHideProperties()
        {
            List<string> hide = new List<string>();
            // Hides exactly the inputs the matching calcTc branch does not read. For example,
            // Giandotti reads Area, L and H, so Im, Alfa, Zmax, Zo, Lm and V are hidden. Razionale
            // hides every Tc input. An unlisted Metodo hides nothing.
            if (Metodo.Equals("Giandotti")) hide.AddRange(new string[] { "Im", "Alfa", "Zmax", "Zo", "Lm", "V" });
            else if (Metodo.Equals("Ventura")) hide.AddRange(new string[] { "Alfa", "Zmax", "Zo", "Lm", "V", "L", "H" });
            else if (Metodo.Equals("Pasini")) hide.AddRange(new string[] { "H", "Zmax", "Zo", "Lm", "V" });
            else if (Metodo.Equals("Kirpich")) hide.AddRange(new string[] { "H", "Im", "Alfa", "V" });
            else if (Metodo.Equals("Viparelli")) hide.AddRange(new string[] { "Im", "Alfa", "Zmax", "Zo", "Lm", "H" });
            else if (Metodo.Equals("Razionale")) hide.AddRange(new string[] { "Lm", "Im", "H", "L", "V", "Im", "Alfa", "Zmax", "Zo" });
            return hide.ToArray();
        }

        public override string getDataEditTemplate(int mode)
        {
            string s = component.getDataEditTemplateFilename(this, mode);
            if (!s.Equals(""))
            {
                // The suffix is the method's position in _ListofMetodo, Giandotti giving _0 and
                // Razionale _5.
                int index = ExtStrings.indexOf(Metodo, _ListofMetodo);
                s = ExtPath.AppendTo(s, "_" + index.ToString());
            }
            return s;
        }

        /// <summary>
        /// Order matters: the template suffixes come from each entry's position, and the first
        /// entry is the one the Metodo getter supplies.
        /// </summary>
        private static string[] _ListofMetodo = { "Giandotti", "Ventura", "Pasini", "Kirpich", "Viparelli", "Razionale" };

        /// <summary>
        /// Makes Metodo a drop-down limited to _ListofMetodo, and exclusive values stop free text.
        /// Any other property gets no list.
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
                if (context.PropertyDescriptor.Name.Equals("Metodo")) return new StandardValuesCollection(_ListofMetodo);
                return null;
            }
        }

        /// <summary>
        /// The getter passes Giandotti, the first list entry, to getCheckString along with the
        /// stored name.
        /// </summary>
        [DisplayName("Metodo di calcolo")]
        [Description("Metodo di calcolo della portata")]
        [Category("A) Generale")]
        [TypeConverter(typeof(objStringConverter))]
        [Refresh(true, false, false)]
        public string Metodo { get { return getCheckString("Metodo", _ListofMetodo[0]); } set { setVar("Metodo", value); } }

        private const string catBacino = "B) Bacino";
        [SdM(uSdM.kmq, uSdM.kmq)]
        [Description("Area del bacino")]
        [Category(catBacino)]
        public double Area { get { return getVarD(); } set { setVar("Area", value); } }
        [DisplayName("Coeff. di afflusso")]
        [Description("Coefficiente di afflusso [adim]")]
        [Category(catBacino)]
        public double Phi { get { return getVarD(); } set { setVar("Phi", value); } }
        [SdM(uSdM.mm_h, uSdM.mm_h)]
        [DisplayName("Coeff. a")]
        [Description("a")]
        [Category(catPioggia)]
        public double a { get { return getVarD(); } set { setVar("a", value); } }
        [DisplayName("Coeff. n")]
        [Description("n [adim]")]
        [Category(catPioggia)]
        public double n { get { return getVarD(); } set { setVar("n", value); } }
        [SdM(uSdM.m, uSdM.m)]
        [DisplayName("Dislivello medio")]
        [Description("Dislivello medio rispetto alla sezione di chiusura")]
        [Category(catBacino)]
        [TypeConverter(typeof(selneNorDoubleConverter))]
        public double H { get { return getVarD(); } set { setVar("H", value); } }
        [SdM(uSdM.m, uSdM.m)]
        [DisplayName("Quota massima")]
        [Description("Quota massima nel bacino")]
        [Category(catBacino)]
        public double Zmax { get { return getVarD(); } set { setVar("Zmax", value); } }
        [SdM(uSdM.m, uSdM.m)]
        [DisplayName("Quota minima")]
        [Description("Quota minima nella sezione di chiusura")]
        [Category(catBacino)]
        public double Zo { get { return getVarD(); } set { setVar("Zo", value); } }
        [SdM(uSdM.m_sec, uSdM.m_sec)]
        [DisplayName("Velocità di percorrenza")]
        [Description("Velocità di percorrenza")]
        [Category(catBacino)]
        public double V { get { return getVarD(); } set { setVar("V", value); } }
        [SdM(uSdM.km, uSdM.mi)]
        [DisplayName("Lunghezza asta principale")]
        [Description("Lunghezza asta principale")]
        [Category(catBacino)]
        [TypeConverter(typeof(selneNorDoubleConverter))]
        public double L { get { return getVarD(); } set { setVar("L", value); } }
        [DisplayName("Pendenza media asta principale")]
        [Description("Pendenza media asta principale [m/m]")]
        [Category(catBacino)]
        [TypeConverter(typeof(selneNorDoubleConverter))]
        public double Im { get { return getVarD(); } set { setVar("Im", value); } }
        [DisplayName("Coeff. Pasini")]
        [Description("Coeff. Pasini")]
        [Category(catBacino)]
        public double Alfa { get { return getVarD(); } set { setVar("Alfa", value); } }
        [SdM(uSdM.km, uSdM.mi)]
        [DisplayName("Massima distanza")]
        [Description("Massima distanza percorsa dall'acqua")]
        [Category(catBacino)]
        [TypeConverter(typeof(selneNorDoubleConverter))]
        public double Lm { get { return getVarD(); } set { setVar("Lm", value); } }
        [SdM(uSdM.ore, uSdM.ore)]
        [DisplayName("Tempo di corrivazione")]
        [Description("Tempo di corrivazione")]
        [Category(catBacino)]
        [TypeConverter(typeof(selneNorDoubleConverter))]
        public double Tc { 
            // For Razionale, Tc is a plain stored value. Every other method recomputes calcTc on
            // each read, stores it and returns what setVarD returns.
            get {
                if (Metodo.Equals("Razionale")) return getVarD();
                else return setVarD("Tc", calcTc());
            }
            set {
                // For any method but Razionale, an assigned value is dropped.
                if (Metodo.Equals("Razionale")) setVar("Tc", value);
            }
        }
        private const string catPioggia = "L) Legge di pioggia";
        private const string catRisultati = "R) Risultati";
        [SdM(uSdM.mm_h, uSdM.mm_h)]
        [DisplayName("Intensità di pioggia")]
        [Description("Intensità di pioggia")]
        [Category(catRisultati)]
        [TypeConverter(typeof(selneNorDoubleConverter))]
        public double Ip { get {
                // Each read recomputes the intensity from a, n and the current Tc, so Ip follows
                // changes to Metodo and the basin inputs.
                double _Ip = selviRen.libf_QPioggia.calcIp(a,n,Tc);
                setVar("Ip",_Ip);
                return _Ip;
            } }
        [SdM(uSdM.mc_sec, uSdM.mc_sec)]
        [DisplayName("Portata")]
        [Description("Portata del bacino")]
        [Category(catRisultati)]
        [TypeConverter(typeof(selneNorDoubleConverter))]
        [Decimal(4)]
        public double Q {
            get {
                // portata in mc
                double _Q = selviRen.libf_QPioggia.calcQBacino_razionale(Area, Phi, Ip);
                setVar("Q", _Q);
                return _Q;
            }
        }

        public override Dictionary<string, csiActionCommand> getCommands()
        {
            Dictionary<string, csiActionCommand> dcmd = base.getCommands();
            return dcmd;
        }


        public override csiActionCommand checkActionCommand(csiActionCommand ac)
        {
            if (ac.cmd == (int)csiEvents.commands.cmdGridGetRows)
            {
                // In the one-line grid view, these eight columns are shown, Tc and Q included, so
                // showing a row computes them.
                if (ac.mode == (int)csiActionCommand.confGridRows.modeGridShowLine) ac.columns = "Nome;Metodo;Area;Phi;a;n;Tc;Q";
            }
            return ac;
        }

        public override bool ExecuteAction(object sender, int action, int param1, int param2, string param3)
        {
            string key = component.getCommandKey(getCommands(), action);
            // Action 99 goes to recalc with param3 as the variable name. All other actions go to
            // the base handler.
            if (action == 99) return recalc(param3);
            return base.ExecuteAction(sender, action, param1, param2, param3);
        }

        public double calcTc()
        {
            double Tc = 0;
            // Each method passes only its own inputs. For Razionale or an unlisted name, Tc stays
            // 0, though the Tc getter returns the stored value for Razionale.
            if (Metodo.Equals("Giandotti")) Tc = selviRen.libf_QPioggia.calcTc_Giandotti(Area, L, H);
            else if (Metodo.Equals("Ventura")) Tc = selviRen.libf_QPioggia.calcTc_Ventura(Area, Im);
            else if (Metodo.Equals("Pasini")) Tc = selviRen.libf_QPioggia.calcTc_Pasini(Alfa, Area, L, Im);
            else if (Metodo.Equals("Kirpich")) Tc = selviRen.libf_QPioggia.calcTc_Kirpich(Zmax, Zo, L, Lm);
            else if (Metodo.Equals("Viparelli")) Tc = selviRen.libf_QPioggia.calcTc_Viparelli(L, V);
            return Tc;
        }

        public double calcQ()
        {
            double _Q = 0;
            // Gives the same value as the Q getter but stores nothing.
            _Q = selviRen.libf_QPioggia.calcQBacino_razionale(Area, Phi, Ip);
            return _Q;
        }

        public void resetCalc()
        {
        }

        public override bool recalc(string name)
        {
            // Computes nothing, because the result getters recompute on read. It always reports
            // success.
            resetCalc();
            return true;
        }
    }

}
