using System;
using System.IO;
using System.Collections.Generic;

namespace selbeZa
{
    public class ZonaTermica
    {
        public string Nome; // nome della zona termica
        public string Comune; // comune alla quale appartiene la zona termica
        public string Tipologia;

        public double Superficie; // superficie in mq della zona
        public double SupUtile;
        public double SupLorda;
        public double VolNetto;
        public double VolLordo;
        public double SupInterna;
        public double SupEsterna;
        public double Volume;  // volume in mc della zona
        public List<ElementoDisperdente> elementi_opachi_verticali; // disperdenti opachi verticali
        public List<ElementoDisperdente> elementi_opachi_orizzontali; // disperdenti opachi orizzontali
        public List<ElementoDisperdente> elementi_trasparenti; // disperdenti trasparenti
        public List<Zona> zone; // disperdenza verso zone non climatizzate

        // risultati dei calcoli TRASMISSIONE
        public double Hd_trasp; // disperdenza per trasmissione verso l'esterno dei componenti trasparenti
        public double Hd_opachi; // disperdenza per trasmissione verso l'esterno dei componenti opachi
        public double Hd_pt; // disperdenza per trasmissione attraverso i ponti termici
        public double Hg; //disperdenza per trasmissione verso il terreno
        public double Hu; // disperdenza per trasmissione verso zone non climatizzate
        public double Ha; // disperdenza per trasmissione verso zone climatizzate confinanti

        public double Htr; // disperdenza globale per trasmissione
        public double Htr_trasp; // disperdenza per trasmissione verso l'esterno dei componenti trasparenti
        public double Htr_opachi; // disperdenza per trasmissione verso l'esterno dei componenti opachi
        public double Htr_znc; // disperdenza per trasmissione verso zone non climatizzate
        public double Htr_pt; // disperdenza per trasmissione attraverso i ponti termici

        public double Ti = 27.0; // temperatura minima di progetto invernale
        public double Te = 35.0; // temperatura massima di progetto estiva
        public double Umr_i = 50.0; // umidità relativa minima invernale di progetto
        public double Umr_e = 60.0; // umidità relativa massima estiva di progetto

        public int NumPersone = 0; // numero medio di persone presenti in zona, per il calcolo dei carichi termici interni

        public double PotenzaApparecchi = 0; // potenza media interna media persa dagli apparecchi o generata per illuminazione

        public void init()
        {
            elementi_opachi_verticali = new List<ElementoDisperdente>();
            elementi_opachi_orizzontali = new List<ElementoDisperdente>();
            elementi_trasparenti = new List<ElementoDisperdente>();
            zone = new List<Zona>();
        }

        /// <summary>
        /// costruttore della zona termica: inizializza le strutture dati delle liste
        /// </summary>
        public ZonaTermica()
        {
            init();
        }

        /// <summary>
        /// overloading del costruttore con l'aggiunta di parametri
        /// </summary>
        /// <param name="Comune"> comune in cui si trova l'edificio</param>
        /// <param name="Volume"> volume del vano o edificio </param>
        /// <param name="Superficie"> superficie in pianta del vano o edificio </param>
        public ZonaTermica(string Comune, double Volume, double Superficie)
        {
            init();
            this.Volume = Volume;
            this.Superficie = Superficie;
            this.Comune = Comune;
        }

        /// <summary>
        /// procedurat di aggiunta dell'elemento opaco verticale alla zona termica
        /// 
        /// </summary>
        /// <param name="nome">nome o ID che sarà poi utilizzabile per scrivere nel cad i coefficienti di trasmissione</param>
        /// <param name="descrizione"> descrizione testuale dell'elemento</param>
        /// <param name="S"> superficie dell'elemento</param>
        /// <param name="spess"> spessore dell'elemento</param>
        /// <param name="U"> trasmittanza dell'elemento</param>
        /// <param name="orientamento"> orientamento dell'elemento verticale</param>
        /// <param name="confine"> tipologia del confine (interno o esterno)</param>
        /// <returns></returns>
        public ElementoDisperdente addElementoOpacoV(string nome, string descrizione, double S, double spess, double U, string orientamento, string confine)
        {
            ElementoDisperdente elem = new ElementoDisperdente(nome, descrizione, ElementoDisperdente.Tipo.opaco_verticale);
            elem.S = S;
            elem.spess = spess;
            elem.U = U;
            elem.dT = Te-Ti;
            elem.orientamento = orientamento;
            elem.confine = confine;
            elementi_opachi_verticali.Add(elem);
            return elem;
        }

