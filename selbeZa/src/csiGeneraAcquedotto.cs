/*
 * Stores a start point, a direction and up to five named pipe segments, and turns them into
 * csiCondotta objects on demand. Every property keeps its value in the base object's named
 * variables through the getVar and setVar calls, and the property grid edits the pipe types and
 * Posizione through drop-downs from objStringConverter. The Genera command runs generaSchema,
 * which calls getPunto to find each segment's start by summing earlier lengths along Direzione,
 * then makeTratto to create and add each pipe. The Reset command clears the segments. Posizione
 * decides whether each pipe runs away from or toward the generation side.
 */
using System;
using System.ComponentModel;
using System.Drawing.Design;
using System.Collections.Generic;


namespace selbeZa
{
   
    public class csiGeneraAcquedotto : csiObject
    {

        /// <summary>
        /// Builds with index 0 and, unlike the two-argument constructor, does not call init, so the
        /// shared pipe-type list is filled only if init runs by some other path.
        /// </summary>
        public csiGeneraAcquedotto(csiComponent component) : base(component, 0) { }
        public csiGeneraAcquedotto(csiComponent component, int index)
            : base(component, index)
        {
            init();
        }

        public override void init()
        {
            base.init();
            // Fills the static list shared by every instance; the Condotta getters read its first
            // entry as their fallback, so the list must hold at least one entry before they run.
            _ListofTipoCondotta = component.fillStringList(_ListofTipoCondotta, 208, "Nome", "Categoria", "Materiali.Tubazioni", false);
        }

        public override void setDefault()
        {
            base.setDefault();
            // Takes its values from the object the component returns for this type code, through
            // the copyFrom override below.
            copyFrom(component.getObject(csiType()));
        }

        public override string objectName() { return "GeneraAcquedotto"; }
        /// <summary>
        /// The same type code is set as ot_type on both commands and is used to fetch defaults in
        /// setDefault.
        /// </summary>
        public override int csiType() { return 3123; }
        public override bool isSingle() { return true; }

        public override void copyFrom(csiObject csiObj)
        {
            base.copyFrom(csiObj);
            // The cast throws InvalidCastException when the source is a different csiObject
            // subclass; this override copies only X and Y itself and leaves any other values to
            // base.copyFrom.
            csiGeneraAcquedotto obj = (csiGeneraAcquedotto)csiObj;
            X = obj.X;
            Y = obj.Y;
        }

        #region Commands

        public override Dictionary<string, csiActionCommand> getCommands()
        {
            // Commands are keyed by title, so titles must differ, because Add throws
            // ArgumentException on a duplicate key; the cmd values 1 and 2 are the action numbers
            // ExecuteAction switches on.
            Dictionary<string, csiActionCommand> cmds = new Dictionary<string, csiActionCommand>();

            csiActionCommand c = new csiActionCommand(component, this);
            c.bSend2obj = true;
            c.cmd = 1;
            c.bDataEditView = true;
            c.ot_type = csiType();
            c.objID = ID;
            c.icon = 1056;
            c.title = "Genera";
            cmds.Add(c.title, c);
            c = new csiActionCommand(component, this);
            c.bSend2obj = true;
            c.cmd = 2;
            c.bDataEditView = true;
            c.ot_type = csiType();
            c.objID = ID;
            c.icon = 1087;
            c.title = "Reset";
            cmds.Add(c.title, c);
            return cmds;
        }

        /// <summary>
        /// Executing the action 
        /// </summary>
        /// <param name="action">action idendtifier</param>
        /// <param name="param1">first parameter</param>
        /// <param name="param2">second parameter</param>
        /// <param name="param3">third parameter</param>
        /// <returns></returns>
        public override bool ExecuteAction(object sender, int action, int param1, int param2, string param3)
        {
            switch (action)
            {
                case 1:
                    generaSchema();
                    // After generating, asks the component for the view whose index is stored in
                    // Vista.
                    component.getView(Vista);
                    return true;
                case 2:
                    reset();
                    return true;
                // Returning false tells the caller the action was not handled by this object.
                default:
                    return false;

            }
        }

        #endregion

