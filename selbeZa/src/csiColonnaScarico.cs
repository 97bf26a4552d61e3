/*
 * Models a vertical discharge column as a flow segment. Discharge branches attach to it by naming
 * it in their Recapito, and it delivers into a manhole picked from the list that init builds. In
 * verify mode getCheck needs at least one attached branch and a DN from 60 to 200, while
 * getVerifica compares the stored design flow Qo with the capacity calcQmax derives from DN and
 * two plant-wide settings. The static addToSchema overloads either create a new column running
 * through every floor or flatten an existing column's 3D points; both save the result under draw
 * mode 4.
 */
using System;
using System.Collections.Generic;
using System.ComponentModel;
using System.Linq;
using System;

namespace selbeZa
{
    public class csiColonnaScarico : csiFlowSegment
    {
        public csiColonnaScarico(csiComponent component)
            : base(component)
        {
        }

        public csiColonnaScarico(csiComponent component, int index)
            : base(component, index)
        {
            init();
        }

        public csiColonnaScarico(csiComponent component, int index, bool bInit)
            : base(component, index)
        {
            if (bInit) init();
        }

        #region NonProtected Functions
        /// <summary>
        /// Recapito choices come from manhole names. Entries from index 1 on get the PozzettoFogna.
        /// prefix and entry 0 is kept as returned, so {A, B, C} becomes {A, PozzettoFogna.B,
        /// PozzettoFogna.C}.
        /// </summary>
        public override void init()
        {
            base.init();
            _ListofRecapiti = component.fillStringList(_ListofRecapiti, csiPozzettoFogna.__OT_POZZETTO_FOGNA, "Nome", true);
            // With no list returned, the only choice is the unassigned marker, which is the same
            // text setDefault writes into Recapito.
            if (_ListofRecapiti != null)
                for (int i = 2; i <= _ListofRecapiti.Length; i++)
                _ListofRecapiti[i - 1] = "PozzettoFogna." + _ListofRecapiti[i - 1];
            else
                _ListofRecapiti = new string[] { "(non assegnato)" };

        }
        public override void setDefault()
        {
            base.setDefault();
            Recapito = "(non assegnato)";
            Nome = component.getNextName(csiType(), "");
        }
        public override string objectName()
        {
            return "ColonnaScarico";
        }
        public override string objectListName()
        {
            return "ColonnaScarico";
        }
        public override int csiType()
        {
            return __OT_COLONNA_SCARICO;
        }
        public override int getIcon(int mode)
        {
            return __IT_COLONNASCARICO;
        }
        /// <summary>
        /// getNumScarichi builds this same string from objectName() and Nome, so a branch counts
        /// toward the column only while its Recapito equals it. After a rename, branches still
        /// holding the old text are no longer counted.
        /// </summary>
        public override string getLinkName()
        {
            return "ColonnaScarico." + Nome;
        }
        public override string getTooltip(csiDrawMode mode)
        {
            string s;
            s = objectName() + " " + Nome + "\r\n" + Tipologia +
         "\r\n->" + Recapito + "\r\nQo=" + Qo.ToString("0.##") + "/Qmax=" + Qmax.ToString("0.##") + " l/s";
            return s;
        }
        public override void copyFrom(csiObject csiObj)
        {
            base.copyFrom(csiObj);
        }
        /// <summary>
        /// Verify mode tests only the branch count and the DN range, with both bounds allowed, and
        /// returns before any name test. The duplicate-name test runs only on insert, and the
        /// empty-name test runs in the remaining modes.
        /// </summary>
        public override csiCheck getCheck(csiObject.checkMode mode)
        {
            if (mode == checkMode.verify)
            {
                if (getNumScarichi() == 0)
                    return csiCheck.getFalse("Non ci sono scarichi");
                else  if (DN < 60)
                    return csiCheck.getFalse("Diametro inferiore al minimo: "+DN.ToString()+"<60");
                else if (DN > 200)
                    return csiCheck.getFalse("Diametro superiore al massimo: " + DN.ToString() + ">200");

                return csiCheck.getTrue();

            }
            else if (mode == checkMode.insert && component.getDataCount(csiType(), "Nome", Nome) > 0)
                return csiCheck.getFalse("Nome già utilizzato");
            else if (Nome.Equals(""))
                return csiCheck.getFalse("Nome non assegnato");

            return csiCheck.getTrue();
        }
        public override bool isInPiano(csiPiano piano)
        {
            return true;
        }
        public override bool IsVertical()
        {
            return true;
        }
        public override string[] getHideProperties()
        {
            List<string> s = new List<string>(base.getHideProperties());
            s.Add("Origine");
            return s.ToArray();
        }
        #endregion
        #region Protected Functions
        private int getNumScarichi()
        {
            return component.getDataCount(__OT_DIRAMAZIONE_SCARICO, "Recapito", objectName() + "." + Nome);
        }

        int getBraga()
        {
            int braga = 0;
            // Gives 1 only for the exact text braga ad angolo and 0 for anything else. calcQmax
            // takes it together with the ventilation flag, where only the exact text secondaria
            // gives 1.
            if (csiParser.resolve(component, "ImpiantoScaricoAcqueReflue.RaccordoColonne").Equals("braga ad angolo")) braga = 1;
            return braga;
        }

        int getVentilazione()
        {
            int vent = 0;
            if (csiParser.resolve(component, "ImpiantoScaricoAcqueReflue.VentilazioneColonne").Equals("secondaria")) vent = 1;
            return vent;
        }
        #endregion

