/*
 * Lays out a straight run of up to five pipe segments from a stored base point and lets the user
 * create or clear them through two commands. getCommands offers "Genera" and "Reset", whose
 * command numbers 1 and 2 are the actions ExecuteAction dispatches to generaSchema and reset.
 * generaSchema asks getPunto for each segment's start point, which walks from (X, Y) along
 * Direzione by the earlier lengths, and makeTratto turns each segment into a new zenlelixCondotta
 * added to the component. All segment settings live in the object's variable store behind the
 * property getters and setters, and the pipe-type choices are a static array filled by init.
 */
namespace selneNor
{
    using System;
    using System.Collections.Generic;
    using System.ComponentModel;
    using System.Drawing.Design;
    using selneNor.Utility;
    using selneNor.core;
    using selneNor.Geometry;
    using selneNor.Drawing;

    /// <summary>
    /// Each Tratto n groups Nome n, Lunghezza n and Condotta n; a segment is generated only when
    /// its name is non-empty and its length is positive.
    /// </summary>
    public class zenlelixGeneraAcquedotto : zenlelixObject
    {
        /// <summary>
        /// Shared by every instance and null until some instance runs init; the Condotta getters
        /// read its first entry, so init must have run before they are read.
        /// </summary>
        public static string[] _ListofTipoCondotta = null;
        /// <summary>
        /// Choices for Posizione; a stored value matching neither makes generaSchema create
        /// nothing.
        /// </summary>
        public static string[] _ListofPosizione = { "Origine", "Destinazione" };

        /// <summary>
        /// Does not call init, so after this constructor alone _ListofTipoCondotta may still be
        /// null.
        /// </summary>
        public zenlelixGeneraAcquedotto(zenlelixComponent component)
            : base(component)
        {
        }

        public zenlelixGeneraAcquedotto(zenlelixComponent component, int index)
            : base(component, index)
        {
            // Fills the static pipe-type list once the base object is built.
            init();
        }

        public override void init()
        {
            base.init();

            // Refills the shared list from the component each time any instance initializes,
            // handing the previous array to fillStringList.
            _ListofTipoCondotta = base.component.fillStringList(_ListofTipoCondotta, 208, "Nome", "Categoria", "Materiali.Tubazioni", false); 

        }

        public override void setDefault()
        {
            base.setDefault();
            // Takes the stored object of this same type number from the component as the template
            // for the new values.
            copyFrom(this.component.getObject(this.zenlelixType()));
        }

        public override string objectName() { return "GeneraAcquedotto"; }
        public override int zenlelixType() { return 3123; }
        public override bool isSingle() { return true; }

        public override void copyFrom(zenlelixObject zenlelixObj)
        {
            base.copyFrom(zenlelixObj);
            // The cast throws InvalidCastException when zenlelixObj is another kind of zenlelix
            // object.
            zenlelixGeneraAcquedotto obj = (zenlelixGeneraAcquedotto)zenlelixObj;
            // Only the base point is copied at this level; everything else is left to
            // base.copyFrom.
            this.X = obj.X;
            this.Y = obj.Y;
        }

        public override Dictionary<string, zenlelixActionCommand> getCommands()
        {
            // A fresh dictionary on each call, keyed by title, so the two titles must stay
            // distinct or Add throws ArgumentException.
            Dictionary<string, zenlelixActionCommand> _commands = new Dictionary<string, zenlelixActionCommand>();

            zenlelixActionCommand cmd = new zenlelixActionCommand(this.component, this);
            cmd.bSend2obj = true;
            // Must match case 1 in ExecuteAction, which runs generaSchema.
            cmd.cmd = 1;
            cmd.bDataEditView = true;
            cmd.ot_type = this.zenlelixType();
            cmd.objID = this.ID;
            cmd.icon = 1056;
            cmd.title = "Genera";
            _commands.Add(cmd.title, cmd);

            cmd = new zenlelixActionCommand(this.component, this);
            cmd.bSend2obj = true;
            // Must match case 2 in ExecuteAction, which runs reset.
            cmd.cmd = 2;
            cmd.bDataEditView = true;
            cmd.ot_type = this.zenlelixType();
            cmd.objID = this.ID;
            cmd.icon = 1087;
            cmd.title = "Reset";
            _commands.Add(cmd.title, cmd);


            return _commands;
        }

