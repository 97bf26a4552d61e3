/*
 * Keeps shared static solar state: the time t (the current time by default), Ics, and the
 * coordinates from setLatLong. getGiornoGiulianeo turns the month and day of t into a day of the
 * year, which declinazioneSolare uses. Call setTime first to use another date.
 */
using System;

namespace selbeZa
{
	/// <summary>
	/// Classe per simulazioni solari.
	/// </summary>
	public class Solare
	{
		public static DateTime t;
		public static double Ics;
		public static double lat;
		public static double lng;
		
		static Solare()
		{
			Ics = 1353.0;
			t = DateTime.Now;
		}

		public static void setLatLong(double vlat, double vlng)
		{
			lat = vlat;
			lng = vlng;
		}

		public static void setTime(DateTime vt)
		{
			t = vt;
		}

		public static DateTime getAlba()
		{
			return System.DateTime.Now;
		}

		public static DateTime getTramonto()
		{
			return System.DateTime.Now;
		}

		/// <summary>
		/// Restituisce il giorno giuliano utilizzando come riferimento la data corrente.
		/// </summary>
		/// <returns>restituisce il giorno giuliano</returns>
		public static int getGiornoGiulianeo()
		{
			int d = t.Day;
			int m = t.Month;
			
			// Each month counts as 30 days plus a per-month correction, so 15 March gives
			// 30*2+15-1 = 74.
			return 30 * (m - 1) + d + ((((m == 2) || (m == 6) || (m == 7)) ? 1 : 0) + ((m == 3) ? -1 : 0) + ((m == 8) ? 2 : 0) + (((m == 9 || m == 10) ? 3 : 0) + ((m == 11 || m == 12) ? 4 : 0)));
		}

		public static double declinazioneSolare()
		{
			int n = getGiornoGiulianeo();
			// The angle is in degrees, so it is converted to radians for Math.Sin. The result
			// stays within ±23.45.
			double Dec = 23.45 * Math.Sin(360.0 * (284 + n) / 365.0 * Math.PI / 180);
			return Dec;
		}
	}
}
