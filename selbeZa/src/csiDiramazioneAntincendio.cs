/*
 * Models one fire-protection branch pipe on a floor, as a specialised flow segment. It limits
 * which element types may start or end the branch and fills the origin and destination choice
 * lists from the component's objects. It snaps a clicked point to the nearest candidate element.
 * It computes head loss as a friction gradient times length plus local losses, and checks design
 * flow and velocity against a configured limit. Every property reads and writes a named value
 * through getVar/setVar, so Qo, HIni, HEnd and DHLoc share the object's storage with the base
 * class and the calculation methods.
 */
using System;
using System.Collections.Generic;
using System.ComponentModel;
using System.Drawing.Design;
using System.Linq;

namespace selbeZa
{
    public class csiDiramazioneAntincendio : csiFlowSegment
    {
        /// <summary>
        /// This overload never calls init, so a caller using it must initialise the object
        /// separately.
        /// </summary>
        public csiDiramazioneAntincendio(csiComponent component) : base(component) { }
        public csiDiramazioneAntincendio(csiComponent component, int index) : base(component, index)
        {
            init();
        }

        /// <summary>
        /// With bInit false, init is skipped.
        /// </summary>
        public csiDiramazioneAntincendio(csiComponent component, int index, bool bInit) : base(component, index)
        {
            if (bInit) init();
        }

        public override void init()
        {
            base.init();
            csiEdificio.checkPiani(component);
        }
        public override void setDefault()        {
            base.setDefault();
        }

        public override string objectName() {            return "DiramazioneAntincendio";        }
        public override string objectListName() {            return "Diramazioni antincendio";        }
        public override int csiType() {            return csiComponent.csiType.DiramazioneAntincendio;        }
        /// <summary>
        /// The parent type is Piano, so each branch belongs to a floor.
        /// </summary>
        public override int csiParent() { return csiComponent.csiType.Piano; }

        public override string getTooltip(csiDrawMode mode)
        {
            string msg = "Diramazione " + Nome + "\r\n" + Tipologia + "\r\n" + Origine + "-->" + Recapito + "\r\n" 
                + "L=" + getLunghezza(mode.drawmode).ToString("0.##") + " m";
            // Qo is held in l/s and multiplied by 60 for l/min, e.g. 2.5 l/s shows as 150 l/min.
            msg +="\r\nQ=" + (Qo * 60.0).ToString("0.##") + " l/min V=" + V.ToString("0.##") + " m/s";
            double valJ = Math.Round(DH / getLunghezza(mode.drawmode), 0);
            // This is the DH property, the absolute gap between HEnd and HIni, not the
            // friction-based value from getImpiantoProperty.
            msg += "\r\nDH=" + DH.ToString("0.##") + " mca";
            return msg;
        }

        public override void copyFrom(csiObject csiObj)
        {
            base.copyFrom(csiObj);
            csiDiramazioneAntincendio obj = (csiDiramazioneAntincendio)csiObj;
        }

        /// <summary>
        /// In a floor view the branch is enabled only when that floor's quota_pc is non-zero; any
        /// other view enables it. checkOrigini treats quota_pc == 0 as the floor where aqueduct
        /// manholes become valid origins.
        /// </summary>
        public override bool isEnabledInView(csiObject view)
        {
            if (view.csiType() == csiComponent.csiType.Piano)
                return ((csiPiano)view).quota_pc != 0.0;
            return true;
        }

        /// <summary>
        /// Confluences and internal hydrants may be either end. Risers and aqueduct manholes appear
        /// only as origins.
        /// </summary>
        public override List<int> getTipiOrigine()
        {
            List<int> lista = new List<int>();
            lista.Add(csiComponent.csiType.ColonnaMontanteAntincendio);
            lista.Add(csiComponent.csiType.Confluenza);
            lista.Add(csiComponent.csiType.PozzettoAcquedotto);
            lista.Add(csiComponent.csiType.IdranteAntincendioInterno);
            return lista;
        }

        public override List<int> getTipiRecapito()
        {
            List<int> lista = new List<int>();
            lista.Add(csiComponent.csiType.Confluenza);
            lista.Add(csiComponent.csiType.IdranteAntincendioInterno);
            return lista;
        }

        /// <summary>
        /// An empty list means the branch accepts no internal elements.
        /// </summary>
        public override List<int> getTipoElementiInterni()
        {
            List<int> lista = new List<int>();
            return lista;
        }

        public override csiActionCommand checkActionCommand(csiActionCommand ac)
        {
            if (ac.cmd == (int)commands.INSERT)
            {
                // Only insert mode 0 gets this semicolon-separated column list; other commands and
                // modes pass through unchanged.
                if (ac.mode == 0) ac.columns = "Nome;Tipologia;Lunghezza;Qo;Stile;Tags";
            }
            return ac;
        }

        public override Dictionary<string, csiActionCommand> getCommands()
        {
            Dictionary<string, csiActionCommand> actions = base.getCommands();
            // The base may return null, so this guarantees callers a dictionary even though no
            // branch-specific commands are added.
            if (Object.Equals(actions, null))  actions = new Dictionary<string, csiActionCommand>();
            return actions;
        }

