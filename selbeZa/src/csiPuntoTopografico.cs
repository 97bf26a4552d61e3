/*
 * A surveyed point (type 523, "PuntoTopografico"): name and coordinates X (east), Y (north), Z (m).
 * The survey objects (traverses, sections, stations) find their points by name and add the points
 * they compute; the territory takes its elevations from them.
 */
using System;
using System.ComponentModel;

namespace selbeZa
{
    public class csiPuntoTopografico : csiProduct
    {
        public const int CSI_TYPE = 523;

        public csiPuntoTopografico(csiComponent component) : base(component) { }
        public csiPuntoTopografico(csiComponent component, int index) : base(component, index) { }

        public override void setDefault()
        {
            base.setDefault();
            Nome = component.getNextName(CSI_TYPE, "P");
        }

        public override string objectName()
        {
            return "PuntoTopografico";
        }

        public override string objectListName()
        {
            return "PuntiTopografici";
        }

        public override int csiType()
        {
            return CSI_TYPE;
        }

        public override string getName()
        {
            return Nome;
        }

        /// <summary>
        /// punto con il nome indicato (null se non esiste)
        /// </summary>
        public static csiPuntoTopografico find(csiComponent component, string nome)
        {
            if (string.IsNullOrEmpty(nome)) return null;
            return component.getObject(CSI_TYPE, "Nome", nome) as csiPuntoTopografico;
        }

        /// <summary>
        /// punto in pianta entro prec dalla posizione indicata (null se non esiste)
        /// </summary>
        public static csiPuntoTopografico find(csiComponent component, point3D pt, double prec)
        {
            csiObject[] punti = component.getObjects(CSI_TYPE);
            if (punti == null) return null;
            foreach (csiObject o in punti)
            {
                csiPuntoTopografico p = (csiPuntoTopografico)o;
                if (Math.Sqrt(Math.Pow(p.X - pt.x, 2) + Math.Pow(p.Y - pt.y, 2)) <= prec)
                    return p;
            }
            return null;
        }

        /// <summary>
        /// aggiunge un punto nella posizione indicata; senza nome prende il successivo libero
        /// </summary>
        public static csiPuntoTopografico add(csiComponent component, string nome, point3D pt)
        {
            csiPuntoTopografico p = new csiPuntoTopografico(component);
            p.createDataRow();
            p.setDefault();
            if (!string.IsNullOrEmpty(nome)) p.Nome = nome;
            p.X = pt.x;
            p.Y = pt.y;
            p.Z = pt.z;
            component.addNewObject(p);
            return p;
        }
    }
}
