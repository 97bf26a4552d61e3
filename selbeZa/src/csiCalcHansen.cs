/*
 * Extends the intersection calculation with a second unknown point Q. From the known points A and
 * B and four angle readings taken at stations P and Q, recalc asks Topo.calcHansen for P and Q and
 * stores their coordinates. Every value lives in the base object's named-variable store, so
 * properties, init, recalc and Draw share state only through those keys. init can prefill A, B, P
 * and Q from the current selection, and the Disegna action writes the stored coordinates back into
 * the component's points and redraws them.
 */
using System;
using System.Collections.Generic;
using System.Linq;
using System.ComponentModel;

namespace selbeZa
{
    public class csiCalcHansen : csiCalcIntersezione
    {
        /// <summary>
        /// Goes through the base constructor with index 0, which calls init; because init is
        /// virtual, that call already lands in the override below, so even this constructor reads
        /// the selection.
        /// </summary>
        public csiCalcHansen(csiComponent component) : base(component, 0)
        {
        }

        public csiCalcHansen(csiComponent component, int index) : base(component, index)
        {
            // The base constructor has already run init through virtual dispatch, so this call
            // runs it a second time on the same selection, with the same result.
            init();
        }

        public override void setDefault()
        {
            base.setDefault();
        }

        public override void init()
        {
            // The base version fills A, B and P from the first three selected points; the code
            // after it rereads those same slots and adds the fourth one for Q.
            base.init();
            // recuperare eventuali punti di topologia nel caso ci sia una selezione
            if (!object.Equals(component.getAssociateCADView(this.csiType()), null))
            {
                // Nothing is read when no point is selected, so A, B, P and Q keep their stored
                // values.
                int nSel = component.getCountSelection("c$");
                if (nSel > 0)
                {
                    // The array is requested filtered by the topographic point type, yet each slot
                    // is still type-checked before its Nome, X and Y are copied.
                    csiObject[] obj = component.getSelectionObjects("c$", csiPuntoTopografico.CSI_TYPE);
                    if (!object.Equals(obj, null))
                    {
                        if (obj.Length > 0 && obj[0].csiType() == csiPuntoTopografico.CSI_TYPE)
                        {
                            NomeA = obj[0].getVarS("Nome");
                            EstA = obj[0].getVarD("X");
                            NordA = obj[0].getVarD("Y");
                        }
                        if (obj.Length > 1 && obj[1].csiType() == csiPuntoTopografico.CSI_TYPE)
                        {
                            NomeB = obj[1].getVarS("Nome");
                            EstB = obj[1].getVarD("X");
                            NordB = obj[1].getVarD("Y");
                        }
                        if (obj.Length > 2 && obj[2].csiType() == csiPuntoTopografico.CSI_TYPE)
                        {
                            NomeP = obj[2].getVarS("Nome");
                            EstP = obj[2].getVarD("X");
                            NordP = obj[2].getVarD("Y");
                        }
                        // The fourth selected point becomes Q, so selection order decides the
                        // roles: four selected points fill all four, while two fill only A and B.
                        if (obj.Length > 3 && obj[3].csiType() == csiPuntoTopografico.CSI_TYPE)
                        {
                            NomeQ = obj[3].getVarS("Nome");
                            EstQ = obj[3].getVarD("X");
                            NordQ = obj[3].getVarD("Y");
                        }
                    }
                    
                }
                
            }
        }

        public override string objectName()
        {
            return "CalcHansen";
        }

        public override int csiType()
        {
            return 3301;
        }

        public override int getIcon(int mode)
        {
            return 1161;
        }

        public override bool recalc(string name)
        {
            // The "@create" pass returns before any computation, so a newly created object keeps P
            // and Q as init set them.
            if (name.Equals("@create")) return true;
            tPoint PA = new tPoint(EstA, NordA);
            tPoint PB = new tPoint(EstB, NordB);

            // Each stored reading is wrapped in a tAngle, and A and B are passed as east/north
            // points; the result is read with P first and Q second.
            tPoint[] calcP = Topo.calcHansen(PA, PB, new tAngle(alfa1), new tAngle(alfa2), new tAngle(beta1), new tAngle(beta2));
            // With no result or fewer than two points the method reports failure and leaves the
            // stored P and Q untouched.
            if (object.Equals(calcP, null) || calcP.Length < 2)
                return false;
            EstP = calcP[0].E();
            NordP = calcP[0].N();
            EstQ = calcP[1].E();
            NordQ = calcP[1].N();
            return true;
        }

        private const string catPuntoA = "B) Punto A";
        
