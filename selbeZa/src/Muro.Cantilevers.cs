/*
 * Samples internal forces and section checks at stations along the stem and along the upstream and
 * downstream foundation cantilevers. CalcolaStrutturaAMensola steps along the member and, for
 * foundations, chains the load routine, the numerical integration and the section check, then
 * copies the shared F fields into one MensolaRes per station. The foundation load is the FAmens
 * and FPpt share minus the soil reaction drawn from FQQ1, FQQ2 and FAsseN, which VerificaPortanza
 * leaves behind. Pile row forces from AssegnaForzeConcentrate are added as point loads.
 */
using System;

namespace selbeZa {
	public partial class Muro {
		/// <summary>
		/// Splits Luce into numTratti equal steps and evaluates numTratti+1 stations with both ends
		/// included: Luce 3 and numTratti 6 give z = 0, 0.5, … 3. struttura 1 is the stem, 2 the
		/// upstream foundation (tipo 0) and 3 the downstream one (tipo 1). Any other value still
		/// builds a MensolaRes but adds it to no list.
		/// </summary>
		private void CalcolaStrutturaAMensola(int numTratti, double Luce, int struttura) {
			double Sterzo;

			Sterzo = Luce / numTratti;

			for (int i = 0; i <= numTratti; i++) {
				if (struttura == 1)
					CalcolaMuro(i * Sterzo);

				else if (struttura == 2) {
					GetCarichiFondMonte(i * Sterzo);
					GetVerificheFond(0, i * Sterzo);
				}

				else if (struttura == 3) {
					GetCarichiFondValle(i * Sterzo);
					GetVerificheFond(1, i * Sterzo);
				}

				// Fields are copied as the calls above left them; moment and shear are stored with
				// reversed sign, and B is the 100 strip width.
				MensolaRes Str = new MensolaRes();
				Str.z = i * Sterzo;
				Str.p = FPress;
				Str.M = -FM;
				Str.T = -FT;
				Str.N = FN;
				Str.B = 100;
				if (struttura == 1)
					Str.H = getBaseParamento(Str.z);
				else if (struttura == 2)
					Str.H = getHFondMonte(Str.z);
				else if (struttura == 3)
					Str.H = getHFondValle(Str.z);
				Str.Afinf = FAfinf;
				Str.Afsup = FAfsup;
				Str.AfStPar = FAfStPar;
				// The result fields filled depend on the combination's check type. When M, T and N
				// are all below 1e-5 they are zeroed, because the section checks may not have run
				// and the shared fields could still hold an earlier station's values. Mu is
				// divided by 100000 and Nu and Tu by 1000, undoing the scaling applied before the
				// checks.
				if (combMuro.verifica == TipoVerifica.SLU_str) {
					if (Math.Abs(FM) < 0.00001 && Math.Abs(FT) < 0.00001 && Math.Abs(FN) < 0.00001) {
						Str.xcu = 0;
						Str.Mu = 0;
						Str.Nu = 0;
						Str.Tu = 0;
						Str.Kpf = 0;
						Str.Kt = 0;
					} else {
						Str.Mslu = Str.M;
						Str.Nslu = Str.N;
						Str.xcu = Fxc;
						Str.Mu = FMu / 100000;
						Str.Nu = FNu / 1000;
						Str.Tu = FTu / 1000;
						Str.Kpf = FKpf;
						Str.Kt = FKt;
					}
				} else if (combMuro.IsVerificaTensionale()) {
					if (Math.Abs(FM) < 0.00001 && Math.Abs(FT) < 0.00001 && Math.Abs(FN) < 0.00001) {
						Str.xc = 0;
						Str.Mtens = 0;
						Str.Ntens = 0;
						Str.sigmac = 0;
						Str.sigmaf = 0;
						Str.Ktens = 0;
					} else {
						Str.xc = Fxc;
						Str.Mtens = Str.M;
						Str.Ntens = Str.N;
						Str.sigmac = Fsigmac;
						Str.sigmaf = Fsigmaf;
						Str.Ktens = FKtens;
					}
				} else if (combMuro.IsVerificaFessurazione()) {
					if (Math.Abs(FM) < 0.00001 && Math.Abs(FT) < 0.00001 && Math.Abs(FN) < 0.00001) {
						Str.M1fess = 0;
						Str.Wk = 0;
						Str.Kfess = 0;
						Str.wlim = Wlim;
					} else {
						Str.M1fess = FM1fess / 100000;
						Str.Wk = FWk;
						Str.Kfess = FKfess;
						Str.wlim = Wlim;
					}
				}
				if (struttura == 1)
					ParamentoResZ.Add(Str);
				else if (struttura == 2)
					FondazioneMonteResX.Add(Str);
				else if (struttura == 3)
					FondazioneValleResX.Add(Str);

			}
		}