        /// <summary>
        /// Static, so one list serves all instances and all five Condotta drop-downs; it stays null
        /// until init fills it.
        /// </summary>
        public static string[] _ListofTipoCondotta = null;
        public static string[] _ListofPosizione = new string[] { "Origine", "Destinazione" };
        /// <summary>
        /// Gives the property grid a drop-down whose values depend on the name of the property
        /// being edited.
        /// </summary>
        class objStringConverter : StringConverter
        {
            public override Boolean GetStandardValuesSupported(ITypeDescriptorContext context)
            {
                return true;
            }
            public override Boolean GetStandardValuesExclusive(ITypeDescriptorContext context)
            {
                // Exclusive means the grid offers only the listed values and no free text.
                return true;
            }
            public override System.ComponentModel.TypeConverter.StandardValuesCollection
            GetStandardValues(ITypeDescriptorContext context)
            {
                // The five Condotta properties and TipoCondotta share the pipe-type list,
                // Posizione gets its two fixed values, and any other property name gets null.
                if (context.PropertyDescriptor.Name.Equals("TipoCondotta") ||
                    context.PropertyDescriptor.Name.Equals("Condotta1") ||
                    context.PropertyDescriptor.Name.Equals("Condotta2") ||
                    context.PropertyDescriptor.Name.Equals("Condotta3") ||
                    context.PropertyDescriptor.Name.Equals("Condotta4") ||
                    context.PropertyDescriptor.Name.Equals("Condotta5"))
                    return new TypeConverter.StandardValuesCollection(_ListofTipoCondotta);
                else if (context.PropertyDescriptor.Name.Equals("Posizione"))
                    return new TypeConverter.StandardValuesCollection(_ListofPosizione);
                else
                    return null;
            }

        }


        // Paramerti

        [Category("A) Generale"),
        Description("Direzione dei tratti"),
        TypeConverter(typeof(selneNorDoubleConverter))]       
        public Double Direzione
        {
            // Angle in degrees from the positive x axis toward positive y; getPunto and makeTratto
            // convert it to radians by multiplying by PI/180.
            get { return getVarD("Direzione"); }
            set { setVar("Direzione", value); }
        }
        [Category("A) Generale"),
        Description("Posizione del punto di generazione"),
        TypeConverter(typeof(objStringConverter))]    
        public String Posizione
        {
            // Passes "Origine" to getCheckString as the fallback; generaSchema acts only on
            // "Origine" or "Destinazione" and creates nothing for any other value.
            get { return getCheckString("Posizione", _ListofPosizione[0]); }
            set { setVar("Posizione", value); }
        }
        [Category("Tratto1"),
        Description("Nome")]       
        public String Nome1
        {
            get { return getVarS("Nome1"); }
            set { setVar("Nome1", value); }
        }
        [Category("Tratto1")]
        [SdM(uSdM.m, uSdM.inch)]
        [Description("Lunghezza")]
        public Double Lunghezza1
        {
            // Both getPunto and generaSchema multiply this value by 100 before using it as a
            // coordinate distance, and a value of zero or less makes the segment skipped.
            get { return getVarD("Lunghezza1"); }
            set { setVarRange("Lunghezza1", value); }
        }
        [Category("Tratto1"),
        Description("Tipologia di condotta"),
        TypeConverter(typeof(objStringConverter))]       
        public String Condotta1
        {
            // Passes the first pipe type to getCheckString as the fallback.
            get { return getCheckString("Condotta1", _ListofTipoCondotta[0]); }
            set { setVar("Condotta1", value); }
        }
        [Category("Tratto2"),
        Description("Nome")]       
        public String Nome2
        {
            get { return getVarS("Nome2"); }
            set { setVar("Nome2", value); }
        }
        [Category("Tratto2")]
        [SdM(uSdM.m, uSdM.inch)]
        [Description("Lunghezza")]
        public Double Lunghezza2
        {
            get { return getVarD("Lunghezza2"); }
            set { setVarRange("Lunghezza2", value); }
        }
        [Category("Tratto2"),
        Description("Tipologia di condotta"),
        TypeConverter(typeof(objStringConverter))]       
        public String Condotta2
        {
            get { return getCheckString("Condotta2", _ListofTipoCondotta[0]); }
            set { setVar("Condotta2", value); }
        }
        [Category("Tratto3"),
        Description("Nome")]       
        public String Nome3
        {
            get { return getVarS("Nome3"); }
            set { setVar("Nome3", value); }
        }
        [Category("Tratto3")]
        [SdM(uSdM.m, uSdM.inch)]
        [Description("Lunghezza")]
        public Double Lunghezza3
        {
            get { return getVarD("Lunghezza3"); }
            set { setVarRange("Lunghezza3", value); }
        }
        [Category("Tratto3"),
        Description("Tipologia di condotta"),
        TypeConverter(typeof(objStringConverter))]       
        public String Condotta3
        {
            get { return getCheckString("Condotta3", _ListofTipoCondotta[0]); }
            set { setVar("Condotta3", value); }
        }
        [Category("Tratto4"),
        Description("Nome")]       
        public String Nome4
        {
            get { return getVarS("Nome4"); }
            set { setVar("Nome4", value); }
        }
        [Category("Tratto4")]
        [SdM(uSdM.m, uSdM.inch)]
        [Description("Lunghezza")]
        public Double Lunghezza4
        {
            get { return getVarD("Lunghezza4"); }
            set { setVarRange("Lunghezza4", value); }
        }
        [Category("Tratto4"),
        Description("Tipologia di condotta"),
        TypeConverter(typeof(objStringConverter))]       
        public String Condotta4
        {
            get { return getCheckString("Condotta4", _ListofTipoCondotta[0]); }
            set { setVar("Condotta4", value); }
        }
        [Category("Tratto5"),
        Description("Nome")]       
        public String Nome5
        {
            get { return getVarS("Nome5"); }
            set { setVar("Nome5", value); }
        }
        [Category("Tratto5")]
        [SdM(uSdM.m, uSdM.inch)]
        [Description("Lunghezza")]
        public Double Lunghezza5
        {
            get { return getVarD("Lunghezza5"); }
            set { setVarRange("Lunghezza5", value); }
        }
        [Category("Tratto5"),
        Description("Tipologia di collettore"),
        TypeConverter(typeof(objStringConverter))]       
        public String Condotta5
        {
            get { return getCheckString("Condotta5", _ListofTipoCondotta[0]); }
            set { setVar("Condotta5", value); }
        }
        [Browsable(false)]
        public Double X
        {
            // X and Y hold the generation point, are hidden from the grid and are the only values
            // copyFrom copies itself.
            get { return getVarD("X"); }
            set { setVar("X", value); }
        }
        [Browsable(false)]
        public Double Y
        {
            get { return getVarD("Y"); }
            set { setVar("Y", value); }
        }
        [Browsable(false)]
        public int Vista
        {
            get { return getVarI("Vista"); }
            set { setVar("Vista", value); }
        }


