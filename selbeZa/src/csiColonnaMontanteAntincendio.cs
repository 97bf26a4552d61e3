/*
 * Models a vertical fire-fighting riser fed from a PozzettoAcquedotto whose Funzione must be
 * "erogazione". DiramazioneAntincendio branches attach to it when their Origine or Recapito equals
 * getLinkName, "Montante.<Nome>". updateDiramazioni and OnChangeBasePoint keep those branches'
 * endpoints on the riser when it moves. calcQi sums the flow of branches on floors at or above a
 * given quota. getVerifica checks Qo and the speed V against the ImpiantoAntincendio.VmaxCol limit
 * and stores the outcome for the read-only Verifica property. Unlike the water riser it has no
 * cold/hot switch: Tipo is hidden, together with Recapito.
 */
using System;
using System.Collections.Generic;
using System.ComponentModel;
using System.Drawing.Design;

namespace selbeZa
{
    public class csiColonnaMontanteAntincendio : csiFlowSegment
    {
        public csiColonnaMontanteAntincendio(csiComponent component) : base(component) { }
        /// <summary>
        /// The index constructor always runs init, while the single-argument one never does.
        /// </summary>
        public csiColonnaMontanteAntincendio(csiComponent component, int index) : base(component, index) { init(); }
        public csiColonnaMontanteAntincendio(csiComponent component, int index, bool bInit) : base(component, index)
        {
            // bInit governs only this class's init call; the base is built with its two-argument
            // constructor either way.
            if (bInit) init();
        }

        public override void init()
        {
            base.init();
            // Lists PozzettoAcquedotto names as the possible origins for the property grid.
            _ListofOrigini = component.fillStringList(_ListofOrigini, csiComponent.csiType.PozzettoAcquedotto, "Nome", true);
            if (!Object.Equals(_ListofOrigini, null))
            {
                // Leaves index 0 as it is and prefixes every later entry. For example {"a","P1"}
                // becomes {"a","PozzettoAcquedotto.P1"}, the form getOrigine resolves through
                // getElementoByLinkName.
                for (int i = 2; i <= _ListofOrigini.Length; i++)
                    _ListofOrigini[i - 1] = "PozzettoAcquedotto." + _ListofOrigini[i - 1];
            }
        }
        public override void setDefault()
        {
            base.setDefault();
            // Nome is assigned after base.setDefault, so the name from getNextName is the one that
            // remains.
            Nome = component.getNextName(csiType(), "");
        }

        public override string objectName()
        {
            return "ColonnaMontanteAntincendio";
        }
        public override string objectListName()
        {
            return "ColonneMontantiAntincendio";
        }
        public override int csiType()
        {
            return csiComponent.csiType.ColonnaMontanteAntincendio;
        }
        public override int getIcon(int mode)
        {
            return (int)ICONS.IN_MONTANTE;
        }

        public override string getLinkName()
        {
            // DiramazioneAntincendio branches refer to this exact string. Renaming Nome detaches
            // them from updateDiramazioni, calcQi and getImpiantoPrevious.
            return "Montante." + Nome;
        }

        //Visualizza Informazioni sull'oggetto
        public override string getTooltip(csiDrawMode mode)
        {
            string msg = "Montante " + Nome;
            msg += "\r\n" + Tipologia;
            msg += "\r\nOrigine: " + Origine;
            msg += "\r\nL=" + getLunghezza(mode.drawmode).ToString("0.##") + " cm";
            // Qo is multiplied by 60 for display, so 2 gives "Q=120 l/min".
            msg += "\r\nQ=" + (Qo * 60.0).ToString("0.##") + " l/min";
            return msg;
        }

        public override void copyFrom(csiObject csiObj)
        {
            base.copyFrom(csiObj);
        }

        public override csiCheck getCheck(csiObject.checkMode mode)
        {
            switch (mode)
            {
                case checkMode.verify:
                    // The three origin checks run in order and the first failure is returned. If
                    // all pass, break falls through to getTrue.
                    if (Origine.Equals("(non assegnato)")) return csiCheck.getFalse("Origine non assegnata");
                    csiPozzettoAcquedotto org = getOrigine();
                    if (Object.Equals(org, null)) return csiCheck.getFalse("Origine '" + Origine + "' inesistente!");
                    if (!org.Funzione.Equals("erogazione")) return csiCheck.getFalse("Il pozzetto di origine '" + Origine + "' deve essere di erogazione!");
                    break;
                default:
                    // The duplicate-name test runs only in insert mode; other modes check just for
                    // an empty Nome.
                    if (mode == checkMode.insert && (component.getDataCount(csiType(), "Nome", Nome) > 0)) return csiCheck.getFalse("Nome già utilizzato");
                    if (Nome.Equals("")) return csiCheck.getFalse("Nome non assegnato");
                    break;
            }
            return csiCheck.getTrue();
        }

