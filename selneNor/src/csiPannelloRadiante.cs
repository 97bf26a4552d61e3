/*
 * Represents a panel that belongs to a type 407 object, linked by its Vano value matching that
 * object's Nome. It reaches a type 481 object through a type 549 link whose Recapito is this
 * panel's link name. calc supplies Qfab as the room's Qtermico split evenly over the room's
 * panels, and Qnom as a per-square-metre power from getQTipologia times the surface, taking Tm and
 * Tr from the connected object when one is found. getVerifica and the tooltip compare Qcalc with
 * Qfab. Drawing loads the outline coordinates and renders either a 2D polyline based on the first
 * vertex or a 3D extrusion by the typology's length.
 */
using System;
using System.Collections.Generic;
using System.Windows.Forms;
using System.ComponentModel;
using System.Linq;

namespace selneNor
{
    public class csiPannelloRadiante : csiFlowTerminal, ICsiNodoImpianto, ICsiElementoImpianto
    {
        /// <summary>
        /// Offered as the drop-down for a property named Interasse. Nothing in this class assigns
        /// it.
        /// </summary>
        public static string[] _ListofInterassi = null;

        /// <summary>
        /// Makes Vano a drop-down limited to csiEdificio._ListofVani. Properties with other names
        /// get no list.
        /// </summary>
        private class objStringConverter : StringConverter
        {
            public override bool GetStandardValuesSupported(System.ComponentModel.ITypeDescriptorContext context)
            {
                return true;
            }
            public override bool GetStandardValuesExclusive(System.ComponentModel.ITypeDescriptorContext context)
            {
                return true;
            }
            public override StandardValuesCollection GetStandardValues(ITypeDescriptorContext context)
            {
                if (context.PropertyDescriptor.Name.Equals("Vano"))
                    return new StandardValuesCollection(csiEdificio._ListofVani); 
                else if (context.PropertyDescriptor.Name.Equals("Interasse"))
                    return new StandardValuesCollection(_ListofInterassi); 
                return null;
            }
        }
       

        /// <summary>
        /// This constructor does not call init. The index constructor always does, and the
        /// three-argument one does only when bInit is true.
        /// </summary>
        public csiPannelloRadiante(csiComponent component) : base(component)
        {
        }
        public csiPannelloRadiante(csiComponent component, int index) : base(component, index)
        {
            init();
        }

        public csiPannelloRadiante(csiComponent component, int index, bool bInit) : base(component, index, bInit)
        {
            if (bInit) init();
        }
        /// <summary>
        /// After the base initialisation, csiEdificio.checkVani is run against this component.
        /// </summary>
        public override void init()
        {
            base.init();
            csiEdificio.checkVani(component);
        }
        public override string objectName()
        {
            return "PannelloRadiante";
        }

        public override string objectListName()
        {
            return "PannelliRadianti";
        }

        public override int csiType()
        {
            return 552;
        }

        public override int getIcon(int mode)
        {
            return 1219;
        }

        public override int csiParent()
        {
            return 407;
        }
        public override string[] csiParentRelation()
        {
            // The pair says that this object's Vano value matches the parent's Nome field, and
            // getVano uses the same lookup.
            return new string[] { "Vano", "Nome" };
        }

        /// <summary>
        /// Finds the type csiParent() object whose Nome equals Vano. The cast throws if the object
        /// returned is of another class.
        /// </summary>
        public csiVano getVano()
        {
            return (csiVano)component.getObject(csiParent(), "Nome", Vano);
        }

        /// <summary>
        /// The power line uses whole numbers and the surface keeps up to two decimals, so a panel
        /// gives for example "Superficie=12.5 mq" and "Qfab/Qcalc=1200/1150".
        /// </summary>
        public override string getTooltip(csiDrawMode mode)
        {
            string txt = objectName() + "." + Nome;
            csiTipologia tp = getTipologia();
            if (tp != null) txt += "\r\n" + tp.Nome + " (" + tp.Descrizione + ")";
            txt += "\r\nSuperficie=" + getSuperficie().ToString("0.##") + " mq";
            txt += "\r\nQfab/Qcalc=" + Qfab.ToString("0") + "/" + Qcalc.ToString("0");
            return txt;
        }

