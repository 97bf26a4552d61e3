/*
 * Finds the circle through three points A, B and C, each given by Est/Nord coordinates, and
 * exposes its centre and radius as read-only results. When a CAD view is associated, init fills
 * the three vertices from the topographic points selected under "c$". recalc passes the three
 * coordinate pairs to Topo.calcCerchio3p and stores the centre and radius. ExecuteAction either
 * reloads the vertex coordinates from the named points or writes them back as points and redraws
 * them. All values live in the object's variable store through getVar/setVar, so the properties,
 * init and the calculation share that state by variable name.
 */
using System;
using System.Collections.Generic;
using System.ComponentModel;
using System.Windows.Forms;

namespace selbeZa
{
    /// <summary>
    /// Each vertex is a name plus two coordinates; the name links the vertex to a topographic point
    /// of the component, found by that point's "Nome" variable.
    /// </summary>
    public class csiCalcCerchio : csiCalcObject
    {
        public static string[] _ListofInput = {"AB,BC,AC","AB,BC,b","AB,BC,a","AB,a,b","AB,a,c"};
        const string catPuntoA = "B) Punto A";
        const string catPuntoB = "C) Punto B";
        const string catPuntoC = "D) Punto C";
        const string catCerchio= "E) Cerchio";
        const string catCalcolo = "F) Calcolo";

        const string errDomain = "Impossibile effettuare il calcolo";
        const string errData = "Dati non validi";
        const string errInput = "Input non valido";

        /// <summary>
        /// Leaves the variables as the base sets them and does not read the CAD selection; the
        /// other constructors run init, unless bInit is false.
        /// </summary>
        public csiCalcCerchio(csiComponent component) : base(component, 0)
        {

        }

        public csiCalcCerchio(csiComponent component, int index) : base(component, index)
        {
            init();
        }

        public csiCalcCerchio(csiComponent component, int index, bool bInit) : base(component, index)
        {
            if (bInit)
                init();
        }

        public override void setDefault()
        {
            base.setDefault();
        }

        public override void init()
        {
            base.init();

            // Vertices come from the selection only when this type has a CAD view; with no view,
            // or nothing selected under "c$", the vertices keep what base.init left.
            IEdsCADView cadview = component.getAssociateCADView(csiType());
            if (cadview != null)
            {
                int nsel = component.getCountSelection("c$");
                //nodi
                if( nsel > 0)
                {
                    // Selection order decides the vertex: the first point becomes A, the second B
                    // and the third C. Further selected points are ignored, and with fewer than
                    // three, the missing vertices stay unchanged. Each element is checked again
                    // for the point type before its Nome, X and Y are copied.
                    csiObject[] P = component.getSelectionObjects("c$", csiPuntoTopografico.CSI_TYPE);
                    if(Equals(P,null)==false && P.Length>0)
                    {
                        if( P[0].csiType() == csiPuntoTopografico.CSI_TYPE )
                        {
                            setVar("NomeA", P[0].getVarS("Nome"));
                            setVar("EstA", P[0].getVarD("X"));
                            setVar("NordA", P[0].getVarD("Y"));
                        }
                        if (P.Length>1 && P[1].csiType() == csiPuntoTopografico.CSI_TYPE)
                        {
                            setVar("NomeB", P[1].getVarS("Nome"));
                            setVar("EstB", P[1].getVarD("X"));
                            setVar("NordB", P[1].getVarD("Y"));
                        }
                        if (P.Length > 2 && P[2].csiType() == csiPuntoTopografico.CSI_TYPE)
                        {
                            setVar("NomeC", P[2].getVarS("Nome"));
                            setVar("EstC", P[2].getVarD("X"));
                            setVar("NordC", P[2].getVarD("Y"));
                        }
                    }
                }
            }
        }

        public override string objectName()
        {
            return "CalcCerchio";
        }


        public override int csiType()
        {
            return 3316;
        }

        public override int getIcon(int mode)
        {
            return 1239;
        }
        [DisplayName("Nome")]
        [Description("Nome del vertice A")]
        [Category(catPuntoA)]
        public string NomeA
        {
            get { return getVarS("NomeA"); }
            set { setVar("NomeA", value); }
        }

        [Sdm(uSdM.m, uSdM.m), DisplayName("Est/X"), Description("Coordinata Est/X del vertice A"), Category(catPuntoA), Decimal(4), TypeConverter(typeof(selneNorDoubleConverter))]
        public double EstA
        {
            get { return getVarD("EstA"); }
            set { setVar("EstA", value); }
        }