        /// <summary>
        /// procedura di aggiunta dell'elemento opaco orizzontale alla zona termica.
        /// Non comprende l'orientamento tra i parametri perche è sottinteso l'orientamento orizzontale
        /// </summary>
        /// <param name="nome"></param>
        /// <param name="descrizione"></param>
        /// <param name="S"></param>
        /// <param name="spess"></param>
        /// <param name="U"></param>
        /// <param name="confine"></param>
        /// <returns></returns>
        public ElementoDisperdente addElementoOpacoH(string nome, string descrizione, double S, double spess, double U, string confine)
        {
            ElementoDisperdente elem = new ElementoDisperdente(nome, descrizione, ElementoDisperdente.Tipo.opaco_orizzontale);
            elem.S = S;
            elem.spess = spess;
            elem.U = U;
            elem.dT = Te - Ti;
            elem.confine = confine;
            elementi_opachi_orizzontali.Add(elem);
            return elem;
        }

        /// <summary>
        /// procedura di aggiunta dell'elemento trasparente alla zona termica
        /// </summary>
        /// <param name="nome"></param>
        /// <param name="descrizione"></param>
        /// <param name="S"></param>
        /// <param name="U"></param>
        /// <param name="orientamento"></param>
        /// <param name="confine"></param>
        /// <returns></returns>
        public ElementoDisperdente addElementoTrasparente(string nome, string descrizione, double S, double U, string orientamento, string confine)
        {
            ElementoDisperdente elem = new ElementoDisperdente(nome, descrizione, ElementoDisperdente.Tipo.trasparente);
            elem.S = S;
            elem.U = U;
            elem.dT = Te - Ti;
            elem.orientamento = orientamento;
            elem.confine = confine;
            elementi_trasparenti.Add(elem);
            return elem;
        }

        /// <summary>
        /// procedura di aggiunta del vano non climatizzato
        /// </summary>
        /// <param name="nome"></param>
        /// <param name="descrizione"></param>
        /// <param name="climatizzata"></param>
        /// <param name="livello"></param>
        /// <returns></returns>
        public Zona addZona(string nome, string descrizione, bool climatizzata, int livello)
        {
            Zona zona = new Zona();
            zona.nome = nome;
            zona.descrizione = descrizione;
            zona.climatizzata = climatizzata;
            zona.livello = livello;
            zone.Add(zona);
            return zona;
        }

        // funzioni per il calcolo semplificato dei gradigiorno e delle ore di attivazione
        public double getGG()
        {
            return 100;
        }

        public double getNumOreRiscaldamento()
        {
            return 100;
        }

        /// <summary>
        /// funzione per il calcolo semplificato dei valori medici dellirradiazione solare
        /// per le varie esposizioni
        /// </summary>
        /// <param name="esposizione"></param>
        /// <returns>
        /// restituisce il valore medio dellirradiazione solare per l'esposizione indicata
        /// </returns>
        public double getIsol(string esposizione)
        {
            double Is = 0.0;
            return Is;
        }

        public double getCs()
        {
            return 0;
        }

        /// <summary>
        /// questa funzione calcola il fabbisogno annuo per il riscaldamento invernale
        /// </summary>
        /// <returns></returns>
        public double getQh()
        {
            double res = 0;

            double e = 0.95;
            res = (0.024 * getGG() * (getHt() + getHv())) + e * (getQs() + getQi());
            
            return res;
        }

        public double getEpi()
        {
            double res = 0.0;
            double S = Superficie;
            double efficienza_globale = 0.9;
            res = (getQh() / S / efficienza_globale);
            return res;
        }

