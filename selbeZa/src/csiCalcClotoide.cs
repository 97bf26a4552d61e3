/*
 * Computes the values of a clothoid from its parameter A and radius R through the Clotoide class,
 * stores them as read-only results, and can list eleven points along it as a table. recalc fills
 * the results, and createData builds the point table for the "Tabella" command. The "Disegna"
 * branch copies A, R and the placement inputs Xo, Yo and alfa to the path element with ID "1",
 * then opens the CAD view. Xo, Yo and alfa are used only there; neither recalc nor createData
 * reads them.
 */
using System;
using System.Collections.Generic;
using System.ComponentModel;

namespace selbeZa
{
    public class csiCalcClotoide : csiCalcObject
    {
        /// <summary>
        /// Does not call init; the index constructor does.
        /// </summary>
        public csiCalcClotoide(csiComponent component) : base(component, 0)
        {
        }

        public csiCalcClotoide(csiComponent component, int index) : base(component, index)
        {
            init();
        }

        public override void setDefault()
        {
            base.setDefault();
        }

        public override void init()
        {
            base.init();
        }

        public override string objectName()
        {
            return "CalcClotoide";
        }

        public override int csiType()
        {
            return 3296;
        }

        public override int getIcon(int mode)
        {
            return 1138;
        }


        private const string catGenerale = "B) Generale";
        private const string catRisultati = "C) Risultati";
        /// <summary>
        /// A and R drive the whole calculation; if either is 0, recalc clears the results instead
        /// of computing them.
        /// </summary>
        [Category(catGenerale), DisplayName("Parametro A"), Description("Parametro A")]
        public double A
        {
            get
            {
                return getVarD("A");
            }
            set
            {
                setVar("A", value);
            }
        }
        [SdM(uSdM.m, uSdM.m), Category(catGenerale), DisplayName("Raggio"), Description("Raggio")]
        public double R
        {
            get
            {
                return getVarD("R");
            }
            set
            {
                setVar("R", value);
            }
        }
        [SdM(uSdM.m, uSdM.m), Category(catGenerale), DisplayName("Xo"), Description("Origine x della clotoide")]
        public double Xo
        {
            get
            {
                return getVarD("Xo");
            }
            set
            {
                setVar("Xo", value);
            }
        }
        [SdM(uSdM.m, uSdM.m), Category(catGenerale), DisplayName("Yo"), Description("Origine y della clotoide")]
        public double Yo
        {
            get
            {
                return getVarD("Yo");
            }
            set
            {
                setVar("Yo", value);
            }
        }
        [SdM(uSdM.grado_c, uSdM.grado_c), Category(catGenerale), DisplayName("Angolo"), Description("Angolo di inclinazione della clotoide rispetto al SR XY")]
        public double alfa
        {
            get
            {
                return getVarD("alfa");
            }
            set
            {
                setVar("alfa", value);
            }
        }
        /// <summary>
        /// The properties from L down to Ic have no setter: only recalc and initData write them.
        /// </summary>
        [SdM(uSdM.m, uSdM.m), TypeConverter(typeof(selneNorDoubleConverter)), Category(catRisultati), DisplayName("Lunghezza"), Description("Lunghezza")]
        public double L
        {
            get
            {
                return getVarD("L");
            }
        }
        [SdM(uSdM.grado_c, uSdM.grado_c), TypeConverter(typeof(selneNorDoubleConverter)), Category(catRisultati), DisplayName("Angolo"), Description("Angolo")]
        public double tau
        {
            get
            {
                return getVarD("tau");
            }
        }
        [SdM(uSdM.m, uSdM.m), TypeConverter(typeof(selneNorDoubleConverter)), Decimal(4), Category(catRisultati), DisplayName("Xf"), Description("X finale")]
        public double Xf
        {
            get
            {
                return getVarD("Xf");
            }
        }
        [SdM(uSdM.m, uSdM.m), TypeConverter(typeof(selneNorDoubleConverter)), Decimal(4), Category(catRisultati), DisplayName("Yf"), Description("Y finale")]
        public double Yf
        {
            get
            {
                return getVarD("Yf");
            }
        }
        [SdM(uSdM.m, uSdM.m), TypeConverter(typeof(selneNorDoubleConverter)), Decimal(4), Category(catRisultati), DisplayName("Xm"), Description("X centro")]
        public double Xm
        {
            get
            {
                return getVarD("Xm");
            }
        }
        [SdM(uSdM.m, uSdM.m), TypeConverter(typeof(selneNorDoubleConverter)), Decimal(4), Category(catRisultati), DisplayName("Ym"), Description("Y centro")]
        public double Ym
        {
            get
            {
                return getVarD("Ym");
            }
        }
        [SdM(uSdM.m, uSdM.m), TypeConverter(typeof(selneNorDoubleConverter)), Decimal(4), Category(catRisultati), DisplayName("DR"), Description("DR")]
        public double DR
        {
            get
            {
                return getVarD("DR");
            }
        }
        [SdM(uSdM.m, uSdM.m), TypeConverter(typeof(selneNorDoubleConverter)), Decimal(4), Category(catRisultati), DisplayName("Tk"), Description("Tk")]
        public double Tk
        {
            get
            {
                return getVarD("Tk");
            }
        }
        [SdM(uSdM.m, uSdM.m), TypeConverter(typeof(selneNorDoubleConverter)), Decimal(4), Category(catRisultati), DisplayName("Tl"), Description("Tl")]
        public double Tl
        {
            get
            {
                return getVarD("Tl");
            }
        }
        [SdM(uSdM.m, uSdM.m), TypeConverter(typeof(selneNorDoubleConverter)), Decimal(4), Category(catRisultati), DisplayName("Sigma"), Description("Sigma")]
        public double Sigma
        {
            get
            {
                return getVarD("Sigma");
            }
        }
        [SdM(uSdM.m, uSdM.m), TypeConverter(typeof(selneNorDoubleConverter)), Decimal(4), Category(catRisultati), DisplayName("Ic"), Description("Ic")]
        public double Ic
        {
            get
            {
                return getVarD("Ic");
            }
        }