        public override bool ExecuteAction(object sender, int action, int param1, int param2, string param3)
        {
            // Only actions 1 and 2 return true; any other number falls through and returns false.
            switch (action)
            {
                case 1:
                    generaSchema();
                    IPellelixView view = this.component.getView(this.Vista);
                    return true;
                case 2:
                    reset();
                    return true;
                default:
                    break;
            }

            return false;
        }

        /// <summary>
        /// Returns the start of segment i by adding, in order, the displacement of each earlier
        /// segment with positive length, each length multiplied by 100, along Direzione in degrees.
        /// Example: X = 0, Y = 0, Direzione = 0, Lunghezza1 = 2, Lunghezza2 = 3 gives (0, 0) for i
        /// = 1, (200, 0) for i = 2 and (500, 0) for i = 3. A segment with positive length but an
        /// empty name still shifts later points, leaving a gap. Any i outside 1 to 5 gets the point
        /// past all five segments.
        /// </summary>
        public point3D getPunto(int i)
        {
            point3D pto = new point3D(X, Y);

            if (i == 1)
                return pto;

            // Non-positive lengths add nothing, matching generaSchema, which skips such segments.
            if (this.Lunghezza1 > 0.0)
            {
                pto.x = pto.x + Lunghezza1 * 100 * Math.Cos(Direzione * Math.PI / 180.0);
                pto.y = pto.y + Lunghezza1 * 100 * Math.Sin(Direzione * Math.PI / 180.0);
            }
            if (i == 2)
                return pto;

            if (this.Lunghezza2 > 0.0)
            {
                pto.x = pto.x + Lunghezza2 * 100 * Math.Cos(Direzione * Math.PI / 180.0);
                pto.y = pto.y + Lunghezza2 * 100 * Math.Sin(Direzione * Math.PI / 180.0);
            }
            if (i == 3)
                return pto;

            if (this.Lunghezza3 > 0.0)
            {
                pto.x = pto.x + Lunghezza3 * 100 * Math.Cos(Direzione * Math.PI / 180.0);
                pto.y = pto.y + Lunghezza3 * 100 * Math.Sin(Direzione * Math.PI / 180.0);
            }
            if (i == 4)
                return pto;

            if (this.Lunghezza4 > 0.0)
            {
                pto.x = pto.x + Lunghezza4 * 100 * Math.Cos(Direzione * Math.PI / 180.0);
                pto.y = pto.y + Lunghezza4 * 100 * Math.Sin(Direzione * Math.PI / 180.0);
            }
            if (i == 5)
                return pto;

            if (this.Lunghezza5 > 0.0)
            {
                pto.x = pto.x + Lunghezza5 * 100 * Math.Cos(Direzione * Math.PI / 180.0);
                pto.y = pto.y + Lunghezza5 * 100 * Math.Sin(Direzione * Math.PI / 180.0);
            }

            return pto;
        }

        /// <summary>
        /// Builds one pipe as a two-point polyline at z = 0, running lunghezza from pto at angle
        /// degrees. With bInverse set the points are swapped, so the polyline ends at pto instead
        /// of starting there. Callers pass the length already multiplied by 100, the same scale
        /// getPunto uses, so each pipe ends where the next one begins.
        /// </summary>
        public void makeTratto(point3D pto, double angle, string Nome, double lunghezza, string tipo, double Utenze, bool bInverse)
        {
            zenlelixCondotta condotta = new zenlelixCondotta(component);
            condotta.createDataRow();
            condotta.setDefault();
            // Written after setDefault, so the default step cannot replace the chosen pipe type.
            condotta.setVar("Tipologia", tipo);
            
            point3D[] pline;
            if (!bInverse)
            {
                pline = new point3D[]
                        {
                            new point3D(pto.x, pto.y, 0.0),
                            new point3D(pto.x + lunghezza * Math.Cos(angle * Math.PI / 180.0), pto.y + lunghezza * Math.Sin(angle * Math.PI / 180.0), 0.0)
                        };
            }
            else
            {
                pline = new point3D[]
                        {
                            new point3D(pto.x + lunghezza * Math.Cos(angle * Math.PI / 180.0), pto.y + lunghezza * Math.Sin(angle * Math.PI / 180.0), 0.0),
                            new point3D(pto.x, pto.y, 0.0)
                        };
            }

            condotta.saveCoords(pline);
            condotta.Nome = Nome;
            // The pipe is fully set up, coordinates and name included, before it is registered
            // with the component.
            component.addNewObject(condotta);
        }

