/*
 * Represents a fluid network section that looks up roughness coefficients, draws itself and
 * reports values for the hydraulic check. getK maps a flow-formula name to a parameter of the
 * section's typology. getShape2D reads the component's style to pick a thin polyline or a wide
 * trace, plus an optional direction arrow. It draws the shape relative to the first vertex and
 * then translates it back into place. The slope and length properties return either automatic
 * values or stored overrides, depending on the bPendAutom and bLengthAutom flags.
 */
using System;
using System.ComponentModel;
using System.Linq;
using System.Drawing.Design;
using System.Windows.Forms.Design;

namespace selbeZa
{
    /// <summary>
    /// Tronco di rete da cui possono derivare reti aperte a pelo libero o in pressione
    /// </summary>
    public class csiEMTFluido : csiEMTrasporto
    {
        /// <summary>
        /// Property-grid category shared by the check, slope and length properties below.
        /// </summary>
        public const string catVerIdr = "V) Verifica";

        public csiEMTFluido(csiComponent component)
            : base(component)
        {
        }

        public csiEMTFluido(csiComponent component, int index)
            : base(component, index)
        {
        }

        public csiEMTFluido(csiComponent component, int index, bool bInit)
            : base(component, index)
        {
            // init runs only after the base constructor has finished, and only when the caller
            // asks for it.
            if (bInit) init();
        }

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
            return csiObjectType.EMTFLUIDO;
        }

        /// <summary>
        /// The values are copied through the property getters. If the source is in automatic mode,
        /// its automatic slope and length are stored here as manual values.
        /// </summary>
        public override void copyFrom(csiObject csiObj)
        {
            base.copyFrom(csiObj);
            csiEMTFluido emt = csiObj as csiEMTFluido;
            pendenza_calc = emt.pendenza_calc;
            lunghezza_calc = emt.lunghezza_calc;
        }

        /// <summary>
        /// Restituisce il valore del parametro K * in base alla formula richiesta
        /// </summary>
        /// <param name="_formula"></param>
        /// <returns></returns>
        public virtual double getK(string _formula)
        {
            csiTipologia tip = getTipologia();
            if (!object.Equals(tip, null))
            {
                // Names must match exactly, case included; for example "Manning-Strickler" reads
                // the typology parameter "Kms". An unknown name, or a missing typology, gives 0.
                if (_formula.Equals("Gauckler-Strickler")) return tip.getParameter("Kgs");
                else if (_formula.Equals("Manning-Strickler")) return tip.getParameter("Kms");
                else if (_formula.Equals("Chezy-Bazin")) return tip.getParameter("Kcb");
                else if (_formula.Equals("Chezy-Kutter")) return tip.getParameter("Kck");
                else if (_formula.Equals("Colebook-White")) return tip.getParameter("Kcw");
                else return 0;
            }
            else
                return 0;
        }
        /// <summary>
        /// Returns null at this level; being virtual, it can be overridden to return a real check
        /// result.
        /// </summary>
        public virtual csiVerificaIdraulica getVerificaIdraulica(int mode)
        {
            return null;
        }

