/*
 * Describes a four-sided figure as a calculation object. Its vertex names, coordinates, angles,
 * sides, area and perimeter are kept in the base object's variable store, under keys equal to the
 * property names. The constructors can run init, which picks a default input mode from
 * _ListofInput when no CAD view is tied to this object type. getCommands offers a "Disegna"
 * command only when such a view exists. ExecuteAction maps the action number back to that title by
 * calling getCommands again, then creates or moves one topographic point per vertex and redraws
 * them. recalc computes nothing and reports success.
 */
using System;
using System.Collections.Generic;
using Newtonsoft.Json;
using Newtonsoft.Json.Linq;
using System.Drawing.Design;
using System.ComponentModel;
using System.Runtime.CompilerServices;

namespace selbeZa
{
    public class csiCalcQuadrilatero : csiCalcObject
    {
        #region Constructors

        /// <summary>
        /// Passes index 0 to the base and, unlike the other two constructors, never calls init, so
        /// Input keeps whatever the base left in the store.
        /// </summary>
        public csiCalcQuadrilatero(csiComponent component)
            : base(component, 0)
        {
        }

        public csiCalcQuadrilatero(csiComponent component, int index)
            : base(component, index)
        {
            init();
        }

        /// <summary>
        /// With bInit false the object is built as by the component-only constructor, except that
        /// the given index is passed to the base.
        /// </summary>
        public csiCalcQuadrilatero(csiComponent component, int index, bool bInit)
            : base(component, index)
        {
            if (bInit) init();
        }

        #endregion
        #region Serializable functions
        #endregion
        #region Runtime functions

        public override void setDefault()
        {
            base.setDefault();
        }
        public override void init()
        {
            base.init();

            // The view lookup by csiType decides the branch; when a view is associated, nothing
            // further is initialised here.
            IEdsCADView csiView = component.getAssociateCADView(csiType());
            if (csiView != null)
            {
            }
            else
            {
                // Both an empty string and "0" count as unset; either is replaced by the first
                // list entry, "AB,BC,CD,DA,a", so the drop-down starts on a listed value.
                if (Input.Equals("") || Input.Equals("0"))
                    setVar("Input", _ListofInput[0]);
            }
        }
        public override string objectName()
        {
            return "CalcQuadrilatero";
        }
        public override int csiType()
        {
            return TypeOfObject.CalcQuadrilatero;
        }
        public override int getIcon(int mode)
        {
            return (int)csiIconName.ico_tnew;
        }

        public override System.Collections.Generic.Dictionary<string, csiActionCommand> getCommands()
        {
            // The base list may be null; a new dictionary is then used so the draw command can
            // still be appended.
            Dictionary<string, csiActionCommand> lstCmd = base.getCommands();
            if (object.Equals(lstCmd, null))
                lstCmd = new Dictionary<string, csiActionCommand>();
            {
                // Comando per disegnare il punto
                if (!object.Equals(component.getAssociateCADView(csiType()), null))
                {
                    csiActionCommand cmd = new csiActionCommand(component, this);
                    cmd.bSend2obj = true;
                    // The command number follows the existing entries: with three base commands,
                    // Disegna gets 4. ExecuteAction maps an action back by calling this method
                    // again, so the list must come out the same at both calls.
                    cmd.cmd = lstCmd.Count + 1;
                    cmd.icon = csiIcon.draw;
                    cmd.ot_type = csiType();
                    cmd.title = "Disegna";
                    cmd.bDataEditView = true;
                    cmd.bDataListView = true;

                    // Titles are the keys: Dictionary.Add throws ArgumentException on a key
                    // already present, so no base command may use the title "Disegna".
                    lstCmd.Add(cmd.title, cmd);
                }
            }
            return lstCmd;
        }


