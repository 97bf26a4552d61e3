/*
 * Models a vertical gas riser as a flow segment whose origin is picked from type-284 objects,
 * listed with a "PozzettoGas." prefix. getCheck checks in verify mode that the origin is set and
 * exists, and checks the name in the other modes. addToSchema creates a new riser whose
 * coordinates run through the quota_pc of every type-400 object. updateDiramazioni moves the first
 * point of each type-554 segment whose Origine equals this riser's link name. The plant-element
 * members return fixed values: 0, null or an empty string.
 */
using System;
using System.Collections.Generic;
using System.ComponentModel;

namespace selbeZa
{
    public class csiColonnaMontanteGas : csiFlowSegment
    {
        #region Constructors
        public csiColonnaMontanteGas(csiComponent component) : base(component)
        {
        }

        public csiColonnaMontanteGas(csiComponent component, int index) : base(component, index)
        {
            init();
        }

        public csiColonnaMontanteGas(csiComponent component, int index, bool bInit) : base(component, index)
        {
            // Unlike the other overloads, this one lets the caller skip init.
            if (bInit) init();
        }

        public override void init()
        {
            base.init();
            _ListofOrigini = component.fillStringList(_ListofOrigini, 284, "Nome", true);
            if (!object.Equals(_ListofOrigini, null))
            {
                // Starts at index 1, so the first entry keeps its text. Example: ["x","A","B"]
                // becomes ["x","PozzettoGas.A","PozzettoGas.B"].
                for (int i = 2; i <= _ListofOrigini.Length; i++)
                    _ListofOrigini[i - 1] = "PozzettoGas." + _ListofOrigini[i - 1];
            }
        }

        public override void setDefault()
        {
            base.setDefault();
            // Runs after base.setDefault, so this generated name replaces any name the base set.
            Nome = component.getNextName(csiType(), "");
        }

        public override string objectName()
        {
            return "ColonnaMontanteGas";
        }

        public override string objectListName()
        {
            return "ColonneMontantiGas";
        }

        public override int csiType()
        {
            return 553;
        }

        public override int getIcon(int mode)
        {
            return 1024;
        }

        public override string getLinkName()
        {
            return "MontanteG." + Nome;
        }

        public override string getTooltip(csiDrawMode mode)
        {
            string sTooltip = "Montante " + Nome;
            sTooltip += "\r\n" + Tipologia;
            sTooltip += "\r\nOrigine: " + Origine;
            sTooltip += "\r\nL=" + lunghezza_calc.ToString("0.##") + " m";
            return sTooltip;
        }
        #endregion
        #region Copy / Restore
        public override void copyFrom(csiObject csiObj)
        {
            base.copyFrom(csiObj);
        }
        #endregion
        #region csiCheck
        public override csiCheck getCheck(csiObject.checkMode mode)
        {
            if (mode == csiObject.checkMode.verify)
            {
                // Checks run in order: the placeholder text first, then a lookup by link name that
                // returns null when no type-284 object matches.
                if (Origine.Equals("(non assegnato)")) return csiCheck.getFalse("Origine non assegnata");
                else
                {
                    csiPozzettoGas po = getOrigine();
                    if (po == null) return csiCheck.getFalse("Origine '" + Origine + "' inesistente!");
                    else
                        return csiCheck.getTrue();
                }
            }
            else if (mode == csiObject.checkMode.insert)
            {
                // The duplicate check runs before the empty check, so an empty name that is
                // already in use reports "Nome già utilizzato".
                if (component.getDataCount(csiType(), "Nome", Nome) > 0) return csiCheck.getFalse("Nome già utilizzato");
                else
                if (Nome.Equals("")) return csiCheck.getFalse("Nome non assegnato");
                else
                    return csiCheck.getTrue();
            }
            else if (Nome.Equals("")) return csiCheck.getFalse("Nome non assegnato");
            return csiCheck.getTrue();
        }
        #endregion
        #region Visibilita'

        public override bool isInPiano(csiPiano piano)
        {
            // piano must not be null; a riser belongs to a floor only when its Piano equals that
            // floor's "Nome" variable exactly.
            return piano.getVarS("Nome").Equals(Piano);
        }

        public override bool IsVertical()
        {
            return true;
        }

        #endregion Visibilita
        #region Categorie
        public override string[] getHideProperties()
        {
            // Copies the base list, then also hides Recapito and Tipo, since a riser has only an
            // origin.
            List<string> al = new List<string>(base.getHideProperties());
            al.AddRange(new string[] { "Recapito", "Tipo" });
            return al.ToArray();
        }
        #endregion Categorie
        #region Comandi
        public override csiActionCommand checkActionCommand(csiActionCommand ac)
        {
            if (ac.cmd == (int)commandResult.select)
            {
                if (ac.mode == 0) ac.columns = "Nome;Tipologia;Origine";
            }
            return ac;
        }
        public override Dictionary<string, csiActionCommand> getCommands()
        {
            Dictionary<string, csiActionCommand> cmds = base.getCommands();
            // Callers always get a dictionary, even when the base returns null.
            if (object.Equals(cmds, null)) cmds = new Dictionary<string, csiActionCommand>();
            return cmds;
        }
        public override bool ExecuteAction(object sender, int action, int param1, int param2, string param3)
        {
            string key = component.getCommandKey(getCommands(), action);
            // Every action is passed to base.ExecuteAction.
            return base.ExecuteAction(sender, action, param1, param2, param3);
        }
        #endregion
        #region ICsiElementoImpianto
        public double getImpiantoProperty(string Name, int dir, ICsiElementoImpianto end)
        {
            double val = 0;
            return val;
        }
        public virtual ICsiElementoImpianto getImpiantoNext()
        {
            return null;
        }
        public virtual ICsiElementoImpianto getImpiantoPrevious()
        {
            return null;
        }
        public csiImpianto getImpianto()
        {
            // Returns the object of type 811 at index 1, cast to csiImpianto.
            return (csiImpianto)component.getObject(811, 1);
        }
        public string getNomePiano()
        {
            return "";
        }
        public double getImpiantoProperty(string Name)
        {
            double val = 0;
            return val;
        }