		// L'altezza del paramento è = B+Hest+Hint
		// L'altezza della fondazione di monte è la somma del paramento + zontoM
		// L'altezza della fondazione di valle è la somma del paramento + zontoV
		// c'è anche il caso in cui zonto<0
		// soglia e gradino di valle scendono rispettivamente Atotm e Htot; per questo sono 2 variabili
		// Il gradino di valle va quotato + Notm+Atotm e + (Notm o B)
		// l'altezza dei tratti di valle vanno quotati +Notm=0
		// l'altezza dei tratti di monte vanno quotati +B+Hest+Hint
		// nuova idea: i muri saranno quotati sempre dalla quota orizzontale più a monte, mentre per le fondazioni monte si userà la quota -B (-Bm) per il paramento
		// qD è la quota del terreno a valle


		private double GetCarichiFondMonte(double x) {
			// Returns the net load per unit length at x on the upstream foundation and also leaves
			// it in FPressFond, with the reaction in Fsigmax. Both are reset first, so an early
			// return yields 0. FAlfaRad holds the cosine of FAlfa, and dividing x and Base by it
			// measures along the inclined base.
			Fsigmax = FPressFond = 0;
			double FAlfaRad = Math.Cos(FAlfa * Math.PI / 180);
			if (bPali) {
				x = x / FAlfaRad;
				double Basel = Base / FAlfaRad;
				// A type 1 wall with near-zero Hestm and Hintm, or near-zero Lm, gets no upstream
				// load.
				if ((Tipo == 1 && Hestm < 0.005 && Hintm < 0.005) || (Tipo == 1 && Lm < 0.005))
					return FPressFond;
				double P1, P2, P3, PressTot1;
				P1 = (FAmensM * Ga * FAlfaRad);
				P2 = P1 / (Lm / FAlfaRad);

				if (Inclm != 0) {
					PressTot1 = FPpt - HParamInt * Math.Tan(Inclm * Math.PI / 180) * HParamInt / 2 * Psm;
					P3 = PressTot1 * FAlfaRad / ((Lm / FAlfaRad) * 1);
				} else
					P3 = FPpt * FAlfaRad / ((Lm / FAlfaRad) * 1);

				FPressFond = P2 + P3;
			}

			else {
				x = x / FAlfaRad;
				double Basel = Base / FAlfaRad;
				if ((Tipo == 1 && Hestm < 0.005 && Hintm < 0.005) || (Tipo == 1 && Lm < 0.005))
					return FPressFond;
				// ****  CALCOLO DEL PESO DEL TERRENO E DELLA QUOTA H    ****
				double P1, P2, P3, PressTot1;

				// FAsseN == 10000 is the flag VerificaPortanza sets for a fully compressed base:
				// the reaction runs linearly from FQQ2 at x = 0 to FQQ1 at x = Basel.
				if (FAsseN == 10000)
					Fsigmax = FQQ2 + (x) / Basel * (FQQ1 - FQQ2);

				// Otherwise only the last FAsseN is compressed, zero up to Basel − FAsseN. Basel
				// 3, FAsseN 2, FQQ1 100 and x = 2 give 100 / 2 · (2 − 1) = 50.
				if ((FAsseN != 10000)) {
					if (x <= Basel - FAsseN)
						Fsigmax = 0;
					else
						Fsigmax = (FQQ1 / FAsseN) * (x - (Basel - FAsseN));
				}
				P1 = (FAmensM * Ga * FAlfaRad);
				P2 = P1 / (Lm / FAlfaRad);

				if (Inclm != 0) {
					PressTot1 = FPpt - HParamInt * Math.Tan(Inclm * Math.PI / 180) * HParamInt / 2 * Psm;
					P3 = PressTot1 * FAlfaRad / ((Lm / FAlfaRad) * 1);
				} else
					P3 = FPpt * FAlfaRad / ((Lm / FAlfaRad) * 1);

				FPressFond = P2 + P3 - Fsigmax;
			}
			return FPressFond;
		}
		private double GetCarichiFondValle(double x) {
			// Mirrors the upstream routine: x runs from the other edge, so the reaction is FQQ1 at
			// x = 0 and falls to FQQ2, or to zero at x = FAsseN.
			Fsigmax = FPressFond = 0;
			double FAlfaRad = Math.Cos(FAlfa * Math.PI / 180);
			double P1, P2, P3;
			if (bPali) {
				x = x / FAlfaRad;
				double Basel = Base / FAlfaRad;
				if ((Tipo == 1 && Hestv < 0.005 && Hintv < 0.005) || (Tipo == 1 && Lv < 0.005))
					return FPressFond;
				// ****  CALCOLO DEL PESO DEL TERRENO E DELLA QUOTA H    ****

				P1 = (FAmensV * Ga * FAlfaRad);
				P2 = P1 / (Lv / FAlfaRad);
				if (Hestv < Hintv)
					P3 = ((StratoFond._gammaR()) / Lv) * (Hintv - Hestv) * (Lv - x);
				else
					P3 = 0;
				FPressFond = P2 + P3;
			}

			else {
				x = x / FAlfaRad;
				double Basel = Base / FAlfaRad;
				if ((Tipo == 1 && Hestv < 0.005 && Hintv < 0.005) || (Tipo == 1 && Lv < 0.005))
					return FPressFond;
				// ****  CALCOLO DEL PESO DEL TERRENO E DELLA QUOTA H    ****

				if (FAsseN == 10000)
					Fsigmax = FQQ2 + ((FQQ1 - FQQ2)) * ((Basel - (x)) / Basel);

				if ((FAsseN != 10000)) {
					if ((x) <= FAsseN && FAsseN != 0)
						Fsigmax = (FQQ1 / FAsseN) * (FAsseN - (x));
					else
						Fsigmax = 0;
				}

				P1 = (FAmensV * Ga * FAlfaRad);
				P2 = P1 / (Lv / FAlfaRad);
				if (Hestv < Hintv)
					P3 = ((StratoFond._gammaR()) / Lv) * (Hintv - Hestv) * (Lv - x);
				else
					P3 = 0;
				FPressFond = P2 + P3 - Fsigmax;
			}
			return FPressFond;
		}