        public double getHt()
        {
            double res = 0;
            foreach(ElementoDisperdente e in elementi_opachi_verticali)
                res += e.S * e.U * e.dT;
            foreach(ElementoDisperdente e in elementi_opachi_orizzontali)
                res += e.S * e.U * e.dT;

            return res;
        }

        public double getQti()
        {
            double res = 0.0;
            foreach (ElementoDisperdente e in elementi_opachi_verticali)
                res += e.getQTi();

            foreach (ElementoDisperdente e in elementi_opachi_orizzontali)
                res += e.getQTi();

            foreach (ElementoDisperdente e in elementi_trasparenti)
                res += e.getQTi();

            return res;
        }

        public double getHv()
        {
            double Vi = Volume * 0.7;
            double Ve = 0.3 * Vi;
            return 0.34 * Ve;
        }

        public double getQs()
        {
            double qs = 0;
            foreach(ElementoDisperdente e in elementi_trasparenti)
                qs += e.S * getIsol(e.orientamento);
            qs = 0.2 * qs;
            return qs;
        }

        public double getQi()
        {
            double Qi = 0.0;
            double qi = 4.0; //watt
            double Nh = getNumOreRiscaldamento();
            Qi = qi * Superficie * Nh;
            return Qi;
        }

        public double getQTe()
        {
            double res = 0.0;
            foreach (ElementoDisperdente e in elementi_opachi_verticali)
                res += e.getQTe();

            foreach (ElementoDisperdente e in elementi_opachi_orizzontali)
                res += e.getQTe();

            foreach (ElementoDisperdente e in elementi_trasparenti)
                res += e.getQTe();

            res += (NumPersone * 140); // 140 watt per persona
            res += PotenzaApparecchi; // apparecchi

            res = res / Volume; // divisione per il volume netto

            return res;
        }