        /// <summary>
        /// Returns the start of segment i by walking from (X,Y) along Direzione and adding each
        /// earlier segment's length times 100; segments of length zero or less add nothing.
        /// Example: X=0, Y=0, Direzione=0, Lunghezza1=2, Lunghezza2=3 gives getPunto(1)=(0,0),
        /// getPunto(2)=(200,0) and getPunto(3)=(500,0). An i outside 1 to 5 returns the end of all
        /// five segments.
        /// </summary>
        public point3D getPunto(int i)
        {
            point3D pto = new point3D(X, Y);
            if (i == 1)
                return pto;
            // Only the length is tested here, so a segment with a positive length but an empty
            // name still shifts later points, although generaSchema creates no pipe for it.
            if (Lunghezza1 > 0) {
                pto.x += Lunghezza1 * 100 * Math.Cos(Direzione * (Math.PI / 180));
                pto.y += Lunghezza1 * 100 * Math.Sin(Direzione * (Math.PI / 180));
            }
            if ( i == 2)
                return pto;
            if (Lunghezza2 > 0)
            {
                pto.x += Lunghezza2 * 100 * Math.Cos(Direzione * (Math.PI / 180));
                pto.y += Lunghezza2 * 100 * Math.Sin(Direzione * (Math.PI / 180));
            }
            if (i == 3)
                return pto;
            if (Lunghezza3 > 0)
            {
                pto.x += Lunghezza3 * 100 * Math.Cos(Direzione * (Math.PI / 180));
                pto.y += Lunghezza3 * 100 * Math.Sin(Direzione * (Math.PI / 180));
            }
            if (i == 4)
                return pto;
            if (Lunghezza4 > 0)
            {
                pto.x += Lunghezza4 * 100 * Math.Cos(Direzione * (Math.PI / 180));
                pto.y += Lunghezza4 * 100 * Math.Sin(Direzione * (Math.PI / 180));
            }
            if (i == 5)
                return pto;
            if (Lunghezza5 > 0)
            {
                pto.x += Lunghezza5 * 100 * Math.Cos(Direzione * (Math.PI / 180));
                pto.y += Lunghezza5 * 100 * Math.Sin(Direzione * (Math.PI / 180));
            }
            return pto;


        }

