/*
 * Models a point outlet element that sits on a floor (Piano) and is assigned a destination
 * (Recapito) chosen from a shared list of link names. checkRecapiti fills the static
 * _ListofRecapiti on each init, and the objStringConverter uses it to offer the Recapito dropdown.
 * The Recapito getter resets any stored value that is no longer in that list. Other elements point
 * at this one through getLinkName, which getSupServita matches when summing the areas of objects
 * of types 431 and 432. Drawing produces a 2D block, or a 3D cylinder coloured red when no
 * destination is set and blue otherwise.
 */
using System;
using System.Collections.Generic;
using System.Linq;
using System.Windows.Forms;
using System.ComponentModel;

namespace selneNor
{
    public class csiScaricoPluviale : csiFlowTerminal, ICsiNodoImpianto, ICsiElementoImpianto
    {
        /// <summary>
        /// Shared by every instance and replaced as a whole by checkRecapiti, so the list reflects
        /// the objects that existed at the latest init. It stays null until then, and its first
        /// entry is always "(non assegnato)".
        /// </summary>
        public static string[] _ListofRecapiti = null;
        /// <summary>
        /// Makes the property grid show a closed dropdown, so only the listed values can be picked;
        /// the list is chosen from the name of the property being edited.
        /// </summary>
        public class objStringConverter : StringConverter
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
                // Piano takes its values from the building's floor list and Recapito from the
                // shared list. Any other property gets null.
                if (context.PropertyDescriptor.Name.Equals("Piano")) return new StandardValuesCollection(csiEdificio._ListofPiani);
                else if (context.PropertyDescriptor.Name.Equals("Recapito")) return new StandardValuesCollection(csiScaricoPluviale._ListofRecapiti);
                return null;
            }
        }

        /// <summary>
        /// Cached floor object. getRif reuses it only while its Nome still equals Piano, and
        /// getShape3D overwrites it with a fresh lookup.
        /// </summary>
        csiPiano piano = null;

        /// <summary>
        /// Unlike the indexed constructors, this one never calls init, so the destination list is
        /// not rebuilt.
        /// </summary>
        public csiScaricoPluviale(csiComponent component) : base(component)
        {
        }

        public csiScaricoPluviale(csiComponent component, int index) : base(component, index)
        {
            init();
        }
        public csiScaricoPluviale(csiComponent component, int index, bool bInit) : base(component, index)
        {
            if (bInit) init();
        }
        public override void init()
        {
            base.init();
            // Rebuilding here keeps the dropdown and the Recapito getter's check in step with the
            // destinations currently in the component.
            checkRecapiti();
        }
        public override void setDefault()
        {
            base.setDefault();
            Nome = component.getNextName(csiType(), "");
        }
        public override string objectName()
        {
            return "ScaricoPluviale";
        }

        public override string objectListName()
        {
            return "ScarichiPluviali";
        }

        public override int csiType()
        {
            return 547;
        }

        public override int csiParent()
        {
            return 400;
        }

        public override string[] csiParentRelation()
        {
            return new string[] { "Piano", "Nome" };
        }

        public override selneNor.core.csiRifInfo getRif()
        {
            // A floor rename or a changed Piano makes the cached object stale, so it is looked up
            // again by name among type-400 objects.
            if (Equals(piano, null) || !string.Equals(piano.getVarS("Nome"), Piano))
                piano = (csiPiano)component.getObject(400, "Nome", Piano);
            if (!Equals(piano, null))
                return piano.getChildRif();
            // When no floor matches, a fixed default reference is returned instead of the floor's
            // child reference.
            return new selneNor.core.csiRifInfo(0, 0, 0, 1, 0);
        }

        public override int getIcon(int mode)
        {
            return 1068;
        }
        public override string getLinkName()
        {
            // Massetti and falde store this string as their Recapito, and getImpiantoNext searches
            // it as Origine, so renaming the element breaks those matches.
            return "Scarico." + Nome;
        }


        public override void copyFrom(csiObject csiObj)
        {
            base.copyFrom(csiObj);
            csiScaricoPluviale c = (csiScaricoPluviale)csiObj;
            Recapito = c.Recapito;
            Piano = c.Piano;
        }
        public override csiCheck getCheck(checkMode mode)
        {
            // Verify mode defers entirely to the base check. In other modes a new name already
            // held by an object of this type is rejected on insert, and an empty name is rejected
            // in any mode.
            if (mode == checkMode.verify)
            {
                return base.getCheck(mode);
            }
            else if ((mode == checkMode.insert) && (component.getDataCount(csiType(), "Nome", Nome) > 0)) return csiCheck.getFalse("Nome già utilizzato");
            else if (Nome.Equals("")) return csiCheck.getFalse("Nome non assegnato");
            return csiCheck.getTrue();

        }
        public override string getTooltip(csiDrawMode mode)
        {
            string txt = "Scarico " + Nome;
            txt += "\r\n" + Tipologia;
            // Reads the raw stored value, so the tooltip shows it even when the Recapito getter
            // would reset it.
            txt += "\n->" + getVarS("Recapito");

            return txt;
        }
        public override string[] getHideProperties()
        {
            List<string> l = new List<string>();
            l.AddRange(new string[]{
                "Tipologia", "Costo", "Tags", "TipoElemento", "Disabilitato"
               
            });
            return l.ToArray();
        }


        public override csiActionCommand checkActionCommand(csiActionCommand ac)
        {
            // Only command 1 in mode 0 is changed, setting the columns of the additional list to
            // name and destination.
            if (ac.cmd == 1)
            {
                // parametri per l'elenco aggiuntivo
                if (ac.mode == 0)
                    ac.columns = "Nome;Recapito";
            }

            return ac;
        }

        public virtual int getTipoDiramazione()
        {
            return 0;
        }

        public core.point3D getImpiantoPoint()
        {
            return new core.point3D(this.X, this.Y, this.Z);
        }

        public double getImpiantoProperty(string Name, int dir, ICsiElementoImpianto end)
        {
            double result = 0;
            return result;
        }

        public string getNomePiano()
        {
            return Piano;
        }

        public virtual ICsiElementoImpianto getImpiantoNext()
        {
            // The next element is the object of type getTipoDiramazione() whose Origine equals
            // this link name; here that type is 0 unless a subclass overrides it.
            return (ICsiElementoImpianto)component.getObject(getTipoDiramazione(), "Origine", getLinkName());
        }
        public ICsiElementoImpianto getImpiantoPrevious()
        {
            return null;
        }

        
        /// <summary>
        /// Sums the surfaces of sloped screeds and roof slopes whose Recapito is this outlet, each
        /// divided by 10000. For example, 150000 and 50000 give 15 + 5 = 20.
        /// </summary>
        public double getSupServita()
        {
            double result = 0;

            // massetti a pendenza
            int tp = 431;
            // Object indices run from 1 to the count inclusive.
            for (int i = 1; i <= component.getDataCount(tp); i++)
            {
                csiMassettoPendenza m = (csiMassettoPendenza)component.getObject(tp, i);
                if (m.Recapito.Equals(getLinkName()))
                    result += m.getSuperficie() / 10000;
            }

            // falde del tetto
            tp = 432;
            for (int i = 1; i <= component.getDataCount(tp); i++)
            {
                csiFaldaTetto m = (csiFaldaTetto)component.getObject(tp, i);
                if (m.Recapito.Equals(getLinkName()))
                    result += m.getSuperficie() / 10000;
            }

            return result;
        }

        public void checkRecapiti()
        {
            csiObject[] l = null;
            List<string> values = new List<string>();
            // The placeholder goes first, so index 0 is what the Recapito getter falls back to.
            values.Add("(non assegnato)");

            // Link names of type 429 objects come first, then those of type 546. Each is cast to
            // csiProduct to read its link name.
            l = component.getObjects(429);
            if (!Equals(l, null))
            {
                foreach (csiObject ob in l)
                    values.Add(((csiProduct)ob).getLinkName());
            }
            l = component.getObjects(546);
            if (!Equals(l, null))
            {
                foreach (csiObject ob in l)
                    values.Add(((csiProduct)ob).getLinkName());
            }
            _ListofRecapiti = values.ToArray();

        }

        public bool viewCheckMode()
        {
            return true;
        }


        public override csiShape2D getShape2D(csiDrawMode mode, selneNor.core.csiRifInfo rif)
        {

            csiStile tile = component.getStile(Stile);
            // se è previsto il blocco della pianta ma nessun blocco viene indicato...
            string b_name = "puntoCroce.dwg";
            double b_scale = 1;

            // il blocco è definito nello stile?
            if (tile != null)
            {
                if (tile.VistaPianta.Equals("Blocco"))
                {
                    b_name = tile.BloccoPianta;
                    b_scale = tile.ScalaBloccoPianta;
                }
            }

            csiShape2D c = new csiShape2D(this);
            // non creare nessun blocco...
            if (b_name.Equals("") || b_name.Equals("(non assegnato)"))
                return null;
            else
            {
                // Only drawmode 0 gets a block, tooltip, link and position. Other modes return the
                // bare shape.
                if (mode.drawmode == 0)
                {
                    string f_dwg = component.getBlocksPath() + b_name;
                    // A name without an extension points to a folder of the same name. For
                    // example, "Pozzetto" resolves to the blocks path +
                    // "Pozzetto\Pozzetto.xy.dwg".
                    if (System.IO.Path.GetExtension(b_name).Equals(""))
                        f_dwg = component.getBlocksPath() + b_name + "\\" + b_name + ".xy.dwg";

                    // A missing block file yields null rather than an empty shape.
                    if (!System.IO.File.Exists(f_dwg)) return null;
                    c.setBlock(f_dwg, b_scale, b_scale, 0);
                    c.setTooltip(getTooltip(mode));
                    c.setLink(csiType(), ID);

                    // Placed at the element's X and Y scaled by _xyCm.
                    c.translate(getX() * _xyCm(), getY() * _xyCm());
                }
                return c;
            }
        }
        public override selneNor.csiShape3D getShape3D(csiDrawMode mode, selneNor.core.csiRifInfo rif)
        {
            // recupero la tipologia
            csiTipologia tipologia = getTipologia();
            if (Equals(tipologia, null)) return null;

            // recupero il piano...
            piano = (csiPiano)component.getObject(400, "Nome", Piano);
            if (!Equals(piano, null))
                rif.z += piano.quota_pc + piano.h;


            csiShape3D shp = new csiShape3D(this);
            if (viewCheckMode())
            {
                // Red flags an outlet with no destination, whether the value is the placeholder or
                // empty.
                if (Recapito.Equals("(non assegnato)") || Recapito.Equals("")) shp.color = core.csiColor.red;
                else shp.color = core.csiColor.blue;

            }

            // A cylinder with radius half the type's diameter in metres and height equal to the
            // type's extrusion length.
            shp.makeCircleXY(tipologia.Forma2D.getDiametro(core.uSdM_L.m) / 2, tipologia.Lunghezza_estrusione);

            shp.setTooltip(getTooltip(mode));
            shp.setLink(csiType(), ID);

            shp.translate(rif.x + this.X, rif.y + this.Y, rif.z + this.Z);
            return shp;

        }

        public override void draw(csiDrawMode mode)
        {
            if (Disabilitato) return;
            csiObject objParent = component.getDrawObject(mode.cadView);

            // predispongo/attivo il layer per il disegno
            mode.cadView.addLayer(objectName(), core.csiColor.foreground);
            // changeLayer returns the layer that was active, which is restored at the end.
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
                    csiShape3D shp = getShape3D(mode, getRif(objParent));
                    if (!Equals(shp, null))
                        shp.drawSolid(mode.cadView);
                }

            // ... e lo riporto al precedente
            mode.cadView.changeLayer(olayer);
        }

        public override bool newGraphObject(csiNewObjectRequest req)
        {
            // Starts an interactive insertion. Command 8 carries a defaulted object of this type
            // whose Piano is the parent's Nome, and a non-null result from handleCommand makes the
            // method return false.
            base.newGraphObject(req);
            // ci deve essere il padre
            if (Equals(req.objParent, null))
                req.objParent = component.getDrawObject(req.cadview);
            // creo la richiesta di inserimento in modalità attesa avvio
            csiActionCommand ac = new csiActionCommand();
            ac.cmd = 8;
            ac.target = req.cadview;
            ac.csiObj = component.getObject(this.csiType(), 0);
            ac.csiObj.createDataRow();
            ac.csiObj.setDefault();
            ac.csiObj.setVar("Piano", req.objParent.getVarS("Nome"));
            ac.ot_type = this.csiType();
            ac.component = component;

            // avvio l'inserimento...
            object res = component.handleCommand(ac);

            if (!Equals(res, null))
                return false;
            return true;
        }


        /// <summary>
        /// Only X and Y are stored, because height comes from the floor. Z and the request are
        /// ignored.
        /// </summary>
        public override bool setLocation(csiDrawMode mode, double X, double Y, double Z, ref csiNewObjectRequest req, int index)
        {
            // la quota non la posso imporre, la posizione è relativa al piano..
            setX(X); setY(Y);
            return true;
        }


        [System.ComponentModel.Category("B) Posizione"),
        System.ComponentModel.Description("Piano"),
        RefKey(2, "Piano.Nome"),
        TypeConverter(typeof(objStringConverter)),
        Json(true)
        ]
        public string Piano
        {
            get
            {
                // The stored floor is checked against the first floor in the list as the fallback.
                // With no floors known the property is empty.
                if (!Equals(csiEdificio._ListofPiani, null) && csiEdificio._ListofPiani.Length > 0)
                    return getCheckString("Piano", csiEdificio._ListofPiani[0]);
                else return "";
            }
            set { setVar("Piano", value); }
        }

        [System.ComponentModel.Category("B) Posizione"),
        System.ComponentModel.Description("Recapito"),
        TypeConverter(typeof(objStringConverter)),
        Position(-1, -1)
        ]
        public string Recapito
        {
            get
            {
                string s = getVarS("Recapito");
                // Reading the property has a side effect. A stored destination that is no longer
                // listed, such as one that was deleted, is overwritten with the first entry, "(non
                // assegnato)". When the list is still null the stored value is returned unchanged.
                if (!Equals(_ListofRecapiti, null) && (!core.ExtStrings.existsString(s, _ListofRecapiti)))
                {
                    setVar("Recapito", _ListofRecapiti[0]);
                    return _ListofRecapiti[0];
                }
                else
                    return s;
            }
            set { setVar("Recapito", value); }
        }



    }

}
