/*
 * Lays out a floor strip as plan objects: from the start point X, Y and a direction it adds floor
 * fields (csiCampoSolaioLC) and reinforced-concrete beams (csiTraveCA) to the component. The strip
 * holds up to five spans between six beam tipologies, plus optional left and right overhangs. The
 * type lists offered in the property grid are static arrays filled by init and served by the
 * nested converter. getCommands offers "Genera" and "Reset", and ExecuteAction sends them to
 * generaCarpenteria and reset. generaCarpenteria moves a cursor kept in the fields xo, yo and
 * angle, which makeLuce reads and advances, so spans must be laid out in order from the left end.
 */
using System;
using System.ComponentModel;
using System.Collections.Generic;

namespace selbeZa
{
    public class csiGeneraSolaio : csiObject
    {
        /// <summary>
        /// Static lists are shared by every instance; the tipology lists stay null until init fills
        /// them, and the getters below read element 0 as their fallback.
        /// </summary>
        public static string[] _ListofDirezione = new string[] {"Orizzontale","Verticale" };
        public static string[] _ListofTipoSolaio = null;
        public static string[] _ListofTipoTrave = null;
        /// <summary>
        /// Cursor state for generation: xo and yo give the position reached so far, and angle is 0
        /// for a horizontal strip or 90 for a vertical one.
        /// </summary>
        private double xo = 0;
        private double yo = 0;
        private double angle = 0;