        /// <summary>
        /// Creates a row, applies setDefault, overrides the name when Nome is not empty and
        /// registers the column. With no floors it returns null before addNewObject, so nothing is
        /// registered.
        /// </summary>
        public static csiColonnaScarico addToSchema(csiComponent component, string Nome)
        {
            csiColonnaScarico obj = (csiColonnaScarico)component.getObject(__OT_COLONNA_SCARICO, 0);
            obj.createDataRow();
            obj.setDefault();
            if (!Nome.Equals(""))
                obj.Nome = Nome;
            // Counted before the new column is added and used as the x step, so with two columns
            // already present the new one sits at x = 20.
            int i = component.getDataCount(__OT_COLONNA_SCARICO);
            csiObject[] vObj = component.getObjects(csiEdificio.__OT_PIANO);
            if (vObj == null || vObj.Length == 0)
                return null;

            // Points run from 1 above the last floor in list order, through each floor's quota
            // while walking the list backwards, to 1 below the first floor. Quotas 0, 300, 600
            // with i = 2 give (20, 601), (20, 600), (20, 300), (20, 0), (20, -1).
            List<point3D> coords = new List<point3D>();
            coords.Add(new point3D(i * 10, vObj[vObj.Length - 1].getVarD(csiObject.__PROP_QUOTAPC) + 1));
            for (int j = vObj.Length; j >= 1; j--)
            {
                double q = vObj[j - 1].getVarD(csiObject.__PROP_QUOTAPC);
                coords.Add(new point3D(i * 10, q));
            }
            coords.Add(new point3D(i * 10, vObj[0].getVarD(csiObject.__PROP_QUOTAPC) - 1));
            obj.saveCoords(4, coords.ToArray());
            obj.Tipologia = "PE110";
            component.addNewObject(obj);
            return obj;
        }
        /// <summary>
        /// Turns the mode 0 points of an existing column into mode 4 points in place. x becomes the
        /// plan distance from the origin, y becomes the height and z becomes zero, so (3, 4, 250)
        /// becomes (5, 250, 0). Fewer than two points returns null without saving.
        /// </summary>
        public static csiColonnaScarico addToSchema(csiComponent component, csiColonnaScarico col)
        {
            col.coords = col.loadCoords(0);

            if (col.coords == null || col.coords.Length < 2) return null;
            foreach (point3D p in col.coords)
            {
                double t;
                t = Math.Sqrt(p.x * p.x + p.y * p.y);
                p.x = t;
                p.y = p.z;
                p.z = 0;
            }
            col.saveCoords(4, col.coords);
            return (col);
        }
        public double getImpiantoProperty(string Name, int dir, ICsiElementoImpianto end)
        {
            double r = 0;
            return r;
        }
        public virtual double getImpiantoProperty(string Name)
        {
            double r = 0;
            return r;
        }
        public virtual ICsiElementoImpianto getImpiantoNext()
        {
            return null;
        }
        public virtual ICsiElementoImpianto getImpiantoPrevious()
        {
            return null;
        }
        public point3D getImpiantoPoint()
        {
            return getBasePoint();
        }
        /// <summary>
        /// updateEstremi moves the ends of attached discharge branches from fromPt to toPt. A
        /// redraw is forced only when it reports a change.
        /// </summary>
        public override void OnChangeBasePoint(csiDrawMode mode, point3D fromPt, point3D toPt)
        {
            if (updateEstremi(component, mode, __OT_DIRAMAZIONE_SCARICO, this, fromPt, toPt))
                UpdateDraw = true;
        }

        public override csiActionCommand checkActionCommand(csiActionCommand ac)
        {
            if (ac.cmd == csiActions.__INSERT)
            {
                if (ac.mode == csiActions.MODE_TABLE)
                    ac.columns = "Nome;Tipologia;Recapito;Stile";
            }
            return ac;
        }

        public override Dictionary<String, csiActionCommand> getCommands()
        {
            Dictionary<String, csiActionCommand> cmds = base.getCommands();
            csiActionCommand cmd = null;

            return cmds;
        }

        /// <summary>
        /// Stores the recomputed capacity and the status text. Equal flows pass, while Qo 2.5
        /// against Qmax 2.0 gives Portata di progetto maggiore della portata Max: 2.50&gt;2.00.
        /// </summary>
        public override csiVerifica getVerifica(int mode)
        {
            csiVerificaIdraulica vl = new csiVerificaIdraulica();
            vl.Qp = Qo;
            vl.Qmax = calcQmax();
            setVar("Qmax", vl.Qmax);
            vl.bResult = vl.Qp <= vl.Qmax;
            if (vl.bResult)
                vl.status = "Verifica soddisfatta";
            else
                vl.status = "Portata di progetto maggiore della portata Max: " + vl.Qp.ToString("0.00") + ">" + vl.Qmax.ToString("0.00");
            setVar("Verifica", vl.status);
            return vl;
        }

        public double calcQmax()
        {
            // Capacity depends only on DN and the two 0/1 flags, so changing either plant setting
            // changes the result for every column.
            double Qmax = libf_QNere.calcQmaxColonnaScarico(DN, getBraga(),getVentilazione());
            return Qmax;

        }
        #region Propietà Calcolate
        [SdM(uSdM.litri_sec, uSdM.litri_sec)]
        [Description("Capacità idraulica richiesta")]
        [Category("D) Calcolo")]
        [TypeConverter(typeof(selneNorDoubleConverter))]
        public double Qo { get { return getVarD("Qo"); } set { setVar("Qo", value); } }

        /// <summary>
        /// Read-only. Each read, including the tooltip's, calls calcQmax again and returns what
        /// setVarD gives back for that value.
        /// </summary>
        [SdM(uSdM.litri_sec, uSdM.litri_sec)]
        [Description("Capacità idraulica massima")]
        [Category("D) Calcolo")]
        [TypeConverter(typeof(selneNorDoubleConverter))]
        public double Qmax { get { return setVarD("Qmax",calcQmax()); } }

#endregion

    }
}
