using System;
using selbeZa;

namespace selbeZa
{
    public class Zona
    {
        public string nome; // nome della zona
        public string descrizione; // descrizione della zona
        public Boolean climatizzata; // indica se la zona è climatizzata
        public int livello; // indica il livello della zona


        /// <summary>
        /// costruttore della mia classe Zona
        /// in assenza di particolari informazioni la zona deve essere considerata climatizzata.
        /// </summary>
        public Zona()
        {
            nome = "";
            descrizione = "";
            climatizzata = true;
            livello = 0;
        }
    }
}