        [Sdm(uSdM.m, uSdM.m), DisplayName("Nord/Y"), Description("Coordinata Nord/Y del vertice A"), Category(catPuntoA), Decimal(4), TypeConverter(typeof(selneNorDoubleConverter))]
        public double NordA
        {
            get { return getVarD("NordA"); }
            set { setVar("NordA", value); }
        }
        [DisplayName("Nome")]
        [Description("Nome del vertice B")]
        [Category(catPuntoB)]
        public string NomeB
        {
            get { return getVarS("NomeB"); }
            set { setVar("NomeB", value); }
        }

        [Sdm(uSdM.m, uSdM.m), DisplayName("Est/X"), Description("Coordinata Est/X del vertice B"), Category(catPuntoB), Decimal(4), TypeConverter(typeof(selneNorDoubleConverter))]
        public double EstB
        {
            get { return getVarD("EstB"); }
            set { setVar("EstB", value); }
        }

        [Sdm(uSdM.m, uSdM.m), DisplayName("Nord/Y"), Description("Coordinata Nord/Y del vertice B"), Category(catPuntoB), Decimal(4), TypeConverter(typeof(selneNorDoubleConverter))]
        public double NordB
        {
            get { return getVarD("NordB"); }
            set { setVar("NordB", value); }
        }
        [DisplayName("Nome")]
        [Description("Nome del vertice C")]
        [Category(catPuntoC)]
        public string NomeC
        {
            get { return getVarS("NomeC"); }
            set { setVar("NomeC", value); }
        }

        [Sdm(uSdM.m, uSdM.m), DisplayName("Est/X"), Description("Coordinata Est/X del vertice C"), Category(catPuntoC), Decimal(4), TypeConverter(typeof(selneNorDoubleConverter))]
        public double EstC
        {
            get { return getVarD("EstC"); }
            set { setVar("EstC", value); }
        }

        [Sdm(uSdM.m, uSdM.m), DisplayName("Nord/Y"), Description("Coordinata Nord/Y del vertice C"), Category(catPuntoC), Decimal(4), TypeConverter(typeof(selneNorDoubleConverter))]
        public double NordC
        {
            get { return getVarD("NordC"); }
            set { setVar("NordC", value); }
        }

        /// <summary>
        /// EstCentro, NordCentro and RaggioCentro have no setter: only recalc writes them, and they
        /// read 0 after a failed calculation.
        /// </summary>
        [Sdm(uSdM.m, uSdM.m), DisplayName("Est/X"), Description("Coordinata Est/X del centro"), Category(catCerchio), Decimal(4), TypeConverter(typeof(selneNorDoubleConverter))]
        public double EstCentro
        {
            get { return getVarD("EstCentro"); }
        }

        [Sdm(uSdM.m, uSdM.m), DisplayName("Nord/Y"), Description("Coordinata Nord/Y del centro"), Category(catCerchio), Decimal(4), TypeConverter(typeof(selneNorDoubleConverter))]
        public double NordCentro
        {
            get { return getVarD("NordCentro"); }
        }
        [Sdm(uSdM.m, uSdM.m), DisplayName("Raggio"), Description("Raggio del cerchio"), Category(catCerchio), Decimal(4), TypeConverter(typeof(selneNorDoubleConverter))]
        public double RaggioCentro
        {
            get { return getVarD("RaggioCentro"); }
        }
        /// <summary>
        /// Adds a "Disegna" command only when a CAD view is associated with this type. Its number
        /// is the count of commands returned by the base plus one, so it comes after them. The
        /// title is also the dictionary key, and Dictionary.Add throws if that key is already
        /// present.
        /// </summary>
        public override Dictionary<string, csiActionCommand> getCommands()
        {
            Dictionary<string, csiActionCommand> commands = base.getCommands();
            if (Equals(commands, null))
                commands = new Dictionary<string, csiActionCommand>();

            if (Equals(component.getAssociateCADView(csiType()), null) == false)
            {
                csiActionCommand cmd = new csiActionCommand(component, this);
                cmd.bSend2obj = true;
                cmd.cmd = commands.Count + 1;
                cmd.icon = 1058;
                cmd.ot_type = csiType();
                cmd.title = "Disegna";
                cmd.bDataEditView = true;
                cmd.bDataListView = true;
                commands.Add(cmd.title, cmd);
            }

            return commands;
        }
        
