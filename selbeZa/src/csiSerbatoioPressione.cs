/*
 * Represents a pressurised tank whose size, shape and block drawing all come from its typology.
 * getShape2D and getShape3D build the CAD shapes, and draw renders them on a layer named after the
 * object, restoring the previous layer afterwards. Volume and surface come from the typology
 * scaled by 1e6 and 1e4, and reading the matching properties also writes them into the stored
 * variables. The static add creates, defaults, names and places a tank, then registers it with the
 * component.
 */
using System;
using System.ComponentModel;
using System.ComponentModel.Design;
using System.Windows.Forms;
using System.IO;

namespace selbeZa
{
    /// <summary>
    /// OGGETTO SERBATOIO CON PRESIONE
    /// gestico il serbatoio in pressione
    /// </summary>
    public class csiSerbatoioPressione : csiElement
    {
        public const string catGeometria = "G) Geometria";

        // GENERICI
        public csiSerbatoioPressione(csiComponent component)
            : base(component) { }

        public csiSerbatoioPressione(csiComponent component, int index)
            : base(component, index) { }

        // SPECIFICI singolo oggetto
        public csiSerbatoioPressione(csiComponent component, int index, bool bInit)
            : base(component, index) { this.init(); }

        // inizializza l'oggetto (utilizzato al posto del costruttore)
        public override void setDefault()
        {
            base.setDefault();
            // Default names are drawn from the component's sequence for this type with the prefix
            // "S".
            Nome = component.getNextName(csiType(), "S");
        }

        public override void init()
        {
            base.init();
        }

        // NOME DELL'OGGETTO
        public override String objectName()
        {
            return ("SerbatoioPressione");
        }

        // NOME DELLA LISTA NEL README
        public override String objectListName()
        {
            return ("Serbatoi in pressione");
        }

        public override int getIcon(int mode)
        {
            return (1263);
        }

        public override int csiType()
        {
            return (590);
        }

        public override string getTooltip(csiDrawMode mode)
        {
            string s = "Serbatoio " + Nome;
            s += "\r\n" + getTipologia().Descrizione;
            // Reading Volume here also stores it as a side effect of the property getter.
            s += "\r\nV= " + Volume.ToString("0.##") + " mc";
            return (s);
        }

        public override csiActionCommand checkActionCommand(csiActionCommand ac)
        {
            if (ac.cmd == csiActions.CSV_ADD_ROW)
            {
                // Only a row-add request in mode 0 gets its column list set; other commands pass
                // through unchanged.
                if (ac.mode == 0)
                    ac.columns = "Nome;Tipologia";
            }

            return (ac);
        }

        // SPECIFICI FUNZIONE ADD
        public static csiSerbatoioPressione add(csiComponent component,
            String Nome, double x, double y, double z)
        {
            csiSerbatoioPressione el = new csiSerbatoioPressione(component, 0);
            // The data row must exist before setDefault and the coordinate setters write into it.
            el.createDataRow();
            el.setDefault();
            if (!Nome.Equals("")) el.Nome = Nome;
            el.X = x;
            el.Y = y;
            el.Z = z;
            component.addNewObject(el);
            return (el);
        }


