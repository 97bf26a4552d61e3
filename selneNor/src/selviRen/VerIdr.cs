using System;
using System.Collections.Generic;

namespace selviRen
{
    /// <summary>
    /// Verifica Idraulica.
    /// </summary>
    public class VerIdr : ISelviRen
    {
        public class MotoUniforme
        {
            public double h, corda, chi, sigma, R, V, Q, Gr, H, Zita, Stot, Qmax, hc, Vc, Qc, Froude;

            public MotoUniforme()
            {
            }
        }

        const double PREC = 0.000001;  //Tolleranza per interpolazione
        public double pend;  //Pendenza di fondo
        /// <summary>
        /// oggetto della classe sezIdr.
        /// </summary>
        public sezIdr sez;  //Oggetto della classe sezIdr
        public double Qu, hu;  //Portata e altezza in moto uniforme
        public double hc;  //Altezza critica
        public double dh = 0.1;//generica distanza tra 2 posizioni del pelo ad arca la distanza massima dal fondo
        public MotoUniforme dati;
        public List<MotoUniforme> scaladeflusso;
        public int tipocalcolo = 0;

        /// <summary>
        /// costruttore
        /// </summary>
        public VerIdr()
        {
            dati = new MotoUniforme();
            scaladeflusso = new List<MotoUniforme>();
        }

        /// <summary>
        /// Esegue l'intero calcolo in funzione del metodo impostato
        /// </summary>
        public void Calculate()
        {
            //Verifica in moto uniforme
            if (tipocalcolo == 0)
            {
                CalculateMotoUniforme(dati, hu, pend);
            }
            //Determinazione altezza in moto uniforme in funzione della portata
            else if (tipocalcolo == 1)
            {
                hu = sez.gethu(Qu, pend);
                CalculateMotoUniforme(dati, hu, pend);
            }
            //Determinazione di una serie di verifiche in moto uniforme allo svariare della portata
            else if (tipocalcolo == 2)
            {
                scaladeflusso.Clear();
                double h = 0;
                int n = Convert.ToInt32(sez.getHTot() / dh);
                for (int i = 1; i <= n; i++)
                {
                    h = h + dh;
                    MotoUniforme dati = new MotoUniforme();
                    CalculateMotoUniforme(dati, h, pend);
                    scaladeflusso.Add(dati);
                }
            }
        }

        /// <summary>
        /// Esegue l'intero calcolo per la verifica a moto uniforme all'altezza h
        /// </summary>
        /// <param name="h">altezza idrica</param>
        /// <param name="pend">pendenza</param>
        public void CalculateMotoUniforme(MotoUniforme mu, double h, double pend)
        {
            mu.h = h;
            mu.chi = sez.getChi(h);
            mu.corda = sez.getCorda(h);
            mu.sigma = sez.getSigma(h);
            mu.R = sez.getRi(h);
            mu.V = sez.getVu(h, pend);
            mu.Q = sez.getQu(h, pend);
            mu.Gr = h / sez.getHTot() * 100;
            mu.H = sez.getH(h, mu.Q);
            mu.Zita = sez.getZita(h);
            mu.Stot = sez.getSpinta(mu.Q, mu.h, mu.Zita);
            mu.Qmax = sez.getQuMax(pend);
            mu.hc = sez.gethc(mu.Q);
            if (h < sez.getHTot())
            {
                mu.Vc = sez.getVc(h);
                mu.Qc = sez.getQc(h);
                mu.Froude = sez.getFr(h, pend);
            }
        }

        public void zenlelixSetData(string jsonData) { }
        public void selviRen(string jsonCmd) { }
        public string zenlelixGetResult() { return ""; }
    }
}
