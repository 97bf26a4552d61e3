/*
 * Models a fluid-carrying transport element: it maps a flow-formula name to a roughness parameter
 * of its typology, draws its vertices as a plan-view polyline or a wider trace, and exposes the
 * slope and length used in network calculation. The plan shape is styled only by a style whose
 * element matches this object. It is built in coordinates relative to the first vertex, then moved
 * back to that vertex. Slope and length either follow the geometry when their automatic flags are
 * set, or use values stored on the object.
 */
using System;
using System.Drawing.Design;
using System.Linq;
using System.ComponentModel;
using System.ComponentModel.Design;
using selneNor.core;

namespace selneNor
{
    public class csiEMTFluido : csiEMTrasporto
    {
        // attributi
        public const string catVerIdr = "V) Verifica Idraulica";

        // metodi
        public csiEMTFluido(csiComponent component) : base(component) { }

        public csiEMTFluido(csiComponent component, int index) : base(component, index) { }

        public csiEMTFluido(csiComponent component, int index, bool bInit) : base(component, index) { if (bInit) init(); }

        public override void init()
        {
            base.init();
        }

        public override void setDefault()
        {
            base.setDefault();
        }

        public override string objectName()
        {
            return "EMTFluido";
        }

        public override int csiType()
        {
            return (int)csiEnTypes.EMTFluido;
        }

        /// <summary>
        /// Reads the source through its properties, so when the source's slope or length is
        /// automatic, the derived value is what gets copied here.
        /// </summary>
        public override void copyFrom(csiObject csiObj)
        {
            base.copyFrom(csiObj);
            csiEMTFluido csiobj = csiObj as csiEMTFluido;
            pendenza_calc = csiobj.pendenza_calc;
            lunghezza_calc = csiobj.lunghezza_calc;
        }

        /// <summary>
        /// Formula names must match exactly, case included; for example "Manning-Strickler" reads
        /// the typology parameter "Kms". An unknown name or a missing typology gives 0.0.
        /// </summary>
        public virtual double getK(string _formula)
        {
            csiTipologia tipologia = getTipologia();
            if (!Equals(tipologia, null))
            {
                if (_formula.Equals("Gauckler-Strickler")) return tipologia.getParameter("Kgs");
                else if (_formula.Equals("Manning-Strickler")) return tipologia.getParameter("Kms");
                else if (_formula.Equals("Chezy-Bazin")) return tipologia.getParameter("Kcb");
                else if (_formula.Equals("Chezy-Kutter")) return tipologia.getParameter("Kck");
                else if (_formula.Equals("Colebook-White")) return tipologia.getParameter("Kcw");
                else return 0.0;
            }
            return 0.0;
        }

        public virtual csiVerificaIdraulica getVerificaIdraulica(int mode)
        {
            return null;
        }

        public override csiShape2D getShape2D(csiDrawMode mode, csiRifInfo rif)
        {
            csiTipologia tipologia = getTipologia();
            if (Equals(tipologia, null)) return null;
            csiShape2D shape = new csiShape2D(this);
            shape.setTooltip(getTooltip(mode));
            shape.setLink(csiType(), ID);
            shape.color = csiColor.byLayer;
            string type = "polilinea";
            bool frecciaPianta = false;
            double scalaFrecciaPianta = 0.0;
            double traccia = 0.0;
            csiStile style = component.getStile(Stile);
            // Without a matching style the shape stays a plain polyline in layer colour with no
            // arrow.
            if (!Equals(style, null) && style.Elemento.Equals(objectName()))
            {
                if (style.VistaPianta.Equals("Polilinea")) type = "polilinea";
                else
                {
                    // Any plan view other than "Polilinea" draws a trace whose width is the
                    // typology shape width in metres.
                    type = "Traccia";
                    traccia = tipologia.Forma2D.getLarghezza(uSdM_L.m);
                }
                shape.color = (style.ColoreLineaPianta);
                frecciaPianta = (style.FrecciaPianta);
                scalaFrecciaPianta = (style.ScalaFrecciaPianta);
            }
            // New point objects are built so the shift below leaves the stored coordinates
            // untouched.
            point3D[] pt = new point3D[coords.Length];
            for (int t = 1; t <= pt.Length; t++)
                pt[t - 1] = new point3D(coords[t - 1].x, coords[t - 1].y, coords[t - 1].z);
            // Walking in reverse shifts pt[0] last, so every other point is still offset by the
            // original origin. For example, with pt[0]=(10,5) and pt[1]=(12,9), pt[1] becomes
            // (2,4) before pt[0] becomes (0,0).
            foreach (point3D p in pt.Reverse())
            {
                p.x -= pt[0].x;
                p.y -= pt[0].y;
            }
            if (type.Equals("polilinea")) shape.setPolyline("VUOTO", shape.color, pt, false, 0.0, getLayerName(mode));
            if (type.Equals("Traccia")) shape.setPolyline("VUOTO", shape.color, pt, false, traccia, getLayerName(mode));
            // The polyline was built relative to the first vertex, and this moves the whole shape
            // back to its absolute position.
            shape.translate(coords[0].x, coords[0].y);
            var geom = csiRappresentazioneMultiLinea.calcGeometry(pt);
            // The arrow block is added only when the style enables it with a positive scale. It
            // takes its position and angle values from the multiline geometry of the local points.
            if (frecciaPianta && scalaFrecciaPianta > 0) shape.addAuxiliaryBlock(geom[1], geom[2], "VDDIM_DEFAULT", scalaFrecciaPianta, scalaFrecciaPianta, geom[3], getLayerName(mode));
            return shape;
        }

        [DisplayName("Verifica idraulica")]
        [Description("Verifica idraulica")]
        [Category(catVerIdr)]
        [Position(-1, -1, 0)]
        public string VerificaIdraulica
        {
            get
            {
                return setVarS("VerificaIdraulica", getVerificaIdraulica(0).status);
            }
        }

        [Category(catVerIdr)]
        [TypeConverter(typeof(selneNorDoubleConverter))]
        [DisplayName("Pendenza di calcolo")]
        [Description("Pendenza utilizzata nel calcolo della rete [%]")]
        [Range("[-60;60]")]
        public double pendenza_calc
        {
            // With automatic slope the geometric "pendenza" value is returned and the stored one
            // is ignored. The setter still writes the stored value and keeps it within the
            // declared range.
            get { if (bPendAutom) return getVarD("pendenza"); else return getVarD("pendenza_calc"); }
            set { setVarRange("pendenza_calc", value); }
        }

        [Category(catVerIdr)]
        [TypeConverter(typeof(selneNorDoubleConverter))]
        [DisplayName("Lunghezza di calcolo")]
        [Description("Lunghezza di calcolo")]
        [SdM(uSdM.m, uSdM.ft)]
        public double lunghezza_calc
        {
            // With automatic length the measured length wins over any stored "lunghezza_calc".
            get { if (bLengthAutom) return getLunghezza(); else return getVarD("lunghezza_calc"); }
            set { setVar("lunghezza_calc", value); }
        }
    }
}
