using selbeZa;

namespace selbeZa
{
	public class ImpiantoACS
	{
		public static double C = 0.0;
		public static double tu = 40.0;	// temperatura di utilizzo per l'acqua calda
		public static double tf = 10.0;	// temperatura dell'acqua fredda all'ingresso
		public static double Qt;		// calore per usi sanitari nel giorno tipico di progetto
		public static double Qh;		// calore per usi sanitari nel mese tipico di progetto
		public static double tpu = 1.5;	// tempo di preriscaldo utenze (decreto)
		public static double tpr = 2.0;	// tempo di preriscaldo recuperatori (decreto)

		public ImpiantoACS()
		{

		}
	}
}
