/*
 * Models a channel in a flue system as a flow segment whose kind is one of "fumo", "aria" or
 * "coassiale", with its values read from the object's variable store or from its tipologia
 * parameters. Tipo decides which temperature block the tooltip shows: "fumo" shows only flue
 * values, "aria" only air values, and "coassiale" shows both, since it contains neither word.
 * checkOrigini and checkRecapiti build the pick lists for Origine and Recapito from objects in the
 * component, each with a placeholder first. Results, plant properties and verification return
 * fixed values: 0, or "OK".
 */
using System.ComponentModel;

namespace selbeZa
{
    public class csiCanaleImpiantoFumi : csiFlowSegment
    {
        #region Costruttori

        /// <summary>
        /// Does not call init, so _ListofTipo is left to the base class; the two overloads below
        /// that take an index call init.
        /// </summary>
        public csiCanaleImpiantoFumi(csiComponent component) : base(component)
        {
        }

        public csiCanaleImpiantoFumi(csiComponent component, int index) : base(component, index)
        {
            init();
        }

        public csiCanaleImpiantoFumi(csiComponent component, int index, bool bInit) : base(component, index)
        {
            init();
        }

        public override void init()
        {
            base.init();
            // Assigned after base.init, so these three options replace whatever base.init left in
            // _ListofTipo.
            _ListofTipo = new string[] {"fumo", "aria", "coassiale"};
        }

        public override void setDefault()
        {
            base.setDefault();
        }

        public override string objectName()
        {
            return "CanaleImpiantoFumi";
        }

        public override string objectListName()
        {
            return "CanaleImpiantoFumi";
        }

        public override int csiType()
        {
            return 586;
        }

        public override string getLinkName()
        {
            // Example: Nome "C1" gives "CanaleImpiantoFumi.C1".
            return objectName() + "." + Nome;
        }

        public override string getTooltip(csiDrawMode mode)
        {
            // Values are formatted with "0.##": at most two decimals and no trailing zeros, so
            // 12.5 shows as "12.5" and 3 as "3".
            string sTooltip = "Canale " + Nome;
            sTooltip += "\r\n" + Tipologia;
            sTooltip += "\r\n" + Origine + "-->" + Recapito;
            sTooltip += "\r\nL=" + lunghezza_calc.ToString("0.##") + " m";
            // "fumo" fails this test, so a pure flue channel skips the air line below and a pure
            // air channel skips this one.
            if (!Tipo.Contains("aria"))
                sTooltip += "\r\nFumi: Ti=" + Ti_fumi.ToString("0.##") + " Tmedia=" + T_fumi.ToString("0.##") + " Tu=" + Tu_fumi.ToString("0.##");
            if (!Tipo.Contains("fumo"))
                sTooltip += "\r\nAria: Ti=" + Ti_aria.ToString("0.##") + " Tmedia=" + T_aria.ToString("0.##") + " Tu=" + Tu_aria.ToString("0.##");
            return sTooltip;
        }
        #endregion

        #region Checks

        public override csiCheck getCheck(checkMode mode)
        {
            if (mode == checkMode.verify)
            {
                return base.getCheck(mode);
            }
            else
                return base.getCheck(mode);
        }
        #endregion

        #region Copia
        public override void copyFrom(csiObject csiObj)
        {
            base.copyFrom(csiObj);
            csiCanaleImpiantoFumi source = (csiCanaleImpiantoFumi)csiObj;
        }
        #endregion

        #region Proprieta' del tratto
        [SdM(uSdM.mm, uSdM.mm)]
        [DisplayName("Rugosità")]
        [Description("Rugosità della tubazione")]
        [Category("C) Geometria")]
        public double K { get => setVarD("K", component.getTipologiaParameter(getTipologia().Nome, "Kcw", 1.0, true));}