        public override bool ExecuteAction(object sender, int action, int param1, int param2, String param3)
        {
            // Base actions take priority; only actions the base does not handle reach the title
            // lookup below.
            if (base.ExecuteAction(sender, action, param1, param2, param3))
                return true;

            // Ottengo la forma per eseguire il comando
            string cmd_txt = component.getCommandKey(getCommands(), action);
            // An "Aggiorna" action matches here but does nothing and ends with false, the same
            // result as an unknown action.
            if (cmd_txt.Equals("Aggiorna"))
            { }
            else if (cmd_txt.Equals("Disegna"))
            {
                IEdsCADView csiView = component.getAssociateCADView(csiType());
                if (!object.Equals(csiView, null))
                {
                    // Points are matched by their Nome value. An existing point with that name is
                    // moved rather than duplicated, so repeated draws keep updating the same four
                    // points.
                    csiPuntoTopografico pA = (csiPuntoTopografico)component.getObject(TypeOfObject.PuntoTopografico, "Nome", NomeA);
                    if (object.Equals(pA, null))
                    {
                        // A missing point is created at (EstA, NordA) with elevation 0. It is
                        // named afterwards because add receives an empty name.
                        pA = csiPuntoTopografico.add(component, "", new point3D(EstA, NordA, 0d));
                        pA.Nome = NomeA;
                    }
                    else
                    {
                        // Only X and Y are overwritten here; the existing point's elevation is
                        // left as it was.
                        pA.X = EstA;
                        pA.Y = NordA;
                    }
                    csiPuntoTopografico pB = (csiPuntoTopografico)component.getObject(TypeOfObject.PuntoTopografico, "Nome", NomeB);
                    if (object.Equals(pB, null))
                    {
                        pB = csiPuntoTopografico.add(component, "", new point3D(EstB, NordB, 0d));
                        pB.Nome = NomeB;
                    }
                    else
                    {
                        pB.X = EstB;
                        pB.Y = NordB;
                    }

                    csiPuntoTopografico pC = (csiPuntoTopografico)component.getObject(TypeOfObject.PuntoTopografico, "Nome", NomeC);
                    if (object.Equals(pC, null))
                    {
                        pC = csiPuntoTopografico.add(component, "", new point3D(EstC, NordC, 0d));
                        pC.Nome = NomeC;
                    }
                    else
                    {
                        pC.X = EstC;
                        pC.Y = NordC;
                    }

                    csiPuntoTopografico pD = (csiPuntoTopografico)component.getObject(TypeOfObject.PuntoTopografico, "Nome", NomeD);
                    if (object.Equals(pD, null))
                    {
                        pD = csiPuntoTopografico.add(component, "", new point3D(EstD, NordD, 0d));
                        pD.Nome = NomeD;
                    }
                    else
                    {
                        pD.X = EstD;
                        pD.Y = NordD;
                    }

                    // The four points are redrawn together, each with the view's current draw
                    // mode, only when all of them are non-null.
                    if (!object.Equals(pA, null) && !object.Equals(pB, null) && !object.Equals(pC, null) && !object.Equals(pD, null))
                    {
                        pA.redraw(csiView.getCsiDrawMode());
                        pB.redraw(csiView.getCsiDrawMode());
                        pC.redraw(csiView.getCsiDrawMode());
                        pD.redraw(csiView.getCsiDrawMode());
                    }
                }

                // Returns true for Disegna even when no view is associated and nothing was drawn.
                return true;
            }

            return false;
        }
        #endregion
        #region Calculate functions


        /// <summary>
        /// Computes nothing: Area, Perimetro, the sides and the coordinates are not derived here,
        /// and success is reported for any name.
        /// </summary>
        public override bool recalc(string name)
        {
            return true;
        }

        #endregion

        #region csiCalcQuadrilatero

        #region Categorie proprietà

        /// <summary>
        /// The letter prefixes set the category order in an alphabetically sorted property grid;
        /// catVerticeD and catCalcolo share the "F)" prefix.
        /// </summary>
        private const string catLati = "B) Lati";
        private const string catVerticeA = "C) Vertice A";
        private const string catVerticeB = "D) Vertice B";
        private const string catVerticeC = "E) Vertice C";
        private const string catVerticeD = "F) Vertice D";
        private const string catCalcolo = "F) Calcolo";

