using System;
using selbeZa;

namespace selbeZa
{
    public class ElementoDisperdente
    {
        public enum Tipo { opaco_verticale, opaco_orizzontale, trasparente };
        public string nome; // variabile per memorizzare il nome dell'elemento (serve per il collegamento ai dati del cad)
        public string descrizione; // variabile per memorizzare la descrizione dell'elemento
        public Tipo tipo; // tipo di elemento disperdente
        public string orientamento; // orientamento dell'elemento (per il calcolo della radiazione solare e del fattore di esposizione ai venti freddi)
        public string confine; // tipo di confine per l'elemento (esterno o interno)
        public double S; // variabile per memorizzare la superficie dell'elemento
        public double U; // variabile per memorizzare la trasmittanza dell'elemento
        public double dT; // variabile per memorizzare il delta T. ci potra' essere un solo delta T per tutti gli elementi perche' la temperatura interna e' omogenea per tutta la zona
        public double spess; // variabile per memorizzare lo spessore dell'elemento


        /// <summary>
        ///     questo è il costruttore della classe
        /// </summary>
        /// <param name="nome"> nome dell'elemento che sarà memorizzato nella variabile nome della classe </param>
        /// <param name="descrizione">
        /// descrizione dell'elemento che sarà memorizzata nella variabile descrizione della classe
        /// </param>
        /// <param name="tipo"> tipo dell'elemento che sarà memorizzato nella variabile tipo della classe </param>
        public ElementoDisperdente(string nome, string descrizione, Tipo tipo)
        {
            this.nome = nome;
            this.descrizione = descrizione;
            this.tipo = tipo;
            S = 0;
            U = 0;
            orientamento = "N";
            dT = 20;
            confine = "ESTERNO"; // valore che definisce il confine per default
        }

        public double getQTi()
        {
            double res = 0.0;
            if (tipo==Tipo.opaco_verticale || tipo==Tipo.opaco_orizzontale)
                res = -S * U * dT;
            else
                if (tipo==Tipo.trasparente)
                res = (-S) * U * dT;
            return res;
        }

        public double getQTe()
        {
            double res = 0.0;
            if (tipo == Tipo.opaco_verticale || tipo == Tipo.opaco_orizzontale)
            {
                if (orientamento.Equals("N") || orientamento.Equals("E"))
                    res = 12.0;

                if (orientamento.Equals("S"))
                    res = 29.0;

                if (orientamento.Equals("W"))
                    res = 35.0;

            }
            else
                if (tipo == Tipo.trasparente)
                {

                }
            return res;
        }
    }
}