        private const string catLetture = "E) Letture";
        /// <summary>
        /// The four readings are stored without any range check, in the uSdM.grado_c unit, and in
        /// this class only recalc reads them.
        /// </summary>
        [SdM(uSdM.grado_c, uSdM.grado_c), Category(catLetture), DisplayName("alfa1"), Description("Stazione in P e lettura dell'angolo alfa1: APQ")]
        public double alfa1
        {
            get
            {
                return getVarD("alfa1");
            }
            set
            {
                setVar("alfa1", value);
            }
        }
        [SdM(uSdM.grado_c, uSdM.grado_c), Category(catLetture), DisplayName("alfa2"), Description("Stazione in P e lettura dell'angolo alfa2: BPQ")]
        public double alfa2
        {
            get
            {
                return getVarD("alfa2");
            }
            set
            {
                setVar("alfa2", value);
            }
        }
        [SdM(uSdM.grado_c, uSdM.grado_c), Category(catLetture), DisplayName("beta1"), Description("Stazione in Q e lettura dell'angolo beta1: PQA")]
        public double beta1
        {
            get
            {
                return getVarD("beta1");
            }
            set
            {
                setVar("beta1", value);
            }
        }
        [SdM(uSdM.grado_c, uSdM.grado_c), Category(catLetture), DisplayName("beta2"), Description("Stazione in Q e lettura dell'angolo beta2: PQB")]
        public double beta2
        {
            get
            {
                return getVarD("beta2");
            }
            set
            {
                setVar("beta2", value);
            }
        }
        private const string catPuntoB = "C) Punto B";
        private const string catPuntoP = "F) Punto P";
        private const string catPuntoQ = "G) Punto Q";
        /// <summary>
        /// Q's name is the key Draw uses to find or create the matching point in the component, as
        /// with NomeA, NomeB and NomeP.
        /// </summary>
        [DisplayName("Nome"), Description("Nome del punto Q"), Category(catPuntoQ)]
        public string NomeQ
        {
            get
            {
                return getVarS("NomeQ");
            }
            set
            {
                setVar("NomeQ", value);
            }
        }
        /// <summary>
        /// Q's coordinates are written by init and recalc and are shown with four decimals.
        /// </summary>
        [SdM(uSdM.m, uSdM.m), TypeConverter(typeof(selneNorDoubleConverter)), Decimal(4), DisplayName("Est/X"), Description("Coordinata Est/X del punto Q"), Category(catPuntoQ)]
        public double EstQ
        {
            get
            {
                return getVarD("EstQ");
            }
            set
            {
                setVar("EstQ", value);
            }
        }
        [SdM(uSdM.m, uSdM.m), TypeConverter(typeof(selneNorDoubleConverter)), Decimal(4), DisplayName("Nord/Y"), Description("Coordinata Nord/Y del punto Q"), Category(catPuntoQ)]
        public double NordQ
        {
            get
            {
                return getVarD("NordQ");
            }
            set
            {
                setVar("NordQ", value);
            }
        }

        public override string[] getHideProperties()
        {
            // The list holds only these two names, with nothing merged from the base, so the
            // inherited BAP and ABP readings, which recalc does not use, are hidden.
            List<string> list = new List<string>();
            list.AddRange(new string[] { "BAP", "ABP" });
            return list.ToArray();
        }

        public override bool ExecuteAction(object sender, int action, int param1, int param2, string param3)
        {
            // The base already handles Disegna by calling the virtual Draw, which reaches the
            // override below; the lookup here runs only when the base returns false.
            if (base.ExecuteAction(sender, action, param1, param2, param3))
                return true;
            string key = component.getCommandKey(getCommands(), action);
            if (key.Equals("Disegna"))
            {
                Draw(component.getAssociateCADView(this.csiType()));
                return true;
            }
            else
                return false;
        }

        /// <summary>
        /// Same pattern as the base Draw, extended to Q: each of the four names is looked up among
        /// the component's topographic points, a missing one is added at the stored coordinates and
        /// given that name, and an existing one is moved to them.
        /// </summary>
        public override void Draw(IEdsCADView cadView)
        {
            if (object.Equals(cadView, null)) return;
            csiPuntoTopografico PA = (csiPuntoTopografico)component.getObject(csiPuntoTopografico.CSI_TYPE, "Nome", NomeA);
            if (object.Equals(PA, null))
            {
                PA = csiPuntoTopografico.add(component, "", new point3D(EstA, NordA, 0));
                PA.Nome = NomeA;
            }
            else
            {
                PA.X = EstA;
                PA.Y = NordA;
            }
            csiPuntoTopografico PB = (csiPuntoTopografico)component.getObject(csiPuntoTopografico.CSI_TYPE, "Nome", NomeB);
            if (object.Equals(PB, null))
            {
                PB = csiPuntoTopografico.add(component, "", new point3D(EstB, NordB, 0));
                PB.Nome = NomeB;
            }
            else
            {
                PB.X = EstB;
                PB.Y = NordB;
            }
            csiPuntoTopografico PP = (csiPuntoTopografico)component.getObject(csiPuntoTopografico.CSI_TYPE, "Nome", NomeP);
            if (object.Equals(PP, null))
            {
                PP = csiPuntoTopografico.add(component, "", new point3D(EstP, NordP, 0));
                PP.Nome = NomeP;
            }
            else
            {
                PP.X = EstP;
                PP.Y = NordP;
            }
            csiPuntoTopografico PQ = (csiPuntoTopografico)component.getObject(csiPuntoTopografico.CSI_TYPE, "Nome", NomeQ);
            if (object.Equals(PQ, null))
            {
                PQ = csiPuntoTopografico.add(component, "", new point3D(EstQ, NordQ, 0));
                PQ.Nome = NomeQ;
            }
            else
            {
                PQ.X = EstQ;
                PQ.Y = NordQ;
            }
            // Redrawing happens only when all four points were found or created, each in the
            // view's current draw mode.
            if (!object.Equals(PA, null) && !object.Equals(PB, null) && !object.Equals(PP, null)  && !object.Equals(PQ, null))
            {
                PA.redraw(cadView.getCsiDrawMode());
                PB.redraw(cadView.getCsiDrawMode());
                PP.redraw(cadView.getCsiDrawMode());
                PQ.redraw(cadView.getCsiDrawMode());
                if (LineeCostruzione)
                {
                }
            }
        }
    }
}
