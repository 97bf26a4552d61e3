using System.Collections.Generic;
using System.Globalization;
using System.Net;
using Newtonsoft.Json;

namespace selbeZa
{
    /// <summary>
    /// Stima della produzione di un impianto fotovoltaico fisso con il servizio PVcalc di PVGIS (JRC, Commissione Europea).
    /// Service interroga il servizio con posizione, inclinazione (0° = orizzontale), potenza di picco [kW],
    /// azimut (0 = Sud, -90 = Est, 90 = Ovest) e perdite di sistema [%], e restituisce la risposta JSON letta in questa classe:
    /// produzione annua outputs.totals.fixed.E_y e mensile outputs.monthly.fixed[0..11].E_m [kWh].
    /// </summary>
    public class PVCalc
    {
        private const string url = "https://re.jrc.ec.europa.eu/api/v5_2/PVcalc";

        public class Output
        {
            public Totals totals;
            public Monthly monthly;
        }

        public class Totals
        {
            public Fixed @fixed;
        }

        public class Fixed
        {
            public double E_y; // produzione annua [kWh]
        }

        public class Monthly
        {
            public List<FixedMonth> @fixed;
        }

        public class FixedMonth
        {
            public int month;
            public double E_m; // produzione mensile [kWh]
        }

        public Output outputs;

        public static PVCalc Service(double lat, double lon, double angle, double peakpower, double aspect, double loss)
        {
            CultureInfo ci = CultureInfo.InvariantCulture;
            string query = url + "?lat=" + lat.ToString(ci) + "&lon=" + lon.ToString(ci) +
                "&peakpower=" + peakpower.ToString(ci) + "&loss=" + loss.ToString(ci) +
                "&angle=" + angle.ToString(ci) + "&aspect=" + aspect.ToString(ci) + "&outputformat=json";
            ServicePointManager.SecurityProtocol |= SecurityProtocolType.Tls12;
            using (WebClient client = new WebClient())
            {
                string json = client.DownloadString(query);
                return JsonConvert.DeserializeObject<PVCalc>(json);
            }
        }
    }
}