        /// <summary>
        /// Always adds "Tabella dati", numbered after the base commands and tagged with this
        /// object's ID; it shows in the data edit view but not in the tree view. The title is the
        /// dictionary key, so a base command with the same title would make Dictionary.Add throw.
        /// </summary>
        public override Dictionary<string, csiActionCommand> getCommands()
        {
            Dictionary<string, csiActionCommand> dict = base.getCommands();
            if (object.Equals(dict, null)) dict = new Dictionary<string, csiActionCommand>();
            csiActionCommand cmd = new csiActionCommand(this.component, this);
            cmd.cmd = dict.Count + 1;
            cmd.bDataEditView = true;
            cmd.bSend2obj = true;
            cmd.ot_type = csiType();
            cmd.objID = ID;
            cmd.icon = 345;
            cmd.title = "Tabella dati";
            cmd.bDataTreeView = false;
            dict.Add(cmd.title, cmd);
            return dict;
        }

        public override bool ExecuteAction(object sender, int action, int param1, int param2, string param3)
        {
            string key = component.getCommandKey(getCommands(), action);

            // Keys are matched by prefix, so any command whose key begins with "Tabella" opens the
            // table and any beginning with "Disegna" draws.
            if (key.StartsWith("Tabella"))
            {
                System.Data.DataTable clothoideTable = createData();
                csiActionCommand.ShowDataSheet(this.component, this, "Dati clotoide",clothoideTable, null);
                return true;
            }
            else if (key.StartsWith("Disegna"))
            {
                // Drawing creates no element: it reuses the path element whose ID is "1". When
                // none exists, nothing is drawn, but the action still counts as handled. The
                // element becomes a clothoid with this object's radius, parameter and placement,
                // and ShowCAD then opens that element type.
                csiElementoTracciato elem = (csiElementoTracciato)component.getObject(csiObjectType.ElementoTracciato, "ID", "1");
                if (elem != null)
                {
                    elem.Tipo = "Clotoide";
                    elem.Raggio = R;
                    elem.A = A;
                    elem.setVar("xC", Xo);
                    elem.setVar("yC", Yo);
                    elem.setVar("alfaC", alfa);

                    csiActionCommand.ShowCAD(component, this, csiObjectType.ElementoTracciato, 1, 0);
                }
                return true;
            }          
            return base.ExecuteAction(sender, action, param1, param2, param3);
        }

        /// <summary>
        /// Resets every result to 0, so a failed recalc leaves no values from an earlier valid
        /// input.
        /// </summary>
        private void initData()
        {
            setVar("L", 0);
            setVar("tau", 0);
            setVar("Xf", 0);
            setVar("Yf", 0);
            setVar("Xm", 0);
            setVar("Ym", 0);
            setVar("DR", 0);
            setVar("Tk", 0);
            setVar("Tl", 0);
            setVar("Sigma", 0);
            setVar("Ic", 0);
        }

        /// <summary>
        /// Samples the clothoid at eleven evenly spaced values from 0 to its tau: the step is tau
        /// divided by nPoint (10), and row i uses (i - 1) times that step. Example: tau 0.5 gives
        /// rows at 0, 0.05, 0.10 and so on up to 0.50. Values are stored as text through
        /// ExtConvert.ToString. One string array is reused for every row, because Rows.Add copies
        /// the values into the new row.
        /// </summary>
        public System.Data.DataTable createData()
        {
            System.Data.DataTable dt = new System.Data.DataTable();
            dt.TableName = "Clotoide";
            dt.Columns.Clear();
            dt.Columns.Add(new System.Data.DataColumn("X"));
            dt.Columns.Add(new System.Data.DataColumn("Y"));
            dt.Columns.Add(new System.Data.DataColumn("DR"));
            dt.Columns.Add(new System.Data.DataColumn("Tk"));
            int nPoint = 10;
            Clotoide c = new Clotoide(A, R);
            double L = c.getL();
            double ddx = c.getTau() / nPoint;
            string[] data = new string[4];
            dt.Clear();
            for (var i = 1; i <= (nPoint + 1); i++)
            {
                double x = (i - 1) * ddx;
                c.calc(x, nPoint, false);
                data[0] = ExtConvert.ToString(c.P.x);
                data[1] = ExtConvert.ToString(c.P.y);
                data[2] = ExtConvert.ToString(c.DR);
                data[3] = ExtConvert.ToString(c.Tk);
                dt.Rows.Add(data);
            }

            return dt;
        }

        public override bool recalc(string name)
        {
            if (name.Equals("@create")) return true;
            if (A == 0 || R == 0)
            {
                initData();
                return false;
            }

            int nPoint = 10;
            Clotoide c = new Clotoide(A, R);
            double L = c.getL();
            double tau = c.getTau();
            // calc must run before P, M and the other values are read; L and tau are taken from
            // the object before this call.
            c.calc(nPoint);
            setVar("L", L);
            setVar("tau", tau);
            setVar("Xf", c.P.x);
            setVar("Yf", c.P.y);
            setVar("Xm", c.M.x);
            setVar("Ym", c.M.y);
            setVar("DR", c.DR);
            setVar("Tk", c.Tk);
            setVar("Tl", c.Tl);
            setVar("Sigma", c.Sigma);
            setVar("Ic", c.Ic);
            return true;
        }
    }
}