		/// <summary>
		/// Integrates the heel load up to z along the slope in steps of 0.001. Each step adds the
		/// trapezoid-rule load to the shear and the running shear times the step to the moment. z =
		/// 2 on a level base takes 2000 steps and 4000 load calls, each overwriting Fsigmax and
		/// FPressFond. FT and FM receive the totals with reversed sign.
		/// </summary>
		private void GetSollecitazioniFondMonte(double z) {
			double Carico1, Carico2;
			double Taglio = 0;
			double Passo = 0.001;
			double TaglioIniziale = 0;
			double x;
			double Momento = 0;
			double MomentoIniziale = 0;
			FN = 0;
			if (z == 0)
				FT = TaglioIniziale;
			for (x = 0; x < z / Math.Cos(FAlfa * Math.PI / 180); x += Passo) {
				Carico1 = GetCarichiFondMonte(x);
				Carico2 = GetCarichiFondMonte(x + Passo);
				Taglio += (Carico1 + Carico2) / 2 * Passo;
				Momento += Taglio * Passo;
			}
			AddLog("z=" + x.ToString("0.##") + " T=" + Taglio.ToString("0.##") + " M=" + Momento.ToString("0.##"));
			FT = TaglioIniziale - Taglio;
			FM = MomentoIniziale - Momento;
			if (TaglioIniziale != 0 || MomentoIniziale != 0)
				AddLog("To-Mo ->> T=" + Taglio.ToString("0.##") + " M=" + Momento.ToString("0.##"));
			// Pile row i sits at Lfond − y[i−1] from this end. Once z passes it, the row adds N to
			// the shear and N times its lever arm to the moment, so AssegnaForzeConcentrate must
			// have filled y and N first.
			if (bPali) {
				for (int i = 1; i <= nFilePali; i++) {
					if (z >= Lfond - y[i - 1]) {
						FT += N[i - 1];
						FM += N[i - 1] * (z - (Lfond - y[i - 1]));
					}
				}
			}
		}

		/// <summary>
		/// Same integration for the downstream cantilever; here a pile row counts once z ≥ y[i−1].
		/// </summary>
		private void GetSollecitazioniFondValle(double z) {
			double Carico1, Carico2;
			double Taglio = 0;
			double Passo = 0.001;
			double TaglioIniziale = 0;
			double x;
			double Momento = 0;
			double MomentoIniziale = 0;
			FN = 0;
			if (z == 0)
				FT = TaglioIniziale;
			for (x = 0; x < z / Math.Cos(FAlfa * Math.PI / 180); x += Passo) {
				Carico1 = GetCarichiFondValle(x);
				Carico2 = GetCarichiFondValle(x + Passo);
				Taglio += (Carico1 + Carico2) / 2 * Passo;
				Momento += Taglio * Passo;
			}
			AddLog("z=" + x.ToString("0.##") + " T=" + Taglio.ToString("0.##") + " M=" + Momento.ToString("0.##"));
			FT = TaglioIniziale - Taglio;
			FM = MomentoIniziale - Momento;
			if (TaglioIniziale != 0 || MomentoIniziale != 0)
				AddLog("To-Mo ->> T=" + Taglio.ToString("0.##") + " M=" + Momento.ToString("0.##"));
			if (bPali) {
				for (int i = 1; i <= nFilePali; i++) {
					if (z >= y[i - 1]) {
						FT += N[i - 1];
						FM += N[i - 1] * (z - y[i - 1]);
					}
				}
			}
		}