        [SdM(uSdM.mm, uSdM.mm)]
        [DisplayName("Spessore dell'isolante")]
        [Description("Spessore dell'isolante termico")]
        [Category("C) Geometria")]
        public double iso_spess { get => setVarD("iso_spess", component.getTipologiaParameter(getTipologia().Nome, "iso-spess", 0.0, true));}

        [DisplayName("Accidentalità")]
        [Description("Valore della accidentalità lungo il canale")]
        [Category("C) Geometria")]
        public double kconcV { get => getVarD("kconcV"); set { setVar("kconcV", value); } }

        [SdM(uSdM.cm, uSdM.cm)]
        [DisplayName("Lunghezza di calcolo")]
        [Description("Lunghezza di calcolo")]
        [Category("C) Geometria")]
        public double Lc { get => getVarD("Lc"); set { setVar("Lc", value); } }

        [SdM(uSdM.m, uSdM.m)]
        [DisplayName("Dislivello")]
        [Description("Dislivello di calcolo")]
        [Category("C) Geometria")]
        public double DH { get => getVarD("DH"); set { setVar("DH", value); } }

        const string catGenerale = "A) Generale";
        const string catGeometria = "C) Geometria";
        const string catFumi = "R.1) Fumi";
        const string catAria = "R.2) Aria";

        [SdM(uSdM.m_sec, uSdM.m_sec)]
        [DisplayName("Velocità")]
        [Description("Velocità")]
        [Category(catFumi)]
        [TypeConverter(typeof(selneNorDoubleConverter))]
        public double V_fumi { get => getVarD("V"); }
        [DisplayName("Temperatura ingresso")]
        [SdM(uSdM.gradoc, uSdM.gradoc)]
        [Description("Temperatura ingresso del fluido nella diramazione")]
        [Category(catFumi)]
        [TypeConverter(typeof(selneNorDoubleConverter))]
        public double Ti_fumi { get => getVarD("Ti_fumi"); }
        [DisplayName("Temperatura media")]
        [SdM(uSdM.gradoc, uSdM.gradoc)]
        [Description("Temperatura media del fluido nella diramazione")]
        [Category(catFumi)]
        [TypeConverter(typeof(selneNorDoubleConverter))]
        public double T_fumi { get => getVarD("T_fumi"); }
        [DisplayName("Temperatura uscita")]
        [SdM(uSdM.gradoc, uSdM.gradoc)]
        [Description("Temperatura uscita del fluido nella diramazione")]
        [Category(catFumi)]
        [TypeConverter(typeof(selneNorDoubleConverter))]
        public double Tu_fumi { get => getVarD("Tu_fumi"); }

        [SdM(uSdM.m_sec, uSdM.m_sec)]
        [DisplayName("Velocità")]
        [Description("Velocità")]
        [Category(catAria)]
        [TypeConverter(typeof(selneNorDoubleConverter))]
        public double V_aria { get => getVarD("V_aria"); }
        [DisplayName("Temperatura ingresso")]
        [SdM(uSdM.gradoc, uSdM.gradoc)]
        [Description("Temperatura ingresso del fluido nella diramazione")]
        [Category(catAria)]
        [TypeConverter(typeof(selneNorDoubleConverter))]
        public double Ti_aria { get => getVarD("Ti_aria"); }
        [DisplayName("Temperatura media")]
        [SdM(uSdM.gradoc, uSdM.gradoc)]
        [Description("Temperatura media del fluido nella diramazione")]
        [Category(catAria)]
        [TypeConverter(typeof(selneNorDoubleConverter))]
        public double T_aria { get => getVarD("T_aria"); }
        [DisplayName("Temperatura uscita")]
        [SdM(uSdM.gradoc, uSdM.gradoc)]
        [Description("Temperatura uscita del fluido nella diramazione")]
        [Category(catAria)]
        [TypeConverter(typeof(selneNorDoubleConverter))]
        public double Tu_aria { get => getVarD("Tu_aria"); }
        #endregion