        public point3D getImpiantoPoint()
        {
            return getBasePoint();
        }
        public static csiColonnaMontanteGas addToSchema(csiComponent component, string Nome)
        {
            csiColonnaMontanteGas co = (csiColonnaMontanteGas)
                                component.getObject(553, 0);
            co.createDataRow();
            co.setDefault();
            if (!Nome.Equals(""))
                co.Nome = Nome;
            // All points share x = pos * 10, so each riser is offset horizontally by the number of
            // 553 rows.
            int pos = component.getDataCount(553);
            csiObject[] oColl = component.getObjects(400);
            // Returns null when there are no type-400 objects, before addNewObject is called.
            if (oColl == null || oColl.Length == 0) return null;
            List<point3D> l = new List<point3D>();
            // Points go from the last object's quota_pc plus 1, through each quota_pc in
            // collection order, to the first object's quota_pc minus 1. Example: pos 2 and quotas
            // [0,3,6] give (20,7),(20,0),(20,3),(20,6),(20,-1).
            l.Add(new point3D(pos * 10, oColl[oColl.Length - 1].getVarD("quota_pc") + 1));
            for (int i = 1; i <= oColl.Length; i++)
            {
                double q = oColl[i - 1].getVarD("quota_pc");
                l.Add(new point3D(pos * 10, q));
            }
            l.Add(new point3D(pos * 10, oColl[0].getVarD("quota_pc") - 1));
            co.saveCoords(4, l.ToArray());
            co.Tipologia = "AZ50";
            component.addNewObject(co);
            return co;
        }
        #endregion

        public csiPozzettoGas getOrigine()
        {
            return (csiPozzettoGas)component.getElementoByLinkName(new int[] { 284 }, Origine);
        }

        public bool updateDiramazioni(csiDrawMode mode)
        {
            point3D coOut = null;
            point3D coInp = null;
            int type = 554;
            bool changed = false;
            // Indexes are 1-based and include getDataCount(type).
            for (int i = 1; i <= component.getDataCount(type); i++)
            {
                bool isChange = false;
                csiFlowSegment fs = (csiFlowSegment)component.getObject(type, i, false);
                fs.loadCoords(mode.drawmode);
                // Only segments whose Origine equals "MontanteG." + Nome are moved, and only if
                // they have coordinates for this drawmode.
                if (fs.Origine.Equals(getLinkName()))
                {
                    if (!object.Equals(fs.coords, null))
                    {
                        csiRifInfo rif = fs.getRif(this);
                        // The new start is this riser's position minus the offset from getRif.
                        // Example: riser at (100,50) and rif (10,0) give (90,50). The old last
                        // point is kept as the end.
                        coOut = new point3D((getX(mode.drawmode) - rif.x), (getY(mode.drawmode) - rif.y));
                        coInp = new point3D(fs.coords[fs.coords.Length - 1].x, fs.coords[fs.coords.Length - 1].y);
                        isChange = true;
                    }
                }
                if (isChange)
                {
                    // Any middle points are dropped; expandVertex then runs on the two-point
                    // segment before it is redrawn.
                    fs.coords = new point3D[2];
                    fs.coords[0] = coOut;
                    fs.coords[1] = coInp;
                    fs.saveCoords(mode.drawmode, fs.coords);
                    csiRappresentazioneMultiLinea.expandVertex(fs);
                    fs.redraw(mode);
                    changed = true;
                }
            }
            // True when at least one segment was moved.
            return changed;
        }

        public override void OnChangeBasePoint(csiDrawMode mode, point3D fromPt, point3D toPt)
        {
            // The segments of type 549 are updated by updateEstremi; only a true result marks this
            // riser for redraw.
            if (csiFlowSegment.updateEstremi(component, mode, 549, this, fromPt, toPt))
                UpdateDraw = true;
        }
        public override csiVerifica getVerifica(int mode)
        {
            csiVerificaIdraulica v = new csiVerificaIdraulica();
            // The status is stored in "Verifica" before the object is returned.
            setVar("Verifica", v.status);
            return v;
        }
       public double calcQi(double quota_pc)
        {
            // Returns 0 for any quota_pc.
            double val = 0;
            return val;
        }
        [SdM(uSdM.m, uSdM.m)]
        [DisplayName("Lunghezza equivalente")]
        [Description("Lunghezza equivalente dei pezzi speciali")]
        [Category("D) Calcolo")]
        [TypeConverter(typeof(selneNorDoubleConverter))]
        public double Leq { get => getVarD("Leq"); set => setVar("Leq", value); }

        [SdM(uSdM.mc_h, uSdM.mc_h)]
        [Description("Portata volumica")]
        [Category("D) Calcolo")]
        [TypeConverter(typeof(selneNorDoubleConverter))]
        public double Qv { get => getVarD("Qv"); set => setVar("Qv", value); }
    }
}
