/*
 * Holds the section data of one steel profile and returns it through getters. The area is computed
 * from the plate dimensions only for HEA or HEB shapes whose area was left at zero. The radii of
 * gyration are derived as sqrt(I/area) from those values. The name constructor reads only IPE
 * names.
 */
using System;
using System.Xml.Serialization;
using selneNor.util;
using selneNor.util.math;
using selneNor.form;

namespace selviRen
{
    /// <summary>
    /// Caratteristiche meccaniche acciai da carpenteria 
    /// Selezione dei profilati COMMERCIALI 
    /// UNI EN 10365:2005
    /// </summary>
    public class Profilato
    {
        private string forma;
        private double b, h, tw, tf, r;
        private double G, area, Iy, Iz, Wely, Welz, Wply, Wplz, iy, iz, Avz;
        
        /// <summary>
        /// devono essere definiti tutti i parametri
        /// </summary>
        public Profilato(string forma, double b, double h, double tw, double G, double area, double Iy, double Wely)
        {
            this.forma = forma;
            this.b = b;
            this.h = h;
            this.tw = tw;
            this.G = G;
            this.area = area;
            this.Iy = Iy;
            this.Wely = Wely;
        }

        /// <summary>
        /// creato dal nome in profila.xml
        /// </summary>
        /// <param name="Nome"></param>
        public Profilato(string Nome)
        {
            if (Nome.StartsWith("IPE"))
            {
                this.forma = "IPE";
                this.h = Convert.ToDouble(Nome.Substring(4));
            }
        }

        /// <summary>
        /// IPE names use h, others use b. Example: forma "HEA" with b=200 gives "HEA200".
        /// </summary>
        public string getNome()
        {
            if (forma.Equals("IPE"))
                return forma + h.ToString();
            else
                return forma + b.ToString();
        }

        /// <summary>
        /// Builds the area from both flanges, the web between them and a term in r squared. It
        /// falls back to the stored area otherwise.
        /// </summary>
        public double getArea()
        {
            if ((forma.Equals("HEA") || forma.Equals("HEB")) && area == 0)
                return 2 * tf * b + (h - 2 * tf) * tw + 0.8584073464102069 * r * r;
            else
                return area;
        }

        public double getb()
        {
            return b;
        }

        public double geth()
        {
            return h;
        }

        public double getWy()
        {
            return Wely;
        }

        public double getWz()
        {
            return Welz;
        }
        public double getIy()
        {
            return Iy;
        }

        public double getIz()
        {
            return Iz;
        }

        /// <summary>
        /// Example: Iy=100 and area=4 give sqrt(25)=5. getiz works the same way with Iz.
        /// </summary>
        public double getiy()
        {
            return Math.Sqrt(getIy() / getArea());
        }

        public double getiz()
        {
            return Math.Sqrt(getIz() / getArea());
        }
    }
}