        public override bool isInPiano(csiPiano piano)
        {
            return piano.getVarS("Nome").Equals(Piano);
        }

        public override bool IsVertical() { return true; }

        public override string[] getHideProperties()
        {
            List<string> lista = new List<string>(base.getHideProperties());
            // Hides Tipo and Recapito, on top of whatever the base already hides.
            lista.Add("Tipo");
            lista.Add("Recapito");
            return lista.ToArray();
        }

        public override csiActionCommand checkActionCommand(csiActionCommand ac)
        {
            // Only the INSERT command in mode 0 gets its columns restricted; all other commands
            // are returned untouched.
            if (ac.cmd == (int)commands.INSERT)
            {
                if (ac.mode == 0) ac.columns = "Nome;Tipologia;Stile";
            }
            return ac;
        }

        public csiPozzettoAcquedotto getOrigine()
        {
            // The lookup is limited to PozzettoAcquedotto objects, using the prefixed name held in
            // Origine.
            return (csiPozzettoAcquedotto)component.getElementoByLinkName(new int[] { csiComponent.csiType.PozzettoAcquedotto }, Origine);
        }

        public virtual ICsiElementoImpianto getImpiantoPrevious()
        {
            // The previous element is the DiramazioneAntincendio whose Recapito equals this
            // riser's link name.
            return (ICsiElementoImpianto)component.getObject(csiComponent.csiType.DiramazioneAntincendio, "Recapito", getLinkName());
        }

        public csiImpianto getImpianto()
        {
            // Index 1 selects the first ImpiantoAntincendio object.
            return (csiImpianto)component.getObject(csiComponent.csiType.ImpiantoAntincendio, 1);
        }
        public double getImpiantoProperty(String Name)
        {
            double val = 0;
            return val;
        }

        public point3D getImpiantoPoint()
        {
            return getBasePoint();
        }

        public double getImpiantoProperty(String Name, int dir, ICsiElementoImpianto end)
        {
            return 0;
        }
        public string getNomePiano()
        {
            return "";
        }

        public virtual ICsiElementoImpianto getImpiantoNext()
        {
            // Returning null ends a walk that follows getImpiantoNext at this riser.
            return null;
        }

        public override void OnChangeBasePoint(csiDrawMode mode, point3D fromPt, point3D toPt)
        {
            // UpdateDraw is set only when updateEstremi moved at least one DiramazioneAntincendio
            // endpoint.
            if (csiFlowSegment.updateEstremi(component, mode, csiComponent.csiType.DiramazioneAntincendio, this, fromPt, toPt))
                UpdateDraw = true;
        }

        public bool updateDiramazioni(csiDrawMode mode)
        {
            point3D ptIni = null;
            point3D ptEnd = null;
            int sgtype = csiComponent.csiType.DiramazioneAntincendio;
            bool bChanged = false;
            // Scans every DiramazioneAntincendio by 1-based index, reloading its coordinates in
            // the current draw mode before testing Origine.
            for (int i = 1; i <= component.getDataCount(sgtype); i++)
            {
                bool bFind = false;
                csiFlowSegment actSeg = (csiFlowSegment)component.getObject(sgtype, i, false);
                actSeg.loadCoords(mode.drawmode);
                if (actSeg.Origine.Equals(getLinkName()))
                    if (!Object.Equals(actSeg.coords, null))
                    {
                        csiRifInfo actRif = actSeg.getRif(this);
                        // The start is the riser position minus the branch's reference offset, and
                        // the end is the old last vertex. Intermediate vertices and z are lost.
                        // For example, a riser at (10,5) with rif (2,1) and last vertex (30,5)
                        // gives [(8,4),(30,5)].
                        ptIni = new point3D(getX(mode.drawmode) - actRif.x, getY(mode.drawmode) - actRif.y);
                        ptEnd = new point3D(actSeg.coords[actSeg.coords.Length - 1].x, actSeg.coords[actSeg.coords.Length - 1].y);
                        bFind = true;
                    }
                if (bFind)
                {
                    actSeg.coords = new point3D[2];
                    actSeg.coords[0] = ptIni;
                    actSeg.coords[1] = ptEnd;
                    // The rewritten branch is saved, expanded and redrawn. bChanged reports
                    // whether any branch was touched.
                    actSeg.saveCoords(mode.drawmode, actSeg.coords);
                    csiRappresentazioneMultiLinea.expandVertex(actSeg);
                    actSeg.redraw(mode);
                    bChanged = true;
                }
            }
            return bChanged;
        }