        /// <summary>
        /// Creates one csiCondotta of type tipo, lunghezza units long at angle degrees from pto,
        /// names it and adds it to the component; lunghezza arrives already multiplied by 100.
        /// </summary>
        public void makeTratto(point3D pto, double angle, String Nome, double lunghezza, String tipo, double Utenze, bool bInverse)
        {


            csiCondotta csiCond = new csiCondotta(component);
            csiCond.createDataRow();
            csiCond.setDefault();


            csiCond.setVar("Tipologia", tipo);

            point3D[] ePT = new point3D[2];
            // With bInverse the ends swap, so the pipe's first point is the far end. Example:
            // pto=(100,0), angle=0, lunghezza=300 gives (100,0) to (400,0), or (400,0) to (100,0)
            // when inverted.
            if (!bInverse)
            {
                ePT[0] = new point3D(pto.x, pto.y, 0);
                ePT[1] = new point3D(pto.x + lunghezza * Math.Cos(angle * (Math.PI / 180)), pto.y + lunghezza * Math.Sin(angle * (Math.PI / 180)), 0);
            }
            else
            {
                ePT[0] = new point3D(pto.x + lunghezza * Math.Cos(angle * (Math.PI / 180)), pto.y + lunghezza * Math.Sin(angle * (Math.PI / 180)), 0);
                ePT[1] = new point3D(pto.x, pto.y, 0);
            }
            // Both end points are stored under coordinate index 0, with z set to 0.
            csiCond.saveCoords(0, ePT);
            csiCond.Nome = Nome;
            component.addNewObject(csiCond);




        }

        /// <summary>
        /// Origine creates segments 1 to 5 running forward from the generation point, while
        /// Destinazione creates them from 5 down to 1 with their ends swapped. A segment is created
        /// only when its name is non-empty and its length is positive. Each call adds new objects,
        /// so a second run adds another set of pipes.
        /// </summary>
        public void generaSchema()
        {
            if (Posizione.Equals("Origine"))
            {
                if (!Nome1.Equals("") && Lunghezza1 > 0)
                    makeTratto(getPunto(1), Direzione, Nome1, Lunghezza1 * 100, Condotta1, 0, false);
                if (!Nome2.Equals("") && Lunghezza2 > 0)
                    makeTratto(getPunto(2), Direzione, Nome2, Lunghezza2 * 100, Condotta2, 0, false);
                if (!Nome3.Equals("") && Lunghezza3 > 0)
                    makeTratto(getPunto(3), Direzione, Nome3, Lunghezza3 * 100, Condotta3, 0, false);
                if (!Nome4.Equals("") && Lunghezza4 > 0)
                    makeTratto(getPunto(4), Direzione, Nome4, Lunghezza4 * 100, Condotta4, 0, false);
                if (!Nome5.Equals("") && Lunghezza5 > 0)
                    makeTratto(getPunto(5), Direzione, Nome5, Lunghezza5 * 100, Condotta5, 0, false);
            }
            else if (Posizione.Equals("Destinazione"))
            {
                // Each segment starts at the same getPunto point as in the Origine branch; only
                // the creation order and the end order change.
                if (!Nome5.Equals("") && Lunghezza5 > 0)
                    makeTratto(getPunto(5), Direzione, Nome5, Lunghezza5 * 100, Condotta5, 0, true);
                if (!Nome4.Equals("") && Lunghezza4 > 0)
                    makeTratto(getPunto(4), Direzione, Nome4, Lunghezza4 * 100, Condotta4, 0, true);
                if (!Nome3.Equals("") && Lunghezza3 > 0)
                    makeTratto(getPunto(3), Direzione, Nome3, Lunghezza3 * 100, Condotta3, 0, true);
                if (!Nome2.Equals("") && Lunghezza2 > 0)
                    makeTratto(getPunto(2), Direzione, Nome2, Lunghezza2 * 100, Condotta2, 0, true);
                if (!Nome1.Equals("") && Lunghezza1 > 0)
                    makeTratto(getPunto(1), Direzione, Nome1, Lunghezza1 * 100, Condotta1, 0, true);

            }
        }

        /// <summary>
        /// Sets all five lengths to 0, all names to empty and all pipe types to the Tipologia of
        /// the component's default object for code 115. Direzione, Posizione, X and Y keep their
        /// values, and generaSchema then creates nothing until a segment gets a name and a length
        /// again.
        /// </summary>
        public void reset()
        {
            String def = component.getDefaultObject(115).getVarS("Tipologia");
            Lunghezza1 = Lunghezza2 = Lunghezza3 = Lunghezza4 = Lunghezza5 = 0;
            Condotta1 = Condotta2 = Condotta3 = Condotta4 = Condotta5 = def;
            Nome1 = Nome2 = Nome3 = Nome4 = Nome5 = "";
                    


        }
    }
}
