/*
 * Models an indoor fire hydrant (wall hydrant or hose reel) as a flow terminal of the
 * fire-fighting network, storing its properties in the object's variable store through
 * getVar/setVar. It is linked to the network by name: any DiramazioneAntincendio whose "Recapito"
 * equals "Idrante.<Nome>" counts as an incoming branch, and validation, the incoming-flow total
 * and endpoint updates after a move all use that lookup. Creating a new object sets Stile and
 * Tipologia from the command text, and changing Tipo resets the minimum required flow. Reading the
 * computed properties Pt and K also writes their values back into the variable store.
 */
using System;
using System.Collections.Generic;
using System.ComponentModel;
using System.Drawing.Design;

namespace selbeZa
{
    public class csiIdranteAntincendioInterno : csiFlowTerminal
    {
        public static string[] _ListofTipoPosizione = { "Piano", "DiramazioneAntincendio" };
        /// <summary>
        /// Index 0 is the default used by Tipo and the value onChangeTipo maps to a 60 l/min
        /// minimum; index 1 maps to 30 l/min. The same array feeds the Tipo drop-down.
        /// </summary>
        public static string[] _ListofTipo = { "idrante a muro", "naspo" };

        /// <summary>
        /// This constructor skips init(), unlike the one that takes an index, so callers that use
        /// it must initialise the object themselves.
        /// </summary>
        public csiIdranteAntincendioInterno(csiComponent component) : base(component) { }
        public csiIdranteAntincendioInterno(csiComponent component, int index) : base(component, index)
        {
            init();
        }
        public csiIdranteAntincendioInterno(csiComponent component, int index, bool bInit) : base(component, index)
        {
            if (bInit) init();
        }

        public override void init()
        {
            base.init();
        }
        public override void setDefault()
        {
            base.setDefault();
            // The name comes from the component's next free name for this type, so two new
            // hydrants do not start with the same Nome.
            Nome = component.getNextName(csiType(), "");
            LinkPos = "(non assegnato)";
            // These defaults are used until Tipo is assigned; the Tipo setter then replaces Qmin
            // through onChangeTipo.
            Qmin = 45;
            Pmin = 15;
        }

        public override string objectName() { return "IdranteAntincendioInterno"; }
        public override string objectListName() { return "IdranteAntincendioInterno"; }
        public override int csiType() { return csiComponent.csiType.IdranteAntincendioInterno; }

        public override int getIcon(int mode)        {            return (int)ICONS.IN_IDRANTE_ANTINCENDIO;        }

        public override string getLinkName()
        {
            // The link name is the key that branches store in "Recapito"/"Origine". For example,
            // Nome "I1" gives "Idrante.I1". Renaming the hydrant without updating the branches
            // breaks that match.
            return "Idrante." + Nome;
        }

        public override string getTooltip(csiDrawMode mode)
        {
            string msg = "Idrante " + Nome;
            if (Disabilitato) msg += "(disabilitato)";
            msg += "\r\nH=" + H.ToString("0.##") + " mca";
            msg += "\r\nQ=" + Q.ToString("0.##") + " l/min";
            // Reading Pt (and K below) calls setVarD, so building a tooltip also stores the
            // current Pt and K values.
            msg += "\r\nP=" + Pt.ToString("0.##") + " mca";
                msg += "\r\nK=" + K.ToString("0.##");
            return msg;
        }

        public override void copyFrom(csiObject csiObj)
        {
            base.copyFrom(csiObj);
            csiIdranteAntincendioInterno oObj = (csiIdranteAntincendioInterno)(csiObj);
        }

        public override csiCheck getCheck(csiObject.checkMode mode)
        {
            switch (mode)
            {
                // In verify mode the hydrant must have at least one incoming branch. A hydrant
                // with only outgoing branches still fails this check.
                case checkMode.verify:
                    if (getNumDiramazioniEntranti() == 0) return csiCheck.getFalse("Non ci sono diramazioni entranti");
                    break;
                default:
                    // A duplicate Nome is rejected only when inserting. Every mode except verify
                    // also rejects an empty name.
                    if (mode == checkMode.insert && (component.getDataCount(csiType(), "Nome", Nome) > 0))
                        return csiCheck.getFalse("Nome già utilizzato");
                    if (Nome.Equals("")) return csiCheck.getFalse("Nome non assegnato");
                    break;
            }
            return csiCheck.getTrue();
        }

