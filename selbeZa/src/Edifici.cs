/*
 * Holds fixed lists of choice strings as public static arrays: building categories, building types
 * for each of the three categories, construction types, wall types and vertical opening types.
 */
using System.Drawing.Design;
using System.Xml.Serialization;

namespace selbeZa
{
    /// <summary>
    /// The class has no instance members. The lists are reached through the type name and are
    /// shared by every caller.
    /// </summary>
    public class Edifici
    {
        //liste predefinite
        public static string[] _ListofCategoria = new string[] { "Residenziale", "Terziario", "Industriale" };


        public static string[] _ListofTipoResidenziale = new string[] { "Edificio multipiano", "Casa singola", "Casa abbinata", "Case a schiera" };

        public static string[] _ListofTipoTerziario = new string[] { "Uffici", "Ospedale", "Scuola", "Albergo", "Centro Commerciale", "Parcheggio", "Autorimessa", "Caserma" };

        public static string[] _ListofTipoIndustriale = new string[] { "Stabilimento", "Impianto", "Capannone" };

        public static string[] _ListofTipologiaEdilizia = new string[] { "Cemento armato", "Muratura", "Acciaio", "Legno" };

        public static string[] _ListofTipoMuro = new string[] { "Tamponatura esterna", "Tamponatura interna", "Divisorio", "Tramezzo" };

        public static string[] _ListofTipoAperturaVerticale = new string[] { "Porta", "Porta scorrevole", "Finestra", "Balcone", "Vetrata", "Ingresso" };

        
    }
}