        public override bool ExecuteAction(object sender, int action, int param1, int param2, string param3)
        {
            // The action number is turned back into a command key from the same list getCommands
            // builds, so that numbering must stay the same between building the menu and executing
            // an action.
            string callerView = component.getCommandKey(getCommands(), action);
            if (callerView.Equals("Aggiorna"))
            {
                // Refresh: each vertex whose name matches an existing topographic point takes that
                // point's X and Y, and unmatched names leave the stored coordinates as they are.
                // This branch does not return, so the action still reaches the base ExecuteAction
                // afterwards.
                csiPuntoTopografico P = (csiPuntoTopografico)component.getObject(csiPuntoTopografico.CSI_TYPE, "Nome", NomeA);
                if(Equals(P,null)==false)
                {
                    EstA = P.X;
                    NordA = P.Y;
                }
                P = (csiPuntoTopografico)component.getObject(csiPuntoTopografico.CSI_TYPE, "Nome", NomeB);
                if (Equals(P, null) == false)
                {
                    EstB = P.X;
                    NordB = P.Y;
                }
                P = (csiPuntoTopografico)component.getObject(csiPuntoTopografico.CSI_TYPE, "Nome", NomeC);
                if (Equals(P, null) == false)
                {
                    EstC = P.X;
                    NordC = P.Y;
                }
            }
            else if (callerView.Equals("Disegna"))
            {
                IEdsCADView cadview = component.getAssociateCADView(csiType());
                if (Equals(cadview, null) == false)
                {
                    // Drawing writes the vertices into the component. A vertex whose name has no
                    // point yet gets a new point at its coordinates, which is then given the
                    // vertex name; an existing point of that name is moved to the vertex
                    // coordinates. Two vertices with the same name therefore end up as one point,
                    // placed at the later vertex.
                    csiPuntoTopografico A = (csiPuntoTopografico)component.getObject(csiPuntoTopografico.CSI_TYPE, "Nome", NomeA);
                    if (Equals(A, null))
                    {
                        A = csiPuntoTopografico.add(component, "", new point3D(EstA, NordA));
                        A.Nome = NomeA;
                    }
                    else
                    {
                        A.X = EstA;
                        A.Y = NordA;
                    }
                    csiPuntoTopografico B = (csiPuntoTopografico)component.getObject(csiPuntoTopografico.CSI_TYPE, "Nome", NomeB);
                    if (Equals(B, null))
                    {
                        B = csiPuntoTopografico.add(component, "", new point3D(EstB, NordB));
                        B.Nome = NomeB;
                    }
                    else
                    {
                        B.X = EstB;
                        B.Y = NordB;
                    }
                    csiPuntoTopografico C = (csiPuntoTopografico)component.getObject(csiPuntoTopografico.CSI_TYPE, "Nome", NomeC);
                    if (Equals(C, null))
                    {
                        C = csiPuntoTopografico.add(component, "", new point3D(EstC, NordC));
                        C.Nome = NomeC;
                    }
                    else
                    {
                        C.X = EstC;
                        C.Y = NordC;
                    }
                    if( Equals(A,null) == false && Equals(B,null)==false && Equals(C,null)==false)
                    {
                        // Each point is redrawn with the view's current draw mode, so the moved or
                        // new positions show at once.
                        A.redraw(cadview.getCsiDrawMode());
                        B.redraw(cadview.getCsiDrawMode());
                        C.redraw(cadview.getCsiDrawMode());
                    }

                }
                // Returning true ends the action here whether or not a CAD view exists, so the
                // base never receives "Disegna".
                return true;
            }
            return base.ExecuteAction(sender,action,param1,param2,param3);
        }

        /// <summary>
        /// Recomputes whatever the name argument is. The three vertices go to Topo.calcCerchio3p,
        /// which returns the centre and sets r through its out parameter. When it returns null, all
        /// three results are reset to 0 and false is returned, so results from an earlier set of
        /// points never remain beside new, unusable input.
        /// </summary>
        public override bool recalc(string name)
        {
            point2D A = new point2D(EstA, NordA);
            point2D B = new point2D(EstB, NordB);
            point2D C = new point2D(EstC, NordC);
            double r = 0;
            point2D P = Topo.calcCerchio3p(A,B,C,out r);

            if(Equals(P,null)==false)
            {
                setVar("EstCentro", P.x);
                setVar("NordCentro", P.y);
                setVar("RaggioCentro", r);
            }
            else
            {
                setVar("EstCentro", 0.0);
                setVar("NordCentro", 0.0);
                setVar("RaggioCentro", 0.0);
                return false;
            }
            
            return true;
        }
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
            public override TypeConverter.StandardValuesCollection GetStandardValues(ITypeDescriptorContext context)
            {
                return null;
            }
        }
    }
}