        public void load(string filename)
        {
            int campo = 0;
            string linea;
            string cNome, cDescrizione, cConfine, cOrientamento;
            double r,s,p,U;
            Boolean clima;
            int livello;
            StreamReader sr = new StreamReader(filename);
            try
            {
            while((linea = sr.ReadLine()) != null)
            {
                if (linea.StartsWith(";"))
                { }
                else
                    if (linea.Equals(""))
                    {
                        campo = 0;
                    }
                    else
                        if (linea.Contains("[CONTESTO]"))
                    {
                        campo = 1;
                    }
                    else
                        if (linea.Contains("[EDIFICIO]"))
                    {
                        campo = 2;
                    }
                    else
                        if (linea.Contains("[OPACHE-V]"))
                    {
                        campo = 3;
                    }
                    else
                        if (linea.Contains("[OPACHE-H]"))
                    {
                        campo = 4;
                    }
                    else
                        if (linea.Contains("[PONTI_TERMICI]"))
                    {
                        campo = 5;
                    }
                    else
                        if (linea.Contains("[ZONE]"))
                    {
                        campo = 6;
                    }
                    else
                        if (linea.Contains("[TRASPARENTI]"))
                    {
                        campo = 7;
                    }
                    else
                        if (linea.Contains("[OMBREGGIATURE]"))
                    {
                        campo = 8;
                    }
                    else
                        if (linea.Contains("[IMPIANTO]"))
                    {
                        campo = 9;
                    }
                    else
                        if (linea.Contains("[GESTIONE]"))
                    {
                        campo = 10;
                    }
                    else
                    {
                        
                        linea = linea.Replace('\t', ' ');
                        linea = ExtStrings.eraseMultipleChar(linea, ' ');
                        string[] valori = ExtStrings.split(linea, ' ');
                        switch (campo)
                        {
                            case 1:
                                if (valori.Length == 2)
                                {
                                    if (valori[0].Equals("COMUNE"))
                                        Comune = valori[1];
                                    else
                                        if (valori[0].Equals("ZONA"))
                                        Nome = valori[1];
                                    else
                                        if (valori[0].Equals("TIPOLOGIA"))
                                        Tipologia = valori[1];
                                }
                                break;
                            case 2:
                                if (valori.Length == 2)
                                {
                                    if (valori[0].Equals("SUP_UTILE"))
                                        SupUtile = Convert.ToDouble(valori[1]);
                                    else
                                        if (valori[0].Equals("SUP_LORDA"))
                                        SupLorda = Convert.ToDouble(valori[1]);
                                    else
                                        if (valori[0].Equals("VOLUME_NETTO"))
                                        VolNetto = Convert.ToDouble(valori[1]);
                                    else
                                        if (valori[0].Equals("VOLUME_LORDO"))
                                        VolLordo = Convert.ToDouble(valori[1]);
                                    else
                                        if (valori[0].Equals("SUP_INTERNA"))
                                        SupInterna = Convert.ToDouble(valori[1]);
                                    else
                                        if (valori[0].Equals("SUP_ESTERNA"))
                                        SupEsterna = Convert.ToDouble(valori[1]);
                                }
                                break;
                            case 3:
                                if (valori.Length == 8)
                                {
                                    cNome = valori[0];
                                    cDescrizione = valori[1];
                                    r = Convert.ToDouble(valori[2]);
                                    s = Convert.ToDouble(valori[3]);
                                    p = Convert.ToDouble(valori[4]);
                                    cConfine = valori[5];
                                    cOrientamento = valori[6];
                                    U = Convert.ToDouble(valori[7]);
                                    addElementoOpacoV(cNome, cDescrizione, r, s, U, cOrientamento, cConfine);
                                }
                                break;
                            case 4:
                                if (valori.Length == 7)
                                {
                                    cNome = valori[0];
                                    cDescrizione = valori[1];
                                    r = Convert.ToDouble(valori[2]);
                                    s = Convert.ToDouble(valori[3]);
                                    p = Convert.ToDouble(valori[4]);
                                    cConfine = valori[5];
                                    U = Convert.ToDouble(valori[6]);
                                    addElementoOpacoH(cNome, cDescrizione, r, s, U, cConfine);
                                }
                                break;
                            case 5:
                                if (valori.Length == 6)
                                {
                                }
                                break;
                            case 6:
                                if (valori.Length == 4)
                                {
                                    cNome = valori[0];
                                    cDescrizione = valori[1];
                                    if (valori[2].Equals("CLI"))
                                        clima = true;
                                    else
                                        clima = false;
                                    livello = Convert.ToInt16(valori[3]);
                                    addZona(cNome, cDescrizione, clima, livello);
                                }
                                break;
                            case 7:
                                if (valori.Length == 5)
                                {
                                }
                                break;
                            case 8:
                                if (valori.Length == 3)
                                {
                                }
                                break;
                        }
                    } // else
            }  // while
            }
            finally
            {
                sr.Close();
            }
        }

        /// <summary>
        /// questa procedura cerca il nome tra tutte le zone della zona termica
        /// </summary>
        /// <param name="Nome"></param>
        /// <returns></returns>
        public Zona getZona(string Nome)
        {
            foreach (Zona zona in zone)
                if (zona.nome.Equals(Nome))
                    return zona;
            return null;
        }

        /// <summary>
        /// questa procedura calcola le componenti Hd dei vari elementi disperdenti trasparenti, opachi e dei ponti termici
        /// verso l'ambiente esterno
        /// </summary>
        public void calculate()
        {
            double Hd_trasp = 0;
            foreach (ElementoDisperdente e in elementi_trasparenti)
                Hd_trasp += (e.S * e.U * e.dT);

            this.Hd_trasp = Hd_trasp;

            double Hd_opachi = 0;
            foreach (ElementoDisperdente e in elementi_opachi_verticali)
                if(e.confine.Equals("ESTERNO"))
                    Hd_opachi += (e.S * e.U * e.dT);
            this.Hd_opachi = Hd_opachi;

            double Hd_pt = 0;

            this.Hd_pt = Hd_pt;

            double Hg = 0;
            foreach (ElementoDisperdente e in elementi_opachi_orizzontali)
                if(e.confine.Equals("TERRENO"))
                    Hg += (e.S * e.U * e.dT);
            this.Hg = Hg;

            double Hu = 0;
            // effettuo la somma dei confini orizzontali non a terreno
            foreach (ElementoDisperdente e in elementi_opachi_orizzontali)
                if (!e.confine.Equals("TERRENO"))
                    Hu += (e.S * e.U * e.dT);

            // effettuo la somma dei confini a zone non climatizzate
            foreach (ElementoDisperdente e in elementi_opachi_verticali)
                if (!e.confine.Equals("ESTERNO"))
                    Hu += (e.S * e.U * e.dT);
            this.Hu = Hu;

            double Ha = 0;
            this.Ha = Ha;

            Htr_trasp = Hd_trasp;
            Htr_opachi = Hd_opachi;
            Htr_znc = Hu;
            Htr_pt = Hd_pt;

            Htr = Htr_trasp + Htr_opachi + Htr_znc + Htr_pt;
        }
        public void report(string filename)
        {
        }