        #region Connessioni
        /// <summary>
        /// Type codes allowed at the start of the channel; checkOrigini fills its list from type
        /// 542 and csiObj._Caminetto.
        /// </summary>
        public override System.Collections.Generic.List<int> getTipiOrigine()
        {
            System.Collections.Generic.List<int> lstTipi = new System.Collections.Generic.List<int>();
            lstTipi.Add(542);
            lstTipi.Add(587);
            return lstTipi;
        }
        /// <summary>
        /// The only type code allowed at the end of the channel.
        /// </summary>
        public override System.Collections.Generic.List<int> getTipiRecapito()
        {
            System.Collections.Generic.List<int> lstTipi = new System.Collections.Generic.List<int>();
            lstTipi.Add(585);
            return lstTipi;
        }
        public override System.Collections.Generic.List<int> getTipoElementiInterni()
        {
            System.Collections.Generic.List<int> lsTipi = new System.Collections.Generic.List<int>();
            return lsTipi;
        }
        public override void checkOrigini()
        {
            string sPiano = "";
            csiPiano p = (csiPiano)getObjPiano();
            if (p != null) sPiano = p.Nome;
            csiObject[] oColl = null;
            System.Collections.Generic.List<string> l = new System.Collections.Generic.List<string>();
            // Index 0 is always the "(non assegnato)" placeholder, so the list is never empty even
            // when no matching objects exist.
            l.Add("(non assegnato)");
            oColl = component.getObjects(542);
            // getObjects can return null, and a null collection adds nothing; every object
            // returned is cast to csiProduct to get its link name.
            if (!object.Equals(oColl, null))
            {
                foreach (csiObject obj in oColl)
                    l.Add(((csiProduct)obj).getLinkName());
            }
            oColl = component.getObjects(csiObj._Caminetto);
            if (!object.Equals(oColl, null))
            {
                foreach (csiObject obj in oColl)
                    l.Add(((csiProduct)obj).getLinkName());
            }
            // The list is rebuilt from scratch on each call, so objects that have been removed
            // drop out of it.
            _ListofOrigini = l.ToArray();
        }
        public override void checkRecapiti()
        {
            string sPiano = "";
            csiPiano p = (csiPiano)getObjPiano();
            if (p != null) sPiano = p.Nome;
            csiObject[] oColl = null;
            System.Collections.Generic.List<string> l = new System.Collections.Generic.List<string>();
            l.Add("(non assegnato)");
            oColl = component.getObjects(OggettoType.OT_CondottoImpiantoFumi);
            if (!object.Equals(oColl, null))
            {
                foreach (csiObject obj in oColl)
                    l.Add(((csiProduct)obj).getLinkName());
            }
            // Built the same way as the origin list, from objects of type OT_CondottoImpiantoFumi.
            _ListofRecapiti = l.ToArray();
        }
        #endregion
        #region Risultati
        public override void initResult()
        {
        }
        #endregion
        #region ICsiElementoImpianto
        /// <summary>
        /// Returns 0 for every property name, direction and end element.
        /// </summary>
        public override double getImpiantoProperty(string Name, int dir, ICsiElementoImpianto end)
        {
            double val = 0;
            return val;
        }
        #endregion
        public override csiObject getImpianto()
        {
            // Returns the object of type 822 at index 1 of the component.
            return component.getObject(822, 1);
        }
        public override csiVerifica getVerifica(int mode)
        {
            // Every channel passes verification, whatever mode is given.
            return csiVerifica.getTrue("OK");
        }

        public void OnChangeTipo()
        {
        }

        public override csiActionCommand checkActionCommand(csiActionCommand ac)
        {
            if (ac.cmd == (int)commandResult.select)
            {
                // Only the select command in mode 0 gets a column list, names separated by
                // semicolons; every other command or mode is returned unchanged.
                if (ac.mode == 0) ac.columns = "Nome;Tipologia;Stile;Origine;Recapito";
            }
            return ac;
        }
    }
}