        public override csiVerifica getVerifica(int mode)
        {
            csiVerificaIdraulica verifica = new csiVerificaIdraulica();
            // The limit comes from "ImpiantoAntincendio.VmaxCol"; a value of 0 or less switches
            // the velocity test off.
            double Vmax = csiParser.resolveD(component, "ImpiantoAntincendio.VmaxCol");
            // Zero flow fails first, whatever V is. Otherwise, for example with Vmax 2 and V 2.5,
            // the result is "Velocità fuori limite".
            if (Qo == 0)
            {
                verifica.bResult = false;
                verifica.status = "Portata nulla";
            }
            else if (Vmax > 0 && V > Vmax)
            {
                verifica.bResult = false;
                verifica.status = "Velocità fuori limite";
            }
            else
            {
                verifica.bResult = true;
                verifica.status = "Verifica soddisfatta";
            }
            // Persisting the status is what the read-only Verifica property later returns.
            setVar("Verifica", verifica.status);
            return verifica;
        }

        public double calcQi(double quota_pc)
        {
            double tot = 0;

            // Only branches whose Origine equals this riser's link name are summed.
            csiObject[] objs = component.getObjects(csiComponent.csiType.DiramazioneAntincendio, "Origine", getLinkName());
            if (Object.Equals(objs, null) || objs.Length == 0) return tot;
            foreach (csiObject obj in objs)
            {
                csiPiano actPiano = null;
                csiDiramazioneAntincendio dira = (csiDiramazioneAntincendio)obj;
                // The floor comes from the branch's own getObjPiano; a branch without a floor is
                // skipped.
                actPiano = (csiPiano)dira.getObjPiano();
                if (Object.Equals(actPiano, null))
                {
                    continue;
                }

                // Includes the floor at the quota itself. For example, branches of 0.5 on floors
                // at 0, 3 and 6 with quota_pc 3 give 1.0.
                if (actPiano.quota_pc >= quota_pc)
                    tot += dira.Qo;
            }
            return tot;
        }

        //Calcolo Perdite tra piani
        public double calcQpPiano(double quota_pc)
        {
            double totP = 0;
            double actQ, actJ, dh, L;
            double Kcw = getTipologia().getParameter("Kcw");
            if (Kcw == 0) Kcw = 1;

            double[] allQuote = null;
            if ((allQuote == null)) return totP;

            for (int i = 1; i < allQuote.Length; i++)
            {
                if (allQuote[i] <= quota_pc)
                {
                    //Calcola prima perdita del primo livello
                    actQ = calcQi(allQuote[i]);
                    actJ = libf_QBianche.calcJ(diametro / 1000.0, Kcw / 1000.0, actQ / 1000.0);
                    L = Math.Abs(allQuote[i] - allQuote[i - 1]);
                    dh = actJ * L / 100.0;
                    totP += dh;
                }
                else
                {
                    break;
                }

            }
            return HIni - totP - DHLoc;
        }

        [SdM(uSdM.litri_sec, uSdM.litri_sec)]
        [Description("Capacità idraulica richiesta")]
        [Category("D) Calcolo")]
        [TypeConverter(typeof(selneNorDoubleConverter))]
        public double Qo
        {
            // Its unit is l/s according to the SdM attribute; the tooltip multiplies it by 60, and
            // getVerifica fails when it is 0.
            get { return getVarD("Qo"); }
            set { setVar("Qo", value); }
        }

        [SdM(uSdM.mca, uSdM.mca)]
        [Description("Quota piezometrica alla base della colonna")]
        [Category("D) Calcolo")]
        [TypeConverter(typeof(selneNorDoubleConverter))]
        public double HIni
        {
            get { return getVarD("HIni"); }
            set { setVar("HIni", value); }
        }

        [Description("Verifica")]
        [Category("D) Calcolo")]
        public string Verifica
        {
            // Read-only: it shows the status last written by getVerifica, and stays stale until
            // getVerifica runs again.
            get { return getVarS("Verifica"); }
        }

        [SdM(uSdM.m, uSdM.m)]
        [DisplayName("DH localizzate")]
        [Description("Perdite di carico localizzate supposte alla base della montante")]
        [Category("D) Calcolo")]
        [TypeConverter(typeof(selneNorDoubleConverter))]
        public double DHLoc
        {
            get { return getVarD("DHLoc"); }
            set { setVar("DHLoc", value); }
        }


    }
}