        public override void copyFrom(csiObject csiObj)
        {
            base.copyFrom(csiObj);
            // The cast throws InvalidCastException when csiObj is not a csiPannelloRadiante. Only
            // the base class copies fields.
            csiPannelloRadiante c = (csiPannelloRadiante)csiObj;


        }

        #region interface ICsiElementoImpianto
        public core.point3D getImpiantoPoint()
        {
            return getPoint();
        }


        /// <summary>
        /// Next is the type 549 object whose Origine is this panel's link name, and previous is the
        /// one whose Recapito is. getCollettore starts from that same previous link.
        /// </summary>
        public virtual ICsiElementoImpianto getImpiantoNext()
        {
            return (ICsiElementoImpianto)component.getObject(549, "Origine", getLinkName());
        }

        public virtual ICsiElementoImpianto getImpiantoPrevious()
        {
            return (ICsiElementoImpianto)component.getObject(549, "Recapito", getLinkName());
        }

        /// <summary>
        /// Returns an empty string when no room matches Vano.
        /// </summary>
        public string getNomePiano()
        {
            csiVano v = getVano();
            if (v != null) return v.Piano;
            else return "";
        }



        /// <summary>
        /// Only "Q" is answered, with Qcalc. dir and end do not affect the result, and any other
        /// name gives 0.
        /// </summary>
        public double getImpiantoProperty(string Name, int dir, ICsiElementoImpianto end)
        {
            double result = 0;

            if (Name.Equals("Q")) return Qcalc;

            return result;
        }
        #endregion
        /// <summary>
        /// bResult is true when Qcalc &gt;= Qfab. Otherwise status carries both values, for example
        /// "... 900&lt;1200".
        /// </summary>
        public override csiVerifica getVerifica(int mode)
        {
            csiVerifica v = new csiVerifica("Non disponibile");
            v.bResult = (Qcalc >= Qfab);
            v.status = "OK";
            if (Qcalc < Qfab) v.status = "Potenza termica di calcolo < Fabbisogno termico di progetto " + Qcalc.ToString("0") + "<" + Qfab.ToString("0");

            return v;
        }

        /// <summary>
        /// Returns 0 without a typology. Otherwise the reference is Tm 45 and DT 5, and with a
        /// connected object DT becomes its Tm minus its Tr, so Tm 40 and Tr 35 give DT 5. The
        /// per-square-metre result is then multiplied by getSuperficie.
        /// </summary>
        public double calcQnom()
        {
            double qn = 0;
            csiTipologia tp = getTipologia();
            if (tp!=null)
            {
                // definisco le tmedia e DT di riferimento (45-5)
                double tmedia = 45;
                double DT = 5;
                csiCollettoreTermico p = getCollettore();
                if (p!=null)
                {
                    tmedia = p.getVarD("Tm");
                    double trit = p.getVarD("Tr");
                    DT = tmedia - trit;
                }
                // Potenza termica dipendente dalla tipologia dei pannelli e dalla 45-5
                double q = getQTipologia(getTipologia(), tmedia, DT);
                qn = q * getSuperficie();
            }

            return qn;
        }