        /// <summary>
        /// In Origine mode each segment runs away from (X, Y), created from 1 up to 5; in
        /// Destinazione mode the same geometry is created from 5 down to 1 with bInverse set, so
        /// every pipe points back toward (X, Y). Example: base point at the origin, Direzione = 0,
        /// Lunghezza1 = 2, Lunghezza2 = 3 gives (0,0)-(200,0) and (200,0)-(500,0) in Origine, and
        /// (500,0)-(200,0) then (200,0)-(0,0) in Destinazione. Each call adds new pipes and removes
        /// none.
        /// </summary>
        public void generaSchema()
        {
            // String.Equals is case-sensitive, so only the exact list spellings select a mode.
            if (this.Posizione.Equals("Origine"))
            {
                if (!Nome1.Equals("") && Lunghezza1 > 0)
                    makeTratto(getPunto(1), Direzione, Nome1, Lunghezza1 * 100.0, Condotta1, 0.0, false);

                if (!Nome2.Equals("") && Lunghezza2 > 0)
                    makeTratto(getPunto(2), Direzione, Nome2, Lunghezza2 * 100.0, Condotta2, 0.0, false);

                if (!Nome3.Equals("") && Lunghezza3 > 0)
                    makeTratto(getPunto(3), Direzione, Nome3, Lunghezza3 * 100.0, Condotta3, 0.0, false);

                if (!Nome4.Equals("") && Lunghezza4 > 0)
                    makeTratto(getPunto(4), Direzione, Nome4, Lunghezza4 * 100.0, Condotta4, 0.0, false);

                if (!Nome5.Equals("") && Lunghezza5 > 0)
                    makeTratto(getPunto(5), Direzione, Nome5, Lunghezza5 * 100.0, Condotta5, 0.0, false);
            }
            else if (this.Posizione.Equals("Destinazione"))
            {
                if (!Nome5.Equals("") && Lunghezza5 > 0)
                    makeTratto(getPunto(5), Direzione, Nome5, Lunghezza5 * 100.0, Condotta5, 0.0, true);

                if (!Nome4.Equals("") && Lunghezza4 > 0)
                    makeTratto(getPunto(4), Direzione, Nome4, Lunghezza4 * 100.0, Condotta4, 0.0, true);

                if (!Nome3.Equals("") && Lunghezza3 > 0)
                    makeTratto(getPunto(3), Direzione, Nome3, Lunghezza3 * 100.0, Condotta3, 0.0, true);

                if (!Nome2.Equals("") && Lunghezza2 > 0)
                    makeTratto(getPunto(2), Direzione, Nome2, Lunghezza2 * 100.0, Condotta2, 0.0, true);

                if (!Nome1.Equals("") && Lunghezza1 > 0)
                    makeTratto(getPunto(1), Direzione, Nome1, Lunghezza1 * 100.0, Condotta1, 0.0, true);
            }
        }

        /// <summary>
        /// Zeroes all lengths and empties all names, so a following generaSchema creates nothing,
        /// and sets every pipe type to the Tipologia of the component's default object 115; X, Y,
        /// Direzione and Posizione are left as they are.
        /// </summary>
        public void reset()
        {
            string thisMaterialeTubazione = this.component.getDefaultObject(115).getVarS("Tipologia");
            Lunghezza1 = Lunghezza2 = Lunghezza3 = Lunghezza4 = Lunghezza5 = 0;
            Condotta1 = Condotta2 = Condotta3 = Condotta4 = Condotta5 = thisMaterialeTubazione;
            Nome1 = Nome2 = Nome3 = Nome4 = Nome5 = "";
        }

        /// <summary>
        /// Degrees as fed to Math.Cos and Math.Sin after conversion: 0 points along +x and 90 along
        /// +y.
        /// </summary>
        [Description("Direzione dei tratti"), Category("A) Generale"), TypeConverter(typeof(selneNorDoubleConverter))]
        public double Direzione
        { get { return this.getVarD("Direzione"); } set { this.setVar("Direzione", value); } }

        [Description("Posizione del punto di generazione"), Category("A) Generale"), TypeConverter(typeof(objStringConverter))]
        public string Posizione
        { get { return getCheckString("Posizione", _ListofPosizione[0]); } set { setVar("Posizione", value); } }

