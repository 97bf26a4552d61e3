/*
 * Records a survey field book of named points, known or not, and of readings taken either as
 * tacheometric observations from the current station or as offsets from the current alignment.
 * setStazione and setAllineamento set state that each later reading copies, so they must be called
 * first. Every name these calls see is registered as a point.
 */
using System.Collections.Generic;

namespace selbeZa
{
    public class Libretto
    {
        public class Punto
        {
            public string nome;
            public point3D pt;
            public bool bAltimetrico=false;
            public bool bNoto=false;
        }
        public enum tOp { osservazione_celerimetrica, squadro };
        public class Lettura
        {
            public tOp tipo;
            public string stazione;
            public string origine;
            public string riferimento;
            public string punto;

            public double azimut, distanza, progressiva, squadro;
            public Lettura(tOp tipo)
            {
                this.tipo = tipo;
            }
        }
        public List<Punto> punti;
        public List<Lettura> letture;
        public Libretto()
        {
            punti = new List<Punto>();
            letture = new List<Lettura>();
        }
        public void addPuntoNoto(string Nome, point3D pt)
        {
            Punto p = new Punto();
            p.nome = Nome;
            p.pt = new point3D(pt);
            p.bNoto = true;
            punti.Add(p);
        }
        public void addPunto(string Nome)
        {
            // A name already present is ignored, so repeated readings to one point add no
            // duplicate; addPuntoNoto makes no such check.
            if (punti.Exists(q => q.nome == Nome)) return;
            Punto p = new Punto();
            p.nome = Nome;
            // Unknown points start at the origin with bNoto false.
            p.pt = new point3D(0, 0, 0);
            p.bNoto = false;
            punti.Add(p);
        }
        /// <summary>
        /// Current context copied into each new reading; it stays empty until setStazione or
        /// setAllineamento is called.
        /// </summary>
        private string curStazione = "";
        private string curOrgAllineamento = "";
        private string curRifAllineamento = "";
        public void setStazione(string Stazione)
        {
            this.curStazione = Stazione;
            this.addPunto(Stazione);
        }
        public void setAllineamento(string Origine, string Riferimento)
        {
            this.curOrgAllineamento = Origine;
            this.curRifAllineamento = Riferimento;
            this.addPunto(Origine);
            this.addPunto(Riferimento);
        }
        public void addLetturaCelerimetrica(string Punto, double azimut, double distanza)
        {
            Lettura l = new Lettura(tOp.osservazione_celerimetrica);
            // The reading keeps the station name as it is now, so later setStazione calls leave it
            // unchanged; origine and riferimento stay null.
            l.stazione = this.curStazione;
            l.punto = Punto;
            l.azimut = azimut;
            l.distanza = distanza;
            letture.Add(l);
            this.addPunto(Punto);
        }
        public void addSquadro(string Punto, double progressiva, double squadro)
        {
            Lettura l = new Lettura(tOp.squadro);
            // Offset readings carry the alignment's origin and reference but no station.
            l.origine = this.curOrgAllineamento;
            l.riferimento = this.curRifAllineamento;
            l.punto = Punto;
            l.progressiva = progressiva;
            l.squadro = squadro;
            letture.Add(l);
            this.addPunto(Punto);
        }
        public void elabora()
        {

        }
    }
}