        /// <summary>
        /// Calcola la potenza termica effettiva in funzione di una data temperatura media e di un delata T
        /// </summary>
        /// <param name="Tmax">temperatura media del panello</param>
        /// <param name="DT">deltaT verso ambiente</param>
        /// <param name="Ta">temperatura ambiente interna....</param>
        public double calcQeff(double Tmax, double DT, double Ta)
        {
            // Requires getTipologia to return an object, because its result is passed straight to
            // getQTipologia, which reads its parameters.
            double qn = 0;
            double q = getQTipologia(getTipologia(), Tmax, DT);
            qn = q * getSuperficie();
            return qn;
        }
        /// <summary>
        /// Only Qfab and Qnom are computed. Every other name returns the incoming value unchanged.
        /// </summary>
        public override double calc(object sender, string varname, double value)
        {
            if (varname.Equals("Qfab"))
            {
                // la potenza termica di fabbisogno è quella del vano ripartita tra i suoi pannelli
                csiVano vano = getVano();
                // The divisor is the number of objects of this type with the same Vano, so a room
                // with Qtermico 3000 and three panels gives 1000 each. Without a room the incoming
                // value is kept.
                if (vano != null)
                    return vano.Qtermico / component.getObjects(csiType(), "Vano", Vano).Length;
                else
                    return value;
                
            }
            if (varname.Equals("Qnom"))
            {
                // calcolo la potenza termica di nominale in funzione della T media dell'acqua calda e della DT 
                return calcQnom();
            }
         
            return value;
        }


        /// <summary>
        /// Returns null when either the type 549 link or the type 481 object named in its Origine
        /// is missing. The cast throws if the object found is not a csiCollettoreTermico.
        /// </summary>
        public csiCollettoreTermico getCollettore()
        {
            // recapito della diramazione termica collegata al pannello
            csiObject co = component.getObject(549, "Recapito", getLinkName());
            if (co!=null)
            {
                // il collettore generico è l'origine della diramazione termica
                csiObject cc = component.getElementByLinkName(481, co.getVarS("Origine"));
                if (cc != null)
                    return (csiCollettoreTermico)cc;
            }
            return null;
        }

        /// <summary>
        /// Calcola la Qmax per la temperatura media invocata ed il relativo salto termico
        /// basandosi sui parametri presenti nella tipologia
        /// </summary>
        public static double getQTipologia(csiTipologia tipologia, double Tm, double dT)
        {

            // secondo le linee guida nella tipologia vengono fornite la Qmax e la Qmin
            // di ogni tipo di pannello suddivise secondo 2 scale...
            string vmin = tipologia.getParameterS("Qmin");
            string vmax = tipologia.getParameterS("Qmax");
            if (vmin.Equals("") || vmax.Equals("")) return 0;
            string[] sqmin = vmin.Split('#');
            string[] sqmax = vmax.Split('#');
            if (Equals(sqmin, null) || Equals(sqmax, null)) return 0;
            if (sqmin.Length != 5 || sqmax.Length != 5) return 0;

            // dT | Tm1 | Q | Tm2 | Qgr
            double minO_dT = Convert.ToDouble(sqmin[0]);
            double minO_Tm1 = Convert.ToDouble(sqmin[1]);
            double minO_Q = Convert.ToDouble(sqmin[2]);
            double minO_Tm2 = Convert.ToDouble(sqmin[3]);
            double minO_Qgr = Convert.ToDouble(sqmin[4]);

            double maxO_dT = Convert.ToDouble(sqmax[0]);
            double maxO_Tm1 = Convert.ToDouble(sqmax[1]);
            double maxO_Q = Convert.ToDouble(sqmax[2]);
            double maxO_Tm2 = Convert.ToDouble(sqmax[3]);
            double maxO_Qgr = Convert.ToDouble(sqmax[4]);

            // rispetto alle tabelle di riferimento, l'unità di misura è i watt per mq...
            // e le temperature
            double p1 = minO_Q + (minO_Qgr - minO_Q) / (minO_Tm2 - minO_Tm1) * (Tm - minO_Tm1);
            double p2 = maxO_Q + (maxO_Qgr - maxO_Q) / (maxO_Tm2 - maxO_Tm1) * (Tm - maxO_Tm1);

            // Interpolates between the two rows over dT, anchored at the Qmax row. With p2 90 from
            // "5#40#70#50#110", dT 5 gives 90 and dT 7.5 gives 90 - 25/5*2.5 = 77.5.
            double result = p2 - (p2 - p1) / (minO_dT - maxO_dT) * (dT - maxO_dT);
            return result;

        }