        public override csiRifInfo getRif(csiObject objView)
        {
            csiObject objLink = null;
            if (!Object.Equals(objLink, null))
            {
                if (objView.csiType() == csiComponent.csiType.CartellaDisegno)
                {
                    if (objLink.csiType() == csiComponent.csiType.CartellaDisegno)
                    {
                        csiRifInfo rifLink = new csiRifInfo(0, 0, 0, 1, 0);
                        point3D ptBase = objLink.getBasePoint();
                        rifLink.x = rifLink.x + ptBase.x;
                        rifLink.y = rifLink.y + ptBase.y;
                        return rifLink;
                    }
                }
                else if ((objView.csiType() == csiComponent.csiType.Piano) || (objView.csiType() == csiComponent.csiType.Prospetto))
                {
                    if (objLink.csiType() == csiComponent.csiType.CartellaDisegno)
                    {
                        csiRifInfo rifLink = objLink.getChildRif();
                        point3D ptBase = objLink.getBasePoint();
                        rifLink.x = rifLink.x + ptBase.x;
                        rifLink.y = rifLink.y + ptBase.y;
                        return rifLink;
                    }
                    else if (objLink.csiType() == csiComponent.csiType.Piano)
                    {
                        csiRifInfo rifLink = new csiRifInfo(0, 0, 0, 1, 0);
                        point3D ptBase = objLink.getBasePoint();
                        rifLink.x = rifLink.x + ptBase.x;
                        rifLink.y = rifLink.y + ptBase.y;
                        ptBase.z = objLink.getVarD("quota_pc");
                        rifLink.z = ptBase.z;
                        return rifLink;
                    }
                }
                else if ((objView.csiType() == csiComponent.csiType.Edificio) || objView.objectName().StartsWith("Imp"))
                {
                    if (objLink.csiType() == csiComponent.csiType.CartellaDisegno)
                    {
                        csiRifInfo rifLink = objLink.getChildRif();
                        point3D ptBase = objLink.getBasePoint();
                        rifLink.x = rifLink.x + ptBase.x;
                        rifLink.y = rifLink.y + ptBase.y;
                        rifLink.z = rifLink.z + ptBase.z;
                        return rifLink;
                    }
                    else if (objLink.csiType() == csiComponent.csiType.Piano)
                    {
                        csiRifInfo rifLink = objView.getChildRif();
                        point3D ptBase = objLink.getBasePoint();
                        ptBase.z = objLink.getVarD("quota_pc"); //Abs
                        rifLink.x = rifLink.x + ptBase.x;
                        rifLink.y = rifLink.y + ptBase.y;
                        rifLink.z = rifLink.z + ptBase.z;
                        return rifLink;
                    }
                }
            }
            return base.getRif(objView);
        }

        public override csiObject getParent()
        {
            csiObject parent = null;
            return parent;
        }

        public override string[] getHideProperties()
        {
            List<string> lista = new List<string>(base.getHideProperties());
            // Coordinate and CoordinateLog are hidden on top of whatever the base class hides.
            lista.AddRange(new string[] { "Coordinate", "CoordinateLog" });
            return lista.ToArray();
        }

        public override bool hasDisableMode()
        {
            return true;
        }

        public override string getNewObjectName()
        {
            // The main "new object" command text contains "naspo", so onBeforeGraphCreate turns it
            // into a hose reel; the extra list entry produces a wall hydrant.
            return "Crea naspo";
        }

        public override string[] getNewObjectList()
        {
            return new string[] { "Crea idrante a muro" };
        }