        public override bool ExecuteAction(object sender, int action, int param1, int param2, string param3)
        {
            String key = component.getCommandKey(getCommands(), action);
            return base.ExecuteAction( sender,  action,  param1,  param2,  param3);
        }

        public override void onBeforeGraphCreate(csiNewObjectRequest req)
        {
            if (!Object.Equals(req.ac.csiObj, null))
            {
                // Stile is always forced, but Tipologia is set only when blank, so a type already
                // chosen is kept.
                req.ac.csiObj.setVar("Stile", "DiramazioneAntincendio");
                if (req.ac.csiObj.getVarS("Tipologia").Equals(""))
                    req.ac.csiObj.setVar("Tipologia", "DA-AZ25");
            }            
        }

        /// <summary>
        /// Scans confluences, risers and internal hydrants by 1-based index and keeps the closest
        /// link name. Confluences and hydrants count only on this branch's floor, while risers are
        /// compared whatever their floor. The strict &lt; comparison keeps the first element found
        /// on a tie, so confluences win over risers, and risers over hydrants. With prec 0.5, a
        /// nearest element at 0.3 is returned, and one at 0.7 gives null.
        /// </summary>
        public override string getNearestElemento(int drawmode, int dir, double x, double y, double prec)
        {
            double actDist;
            // The 1e9 start means that with no candidates minDist stays huge, so any normal prec
            // yields null.
            double minDist = 1e9;
            String retLink = null;
            for (int i = 1; i <= component.getDataCount(csiComponent.csiType.Confluenza); i++)
            {
                csiFlowFitting oPt = (csiFlowFitting)component.getObject(csiComponent.csiType.Confluenza, i, false);
                if (oPt.Piano.Equals(Piano))
                {
                    actDist = geometry.calcDist(x, y, oPt.getX(drawmode), oPt.getY(drawmode));
                    if (actDist < minDist)
                    {
                        minDist = actDist;
                        retLink = oPt.getLinkName();
                    }
                }
            }

            for (int i = 1; i <= component.getDataCount(csiComponent.csiType.ColonnaMontanteAntincendio); i++)
            {
                csiColonnaMontanteAntincendio oCol = (csiColonnaMontanteAntincendio)
                    component.getObject(csiComponent.csiType.ColonnaMontanteAntincendio, i, false);
                actDist = geometry.calcDist(x, y, oCol.getX(drawmode), oCol.getY(drawmode));
                if (actDist < minDist)
                {
                    minDist = actDist;
                    retLink = oCol.getLinkName();
                }
            }

            for (int i = 1; i <= component.getDataCount(csiComponent.csiType.IdranteAntincendioInterno); i++)
            {
                csiIdranteAntincendioInterno oIdr = (csiIdranteAntincendioInterno)
                    component.getObject(csiComponent.csiType.IdranteAntincendioInterno, i, false);
                if (oIdr.Piano.Equals(Piano))
                {
                    // Hydrants use their stored X/Y rather than the drawmode-dependent coordinates
                    // used for the other types.
                    actDist = geometry.calcDist(x, y, oIdr.X, oIdr.Y);
                    if (actDist < minDist)
                    {
                        minDist = actDist;
                        retLink = oIdr.getLinkName();
                    }
                }
            }            
            if (minDist <= prec)
                return retLink;
            return null;
        }

        /// <summary>
        /// The list starts with the "(non assegnato)" placeholder and then adds every riser,
        /// confluence and hydrant with no floor filter. This differs from getNearestElemento, which
        /// filters by floor.
        /// </summary>
        public override void checkOrigini()
        {
            csiObject[] objs = null;
            List<string> coll = new List<string>();

            coll.Add("(non assegnato)");
            objs = component.getObjects(csiComponent.csiType.ColonnaMontanteAntincendio);
            if (!Object.Equals(objs, null))
            {
                foreach (csiObject obj in objs)
                    coll.Add(((csiElement)obj).getLinkName());
            }
            objs = component.getObjects(csiComponent.csiType.Confluenza);
            if (!Object.Equals(objs, null))
            {
                foreach (csiObject obj in objs)
                    coll.Add(((csiElement)obj).getLinkName());
            }

            objs = component.getObjects(csiComponent.csiType.IdranteAntincendioInterno);
            if (!Object.Equals(objs, null))
            {
                foreach (csiObject obj in objs)
                    coll.Add(((csiElement)obj).getLinkName());
            }
            //Pozzetti di allaccio solo se necessario
            csiPiano actPiano = (csiPiano)getObjPiano();
            // Manholes are added only when the branch has a floor whose quota_pc is exactly 0;
            // with no floor they are skipped.
            if (actPiano !=null && actPiano.quota_pc == 0)
            {
                objs = component.getObjects(csiComponent.csiType.PozzettoAcquedotto);
                if (!Object.Equals(objs, null))
                {
                    foreach (csiObject obj in objs)
                        coll.Add(((csiElement)obj).getLinkName());
                }
            }
            _ListofOrigini = coll.ToArray();
        }