        public override bool newGraphObject(csiNewObjectRequest req)
        {
            base.newGraphObject(req);
            csiVano vano = null;

            // A parent of any type other than 407 leaves vano null, and the method returns false.
            // Without a parent, the object linked from the CAD view's current object is cast to
            // csiVano, which throws if it is of another class.
            if (!Equals(req.objParent, null))
            {
                if (req.objParent.csiType() == 407)
                    vano = (csiVano)req.objParent;
            }
            else
            {
                csiObjectLink l = new csiObjectLink(req.cadview.getCsiObject());
                vano = (csiVano)l.getCsiObject(component);
            }
            if (Equals(vano, null))
                return false;

            // creo la richiesta di inserimento in modalità attesa avvio
            csiActionCommand ac = new csiActionCommand();
            ac.cmd = 24;
            ac.filter = "pr";
            ac.target = req.cadview;
            // Object index 0 of this type is used as the template. It gets a new data row and
            // defaults and carries the chosen room's Nome.
            ac.csiObj = component.getObject(csiType(), 0);
            ac.csiObj.createDataRow();
            ac.csiObj.setDefault();
            ac.csiObj.setVar("Vano", vano.Nome);
            ac.ot_type = this.csiType();
            ac.component = component;


            // avvio l'inserimento...
            object res = component.handleCommand(ac);

            // Any non-null result from handleCommand makes the request report false.
            if (!Equals(res, null))
                return false;
            return true;
        }



        public override Dictionary<string, csiActionCommand> getCommands()
        {
            Dictionary<string, csiActionCommand> res = base.getCommands();
            // Adds no commands of its own and replaces a null map from the base class with an
            // empty one.
            if (Equals(res, null)) res = new Dictionary<string, csiActionCommand>();
            return res;

        }

        /// <summary>
        /// Esegue un comando legato (preferibilmente) ad un oggetto
        /// </summary>
        public override bool ExecuteAction(object sender, int action, int param1, int param2, string param3)
        {
            string key = component.getCommandKey(getCommands(), action);

            // Every action is passed on to the base class.
            return base.ExecuteAction(sender, action, param1, param2, param3);
        }

        public override csiShape2D getShape2D(csiDrawMode mode, core.csiRifInfo rif)
        {
            coords = loadCoords();

            // Returns null without coordinates, so draw then draws nothing.
            if (Equals(coords, null)) return null;
            _tipologia = getTipologia();

            csiShape2D m = new csiShape2D(this);
            m.setTooltip(getTooltip(mode));
            m.setLink(csiType(), ID);
            m.color = core.csiColor.foreground;


            core.point3D[] pp = new core.point3D[coords.Length];
            for (int i = 1; i <= pp.Length; i++)
                pp[i-1] = new core.point3D(coords[i-1].x, coords[i-1].y, coords[i-1].z);

            // le coordinate vengono riferite al primo vertice=origine
            foreach (core.point3D p in pp.Reverse())
            {
                p.x -= pp[0].x; p.y -= pp[0].y;
            }
            // forzo la linea quotata...
            if (mode.qualitymode == 0)
                m.setPolyline("//", core.csiColor.foreground, pp, true);
            else
                m.setPolyline("VUOTO", core.csiColor.foreground, pp, true);


            // Without rif the shape stays relative to the first vertex.
            if (!Equals(rif, null))
                m.translate(rif.x + getX(), rif.y + getY());

            return m;
        }
        /// <summary>
        /// Returns null when there is no typology or no coordinates. rif is used without a null
        /// check, so it must be supplied. Unlike the 2D shape, the coordinates are not rebased to
        /// the first vertex.
        /// </summary>
        public override csiShape3D getShape3D(csiDrawMode mode, core.csiRifInfo rif)
        {
            _tipologia = getTipologia();
            if (Equals(_tipologia, null)) return null;

            csiShape3D m = new csiShape3D();

            coords = loadCoords();

            if (Equals(coords, null)) return null;

            // creo la superficie...
            m.makePolylineXY(coords, _tipologia.Lunghezza_estrusione);

            m.setTooltip(getTooltip(mode));
            m.setLink(csiType(), ID);

            m.translate(rif.x + this.getX(), rif.y + this.getY(), rif.z + this.getZ());

            return m;
        }