        /// <summary>
        /// questa procedura salva i dati in formato ASCII visualizzabili dal NotePad
        /// </summary>
        /// <param name="filename"> nome del file da utilizzare nell'operazione di salvataggio </param>
        public void save(string filename)
        {
            StreamWriter sw = new StreamWriter(filename);
            sw.WriteLine("TS11300-Tools");

            sw.WriteLine("\n[CONTESTO]");
            sw.WriteLine("Destinazione d'uso prevalente=");
            sw.WriteLine("Tipologia="+Tipologia);
            sw.WriteLine("Numero di appartamenti=");
            sw.WriteLine("Numero di piani riscaldati=");
            sw.WriteLine("Numero di piani non riscaldati=");
            sw.WriteLine("Comune="+Comune);
            sw.WriteLine("Provincia=");
            sw.WriteLine("Zona climatica=");
            sw.WriteLine("Temperatura esterna di progetto invernale[°C]=" + Te.ToString());
            sw.WriteLine("Inizio periodo convenzionale di riscaldamento=15 ottobre");
            sw.WriteLine("Fine periodo convenzionale di riscaldamento=15 aprile");
            sw.WriteLine("Numero di giorni di attivazione=183");
            sw.WriteLine("Numero di ore di attivazione[ore/gg]=24");

            sw.WriteLine("\n[EDIFICIO]");

            sw.WriteLine("\n[GESTIONE]");

            sw.WriteLine("\n[ZONE]");
            foreach (Zona zona in zone)
                sw.WriteLine(zona.nome + " " + zona.descrizione + " " + zona.climatizzata.ToString() + " " + zona.livello.ToString());

            sw.WriteLine("\n[TRASPARENTI]");

            sw.WriteLine("\n[OPACHE-V]");
            foreach (ElementoDisperdente e in elementi_opachi_verticali)
                sw.WriteLine(e.nome + " " + e.descrizione + " " + e.confine + " " + e.orientamento + " " + e.S.ToString());

            sw.WriteLine("\n[OPACHE-H]");
            foreach (ElementoDisperdente e in elementi_opachi_orizzontali)
                sw.WriteLine(e.nome + " " + e.descrizione + " " + e.confine + " " + e.S.ToString());

            sw.WriteLine("\n[PONTI TERMICI]");

            sw.WriteLine("\n[OMBREGGIAMENTI]");

            sw.WriteLine("\n[IMPIANTO]");

            sw.WriteLine("\n[TRASMISSIONE]");
            sw.WriteLine("Componenti trasparenti=\t" + Hd_trasp.ToString() + "\t0\t0\t0\t" + Htr_trasp.ToString());
            sw.WriteLine("Componenti opachi su esterno=\t" + Hd_opachi.ToString() + "\t0\t0\t0\t" + Htr_opachi.ToString());
            sw.WriteLine("Componenti opachi su zone non climatizzate=\t0\t0\t" + Hu.ToString() + "\t0\t" + Htr_znc.ToString());
            sw.WriteLine("Ponti termici=\t"+Hd_pt.ToString()+"\t0\t0\t0\t"+Htr_pt.ToString());
            sw.WriteLine("TOTALI=\t" + (Hd_trasp + Hd_opachi + Hd_pt).ToString() + "\t0\t" + Hu.ToString() + "\t0\t" + (Htr_trasp + Htr_opachi +Htr_znc + Htr_pt).ToString());
            sw.Close();
        }
    }
}