        /// <summary>
        /// Marking the standard values as exclusive makes the property grid show a drop-down
        /// limited to the listed names, not free text.
        /// </summary>
        class objStringConverter : StringConverter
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
                // The list is chosen by the property's name; StartsWith covers all six properties
                // TipoTrave1 to TipoTrave6 with one shared list.
                if(context.PropertyDescriptor.Name=="Direzione")
                    return new TypeConverter.StandardValuesCollection(_ListofDirezione);
                else if(context.PropertyDescriptor.Name == "TipoSolaio")
                    return new TypeConverter.StandardValuesCollection( _ListofTipoSolaio);
                else if (context.PropertyDescriptor.Name.StartsWith("TipoTrave"))
                    return new TypeConverter.StandardValuesCollection(_ListofTipoTrave);
                return null;
            }
        }

        [System.ComponentModel.Description("Direzione del solaio")]
        [System.ComponentModel.Category("A) Generale")]
        [System.ComponentModel.TypeConverterAttribute(typeof(objStringConverter))]
        public string Direzione
        {
            // The first entry of the matching list is passed to getCheckString as its fallback
            // value.
            get { return getCheckString("Direzione", _ListofDirezione[0]); }
            set { setVar("Direzione", value); }
        }

        /// <summary>
        /// The left overhang uses setVar without a range; 0 means no overhang, and
        /// generaCarpenteria then places the first beam directly at X, Y.
        /// </summary>
        [SdM(uSdM.m, uSdM.inch)]
        [System.ComponentModel.Description("Luce dello sbalzo a sinistra 0=non esiste")]
        [System.ComponentModel.Category("A) Generale")]
        public double SbalzoSx
        {
            get { return getVarD("SbalzoSx"); }
            set { setVar("SbalzoSx", value); }
        }


        [DisplayName("Trave al 1° appoggio")]
        [System.ComponentModel.Description("Tipologia di trave al 1° appoggio")]
        [System.ComponentModel.Category("A) Generale")]
        [System.ComponentModel.TypeConverterAttribute(typeof(objStringConverter))]
        public string TipoTrave1
        {
            get { return getCheckString("TipoTrave1", _ListofTipoTrave[0]); }
            set { setVar("TipoTrave1", value); }
        }
        /// <summary>
        /// Luce1 has a lower bound of 0.5 while the later spans allow 0, so the first span always
        /// exists and 0 marks a later span as absent.
        /// </summary>
        [SdM(uSdM.m, uSdM.inch)]
        [Range("[0.5;10]")]
        [System.ComponentModel.Description("Luce della prima campata")]
        [System.ComponentModel.Category("A) Generale")]
        public double Luce1
        {
            get { return getVarD("Luce1"); }
            set { setVarRange("Luce1", value); }
        }

        [DisplayName("Trave al 2° appoggio")]
        [System.ComponentModel.Description("Tipologia di trave al 2° appoggio")]
        [System.ComponentModel.Category("A) Generale")]
        [System.ComponentModel.TypeConverterAttribute(typeof(objStringConverter))]
        public string TipoTrave2
        {
            get { return getCheckString("TipoTrave2", _ListofTipoTrave[0]); }
            set { setVar("TipoTrave2", value); }
        }

        [SdM(uSdM.m,uSdM.inch)]
        [Range("[0;10]")]
        [System.ComponentModel.Description("Luce della seconda campata 0=non esiste")]
        [System.ComponentModel.Category("A) Generale")]
        public double Luce2
        {
            get { return getVarD("Luce2"); }
            set { setVarRange("Luce2", value); }
        }

        [DisplayName("Trave al 3° appoggio")]
        [System.ComponentModel.Description("Tipologia di trave al 3° appoggio")]
        [System.ComponentModel.Category("A) Generale")]
        [System.ComponentModel.TypeConverterAttribute(typeof(objStringConverter))]
        public string TipoTrave3
        {
            get { return getCheckString("TipoTrave3", _ListofTipoTrave[0]); }
            set { setVar("TipoTrave3", value); }
        }

        [SdM(uSdM.m, uSdM.inch)]
        [Range("[0;10]")]
        [System.ComponentModel.Description("Luce della terza campata 0=non esiste")]
        [System.ComponentModel.Category("A) Generale")]
        public double Luce3
        {
            get { return getVarD("Luce3"); }
            set { setVarRange("Luce3", value); }
        }

        [DisplayName("Trave al 4° appoggio")]
        [System.ComponentModel.Description("Tipologia di trave al 4° appoggio")]
        [System.ComponentModel.Category("A) Generale")]
        [System.ComponentModel.TypeConverterAttribute(typeof(objStringConverter))]
        public string TipoTrave4
        {
            get { return getCheckString("TipoTrave4", _ListofTipoTrave[0]); }
            set { setVar("TipoTrave4", value); }
        }

        [SdM(uSdM.m, uSdM.inch)]
        [Range("[0;10]")]
        [System.ComponentModel.Description("Luce della quarta campata 0=non esiste")]
        [System.ComponentModel.Category("A) Generale")]
        public double Luce4
        {
            get { return getVarD("Luce4"); }
            set { setVarRange("Luce4", value); }
        }

        [DisplayName("Trave al 5° appoggio")]
        [System.ComponentModel.Description("Tipologia di trave al 5° appoggio")]
        [System.ComponentModel.Category("A) Generale")]
        [System.ComponentModel.TypeConverterAttribute(typeof(objStringConverter))]
        public string TipoTrave5
        {
            get { return getCheckString("TipoTrave5", _ListofTipoTrave[0]); }
            set { setVar("TipoTrave5", value); }
        }

        [SdM(uSdM.m, uSdM.inch)]
        [Range("[0;10]")]
        [System.ComponentModel.Description("Luce della quinta campata 0=non esiste")]
        [System.ComponentModel.Category("A) Generale")]
        public double Luce5
        {
            get { return getVarD("Luce5"); }
            set { setVarRange("Luce5", value); }
        }

        [DisplayName("Trave al 6° appoggio")]
        [System.ComponentModel.Description("Tipologia di trave al 6° appoggio")]
        [System.ComponentModel.Category("A) Generale")]
        [System.ComponentModel.TypeConverterAttribute(typeof(objStringConverter))]
        public string TipoTrave6
        {
            get { return getCheckString("TipoTrave6", _ListofTipoTrave[0]); }
            set { setVar("TipoTrave6", value); }
        }
        /// <summary>
        /// The right overhang starts from the beam that ends the last non-zero span.
        /// </summary>
        [SdM(uSdM.m, uSdM.inch)]
        [System.ComponentModel.Description("Luce dello sbalzo a destra 0=non esiste")]
        [System.ComponentModel.Category("A) Generale")]
        public double SbalzoDx
        {
            get { return getVarD("SbalzoDx"); }
            set { setVar("SbalzoDx", value); }
        }

        [System.ComponentModel.Description("Tipologia di solaio")]
        [System.ComponentModel.Category("A) Generale")]
        [System.ComponentModel.TypeConverterAttribute(typeof(objStringConverter))]
        public string TipoSolaio
        {
            get { return getCheckString("TipoSolaio", _ListofTipoSolaio[0]); }
            set { setVar("TipoSolaio", value); }
        }

        [SdM(uSdM.m, uSdM.inch)]
        [System.ComponentModel.Description("Larghezza del solaio")]
        [System.ComponentModel.Category("A) Generale")]
        public double Larghezza
        {
            get { return getVarD("Larghezza"); }
            set { setVar("Larghezza", value); }
        }

        /// <summary>
        /// Piano, X, Y and Vista are hidden from the grid; they give the storey copied onto each
        /// generated object, the start point, and the view regenerated after "Genera".
        /// </summary>
        [System.ComponentModel.Browsable(false)]
        public string Piano
        {
            get { return getVarS("Piano"); }
            set { setVar("Piano", value); }
        }

        [System.ComponentModel.Browsable(false)]
        public double X
        {
            get
            {
                return getVarD("X");
            }
            set
            {
                setVar("X", value);
            }
        }

        [System.ComponentModel.Browsable(false)]
        public double Y
        {
            get
            {
                return getVarD("Y");
            }
            set
            {
                setVar("Y", value);
            }
        }

        [System.ComponentModel.Browsable(false)]
        public int Vista
        {
            get { return getVarI("Vista"); }
            set { setVar("Vista", value); }
        }
        /// <summary>
        /// This constructor does not call init, so the static lists stay as an earlier init left
        /// them.
        /// </summary>
        public csiGeneraSolaio(csiComponent component) : base(component, 0)
        {
        }

        public csiGeneraSolaio(csiComponent component, int index) : base(component, index)
        {
            init();
        }

        public override void init()
        {
            base.init();
            // Both lists are refilled from objects of type 208 on every init, and the previous
            // array is passed in.
            _ListofTipoSolaio = component.fillStringList(_ListofTipoSolaio, 208, "Nome", "Categoria", "Modelli.strutture.solai", false);
            _ListofTipoTrave = component.fillStringList(_ListofTipoTrave, 208, "Nome", "Categoria", "Modelli.strutture.travi", false);
        }

        public override void setDefault()
        {
            // Width and the first two spans get defaults, and the template object of this type is
            // copied last, so whatever it copies takes precedence.
            base.setDefault();
            Larghezza = 3.00;
            Luce1 = 3.00;
            Luce2 = 4.00;
            copyFrom(component.getObject(csiType()));
        }

        public override string objectName()
        {
            return "GeneraSolaio";
        }

        public override int csiType()
        {
            return 3106;
        }

        public override bool isSingle()
        {
            return true;
        }

        public override void copyFrom(csiObject csiObj)
        {
            base.copyFrom(csiObj);
            // The cast throws unless the source is a csiGeneraSolaio; beyond the base fields only
            // the storey and start point are copied.
            csiGeneraSolaio src = (csiGeneraSolaio)csiObj;
            Piano = src.Piano;
            X = src.X;
            Y = src.Y;
        }

        public override Dictionary<string, csiActionCommand> getCommands()
        {
            Dictionary<string, csiActionCommand> cmds = new Dictionary<string, csiActionCommand>();
            // Each command is sent back to this object with its cmd number, which ExecuteAction
            // switches on: 1 for "Genera", 2 for "Reset".
            csiActionCommand reg = new csiActionCommand(component,this);
            reg.bSend2obj = true;
            reg.cmd = 1;
            reg.bDataEditView = true;
            reg.ot_type = csiType();
            reg.objID = ID;
            reg.icon = 1056;
            reg.title = "Genera";
            // Commands are keyed by title, so the two titles must stay distinct or Add throws.
            cmds.Add(reg.title,reg);

            reg = new csiActionCommand(component, this);
            reg.bSend2obj = true;
            reg.cmd = 2;
            reg.bDataEditView = true;
            reg.ot_type = csiType();
            reg.objID = ID;
            reg.icon = 1087;
            reg.title = "Reset";
            cmds.Add(reg.title, reg);
            return cmds;
        }

        public override bool ExecuteAction(object sender, int action, int param1, int param2, string param3)
        {
            // Only actions 1 and 2 are handled and return true; the extra parameters are not read.
            switch (action)
            {
                case 1:
                    generaCarpenteria();
                    // After generation the view whose number is stored in Vista is regenerated,
                    // but only when the component returns one.
                    IEdsView view = component.getView(Vista);
                    if (!object.Equals(view, null))
                        ((IEdsCADView)view).regen();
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
        /// Advances the cursor across one span: the field starts at the cursor, the cursor moves by
        /// the field length plus half of trave2's length to that beam's axis, the beam is placed
        /// there, and the cursor moves another half length to the beam's far face.
        /// </summary>
        public void makeLuce(csiTipologia trave1,double luce,csiTipologia trave2)
        {
            double Ltraveapp = trave2.Forma2D.getLunghezza(uSdM_L.m);
            double Ltrave = trave2.Forma2D.getLunghezza(uSdM_L.m);

            // The width is scaled by 100 in the same way as the spans in generaCarpenteria.
            makeCampo(xo,yo,luce,Larghezza * 100.0,angle);
            // A horizontal strip advances along x and a vertical one along y.
            if (angle == 0.0)
                xo += luce + Ltraveapp / 2.0;
            else
                yo += luce + Ltraveapp / 2.0;

            makeTraveCA(trave2, xo, yo, Larghezza * 100.0, angle);

            if (angle == 0.0)
                xo += Ltrave / 2.0;
            else
                yo += Ltrave / 2.0;

        }

        public void generaCarpenteria()
        {
            // All six beam tipologies are looked up even when later spans are 0, and nothing is
            // generated if any lookup returns null.
            csiTipologia t1 = component.getTipologia(TipoTrave1, true);
            csiTipologia t2 = component.getTipologia(TipoTrave2, true);
            csiTipologia t3 = component.getTipologia(TipoTrave3, true);
            csiTipologia t4 = component.getTipologia(TipoTrave4, true);
            csiTipologia t5 = component.getTipologia(TipoTrave5, true);
            csiTipologia t6 = component.getTipologia(TipoTrave6, true);
            csiTipologia tz = t1;

            if (object.Equals(t1, null) ||
                object.Equals(t2, null) ||
                object.Equals(t3, null) ||
                object.Equals(t4, null) ||
                object.Equals(t5, null) ||
                object.Equals(t6, null))
                return;

            // The angle is reset first and set to 90 only after the lengths are computed, because
            // the first offset below checks Direzione directly.
            angle = 0;

            xo = X;
            yo = Y;


            // With no left overhang the cursor is moved forward by half of the first beam here and
            // moved back by the same amount at 445, so the first beam axis lands exactly at X, Y.
            if (SbalzoSx == 0)
            {
                if (Direzione.Equals("Verticale"))
                    yo += t1.Forma2D.getLunghezza(uSdM_L.m) / 2.0;
                else
                    xo += t1.Forma2D.getLunghezza(uSdM_L.m) / 2.0;
            }

            // Lengths entered in metres are multiplied by 100; for example Luce1 = 3.00 becomes
            // 300.
            double Lsbalzosx = SbalzoSx * 100.0;
            double Lsbalzodx = SbalzoDx * 100.0;

            double L1 = Luce1*100.0;
            double L2 = Luce2*100.0;
            double L3 = Luce3 * 100.0;
            double L4 = Luce4 * 100.0;
            double L5 = Luce5 * 100.0;


            double Al = Larghezza * 100.0;
            // The overhang field ends at the face of the first beam, so half that beam's length is
            // removed.
            if (Lsbalzosx > 0)
                Lsbalzosx -= t1.Forma2D.getLunghezza(uSdM_L.m) / 2.0;

            // Each span is measured axis to axis, so half of each bounding beam is subtracted to
            // get the clear field length. With beams of length 30, Luce1 = 3 and Luce2 = 4, L1 =
            // 270 and L2 = 370; the beams then sit at X, X+300 and X+700. tz follows the beam
            // after the last non-zero span.
            if (L1 > 0)
            {
                L1 -= t1.Forma2D.getLunghezza(uSdM_L.m) / 2.0 + t2.Forma2D.getLunghezza(uSdM_L.m) / 2.0;
                tz = t2;
            }
            if (L2 > 0)
            {
                L2 -= t2.Forma2D.getLunghezza(uSdM_L.m) / 2.0 + t3.Forma2D.getLunghezza(uSdM_L.m) / 2.0;
                tz = t3;
            }
            if (L3 > 0)
            {
                L3 -= t3.Forma2D.getLunghezza(uSdM_L.m) / 2.0 + t4.Forma2D.getLunghezza(uSdM_L.m) / 2.0;
                tz = t4;
            }
            if (L4 > 0)
            {
                L4 -= t4.Forma2D.getLunghezza(uSdM_L.m) / 2.0 + t5.Forma2D.getLunghezza(uSdM_L.m) / 2.0;
                tz = t5;
            }
            if (L5 > 0)
            {
                L5 -= t5.Forma2D.getLunghezza(uSdM_L.m) / 2.0 + t6.Forma2D.getLunghezza(uSdM_L.m) / 2.0;
                tz = t6;
            }


            // With spans 1 and 2 set, tz is t3, so the right overhang loses half of t3's length.
            if (Lsbalzodx > 0)
                Lsbalzodx -= tz.Forma2D.getLunghezza(uSdM_L.m) / 2.0;

            if (Direzione.Equals("Verticale"))
                angle = 90.0;
            // With a left overhang of 1.2 and t1 of length 30, the field runs from X to X+105, the
            // first beam axis is at X+120, and the cursor ends at X+135.
            if (Lsbalzosx > 0)
            {
                makeCampo(xo, yo, Lsbalzosx, Al, angle);
                if (angle == 0.0)
                    xo += Lsbalzosx + t1.Forma2D.getLunghezza(uSdM_L.m) / 2.0;
                else
                    yo += Lsbalzosx + t1.Forma2D.getLunghezza(uSdM_L.m) / 2.0;

                makeTraveCA(t1, xo, yo, Al, angle);

                if (angle == 0.0)
                    xo += t1.Forma2D.getLunghezza(uSdM_L.m) / 2.0;
                else
                    yo += t1.Forma2D.getLunghezza(uSdM_L.m) / 2.0;

            }
            else
            {
                // This step undoes the half-beam offset added at 373 before placing the first
                // beam.
                if (angle == 0.0)
                    xo -= t1.Forma2D.getLunghezza(uSdM_L.m) / 2.0;
                else
                    yo -= t1.Forma2D.getLunghezza(uSdM_L.m) / 2.0;
                makeTraveCA(t1, xo, yo, Al, angle);

                if (angle == 0.0)
                    xo += t1.Forma2D.getLunghezza(uSdM_L.m) / 2.0;
                else
                    yo += t1.Forma2D.getLunghezza(uSdM_L.m) / 2.0;

            }
            // Spans are laid out in order because each makeLuce call starts where the previous one
            // left the cursor.
            if (L1 > 0) makeLuce(t1, L1, t2);
            if (L2 > 0) makeLuce(t2, L2, t3);
            if (L3 > 0) makeLuce(t3, L3, t4);
            if (L4 > 0) makeLuce(t4, L4, t5);
            if (L5 > 0) makeLuce(t5, L5, t6);


            // The last cursor step only keeps xo consistent, since nothing is placed after the
            // right overhang.
            if (Lsbalzodx > 0)
            {
                makeCampo(xo,yo,Lsbalzodx,Al,angle);
                xo += Lsbalzodx + tz.Forma2D.getLunghezza(uSdM_L.m);
            }

        }

        /// <summary>
        /// Builds one floor field as a rectangle from the corner given by the arguments, which
        /// shadow the cursor fields; luce runs along x at angle 0 and along y at angle 90, with the
        /// width on the other axis.
        /// </summary>
        public void makeCampo(double xo,double yo,double luce,double larghezza,double angle)
        {
            csiCampoSolaioLC newcampo = new csiCampoSolaioLC(component);

            newcampo.createDataRow();
            newcampo.setDefault();
            // The new object gets its data row and defaults before its rotation, storey and
            // tipology are set.
            newcampo.setRotZ(angle);
            newcampo.Piano = Piano;
            // The field's tipology is the name of the tipology looked up from TipoSolaio.
            newcampo.Tipologia = component.getTipologia(TipoSolaio, true).Nome;
            point3D[] pts = new point3D[4];

            // Corners go counter-clockwise; at angle 0 a span of 270 and width 300 from (15,0)
            // gives (15,0), (285,0), (285,300), (15,300).
            if (angle == 0.0)
            {
                pts[0] = new point3D(xo,yo,0.0);
                pts[1] = new point3D(xo+luce,yo,0.0);
                pts[2] = new point3D(xo+luce,yo+larghezza,0.0);
                pts[3] = new point3D(xo,yo+larghezza,0.0);
            }
            else if(angle==90.0)
            {
                pts[0] = new point3D(xo, yo, 0.0);
                pts[1] = new point3D(xo + larghezza, yo, 0.0);
                pts[2] = new point3D(xo + larghezza, yo + luce, 0.0);
                pts[3] = new point3D(xo, yo + luce, 0.0);
            }

            // The four corners are stored as coordinate set 0 before the object is added to the
            // component.
            newcampo.saveCoords(0,pts);
            
            component.addNewObject(newcampo);
        }

        /// <summary>
        /// Places a beam across the strip: its start is the given point and its second point lies
        /// lunghezza away, perpendicular to the span direction.
        /// </summary>
        public void makeTraveCA(csiTipologia t, double xo, double yo, double lunghezza, double angle)
        {
            csiTraveCA trave = new csiTraveCA(component);

            trave.createDataRow();
            trave.setDefault();
            trave.setRotZ(angle);
            trave.Piano = Piano;
            trave.setVar("Tipologia",t.Nome);
            trave.setVar("X", xo);
            trave.setVar("Y", yo);

            // At angle 0 the spans run along x, so the beam runs along y; at 90 it runs along x.
            if (angle == 0.0)
            {
                trave.setX2(0, xo);
                trave.setY2(0, yo + lunghezza);
            }
            else
            {
                trave.setX2(0, xo + lunghezza);
                trave.setY2(0, yo);
            }

            component.addNewObject(trave);
        }

        /// <summary>
        /// Builds a timber beam in the same way as makeTraveCA, but sets the start through the X
        /// and Y properties instead of setVar.
        /// </summary>
        public void makeTraveLegno(csiTipologia t, double xo, double yo, double lunghezza, double angle)
        {
            csiTraveLegno trave = new csiTraveLegno(component);

            trave.createDataRow();
            trave.setDefault();
            trave.setRotZ(angle);
            trave.Piano = Piano;
            trave.setVar("Tipologia", t.Nome);
            trave.X = xo;
            trave.Y = yo;

            if (angle == 0.0)
            {
                trave.setX2(0, xo);
                trave.setY2(0, yo + lunghezza);
            }
            else
            {
                trave.setX2(0, xo + lunghezza);
                trave.setY2(0, yo);
            }

            component.addNewObject(trave);
        }


        /// <summary>
        /// Adds a section line of the given length from the given point, running along x at angle 0
        /// and along y otherwise, which is parallel to the spans and not across them as the beams
        /// are.
        /// </summary>
        public void makeSezione(double xo,double yo,double lunghezza,double angle)
        {

            // The storey is found as the type 400 object whose Nome equals Piano, and the cast
            // requires it to be a csiPiano.
            csiPiano piano = (csiPiano)component.getObject(400, "Nome", Piano);

            csiSezioneSolaioLC newsezione = new csiSezioneSolaioLC(component);
            newsezione.createDataRow();
            newsezione.setDefault();
            // The name is built from the ID assigned after createDataRow and setDefault, for
            // example "S12" for ID 12.
            newsezione.Nome = "S" + newsezione.ID.ToString();
            newsezione.Piano = Piano;
            // Unlike fields and beams, the section is shifted by the building's base point.
            xo += piano.getEdificio().getBasePoint().x;
            yo += piano.getEdificio().getBasePoint().y;
            newsezione.X = xo;
            newsezione.Y = yo;
            if (angle == 0.0)
            {
                newsezione.X2 = xo + lunghezza;
                newsezione.Y2 = yo;
            }
            else
            {
                newsezione.X2 = xo;
                newsezione.Y2 = yo + lunghezza;
            }
            component.addNewObject(newsezione);
        }

        /// <summary>
        /// Only the five spans are cleared; the overhangs, width and type choices keep their
        /// values.
        /// </summary>
        public void reset()
        {
            Luce1 = Luce2 = Luce3 = Luce4 = Luce5 = 0;
        }

    }
}