        /// <summary>
        /// Drawmode 0 draws the 2D shape, 1 draws the 3D solid, and other modes draw nothing. A
        /// disabled panel skips all of it, including the layer changes.
        /// </summary>
        public override void draw(csiDrawMode mode)
        {
            if (Disabilitato) return;
            csiObject objParent = component.getDrawObject(mode.cadView);

            // predispongo/attivo il layer per il disegno
            mode.cadView.addLayer(objectName(), core.csiColor.foreground);
            string olayer = mode.cadView.changeLayer(objectName());

            if (mode.drawmode == 0)
            {
                core.csiRifInfo rif = getRif(objParent);
                csiShape2D shp = getShape2D(mode, rif);
                if (!Equals(shp, null))
                    shp.draw(mode.cadView);
            }
            else
                if (mode.drawmode == 1)
                {
                    core.csiRifInfo r = getRif(objParent);
                    csiShape3D shp = getShape3D(mode, r);
                    if (!Equals(shp, null))
                        shp.drawSolid(mode.cadView);
                }

            // ... e lo riporto al precedente
            mode.cadView.changeLayer(olayer);
        }

        [System.ComponentModel.Category("B) Posizione"),
        System.ComponentModel.Description("Vano"),
        RefKey(2, "Vano.Nome"),
        TypeConverter(typeof(objStringConverter)),
        ]
        public string Vano
        {
            // When the room list exists, getCheckString gets its first entry as the default. An
            // empty but non-null list makes [0] throw.
            get
            {
                // se ci sono vani...scelgo il primo per default
                if (!Equals(csiEdificio._ListofVani, null))
                    return getCheckString("Vano", csiEdificio._ListofVani[0]);
                else
                    return getVarS("Vano");
            }
            set
            {
                setVar("Vano", value);
            }
        }

        [System.ComponentModel.Category("B) Posizione"),
        System.ComponentModel.Description("Ambiente")
        ]
        public string Ambiente
        {
            // Recomputed and stored on every read as "Unita.Tipo" of the room, or "(non
            // assegnato)" when no room matches.
            get
            {
                csiVano v = getVano();
                if (!Equals(v, null))
                    return setVarS("Ambiente", v.Unita + "." + v.Tipo);
                else
                    return setVarS("Ambiente", "(non assegnato)");
            }
        }

        [SdM(core.uSdM.mm, core.uSdM.mm)]
        [System.ComponentModel.Category("K) Tipologia"),
        System.ComponentModel.Description("Diametro esterno")]
        public double De
        {
            // Read fresh from the typology on every read and stored through setVarD. De, Di and
            // Interasse all throw when getTipologia returns null.
            get {
                double v = this.getTipologia().getParameter("De");
                return setVarD("De", v);
            }
        }

        [SdM(core.uSdM.mm, core.uSdM.mm)]
        [System.ComponentModel.Category("K) Tipologia"),
        System.ComponentModel.Description("Diametro interno")]
        public double Di
        {
            get
            {
                double v = this.getTipologia().getParameter("Di");
                return setVarD("Di", v);
            }
        }
        [SdM(core.uSdM.cm, core.uSdM.cm)]
        [System.ComponentModel.Category("K) Tipologia"),
        System.ComponentModel.Description("Interasse")]
        public double Interasse
        {
            get
            {
                double v = this.getTipologia().getParameter("Interasse");
                return setVarD("Interasse", v);
            }
        }