		private void GetVerificheFond(int tipo, double z) {
			double copriferro = sezStructCA.copriferro;
			
			double Afinf = 0; double Afsup = 0;
			FKpf = 1;
			FKt = 1;
			Verifica = VerificaTaglio = 1; //verifica effettuata o meno
			if (tipo == 0)
				GetSollecitazioniFondMonte(z);
			else if (tipo == 1)
				GetSollecitazioniFondValle(z);
			// The sign of FM decides which of the top and bottom bars becomes Afinf. Stations
			// closer than the cover (copriferro / 100) are clamped to it. The upstream helpers
			// take Base − z and the downstream ones z. At FM exactly 0 the upstream side takes the
			// first branch and the downstream side the second.
			if (tipo == 0) {
				if (FM <= 0) {
					if (z < copriferro / 100) Afinf = GetAfSupFondMonte(Base - copriferro / 100); else Afinf = GetAfSupFondMonte(Base - z);
					if (z < copriferro / 100) Afsup = GetAfInfFondMonte(Base - copriferro / 100); else Afsup = GetAfInfFondMonte(Base - z);
				} else if (FM > 0) {
					if (z < copriferro / 100) Afinf = GetAfInfFondMonte(Base - copriferro / 100); else Afinf = GetAfInfFondMonte(Base - z);
					if (z < copriferro / 100) Afsup = GetAfSupFondMonte(Base - copriferro / 100); else Afsup = GetAfSupFondMonte(Base - z);
				}
			}
			if (tipo == 1) {
				if (FM < 0) {
					if (z < copriferro / 100) Afinf = GetAfSupFondValle(copriferro / 100); else Afinf = GetAfSupFondValle(z);
					if (z < copriferro / 100) Afsup = GetAfInfFondValle(copriferro / 100); else Afsup = GetAfInfFondValle(z);
				} else if (FM >= 0) {
					if (z < copriferro / 100) Afinf = GetAfInfFondValle(copriferro / 100); else Afinf = GetAfInfFondValle(z);
					if (z < copriferro / 100) Afsup = GetAfSupFondValle(copriferro / 100); else Afsup = GetAfSupFondValle(z);
				}
			}
			if (tipo == 0)
				FHsez = getHFondMonte(z);
			else if (tipo == 1)
				FHsez = getHFondValle(z);

			sezRettCA Sezione = new sezRettCA("?", 100, FHsez);
			Sezione.setAfTesa(Afinf);
			Sezione.setAfCompressa(Afsup);
			FAfinf = Afinf;
			FAfsup = Afsup;
			// With M and T below 1e-4 no section check runs, so the result fields keep the
			// previous call's values.
			if (Math.Abs(FM) < 0.0001 && Math.Abs(FT) < 0.0001)
				return;
			//passaggio da t/m a kg/cm
			if (combMuro.verifica == TipoVerifica.SLU_str) {
				// FM 2.5 is passed as 250000 and FT 3 as 3000.
				CalcolaVerificheCA_SLU(Sezione, FM * 100000, FN * 1000, FT * 1000, passoStaffeFond, StaffeFond);
			} else if (combMuro.verifica == TipoVerifica.tens_QPERM || combMuro.verifica == TipoVerifica.tens_RARA) {
				CalcolaVerificheCA_Tensioni(Sezione, FM * 100000, FN * 1000, FT * 1000);
			} else if (combMuro.IsVerificaFessurazione()) {
				CalcolaVerificheCA_Fessurazione(Sezione, FM * 100000, FN * 1000, FT * 1000);
			}
		}

		//***********************************************
		private void ResetCerchio() {
			// Clears Strisce and zeroes the first 101 entries of xcerchio and ycerchio and the
			// first 26 of xcurva and ycurva; shorter arrays throw IndexOutOfRangeException.
			int NOut = 100;
			Strisce.Clear();
			// Reset dati Cerchio
			for (int i = 1; i <= (NOut + 1); i++) {
				xcerchio[(i - 1)] = 0;
				ycerchio[(i - 1)] = 0;
			}
			for (int i = 1; i <= 26; i++) {
				xcurva[(i - 1)] = 0;
				ycurva[(i - 1)] = 0;
			}
		}


	}
}