        private const string errDomain = "Impossibile effettuare il calcolo";
        private const string errData = "Dati non validi";
        private const string errInput = "Input non valido";
        #endregion
        #region Proprietà

        /// <summary>
        /// The converter restricts Input to the strings in _ListofInput, and init may seed it with
        /// the first of them.
        /// </summary>
        [DisplayName("Tipo inserimento"), Description("Parametri di input:\nAB,BC,b: due lati + angolo compreso\nAB,a,c: un lato + 2 angoli non adiacenti"), Category("A) Generale"), TypeConverterAttribute(typeof(objStringConverter))]
        public string Input
        {
            set { setVar("Input", value); }
            get { return getVarS("Input"); }
        }

        // Vertice A
        [DisplayName("Nome"), Description("Nome del vertice A"), Category(catVerticeA)]
        public string NomeA
        {
            set { setVar("NomeA", value); }
            get { return getVarS("NomeA"); }
        }
        /// <summary>
        /// Read-only here: the value comes only from the variable store under "EstA", and this
        /// class never writes that key.
        /// </summary>
        [SdM(uSdM.m, uSdM.m), DisplayName("Est/X"), Description("Coordinata Est/X del vertice A"), Category(catVerticeA), Decimal(4), TypeConverter(typeof(selneNorDoubleConverter))]
        public double EstA
        {
            get { return getVarD("EstA"); }
        }
        [SdM(uSdM.m, uSdM.m), DisplayName("Nord/Y"), Description("Coordinata Nord/Y del vertice A"), Category(catVerticeA), Decimal(4), TypeConverter(typeof(selneNorDoubleConverter))]
        public double NordA
        {
            get { return getVarD("NordA"); }
        }
        [SdM(uSdM.grado_c, uSdM.grado_c), DisplayName("Angolo"), Description("Lettura dell'angolo in A"), Category(catVerticeA), Decimal(4), TypeConverter(typeof(selneNorDoubleConverter))]
        public double AngoloA
        {
            get { return getVarD("AngoloA"); }
        }

        // Vertice B
        [DisplayName("Nome"), Description("Nome del vertice B"), Category(catVerticeB)]
        public string NomeB
        {
            // NomeB has only a getter, so unlike the other vertex names it cannot be assigned
            // through the property.
            get { return getVarS("NomeB"); }
        }
        [SdM(uSdM.m, uSdM.m), DisplayName("Est/X"), Description("Coordinata Est/X del vertice B"), Category(catVerticeB), Decimal(4), TypeConverter(typeof(selneNorDoubleConverter))]
        public double EstB
        {
            get { return getVarD("EstB"); }
        }
        [SdM(uSdM.m, uSdM.m), DisplayName("Nord/Y"), Description("Coordinata Nord/Y del vertice B"), Category(catVerticeB), Decimal(4), TypeConverter(typeof(selneNorDoubleConverter))]
        public double NordB
        {
            get { return getVarD("NordB"); }
        }
        [SdM(uSdM.grado_c, uSdM.grado_c), DisplayName("Angolo"), Description("Lettura dell'angolo in B"), Category(catVerticeB), Decimal(4), TypeConverter(typeof(selneNorDoubleConverter))]
        public double AngoloB
        {
            get { return getVarD("AngoloB"); }
            set { setVar("AngoloB", value); }
        }

        // Vertice C
        [DisplayName("Nome"), Description("Nome del vertice C"), Category(catVerticeC)]
        public string NomeC
        {
            set { setVar("NomeC", value); }
            get { return getVarS("NomeC"); }
        }
        [SdM(uSdM.m, uSdM.m), DisplayName("Est/X"), Description("Coordinata Est/X del vertice C"), Category(catVerticeC), Decimal(4), TypeConverter(typeof(selneNorDoubleConverter))]
        public double EstC
        {
            get { return getVarD("EstC"); }
        }
        [SdM(uSdM.m, uSdM.m), DisplayName("Nord/Y"), Description("Coordinata Nord/Y del vertice C"), Category(catVerticeC), Decimal(4), TypeConverter(typeof(selneNorDoubleConverter))]
        public double NordC
        {
            get { return getVarD("NordC"); }
        }

