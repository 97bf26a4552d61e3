using System;
using System.Collections.Generic;
using System.Globalization;

namespace csiParameter
{
    /// <summary>
    /// elenco di parametri con nome (numeri o testi), es. i coefficienti di una combinazione o le caratteristiche di un materiale
    /// </summary>
    public class ParametersList
    {
        public string Nome;
        public Dictionary<string, object> dati = new Dictionary<string, object>();

        public ParametersList(string Nome) { this.Nome = Nome; }

        public void set(string name, double value) { dati[name] = value; }
        public void set(string name, string value) { dati[name] = value; }

        /// <summary>
        /// valore numerico del parametro, defValue se assente o non numerico
        /// </summary>
        public double get(string name, double defValue)
        {
            object v;
            if (!dati.TryGetValue(name, out v)) return defValue;
            if (v is double) return (double)v;
            double d;
            if (double.TryParse(Convert.ToString(v, CultureInfo.InvariantCulture).Replace(',', '.'), NumberStyles.Float, CultureInfo.InvariantCulture, out d)) return d;
            return defValue;
        }
    }
}
