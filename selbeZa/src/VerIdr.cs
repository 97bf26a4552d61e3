using System;
using System.Collections.Generic;

namespace selbeZa
{
    /// <summary>
    /// Caratteristiche dei tronchi idraulici
    /// </summary>
    public class VerIdr : ICsiCalc
    {
        // precisione dimensioni sezione
        const double PREC = 0.000001;

		public double pend;				// pendenza
        public sezIdr sez;				// sezione
        public double Qu,				// portata di moto uniforme
                      hu,				// altezza di moto uniforme
                      hc;				// altezza critica
        public double dh = 0.1;			// passo di calcolo
		public int tipocalcolo = 0;		// tipo di calcolo
                                        // 0 = dato h imposto scala di de valle calcola punti progressivi
                                        // 1 = dato Q imposto scala di de valle calcola punti progressivi
                                        // 2 = scala a monte con h fino all'altezza totale
		public MotoUniforme dati;									// dati comuni di moto uniforme
        public List<MotoUniforme> scaladeflusso; // lista di punti per scala a monte

		public VerIdr()
        {
			dati = new MotoUniforme();
			scaladeflusso = new List<MotoUniforme>();
		}

		public void Calculate()
        {
			if (tipocalcolo == 0)
            {
				CalculateMotoUniforme(dati, hu ,pend);
			}
			else if (tipocalcolo == 1)
			{
				hu = sez.gethu(Qu, pend);
				CalculateMotoUniforme(dati, hu, pend);
			}
			else if (tipocalcolo == 2)
            {
				scaladeflusso.Clear();
				double h = 0;
				int num = Convert.ToInt32(sez.getHTot() / dh);

				for(int i =1; i <= num; i++)
                {
					h = h + dh;
					MotoUniforme calc = new MotoUniforme();
					CalculateMotoUniforme(calc, h, pend);
					scaladeflusso.Add(calc);
				}
			}
		}

		public void CalculateMotoUniforme(MotoUniforme mu, double h, double pend)
        {
			mu.h = h;
			mu.chi = sez.getChi(h);
			mu.corda = sez.getCorda(h);
			mu.sigma = sez.getSigma(h);
			mu.R = sez.getRi(h);
			mu.V = sez.getVu(h, pend);
			mu.Q = sez.getQu(h, pend);
			mu.Gr = (h / sez.getHTot()) * 100;
			mu.H = sez.getH(h, mu.Q);
			mu.Zita = sez.getZita(h);
			mu.Stot = sez.getSpinta(mu.Q,mu.h, mu.Zita);
			mu.Qmax = sez.getQuMax(pend);
			mu.hc = sez.gethc(mu.Q);
			if (h < sez.getHTot())
            {
				mu.Vc = sez.getVc(h);
				mu.Qc = sez.getQc(h);
				mu.Froude = sez.getFr(h, pend);
			}

		}

		public void csiSetData(string jsonData)		// agg. 2.7.4
		{
		}
		public void csiCalc(string jsonCmd)		// agg. 2.7.4
		{
		}
		public string csiGetResult()		// agg. 2.7.4
		{
			return "";
		}

		/// <summary>
		/// classe che contiene le varie grandezze caratteristiche della sezione in moto uniforme
		/// </summary>
		public class MotoUniforme
        {
			public double h;		// grandezze caratteristiche calcolate in moto uniforme per un determinato tirante in m
			public double corda;
			public double chi;
			public double sigma;
			public double R;
			public double V;
			public double Q;
			public double Gr;
			public double H;
			public double Zita;
			public double Stot;
			public double Qmax;
			public double hc;
			public double Vc;
			public double Qc;
			public double Froude;
		}
	}
}
