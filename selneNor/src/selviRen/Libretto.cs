/*
 * Records survey observations: a list of named points and a list of readings. Each reading copies
 * the station name or the alignment names that are current when it is added, so setStazione or
 * setAllineamento must be called first; before that they are empty strings. Every name passed in
 * is registered in punti through addPunto.
 */
using System.Collections.Generic;
using selneNor.core;

namespace selviRen
{
    public class Libretto
    {
        public List<Punto> punti = null;
        public List<Lettura> letture = null;

        public Libretto()
        {
            punti = new List<Punto>();
            letture = new List<Lettura>();
        }

        /// <summary>
        /// Adds a point with given coordinates through the point3D copy constructor and marks it
        /// known. It does not check for an existing name, so calling it after addPunto with the
        /// same name leaves two entries.
        /// </summary>
        public void addPuntoNoto(string Nome, point3D pt)
        {
            Punto p = new Punto();
            p.nome = Nome;
            p.pt = new point3D(pt);
            p.bNoto = true;
            punti.Add(p);
        }

        /// <summary>
        /// Scans punti linearly and returns if the name exists. Otherwise it adds an unknown point
        /// at (0, 0, 0). Repeated names are stored once.
        /// </summary>
        public void addPunto(string Nome)
        {
            foreach (Punto q in punti)
                if (q.nome == Nome) return;
            Punto p = new Punto();
            p.nome = Nome;
            p.pt = new point3D(0, 0, 0);
            p.bNoto = false;
            punti.Add(p);
        }

        /// <summary>
        /// Starts empty, so a reading added before setStazione carries an empty station name.
        /// </summary>
        private string curStazione = "";
        public void setStazione(string Stazione)
        {
            curStazione = Stazione;
            addPunto(Stazione);
        }

        private string curOrgAllineamento = "";
        private string curRifAllineamento = "";
        public void setAllineamento(string Origine, string Riferimento)
        {
            curOrgAllineamento = Origine;
            curRifAllineamento = Riferimento;
            addPunto(Origine);
            addPunto(Riferimento);
        }

        public void addLetturaCelerimetrica(string Punto, double azimut, double distanza)
        {
            Lettura l = new Lettura(tOp.osservazione_celerimetrica);
            l.stazione = curStazione;
            l.punto = Punto;
            l.azimut = azimut;
            l.distanza = distanza;
            letture.Add(l);
            addPunto(Punto);
        }

        /// <summary>
        /// Squadro readings take the origin and reference from the last setAllineamento call. They
        /// do not use the station.
        /// </summary>
        public void addSquadro(string Punto, double progressiva, double squadro)
        {
            Lettura l = new Lettura(tOp.squadro);
            l.origine = curOrgAllineamento;
            l.riferimento = curRifAllineamento;
            l.punto = Punto;
            l.progressiva = progressiva;
            l.squadro = squadro;
            letture.Add(l);
            addPunto(Punto);
        }

        public void elabora()
        {
        }

        public enum tOp{osservazione_celerimetrica=0,squadro=1}

        public class Lettura
        {
            public tOp tipo;
            public string stazione;
            public string origine;
            public string riferimento;
            public string punto;
            public double azimut;
            public double distanza;
            public double progressiva;
            public double squadro;
            public Lettura(tOp tipo)
            {
                this.tipo = tipo;
            }
        }

        public class Punto
        {
            public string nome;
            public point3D pt;
            public bool bAltimetrico = false;
            public bool bNoto = false;
        }

    }
}