        public override csiActionCommand checkActionCommand(csiActionCommand ac)
        {
            if (ac.cmd == (int)commands.INSERT)
            {
                // Only insert mode 0 gets this fixed column set; other commands are returned
                // unchanged.
                if (ac.mode == 0) ac.columns = "Nome;Tipologia;Stile;Piano";
            }
            return ac;
        }

        public override Dictionary<string, csiActionCommand> getCommands()
        {
            Dictionary<string, csiActionCommand> actions = base.getCommands();
            // The base may return no dictionary, so an empty one is created to keep the result
            // non-null for callers.
            if (Object.Equals(actions, null))  actions = new Dictionary<string, csiActionCommand>();
            //Aggiorna va attivato per forzare la reindicizzazione
            if (actions.TryGetValue("Aggiorna", out csiActionCommand actionCMD))
                     actionCMD.bIsElementoInterno = true;
            return actions;
        }

        public override bool ExecuteAction(object sender, int action, int param1, int param2, string param3)
        {
            String key = component.getCommandKey(getCommands(), action);
            return base.ExecuteAction(sender, action, param1, param2, param3);
        }

        public override bool isEnabledInView(csiObject view)
        {
            // On a floor view the hydrant is enabled only when that floor's quota_pc is non-zero.
            // Every other view type enables it.
            if (view.csiType() == csiComponent.csiType.Piano)
                return ((csiPiano)view).quota_pc != 0.0;
            return true;
        }

        public override void onBeforeGraphCreate(csiNewObjectRequest req)
        {
            if (!Object.Equals(req.ac.csiObj, null))
            {
                // The query is matched by substring. For example, "Crea naspo" contains "naspo"
                // and gets Stile "Naspo" with Tipologia "Naspo-20", while "Crea idrante a muro"
                // falls to the next branch. An empty query also selects the hose reel. When the
                // request carries no object, nothing is set.
                if (req.query.Equals("") || req.query.Contains("naspo"))
                {
                    req.ac.csiObj.setVar("Stile", "Naspo");
                    req.ac.csiObj.setVar("Tipologia", "Naspo-20");
                }
                else if (req.query.Equals("") || req.query.Contains("Crea idrante a muro"))
                {
                    req.ac.csiObj.setVar("Stile", "IdranteMuro");
                    req.ac.csiObj.setVar("Tipologia", "UNI45-25i");
                }

            }
        }

        public point3D getImpiantoPoint()
        {
            return new point3D(X, Y, Z);
        }
        public double getImpiantoProperty(String Name, int dir, ICsiElementoImpianto end)
        {
            return 0;
        }

        public ICsiElementoImpianto getImpiantoNext()
        {
            return null;
        }
        public ICsiElementoImpianto getImpiantoPrevious()
        {
            return null;
        }

        private int getNumDiramazioniEntranti()
        {
            // Counts fire branches whose Recapito equals this hydrant's link name, so the count
            // depends on the branch storing exactly "Idrante.<Nome>".
            return component.getDataCount(csiComponent.csiType.DiramazioneAntincendio, "Recapito", getLinkName());
        }
        private int getNumDiramazioniUscenti()
        {
            return component.getDataCount(csiComponent.csiType.DiramazioneAntincendio, "Origine", getLinkName());
        }

        private double getQe()
        {
            // Sums Q over all incoming fire branches. For example, two branches with Q 60 and 30
            // give 90; with none found the result is 0.
            csiDataRow[] csiRows = component.getCsiDataRows(csiComponent.csiType.DiramazioneAntincendio, "Recapito", getLinkName()); ;
            if (Object.Equals(csiRows, null)) return 0;

            double tot = 0;
            foreach (csiDataRow csiRow in csiRows)
            {
                tot += csiRow.getD("Q");
            }

            return tot;
        }

        public override void OnChangeBasePoint(csiDrawMode mode, point3D fromPt, point3D toPt)
        {
            // The views are refreshed only when updateEstremi reports that it moved at least one
            // connected branch endpoint.
            if (csiFlowSegment.updateEstremi(component, mode, csiComponent.csiType.DiramazioneAntincendio, this, fromPt, toPt))
                component.UpdateViews(this, new csiRefreshMode(true, true, true), false);
        }

