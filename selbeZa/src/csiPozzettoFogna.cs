/*
 * A sewer/drain manhole (type 116, "PozzettoFogna"): the node where collectors and downpipes end. It
 * holds the flows that reach it (Qe entering, Qo design, Qu leaving, Qinc increment, l/s).
 * add places a manhole on a collector vertex; addsToSchema places the outlet manhole under the
 * lowest floor of the plant schema.
 */
using System;
using System.ComponentModel;

namespace selbeZa
{
    public class csiPozzettoFogna : csiPozzetto
    {
        public const int __OT_POZZETTO_FOGNA = 116;

        public csiPozzettoFogna(csiComponent component) : base(component) { }
        public csiPozzettoFogna(csiComponent component, int index) : base(component, index) { }
        public csiPozzettoFogna(csiComponent component, int index, bool bInit) : base(component, index)
        {
            if (bInit) init();
        }

        public override string objectName()
        {
            return "PozzettoFogna";
        }

        public override string objectListName()
        {
            return "PozzettiFogna";
        }

        public override int csiType()
        {
            return __OT_POZZETTO_FOGNA;
        }

        [Category("V) Verifica"), Description("Portata di progetto (l/s)")]
        public double Qo
        {
            get { return getVarD("Qo"); }
            set { setVar("Qo", value); }
        }

        [Category("V) Verifica"), Description("Portata entrante (l/s)")]
        public double Qe
        {
            get { return getVarD("Qe"); }
            set { setVar("Qe", value); }
        }

        [Category("V) Verifica"), Description("Portata uscente (l/s)")]
        public double Qu
        {
            get { return getVarD("Qu"); }
            set { setVar("Qu", value); }
        }

        [Category("V) Verifica"), Description("Incremento di portata (l/s)")]
        public double Qinc
        {
            get { return getVarD("Qinc"); }
            set { setVar("Qinc", value); }
        }

        [Category("V) Verifica"), Description("Superficie servita (mq)")]
        public double SupServita
        {
            get { return getVarD("SupServita"); }
        }

        [Category("V) Verifica"), Description("Salto di fondo nel pozzetto (m)")]
        public double Salto
        {
            get { return getVarD("Salto"); }
            set { setVar("Salto", value); }
        }

        [Browsable(false), Category("B) Posizione"), Description("Posizione nell'elemento proprietario")]
        public string LinkPos
        {
            get { return getVarS("LinkPos"); }
            set { setVar("LinkPos", value); }
        }

        /// <summary>
        /// aggiunge un pozzetto nel punto pt, collegato al vertice linkPos dell'elemento link
        /// </summary>
        public static csiPozzettoFogna add(csiComponent component, point3D pt, string link, string linkPos)
        {
            csiPozzettoFogna p = new csiPozzettoFogna(component);
            p.createDataRow();
            p.setDefault();
            p.setPoint(pt, false);
            p.Link = link;
            p.setVar("LinkPos", linkPos);
            component.addNewObject(p);
            return p;
        }

        /// <summary>
        /// aggiunge allo schema il pozzetto di recapito, sotto il piano più basso
        /// </summary>
        public static csiPozzettoFogna addsToSchema(csiComponent component)
        {
            csiObject[] piani = component.getObjects(csiElement.__OT_PIANO);
            if (piani == null || piani.Length == 0) return null;
            csiPozzettoFogna p = new csiPozzettoFogna(component);
            p.createDataRow();
            p.setDefault();
            int i = component.getDataCount(__OT_POZZETTO_FOGNA);
            p.setPoint(new point3D(i * 10, piani[0].getVarD(csiObject.__PROP_QUOTAPC) - 1, 0), true);
            component.addNewObject(p);
            return p;
        }
    }
}