        // Vertice D
        [DisplayName("Nome"), Description("Nome del vertice D"), Category(catVerticeD)]
        public string NomeD
        {
            set { setVar("NomeD", value); }
            get { return getVarS("NomeD"); }
        }
        [SdM(uSdM.m, uSdM.m), DisplayName("Est/X"), Description("Coordinata Est/X del vertice D"), Category(catVerticeD), Decimal(4), TypeConverter(typeof(selneNorDoubleConverter))]
        public double EstD
        {
            get { return getVarD("EstD"); }
        }
        [SdM(uSdM.m, uSdM.m), DisplayName("Nord/Y"), Description("Coordinata Nord/Y del vertice D"), Category(catVerticeD), Decimal(4), TypeConverter(typeof(selneNorDoubleConverter))]
        public double NordD
        {
            get { return getVarD("NordD"); }
        }
        /// <summary>
        /// Displayed in the vertex C category, although it is declared after the vertex D members.
        /// </summary>
        [SdM(uSdM.grado_c, uSdM.grado_c), DisplayName("Angolo"), Description("Lettura dell'angolo in C"), Category(catVerticeC), Decimal(4), TypeConverter(typeof(selneNorDoubleConverter))]
        public double AngoloC
        {
            get { return getVarD("AngoloC"); }
            set { setVar("AngoloC", value); }
        }

        [SdM(uSdM.m, uSdM.m), DisplayName("AB"), Description("Misura del lato AB"), Category(catLati), Decimal(4), TypeConverter(typeof(selneNorDoubleConverter))]
        public double AB
        {
            get { return getVarD("AB"); }
            set { setVar("AB", value); }
        }
        [SdM(uSdM.m, uSdM.m), DisplayName("BC"), Description("Misura del lato BC"), Category(catLati), Decimal(4), TypeConverter(typeof(selneNorDoubleConverter))]
        public double BC
        {
            get { return getVarD("BC"); }
            set { setVar("BC", value); }
        }
        [SdM(uSdM.m, uSdM.m), DisplayName("CD"), Description("Misura del lato CD"), Category(catLati), Decimal(4), TypeConverter(typeof(selneNorDoubleConverter))]
        public double CD
        {
            get { return getVarD("CD"); }
            set { setVar("CD", value); }
        }
        [SdM(uSdM.m, uSdM.m), DisplayName("DA"), Description("Misura del lato DA"), Category(catLati), Decimal(4), TypeConverter(typeof(selneNorDoubleConverter))]
        public double DA
        {
            get { return getVarD("DA"); }
            set { setVar("DA", value); }
        }

        /// <summary>
        /// Read-only and not set by recalc, so it shows whatever the store holds under "Area".
        /// </summary>
        [SdM(uSdM.m, uSdM.m), DisplayName("Area"), Description("Area"), Category("A) Generale"), Decimal(4), TypeConverter(typeof(selneNorDoubleConverter))]
        public double Area
        {
            get { return getVarD("Area"); }
        }
        [SdM(uSdM.m, uSdM.m), DisplayName("Perimetro"), Description("Perimetro"), Category("A) Generale"), Decimal(4), TypeConverter(typeof(selneNorDoubleConverter))]
        public double Perimetro
        {
            get { return getVarD("Perimetro"); }
        }


        #endregion
        #region Proprietà generali
        #region Input Converter
        /// <summary>
        /// Turns Input into a closed drop-down: standard values are both supported and exclusive,
        /// so the grid accepts only listed strings.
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
                // Only the property named "Input" gets the list; for any other property null is
                // returned, meaning no standard values are offered.
                if (context.PropertyDescriptor.Name.Equals("Input"))
                    return new StandardValuesCollection(_ListofInput);
                else
                    return null;
            }
        }
        #endregion
        /// <summary>
        /// Public, static and mutable, so it is shared by every instance; index 0 is the default
        /// that init writes into Input.
        /// </summary>
        public static string[] _ListofInput = { "AB,BC,CD,DA,a", "AB,BC,CD,a,b" };
        #endregion

        #endregion
    }
}