        /// <summary>
        /// Same text as the Category literals in the attributes. The letter prefix sets the order
        /// of the groups in the grid.
        /// </summary>
        public const string catTipologia = "K) Tipologia";
        public const string catProgetto = "P) Progetto";
        public const string catCalcolo = "T) Calcolo";

        [SdM(core.uSdM.W, core.uSdM.W)]
        [System.ComponentModel.DisplayName("Fabbisogno termico"),
        System.ComponentModel.Category("P) Progetto"),
        System.ComponentModel.Description("Fabbisogno termico in funzione dell'ambiente da riscaldare pari a:\r\nfabbisogno termico del vano se è presente un solo pannello\r\nfabbisogno parziale se ne sono presenti più di uno"),
        System.ComponentModel.TypeConverter(typeof(selneNorDoubleConverter)),
        System.ComponentModel.Editor(typeof(edsCalcObjectEditor), typeof(System.Drawing.Design.UITypeEditor))
        ]
        public double Qfab
        {
            // Holds whatever was last stored. calc("Qfab") is what supplies the room share.
            get { return getVarD("Qfab"); }
            set { setVar("Qfab", value); }
        }
        [SdM(core.uSdM.W, core.uSdM.W)]
        [System.ComponentModel.DisplayName("Potenza termica nominale"),
        System.ComponentModel.Category("P) Progetto"),
        System.ComponentModel.Description("Potenza termica nominale in funzione delle caratteristiche del pannello e delle impostazioni al collettore"),
        System.ComponentModel.TypeConverter(typeof(selneNorDoubleConverter)),
        System.ComponentModel.Editor(typeof(edsCalcObjectEditor), typeof(System.Drawing.Design.UITypeEditor))
        ]
        public double Qnom
        {
            // se la tipologia è presente e Tm e Trit sono assegnati calcolo
            get { return setVarD("Qnom", calcQnom()); }
        }
        [SdM(core.uSdM.W, core.uSdM.W)]
        [System.ComponentModel.DisplayName("Potenza termica effettiva"),
        System.ComponentModel.Category("T) Calcolo"),
        System.ComponentModel.Description("Potenza termica risultante dal calcolo dell'impianto in funzione della effettiva portata circolante"),
        System.ComponentModel.TypeConverter(typeof(selneNorDoubleConverter)),
        System.ComponentModel.Editor(typeof(edsCalcObjectEditor), typeof(System.Drawing.Design.UITypeEditor))
        ]
        public double Qcalc
        {
            // Qcalc, Gcalc and DTcalc are read-only here and nothing in this class writes them.
            // Qcalc feeds getVerifica, the tooltip and getImpiantoProperty("Q").
            get { return getVarD("Qcalc"); }
        }

        [SdM(core.uSdM.litri_h, core.uSdM.litri_h)]
        [System.ComponentModel.DisplayName("Portata"),
        System.ComponentModel.Category("T) Calcolo"),
        System.ComponentModel.Description("Portata risultante dal calcolo dell'impianto"),
        System.ComponentModel.TypeConverter(typeof(selneNorDoubleConverter)),
        System.ComponentModel.Editor(typeof(edsCalcObjectEditor), typeof(System.Drawing.Design.UITypeEditor))
        ]
        public double Gcalc
        {
            get { return getVarD("Gcalc"); }
        }

        [SdM(core.uSdM.gradoc, core.uSdM.grado_c)]
        [System.ComponentModel.DisplayName("DT"),
        System.ComponentModel.Category("T) Calcolo"),
        System.ComponentModel.Description("DT effettivo risultante dal calcolo dell'impianto"),
        System.ComponentModel.TypeConverter(typeof(selneNorDoubleConverter))
        ]

        public double DTcalc
        {
            get { return getVarD("DTcalc"); }
        }



    }
}
