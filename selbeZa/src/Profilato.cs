/*
 * Holds the dimensions and section properties of a steel profile. They come either from the full
 * constructor or, for a name starting with "IPE", as just the shape and the height parsed from the
 * rest of the name. getArea computes the area from flanges, web and root radius only for HEA or
 * HEB with no stored area. The radii of gyration are derived from the inertias and that area.
 */
using System;

namespace selbeZa {
    public class Profilato {
        string forma;
        double b, h, tw,tf, r, G;
        double area, Iy, Iz, Wely, Welz, Wply, Wplz;
        double iy, iz;
        double Avz;

        public Profilato(string forma,double b, double h, double tw, double G, double area, double Iy,double Wely) {
            this.forma = forma;
            this.b = b;
            this.h = h;
            this.tw = tw;
            this.G = G;
            this.area = area;
            this.Iy = Iy;
            this.Wely = Wely;
        }
        public Profilato(string Nome) {
            if (Nome.StartsWith("IPE"))
            {
                forma = "IPE";
                h = Convert.ToDouble(Nome.Substring(3).Trim());
            }
        }
        /// <summary>
        /// Restituisce il nome del profilato
        /// </summary>
        /// <returns>Nome del profilato</returns>
        public string getNome() {
            if ("IPE".Equals(forma))
                return forma + h.ToString();
            else
                return forma + b.ToString();
        }

        /// <summary>
        /// Restituisce l'area del profilato
        /// </summary>
        /// <returns>Area del profilato</returns>
        public double getArea() {
            if ((forma.Equals("HEA") || forma.Equals("HEB")) && area == 0) {
                // Two flanges of b × tf, the web between them, plus the fillet area (4 − π)r² of
                // the four root radii.
                return 2 * tf * b + (h - 2 * tf) * tw + (4 - Math.PI) * r * r;
            } else {
                return area;
            }
        }

        /// <summary>
        /// Restituisce la base del profilato
        /// </summary>
        /// <returns>Base del profilato</returns>
        public double getb() {
            return b;
        }
        /// <summary>
        /// Restituisce l'altezza del profilato
        /// </summary>
        /// <returns>Altezza del profilato</returns>
        public double geth() {
            return h;
        }

        public double getWy() {
            return Wely;
        }

        public double getWz() {
            return Welz;
        }

        public double getIy() {
            return Iy;
        }

        public double getIz() {
            return Iz;
        }

        public double getiy() {
            return Math.Sqrt(getIy() / getArea());
        }

        public double getiz() {
            return Math.Sqrt(getIz() / getArea());
        }
    }
}