        public void onChangeTipo()
        {
           // Any Tipo outside the two list values leaves Qmin unchanged. This method runs after
           // every Tipo assignment, so it overrides a Qmin the user entered earlier.
           if (Tipo.Equals(_ListofTipo[0]))
                Qmin = 60;
            else if (Tipo.Equals(_ListofTipo[1]))
                Qmin = 30;
        }

        [Description("Tipo di idrante")]
        [Category("A) Generale")]
        [TypeConverter(typeof(objStringConverter))]
        public String Tipo
        {
            // "idrante a muro" is passed to getCheckString as the default value.
            get { return getCheckString("Tipo", _ListofTipo[0]); }
            // The value is stored before onChangeTipo runs, because onChangeTipo reads Tipo back
            // to pick Qmin.
            set { setVar("Tipo", value);  onChangeTipo(); }
        }

        /// <summary>
        /// restituisce o imposta la posizione nell'oggetto su cui è posizionato
        /// </summary>
        [Category("B) Posizione")]
        [Description("Posizione nell'elemento proprietario")]
        [DisplayName("Link posizione")]
        public string LinkPos
        {
            get { return getVarS("LinkPos"); }
            set { setVar("LinkPos", value); }
        }
        [SdM(uSdM.m, uSdM.m)]
        [Description("Quota del terreno")]
        [Category("B) Posizione")]
        [TypeConverter(typeof(selneNorDoubleConverter))]
        public double qt
        {
            get { return getVarD("qt"); }
        }

        [SdM(uSdM.mca, uSdM.mca)]
        [FilterColor(true)]
        [Description("Pressione sul terreno")]
        [Category("D) Calcolo")]
        [TypeConverter(typeof(selneNorDoubleConverter))]
        public double Pt
        {
            // Pressure at ground level is the piezometric head minus the ground elevation, and the
            // result is stored as "Pt". For example, H = 40 and qt = 12 give Pt = 28.
            get { return setVarD("Pt", H - qt); }
        }
        [SdM(uSdM.m, uSdM.ft)]
        [FilterColor(true)]
        [Description("Altezza piezometrica di carico")]
        [Category("D) Calcolo")]
        [TypeConverter(typeof(selneNorDoubleConverter))]
        public double H
        {
            get { return getVarD("H"); }
        }

        [SdM(uSdM.litri_min, uSdM.litri_min)]
        [FilterColor(true)]
        [Description("Portata di erogazione")]
        [Category("D) Calcolo")]
        [TypeConverter(typeof(selneNorDoubleConverter))]
        public double Q
        {
            get { return getVarD("Q"); }
        }

        [SdM(uSdM.litri_min, uSdM.litri_min)]
        [Description("Portata di erogazione minima richiesta")]
        [Category("D) Calcolo")]
        public double Qmin
        {
            get { return getVarD("Qmin"); }
            set { setVar("Qmin", value); }
        }

        [SdM(uSdM.mca, uSdM.mca)]
        [Description("Pressione minima richiesta")]
        [Category("D) Calcolo")]
        public double Pmin
        {
            get { return getVarD("Pmin"); }
            set { setVar("Pmin", value); }
        }

        [Description("Coefficiente dell'idrante\r\nQ=K*Sqrt(H)")]
        [Category("D) Calcolo")]
        [TypeConverter(typeof(selneNorDoubleConverter))]
        public double K
        {
            // K is taken from the assigned tipologia's "Kidr" parameter each time it is read, then
            // cached in the variable "K".
            get { return setVarD("K", getTipologia().getParameter("Kidr")); }
        }

        /// <summary>
        /// Because the standard values are exclusive, the property grid offers Tipo as a closed
        /// list of _ListofTipo. Any other property gets no value list.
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
                if (context.PropertyDescriptor.Name.Equals("Tipo"))
                    return new StandardValuesCollection(_ListofTipo);
                else
                    return null;
            }
        }
    }
}