        public override csiShape2D getShape2D(csiDrawMode mode, csiRifInfo rif)
        {
            csiTipologia tip = getTipologia();
            // Without a typology there is no width or style context, so nothing is drawn.
            if (Object.Equals(tip, null)) return null;

            csiShape2D blkref = new csiShape2D(this);
            blkref.setTooltip(getTooltip(mode));
            blkref.setLink(csiType(), ID);

            blkref.color = csiColor.byLayer;
            // These defaults (plain polyline, no arrow, zero width) apply when there is no style,
            // when the style is for another element type, or when the view is neither plan nor
            // schema.
            string tipo_piano = "polilinea";
            bool bFre = false;
            double scaleFre = 0;
            double wa = 0;
            {
                csiStile stile = component.getStile(Stile);
                // A style is used only if its Elemento equals this object's name, "EMTFluido".
                if ((stile != null) && (stile.Elemento.Equals(objectName())))
                {
                    if (mode.drawmode == (int)csiVistaComponente.Pianta)
                    {
                        if (stile.VistaPianta.Equals("Polilinea")) tipo_piano = "polilinea";
                        else
                        {
                            tipo_piano = "Traccia";
                            // The trace width is the width of the typology's 2D form, in metres.
                            wa = tip.Forma2D.getLarghezza(uSdM_L.m);
                        }
                        blkref.color = stile.ColoreLineaPianta;
                        bFre = stile.FrecciaPianta;
                        scaleFre = stile.ScalaFrecciaPianta;
                    }
                    else if (mode.drawmode == (int)csiVistaComponente.Schema)
                    {
                        tipo_piano = "polilinea";
                        blkref.color = stile.ColoreLineaSchema;
                        bFre = stile.FrecciaSchema;
                        scaleFre = stile.ScalaFrecciaSchema;
                    }
                }
            }
            // inverto coordinate calcolo angoli per la freccia di direzione
            point3D[] c = new point3D[coords.Length];
            for (int i = 1; i <= c.Length; i++)
                c[i - 1] = new point3D(coords[i - 1].x, coords[i - 1].y, coords[i - 1].z);
            // Points are shifted in reverse order so that c[0] is changed last; every earlier
            // point still subtracts the original origin. For example, (10,5),(13,9) becomes
            // (0,0),(3,4), and z is left unchanged.
            foreach (point3D p in c.Reverse())
            {
                p.x -= c[0].x;
                p.y -= c[0].y;
            }
            if (tipo_piano.Equals("polilinea")) 
                blkref.setPolyline("VUOTO", blkref.color, c, false, 0, getLayerName(mode));
            if (tipo_piano.Equals("Traccia"))
                blkref.setPolyline("VUOTO", blkref.color, c, false, wa, getLayerName(mode));

            // Moves the shape, which was built around the origin, back to the section's first
            // vertex.
            blkref.translate(coords[0].x, coords[0].y);

            double[] res = csiRappresentazioneMultiLinea.calcGeometry(c);
            // The arrow is added only when the style enables it and gives a positive scale; the
            // same scale is used on both axes. The arrow is placed from the geometry of the
            // relative points.
            if ((bFre) && (scaleFre > 0))
            {
                blkref.addAuxiliaryBlock(res[1], res[2], "VDDIM_DEFAULT", scaleFre, scaleFre, res[3], getLayerName(mode));
            }
            return blkref;
        }

        #region --- verifica

        /// <summary>
        /// Esito della verifica idraulica
        /// </summary>
		[DisplayName("Verifica idraulica")]
        [Description("Verifica idraulica")]
        [Category(catVerIdr)]
        [Position(-1, -1, 0)]
        public string VerificaIdraulica
        {
            get
            {
                // Each read recomputes the check in description mode and records its status
                // through setVarS. The result of setVarS is what gets returned.
                return setVarS("VerificaIdraulica",getVerificaIdraulica((int)uSdMDescription.Descrizione).status);
            }
        }

        #endregion --- verifica
        /// <summary>
        /// Pendenza utilizzata nel calcolo
        /// </summary>
        [Range("[-60;60]")]
        [Category(catVerIdr)]
        [TypeConverter(typeof(selneNorDoubleConverter))]
        [DisplayName("Pendenza di calcolo"), Description("Pendenza utilizzata nel calcolo della rete [%]")]
        [Decimal(4)]
        public double pendenza_calc
        {
            get
            {
                // In automatic mode the stored "pendenza_calc" is ignored, though kept, and the
                // "pendenza" variable is returned instead.
                if (bPendAutom)
                    return getVarD("pendenza");
                else
                    return getVarD("pendenza_calc");
            }
            set
            {
                // Writes always go to "pendenza_calc", so a value set while automatic mode is on
                // shows only after that mode is turned off.
                setVarRange("pendenza_calc", value);
            }
        }


        [SdM(uSdM.m, uSdM.ft)]
		[DisplayName("Lunghezza di calcolo")]
        [Description("Lunghezza di calcolo")]
        [Category(catVerIdr)]
        [TypeConverter(typeof(selneNorDoubleConverter))]
        public double lunghezza_calc
        {
            get
            {
                // In automatic mode the length comes from getLunghezza, and any stored override is
                // ignored.
                if (bLengthAutom)
                    return getLunghezza((int)uSdMDescription.Descrizione);
                else
                    return getVarD("lunghezza_calc");
            }
            set
            {
                // As with the slope, a written value is stored but is not returned while
                // bLengthAutom is true.
                setVar("lunghezza_calc", value);
            }
        }
    }
}