        /// <summary>
        /// Same pattern as checkOrigini, limited to the two destination types and with no floor
        /// condition.
        /// </summary>
        public override void checkRecapiti()
        {
            csiObject[] objs = null;
            List<string> coll = new List<string>();
            coll.Add("(non assegnato)");
            objs = component.getObjects(csiComponent.csiType.Confluenza);
            if (!Object.Equals(objs, null))
            {
                foreach (csiObject obj in objs)
                    coll.Add(((csiElement)obj).getLinkName());
            }
            objs = component.getObjects(csiComponent.csiType.IdranteAntincendioInterno);
            if (!Object.Equals(objs, null))
            {
                foreach (csiObject obj in objs)
                    coll.Add(((csiElement)obj).getLinkName());
            }
            _ListofRecapiti = coll.ToArray();
        }

        /// <summary>
        /// Only "DH" is handled; any other name returns 0.
        /// </summary>
        public override double getImpiantoProperty(String Name, int dir, ICsiElementoImpianto end)
        {
            double val = 0;
            if (Name.Equals("DH"))
            {
                double Kcw = getTipologia().getParameter("Kcw");
                // A zero Kcw from the pipe type is replaced by 1 before the call.
                if (Kcw == 0) Kcw = 1;
                // Each input is divided by 1000 first. For diametro 25, Kcw 1 and Qo 2 l/s, calcJ
                // receives 0.025, 0.001 and 0.002.
                double J = libf_QBianche.calcJ(diametro / 1000.0, Kcw / 1000.0, Qo / 1000.0);
                // This local DH uses the length from drawmode 0 plus DHLoc. It does not read or
                // update the stored DH property.
                double DH = J * getLunghezza(0) + DHLoc;
                return DH;
            }
            return val;
        }

        /// <summary>
        /// The branch's system is taken as the first ImpiantoAntincendio object.
        /// </summary>
        public override csiObject getImpianto()
        {
            return component.getObject(csiComponent.csiType.ImpiantoAntincendio, 1);
        }
 

        /// <summary>
        /// Zero flow is checked before velocity, so a branch with Qo 0 always reports "Portata
        /// nulla". The velocity limit comes from ImpiantoIdrico.VmaxDir, and a limit of 0 or less
        /// skips the velocity test. With Vmax 2 m/s, V 2.3 fails and V 1.8 passes.
        /// </summary>
        public override csiVerifica getVerifica(int mode)
        {
            csiVerificaIdraulica verifica = new csiVerificaIdraulica();
            double Vmax = csiParser.resolveD(component, "ImpiantoIdrico.VmaxDir");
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
            // The status text is written back as the Verifica variable, as well as being returned.
            setVar("Verifica", verifica.status);
            return verifica;
        }

        /// <summary>
        /// Design flow in l/s. The tooltip shows it scaled to l/min, and getImpiantoProperty passes
        /// it divided by 1000.
        /// </summary>
        [SdM(uSdM.litri_sec, uSdM.litri_sec)]
        [Description("Portata di progetto")]
        [Category("D) Calcolo")]
        [TypeConverter(typeof(selneNorDoubleConverter))]
        public double Qo
        {
            get { return getVarD("Qo"); }
            set { setVar("Qo", value); }
        }

        [SdM(uSdM.mca, uSdM.mca)]
        [Description("Quota piezometrica iniziale")]
        [Category("D) Calcolo")]
        [TypeConverter(typeof(selneNorDoubleConverter))]
        public double HIni
        {
            get { return getVarD("HIni"); }
            set { setVar("HIni", value); }
        }

        [SdM(uSdM.mca, uSdM.mca)]
        [Description("Quota piezometrica finale")]
        [Category("D) Calcolo")]
        [TypeConverter(typeof(selneNorDoubleConverter))]
        public double HEnd
        {
            get { return getVarD("HEnd"); }
            set { setVar("HEnd", value); }
        }

        [SdM(uSdM.mca, uSdM.mca)]
        [Description("Perdita di carico totale nel tratto")]
        [Category("D) Calcolo")]
        [TypeConverter(typeof(selneNorDoubleConverter))]
        public double DH
        {
          // Read-only: the value is derived each time from the two heads. For example, HIni 30 and
          // HEnd 27.5 give 2.5 mca, and the order of the heads does not matter because of
          // Math.Abs. The result is passed through setVarD under the key DH.
          get { return setVarD("DH",Math.Abs(HEnd - HIni)); }
        }

        [SdM(uSdM.m, uSdM.m)]
        [DisplayName("DH localizzate")]
        [Description("Perdite di carico localizzate")]
        [Category("D) Calcolo")]
        [TypeConverter(typeof(selneNorDoubleConverter))]
        public double DHLoc
        {
            get { return getVarD("DHLoc"); }
            set { setVar("DHLoc", value); }
        }
    }
}
