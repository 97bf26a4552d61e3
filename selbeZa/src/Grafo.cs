using System;
using System.Collections.Generic;

///<remarks>
/// Classe Grafo
/// Creazione e gestione delle informazioni relative ad un grafo
///</remarks>
namespace selbeZa
{
    public  class Grafo
    {
        ///<summary>Definizione struttura dati di un Nodo</summary>
        public class Nodo
        {
            public int num;
            public string link;

            public Nodo(int num, string link)
            {
                this.num = num;
                this.link = link;
            }
        } 
        ///<summary>Definizione struttura dati di un Arco</summary>
        public class Arco
        {
            public int nodo1;
            public int nodo2;
            public double peso;
            public string link;

            public Arco(int nodo1, int nodo2, double peso, string link)
            {
                this.nodo1 = nodo1;
                this.nodo2 = nodo2;
                this.peso = peso;
                this.link = link;
            }
        } 

            /// <summary>Lista degli oggetti Nodo</summary> 
        private List<Nodo> nodi;
         /// <summary>Lista degli oggetti Arco</summary> 
       private List<Arco> archi;
        /// <summary>Matrice di adiacenza</summary> 
        private int[,] mAdiacenza;
        /// <summary>Lista di adiacenza</summary> 
        private int[,] listaAdiacenza;
        /// <summary>Matrice di incidenza</summary> 
        private int[,] mIncidenza;
 
        ///<summary>
        /// Costruttore della classe che istanzia le liste di Nodi e di Archi
        ///</summary>
        public Grafo()
        {
            nodi = new List<Nodo>();
            archi = new List<Arco>();
        }
        /// <summary>Ridefinizione funzione per avere il numero di Nodi</summary> 
        ///<returns>Numero di Nodi del Grafo</returns>
        public int getNumNodi()
        {
            return nodi.Count;
        }
        /// <summary>Ridefinizione funzione per avere il numero di Archi</summary> 
        ///<returns>Numero di Archi del Grafo</returns>
        public int getNumArchi()
        {
            return archi.Count;
        }

        /// <summary>Aggiunta di un gruppo di Nodi</summary> 
        ///<param name="num1">Numero nodo iniziale</param>
        ///<param name="num2">Numero nodo finale</param>
        public void addNodi(int num1, int num2)
        {
            for (int i = num1; i <= num2; i++)
                addNodo(i, "");
        }

        /// <summary>Aggiunta di un Nodo</summary> 
        ///<param name="num">Numero nodo</param>
        ///<returns>oggetto Nodo</returns>
        public Nodo addNodo(int num)
        {
            return addNodo(num, "");
        }

        /// <summary>Aggiunta di un Nodo</summary> 
        ///<param name="num">Numero nodo</param>
        ///<param name="link">Campo link</param>
        ///<returns>oggetto Nodo</returns>
        public Nodo addNodo(int num, string link)
        {
            Nodo n = new Nodo(num, link);
            nodi.Add(n);
            return n;
        }

        /// <summary>Aggiunta di un gruppo di Archi</summary> 
        ///<param name="nodo">Numero nodo collegato</param>
        ///<param name="nodi">Array di nodi da collegare</param>
        public void addArchi(int nodo, int[] nodi)
        {
            foreach (int n in nodi)
                addArco(nodo, n, 0, "");
        }

        /// <summary>Aggiunta di un Arco</summary> 
        ///<param name="nodo1">Numero nodo di partenza</param>
        ///<param name="nodo2">Numero nodo di arrivo</param>
        ///<returns>oggetto Arco</returns>
        public Arco addArco(int nodo1, int nodo2)
        {
            return addArco(nodo1,nodo2,0,"");
        }


        /// <summary>Aggiunta di un Arco</summary> 
        ///<param name="nodo1">Numero nodo di partenza</param>
        ///<param name="nodo2">Numero nodo di arrivo</param>
        ///<param name="peso">Valore peso</param>
        ///<returns>oggetto Arco</returns>
        public Arco addArco(int nodo1, int nodo2, double peso)
        {
            return addArco(nodo1, nodo2, peso, "");
        }

        /// <summary>Aggiunta di un Arco</summary> 
        ///<param name="nodo1">Numero nodo di partenza</param>
        ///<param name="nodo2">Numero nodo di arrivo</param>
        ///<param name="peso">Valore peso</param>
        ///<param name="link">Campo link</param>
        ///<returns>oggetto Arco</returns>
        public Arco addArco(int nodo1, int nodo2, double peso,string link)
        {
            Arco a = new Arco(nodo1, nodo2, peso,link);
            archi.Add(a);
            return a;
        }

        /// <summary>Restituisce il grado del nodo</summary> 
        ///<param name="nodo">Numero nodo richiesto</param>
        ///<returns>Grado del nodo (0 se non ci sono relazioni)</returns>
        public int getGradoNodo(int nodo)
        {
            int gr = 0;

            for (int i = 0; i < archi.Count; i++) {
                if (archi[i].nodo1 == nodo || archi[i].nodo2 == nodo)
                    gr++; 
            }

            return gr;
        }