        [Description("Nome"), Category("Tratto1")]
        public string Nome1
        { get { return this.getVarS("Nome1"); } set { this.setVar("Nome1", value); } }
        [SdM(uSdM.m, uSdM.inch)]
        [Description("Lunghezza"), Category("Tratto1")]
        public double Lunghezza1
        { get { return this.getVarD("Lunghezza1"); } set { this.setVarRange("Lunghezza1", value); } }
        [Description("Tipologia di condotta"), Category("Tratto1"), TypeConverter(typeof(objStringConverter))]
        public string Condotta1
        { get { return getCheckString("Condotta1", _ListofTipoCondotta[0]); } set { setVar("Condotta1", value); } }

        [Description("Nome"), Category("Tratto2")]
        public string Nome2
        { get { return this.getVarS("Nome2"); } set { this.setVar("Nome2", value); } }
        [SdM(uSdM.m, uSdM.inch)]
        [Description("Lunghezza"), Category("Tratto2")]
        public double Lunghezza2
        { get { return this.getVarD("Lunghezza2"); } set { this.setVarRange("Lunghezza2", value); } }
        [Description("Tipologia di condotta"), Category("Tratto2"), TypeConverter(typeof(objStringConverter))]
        public string Condotta2
        { get { return getCheckString("Condotta2", _ListofTipoCondotta[0]); } set { setVar("Condotta2", value); } }

        [Description("Nome"), Category("Tratto3")]
        public string Nome3
        { get { return this.getVarS("Nome3"); } set { this.setVar("Nome3", value); } }
        [SdM(uSdM.m, uSdM.inch)]
        [Description("Lunghezza"), Category("Tratto3")]
        public double Lunghezza3
        { get { return this.getVarD("Lunghezza3"); } set { this.setVarRange("Lunghezza3", value); } }
        [Description("Tipologia di condotta"), Category("Tratto3"), TypeConverter(typeof(objStringConverter))]
        public string Condotta3
        { get { return getCheckString("Condotta3", _ListofTipoCondotta[0]); } set { setVar("Condotta3", value); } }

        [Description("Nome"), Category("Tratto4")]
        public string Nome4
        { get { return this.getVarS("Nome4"); } set { this.setVar("Nome4", value); } }
        [SdM(uSdM.m, uSdM.inch)]
        [Description("Lunghezza"), Category("Tratto4")]
        public double Lunghezza4
        { get { return this.getVarD("Lunghezza4"); } set { this.setVarRange("Lunghezza4", value); } }
        [Description("Tipologia di condotta"), Category("Tratto4"), TypeConverter(typeof(objStringConverter))]
        public string Condotta4
        { get { return getCheckString("Condotta4", _ListofTipoCondotta[0]); } set { setVar("Condotta4", value); } }

        [Description("Nome"), Category("Tratto5")]
        public string Nome5
        { get { return this.getVarS("Nome5"); } set { this.setVar("Nome5", value); } }
        [SdM(uSdM.m, uSdM.inch)]
        [Description("Lunghezza"), Category("Tratto5")]
        public double Lunghezza5
        { get { return this.getVarD("Lunghezza5"); } set { this.setVarRange("Lunghezza5", value); } }
        [Description("Tipologia di collettore"), Category("Tratto5"), TypeConverter(typeof(objStringConverter))]
        public string Condotta5
        { get { return getCheckString("Condotta5", _ListofTipoCondotta[0]); } set { setVar("Condotta5", value); } }

        /// <summary>
        /// Base point where getPunto starts; hidden from the property grid and copied by copyFrom.
        /// </summary>
        [Browsable(false)]
        public double X
        { get { return this.getVarD("X"); } set { this.setVar("X", value); } }
        [Browsable(false)]
        public double Y
        { get { return this.getVarD("Y"); } set { this.setVar("Y", value); } }

        /// <summary>
        /// Hidden view number that ExecuteAction hands to component.getView after generating.
        /// </summary>
        [Browsable(false)]
        public int Vista
        { get { return this.getVarI("Vista"); } set { this.setVar("Vista", value); } }

        /// <summary>
        /// Exclusive standard values turn the grid field into a fixed drop-down; the list is picked
        /// by property name, and an unmatched name gets null.
        /// </summary>
        class objStringConverter : StringConverter
        {
            public override Boolean GetStandardValuesSupported(ITypeDescriptorContext context)
            {
                return true;
            }
            public override Boolean GetStandardValuesExclusive(ITypeDescriptorContext context)
            {
                return true;
            }
            public override TypeConverter.StandardValuesCollection GetStandardValues(ITypeDescriptorContext context)
            {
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
    }

}
