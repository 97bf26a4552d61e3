/*
 * Models a vertical pipe column that draws from an origin element picked from a list and serves
 * branches attached to it. init builds the origin list with the same "PozzettoAcquedotto." prefix
 * that getOrigine uses to resolve the link name. getCheck validates that origin in verify mode.
 * OnChangeBasePoint and updateDiramazioni keep the attached branches' endpoints on the column. For
 * hydraulics, getVerifica checks flow and velocity, calcQi sums downstream branch flows, and
 * calcQpPiano subtracts the friction losses per floor level from HIni.
 */
using DocumentFormat.OpenXml;
using selneNor.core;
using System;
using System.ComponentModel;

namespace selneNor
{
    public class csiColonnaMontanteAntincendio : csiElementoColonna, ICsiNodoImpianto, ICsiElementoImpianto
    {
        /// <summary>
        /// Shared by all instances. After init, every entry from the second on carries the
        /// "PozzettoAcquedotto." prefix.
        /// </summary>
        public static string[] _ListofOrigini = null;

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
                if (context.PropertyDescriptor.Name.Equals("Origine"))
                    return new StandardValuesCollection(_ListofOrigini);
                return null;
            }
        }

        public csiColonnaMontanteAntincendio(csiComponent component) : base(component)
        {
        }

        public csiColonnaMontanteAntincendio(csiComponent component, int index) : base(component, index)
        {
            init();
        }

        public csiColonnaMontanteAntincendio(csiComponent component, int index, bool bInit) : base(component, index)
        {
            if (bInit) init();
        }

        override public void init()
        {
            base.init();
            
            _ListofOrigini = component.fillStringList(_ListofOrigini, 143, "Nome", true);
            if (_ListofOrigini != null)
                for (int i = 2; i <= _ListofOrigini.Length; i++) _ListofOrigini[i - 1] = "PozzettoAcquedotto." + _ListofOrigini[i - 1];
        }

        override public void setDefault()
        {
            base.setDefault();
            Nome = component.getNextName(csiType(), "");
        }

        override public string objectName()
        {
            return "ColonnaMontanteAntincendio";
        }

        override public string objectListName()
        {
            return "ColonneMontantiAntincendio";
        }

        override public int csiType()
        {
            return 567;
        }

        override public int getIcon(int mode)
        {
            return 1024;
        }

        override public string getLinkName()
        {
            return "Montante." + Nome;
        }

        override public string getTooltip(csiDrawMode mode)
        {
            string tooltip = "Montante " + Nome;
            tooltip += "\r\n" + Tipologia;
            tooltip += "\r\nOrigine: " + Origine;
            tooltip += "\r\nL=" + Lunghezza.ToString("0.##") + " cm";
            // Qo is stored in litres per second, so it is multiplied by 60 to show litres per
            // minute.
            tooltip += "\r\nQ=" + (Qo*60).ToString("0.##")+" l/min";
            return tooltip;
        }

        override public void copyFrom(csiObject csiObj)
        {
            base.copyFrom(csiObj);
        }

        public override csiCheck getCheck(checkMode mode)
        {
            // In verify mode the origin must be assigned, must resolve to an existing element and
            // must have Funzione "erogazione"; only then is the base check run. Other modes check
            // the name and return without calling the base check.
            if(mode == checkMode.verify) //Ignora il check durante l'inserimento perchè i vincoli non sono ancora determinati
            {
                if (Origine.Equals("(non assegnato)")) return csiCheck.getFalse("Origine non assegnata");
                csiPozzettoAcquedotto pozzetto = getOrigine();
                if (pozzetto == null) return csiCheck.getFalse("Origine '" + Origine + "' inesistente!");
                if (!pozzetto.Funzione.Equals("erogazione")) return csiCheck.getFalse("Il pozzetto di origine '" + Origine + "' deve essere di erogazione!");
            } else
            {
                if (mode == checkMode.insert && component.getDataCount(csiType(), "Nome", Nome) > 0) return csiCheck.getFalse("Nome già utilizzato");
                if (Nome.Equals("")) return csiCheck.getFalse("Nome non assegnato");
                return csiCheck.getTrue();
            }
            return base.getCheck(mode);
        }

        public csiPozzettoAcquedotto getOrigine()
        {
            // The prefixed list entries are the link names this lookup expects.
            return (csiPozzettoAcquedotto)component.getElementoByLinkName(new int[] { 143 }, Origine);
        }

        public virtual ICsiElementoImpianto getImpiantoPrevious()
        {
            // Looks up the type 479 object whose Recapito equals this column's link name.
            return (ICsiElementoImpianto)component.getObject(479, "Recapito", getLinkName());
        }

        public csiImpianto getImpianto()
        {
            return (csiImpianto)component.getObject(820, 1);
        }

        public double getImpiantoProperty(string Name)
        {
            double property = 0;
            return property;
        }

        public point3D getImpiantoPoint()
        {
            return getBasePoint();
        }

        public double getImpiantoProperty(string Name, int dir, ICsiElementoImpianto end)
        {
            return 0;
        }

        public string getNomePiano()
        {
            return "";
        }

        public virtual ICsiElementoImpianto getImpiantoNext()
        {
            return null;
        }

        public override void OnChangeBasePoint(csiDrawMode mode, point3D fromPt, point3D toPt)
        {
            // Delegates to the shared endpoint updater for type 564 objects, and flags a redraw
            // only when it reports changes.
            if (csiDiramazioneImpianto.updateEstremi(component, mode, 564, this, fromPt, toPt)) UpdateDraw = true;
        }

        /// <summary>
        /// For each type 564 object whose Origine is this column and that has coordinates, replaces
        /// its path with two points. The start is this column's position relative to the branch's
        /// reference, and the end is the branch's former last vertex, so any intermediate vertices
        /// are dropped. It then saves, expands and redraws the branch, and returns true if at least
        /// one changed.
        /// </summary>
        public bool updateDiramazioni(csiDrawMode mode)
        {
            point3D ptStart = null;
            point3D ptEnd = null;
            int tipo = 564;
            bool bUpdated = false;
            for (int i = 1; i <= component.getDataCount(tipo); i++)
            {
                bool bChanged = false;
                csiDiramazioneImpianto d = (csiDiramazioneImpianto)component.getObject(tipo, i, false);
                d.loadCoords();
                if (d.Origine.Equals(getLinkName()) && d.coords != null)
                {
                    csiRifInfo rif = d.getRif(this);
                    ptStart = new point3D(getX() - rif.x, getY() - rif.y);
                    ptEnd = new point3D(d.coords[d.coords.Length - 1].x, d.coords[d.coords.Length - 1].y);
                    bChanged = true;
                }
                if (bChanged)
                {
                    d.coords = new point3D[2];
                    d.coords[0] = ptStart;
                    d.coords[1] = ptEnd;
                    d.saveCoords(d.coords);
                    csiRappresentazioneMultiLinea.expandVertex(d);
                    d.redraw(mode);
                    bUpdated = true;
                }
            }
            return bUpdated;
        }

        [Description("Pozzetto di origine della colonna montante")]
        [Category("B) Posizione"), Position(-1, 1, 0)]
        [TypeConverter(typeof(objStringConverter))]
        public string Origine
        {
            // Reading has a side effect: if the list is loaded and the stored name is not in it,
            // the first entry is saved and returned instead.
            get
            {
                string s = getVarS("Origine");
                if(_ListofOrigini!= null)
                {
                    if (!s.existsString(_ListofOrigini))
                    {
                        setVar("Origine", _ListofOrigini[0]);
                        return _ListofOrigini[0];
                    }
                }
                return s;
            }
            set { setVar("Origine", value); }
        }

        [SdMAttribute(uSdM.mm, uSdM.inch)]
        [Description("Diametro nominale")]
        [Category("D) Calcolo")]
        [TypeConverter(typeof(selneNorDoubleConverter))]
        public double DN
        {
            get
            {
                csiTipologia tip = getTipologia();
                if(tip != null)
                    return setVarD("DN", tip.getParameter("DN"));
                return setVarD("DN", 0);
            }
        }

        [SdMAttribute(uSdM.mm, uSdM.inch)]
        [Description("Diametro")]
        [Category("C) Geometria")]
        public double diametro
        {
            get
            {
                csiTipologia tip = getTipologia();
                if(tip != null)
                {
                    // Only circular shapes yield a diameter, in mm; it is also stored as text.
                    // Anything else returns 0 and leaves the stored value as it is.
                    if (tip.Forma2D.Tipo.StartsWith("Circolare"))
                    {
                        double d = tip.Forma2D.getDiametro(uSdM_L.mm);
                        setVar("diametro", d.ToString());
                        return d;
                    }
                }
                return 0;
            }
        }

        [SdMAttribute(uSdM.litri_sec, uSdM.litri_sec)]
        [Description("Capacità idraulica richiesta")]
        [Category("D) Calcolo")]
        [TypeConverter(typeof(selneNorDoubleConverter))]
        public double Qo
        {
            get
            {
                return getVarD("Qo");
            }
            set { setVar("Qo", value); }
        }

        [SdMAttribute(uSdM.m_sec, uSdM.m_sec)]
        [Description("Velocità")]
        [Category("D) Calcolo")]
        [TypeConverter(typeof(selneNorDoubleConverter))]
        public double V
        {
            get
            {
                return getVarD("V");
            }
        }

        [SdMAttribute(uSdM.mca, uSdM.mca)]
        [Description("Quota piezometrica alla base della colonna")]
        [Category("D) Calcolo")]
        [TypeConverter(typeof(selneNorDoubleConverter))]
        public double HIni
        {
            get
            {
                return getVarD("HIni");
            }
            set { setVar("HIni", value); }
        }

        [Description("Verifica")]
        [Category("D) Calcolo")]
        public string Verifica
        {
            get
            {
                return getVarS("Verifica");
            }
        }

        public csiEdificio getEdificio()
        {
            return (csiEdificio)component.getObject(408, 1);
        }
                
        [SdMAttribute(uSdM.m, uSdM.m)]
        [DisplayName("DH localizzate")]
        [Description("Perdite di carico localizzate supposte alla base della montante")]
        [Category("D) Calcolo")]
        [TypeConverter(typeof(selneNorDoubleConverter))]
        public double DHLoc
        {
            get
            {
                return getVarD("DHLoc");
            }
            set { setVar("DHLoc", value); }
        }

        /// <summary>
        /// Zero flow fails first. The velocity limit is applied only when the configured Vmax is
        /// positive. Example: Qo=2, V=1.8 and Vmax=1.5 give "Velocità fuori limite". The status
        /// text is also saved to Verifica.
        /// </summary>
        public override csiVerifica getVerifica(int mode)
        {
            selneNor.csiVerificaIdraulica v = new selneNor.csiVerificaIdraulica();
            double Vmax = csiParser.resolveD(component, "ImpiantoAntincendio.VmaxCol");
            if(Qo == 0)
            {
                v.bResult = false;
                v.status = "Portata nulla";
            }else if (Vmax > 0 && V > Vmax)
            {
                v.bResult = false;
                v.status = "Velocità fuori limite";
            }
            else
            {
                v.bResult = true;
                v.status = "Verifica soddisfatta";
            }
            setVar("Verifica", v.status);
            return v;
        }
        /// <summary>
        /// Adds the Qo of every type 479 object originating from this column whose floor lies at or
        /// above quota_pc, skipping those without a floor. Example: branches at 0, 300 and 600 with
        /// Qo=2 each give calcQi(300)=4.
        /// </summary>
        public double calcQi(double quota_pc)
        {
            double Q = 0;
            csiObject[] list = component.getObjects(479, "Origine", getLinkName());
            if (list == null || list.Length == 0) return Q;
            foreach (csiDiramazioneAntincendio d in list)
            {
                csiPiano piano = d.getPiano();
                if (piano == null) continue;
                if (piano.quota_pc >= quota_pc)
                    Q += d.Qo;
            }
            return Q;
        }

        public double calcQpPiano(double quota_pc)
        {
            double qp = 0;
            double Q;
            double J;
            double DH;
            double L;
           
            csiTipologia tip = getTipologia();
            // A missing or zero roughness falls back to 1 so the friction calculation always gets
            // a non-zero value.
            double Kcw = tip != null ? tip.getParameter("Kcw") : 0;
            if (Kcw == 0) Kcw = 1;

            double[] list = getEdificio().getQuotePiani();
            if (list == null) return qp;
            // Walks consecutive floor levels from index 1 and adds each segment's loss until a
            // level exceeds quota_pc, so the levels are taken as ascending. Diameter goes from mm
            // to m and Qo from l/s to m³/s before calcJ. Example: levels {0,300,600} with
            // quota_pc=600 add losses for the 0–300 and 300–600 segments. The result is HIni minus
            // these losses and DHLoc.
            for (int i = 1; i < list.Length; i++)
            {
                if (list[i] <= quota_pc)
                {
                    Q = calcQi(list[i]);
                    J = selviRen.libf_QBianche.calcJ(diametro / 1000, Kcw / 1000, Q / 1000);
                    L = Math.Abs(list[i] - list[i - 1]);
                    DH = (J * L) / 100;
                    qp += DH;
                }
                else
                    break;
            }
            return (HIni - qp - DHLoc);
        }
    }
}