        /// <summary>Restituisce il grado massimo della grafo</summary> 
        ///<returns>Grado del grafo (0 se non ci sono relazioni)</returns>
        public int getMaxGrado()
        {
            int gr = 0;

            for (int i = 0; i < nodi.Count; i++)
            {
                int grNodo = getGradoNodo(nodi[i].num);
                if (grNodo > gr)
                    gr = grNodo;
            }

            return gr;
        }

        ///<summary>Restituisce se esiste una relazione tra 2 nodi</summary>
        public int isLinkNodi(int nodo1, int nodo2)
        {
            for (int i = 1; i <= archi.Count; i++)
            {
                if ( (archi[i-1].nodo1 == nodo1 && archi[i-1].nodo2 == nodo2) ||
                            (archi[i-1].nodo1 == nodo2 && archi[i-1].nodo2 == nodo1))
                    return 1;
            }
            return 0;
        }

        /// <summary>Restituisce se esiste una relazione tra un arco ed un nodo</summary> 
        ///<remarks>
        /// NODO->ARCO/ARCO<-NODO ritorna 1
        /// NODO<-ARCO/ARCO->NODO ritorna -1
        /// Nessuna relazione, ritorna 0
        ///</remarks>
        public int isLinkArco(int nodo, int arco)
        {
            if (archi[arco-1].nodo1 == nodo)
                    return 1;    //Relazione in uscita
            else
                if (archi[arco-1].nodo2 == nodo)
                    return -1;    //Relazione in entrata
            return 0;   //Nessuna relazione
        }

        /// <summary>Generazione della matrice di adiacenza</summary> 
        ///<remarks>
        /// Richiede che siano già stati definiti Nodi e Archi
        ///</remarks>
        ///<returns>La matrice di adiacenza</returns>
        public int[,] makeMatriceAdiacenza()
        {
            int nn = getNumNodi();
            mAdiacenza = new int[nn, nn];

            for (int i = 1; i <= nodi.Count; i++)
            {
                for (int j = 1; j <= nodi.Count; j++) 
                    mAdiacenza[i-1, j-1] = isLinkNodi(i,j);
            }
             
            return mAdiacenza;
        }

        /// <summary>Generazione della lista di adiacenza</summary> 
        ///<remarks>
        /// Richiede che siano già stati definiti Nodi e Archi
        ///</remarks>
        ///<returns>La lista di adiacenza</returns>
        public int[,] makeListaAdiacenza()
        {
            int nn = getNumNodi();
            int nDim = getMaxGrado();

            listaAdiacenza = new int[nn, nDim];

            for (int i = 1; i <= nodi.Count; i++)
            {
                int ij = 0;
                for (int j = 1; j <= archi.Count; j++)
                {
                    if (archi[j-1].nodo1 == i && archi[j-1].nodo2 != i)
                        listaAdiacenza[i - 1, ij++] = archi[j-1].nodo2;
                    else if (archi[j-1].nodo2 == i && archi[j-1].nodo1 != i)
                        listaAdiacenza[i - 1, ij++] = archi[j-1].nodo1;
                }
            }
 
            return listaAdiacenza;
        }

        /// <summary>Generazione della matrice di incidenza</summary> 
        ///<remarks>
        /// Richiede che siano già stati definiti Nodi e Archi
        ///</remarks>
        ///<returns>La matrice di incidenza</returns>
        public int[,] makeMatriceIncidenza()
        {
            int nn = getNumNodi();
            int na = getNumArchi();

            int[,] mIncidenza = new int[nn, na];

            for (int i = 1; i <= nodi.Count; i++)
            for (int j = 1; j <= archi.Count; j++)
                mIncidenza[i - 1, j - 1] = isLinkArco(i, j);
  
            return mIncidenza;
        }

        /// <summary>
        ///  utility di stampa
        /// </summary>
        ///<param name="title">Titolo</param>
        ///<param name="m">Matrice da stampare</param>
        ///<example> 
        /// Se m(3,3)
        /// Titolo [3x3]
        /// m1 m2 m3
        /// m4 m5 m6
        /// m7 m8 m9
        /// ---------------------
        ///</example>
        public void print(string title, int[,] m)
        {
           int imax = m.GetUpperBound(0)+1;
            int jmax = m.GetUpperBound(1)+1;
            Console.WriteLine(title + "[" + imax + "x" + jmax + "]");
           
            for (int i = 1; i <= imax; i++)
            {
                for (int j = 1; j <= jmax; j++)
                    Console.Write(m[i -1, j-1]+ " ");
                Console.WriteLine();
            }

             Console.WriteLine("---------------------");
        }
   }
}