        public override csiShape2D getShape2D(csiDrawMode mode, csiRifInfo rif)
        {
            csiTipologia typ = this.getTipologia();

            // Without a typology there is nothing to draw, and callers such as draw check for
            // null.
            if (Object.Equals(typ, null)) return (null);

            csiShape2D s = typ.getShape2D(mode, null);

            string tip = getTooltip(mode);

            string blockName = "serbatio.dwg";

            s.setLink(csiType(), this.ID);
            s.setTooltip(tip);

            // The block size defaults to 1 by 1 and is set from the typology's 2D form only in 2D
            // CAD mode.
            double L = 1;
            double W = 1;
            if (mode.drawmode == csiDrawModes.CSV_2D_CAD)
            {
                if (typ.Forma2D.Tipo.StartsWith("Circolare"))
                {
                    // A circular form uses its diameter in metres for both sides, so a tank 2 m
                    // across gets a 2 by 2 block.
                    L = W = typ.Forma2D.getDiametro(uSdM_L.m);
                }
                else if(typ.Forma2D.Tipo.StartsWith("Rettangolare"))  // rettangolare orizzontale / rettangolare verticale
                {
                    L = typ.Forma2D.Lunghezza;
                    W = typ.Forma2D.Larghezza;
                }
            }

            // A block name without an extension is expanded into a folder path with a suffix for
            // the shape; a name with one is used directly under the blocks path.
            if (Path.GetExtension(blockName).Equals(""))
            {
                s.setBlock(component.getBlocksPath() + blockName + @"\" + blockName
                    + ".xy." + (typ.Forma2D != null ? typ.Forma2D.ToString() : "") + ".dwg", L, W, 0, "");
            }
            else
                s.setBlock(component.getBlocksPath() + blockName, L, W, 0, "");

            // The drawing offset rif is added after scaling the element's X and Y by _xyCm().
            s.translate(rif.x + X * _xyCm(), rif.y + Y * _xyCm());
            if (getRotZ() != 0)
                s.rotate(component.getAlfaTXT(getRotZ()));

            return (s);
        }

        public override csiShape3D getShape3D(csiDrawMode mode, csiRifInfo rif)
        {
            csiTipologia tip = getTipologia();
            if (Object.Equals(tip, null)) return null;
            csiShape3D s = tip.getShape3D(mode, null);

            s.setTooltip(this.getTooltip(mode));
            s.setLink(csiType(), this.ID);

            double Z2 = 0;

            // Rotation is applied before the shape is moved to X, Y, Z, with Z2 adding no vertical
            // offset.
            if(getRotZ() != 0)
                s.rotateZ(getRotZ());

            s.translate(X, Y, Z2 + Z);
            return(s);
        }

        public override void draw(csiDrawMode mode)
        {
            csiObject d = component.getDrawObject(mode.cadView);
            mode.cadView.addLayer(objectName(), csiColor.foreground, 0, true);
            // The returned name is the previous layer, and it is restored at the end so later
            // drawing is not left on this object's layer.
            string ll = mode.cadView.changeLayer(objectName());

            // Modes other than 2D and 3D CAD draw nothing, but the layer is still added and then
            // restored.
            if (mode.drawmode == csiDrawModes.CSV_2D_CAD)
            {
                csiRifInfo rif = getRif(d);
                csiShape2D ss = getShape2D(mode, rif);

                if (!Object.Equals(ss, null))
                    ss.draw(mode.cadView);
            }
            else if (mode.drawmode == csiDrawModes.CSV_3D_CAD)
            {
                csiRifInfo rif = getRif(d);
                csiShape3D ss = getShape3D(mode, rif);

                if (!Object.Equals(ss, null))
                    ss.drawSolid(mode.cadView);
            }

            mode.cadView.changeLayer(ll);
        }
        public override double getVolume()
        {
            // Without a typology both volume and surface are 0.
            if (Object.Equals(Tipologia, null))
                return (0);
            // The typology's volume is divided by 1e6, so 2,000,000 becomes 2 in the property's
            // cubic-metre unit.
            return (getTipologia().getVolume() / 1e6);
        }

        public override double getSuperficie()
        {
            if (Object.Equals(Tipologia, null))
                return (0);
            // The surface is divided by 1e4, so 35,000 becomes 3.5 square metres.
            return (getTipologia().getSuperficie() / 1e4);
        }

        [Description("Superficie del serbatoio"),
         Category("G) Geometria"),
         TypeConverter(typeof(selneNorDoubleConverter))]
        [SdM(uSdM.mq, uSdM.ftsq)]
        public double Superficie
        {
            get
            {
                // Each read recomputes the surface from the typology and writes it to the stored
                // "Superficie" variable, returning what setVarD returns.
                double val = getSuperficie();
                return (setVarD("Superficie", val));
            }
        }

        [Description("Volume del serbatoio"),
         Category("G) Geometria"),
         TypeConverter(typeof(selneNorDoubleConverter))]
        [SdM(uSdM.mc, uSdM.mc)]
        public double Volume
        {
            get
            {
                // Volume works the same way, so reading it refreshes the stored "Volume" variable.
                double val = getVolume();
                return (setVarD("Volume", val));
            }
        }
    }
}
