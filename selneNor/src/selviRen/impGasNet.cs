/*
 * Models a gas pipe network as numbered nodes (supply, internal, user) joined by segments and
 * computes flows, pressure losses and node pressures. Nodes and segments enter through the add
 * methods, which reuse a node found within a coordinate tolerance or a segment with the same
 * linkName. Calculate zeroes segment flows, walks upstream from each user node adding its flow to
 * every segment on the way to a supply node, computes each segment's loss, then sweeps downstream
 * from supply nodes setting each reached node's pressure as the upstream pressure minus the
 * segment loss. Gas properties and fitting tables are static and shared by every instance.
 */
using System;
using System.Collections.Generic;
using System.Linq;
using selneNor.core;

namespace selviRen
{
    public class ImpGasNet
    {
        public static double ro_gas = 0.6;        //densità gas
        public static double Hs_gas = 38162D;     //Potere calorifico superiore kcal/mq
        public static double Hi_gas = 34445D;     //Potere calorifico inferiore kcal/mq
        public static double nic_gas = 0.0000165; //viscosità cinematica

        public static string[] tRaccordi = { "curva a 90°", "raccordo a T", "raccordo a croce", "raccordo a gomito", "rubinetto" };
        /// <summary>
        /// Each row starts with a diameter limit in column 0, followed by columns 1 to 5, as many
        /// as tRaccordi has entries; the lookups rely on rows being in increasing limit order.
        /// </summary>
        public static double[,] DHLoc_CH4 = { { 22.3, 0.2, 0.8, 1.5, 1D, 0.3 }, { 53.9, 0.5, 2D, 4D, 1.5, 0.8 }, { 81.7, 0.8, 4D, 8D, 3D, 1.5 }, { 300D, 1.5, 6.5, 13D, 4.5, 2D } };
        public static double[,] DHLoc_GPL = { { 22.3, 0.2, 1D, 2D, 1D, 0.3 }, { 53.9, 0.5, 2.5, 5D, 2D, 0.8 }, { 81.7, 1D, 4.5, 9D, 3D, 1.5 }, { 300D, 1.5, 7.5, 15D, 5D, 2D } };

        
        /// <summary>
        /// Returns the value from the first row whose limit is at least D, in the column given by
        /// indexOfContain; an index of 0 or a D above the last limit of 300 gives 0. Example: D =
        /// 50 with index 2 stops at the 53.9 row and returns 2.
        /// </summary>
        public static double getDHLoc_CH4(int D, string raccordo)
        {
            double Y = 0;
            // The index is used directly as the column, so it must lie between 1 and 5 to stay
            // inside the table.
            int i = ExtStrings.indexOfContain(raccordo, tRaccordi);
            if (i == 0) return Y;
            for (int j = 1; j <= 4;j++ )
                if (D<=DHLoc_CH4[j-1,0])
                {
                    return DHLoc_CH4[j-1,i];
                }
            return Y;
        }
        /// <summary>
        /// Same lookup against the GPL table. Example: D = 20 with index 3 returns 2.
        /// </summary>
        public static double getDHLoc_GPL(int D, string raccordo)
        {
            double Y = 0;
            int i = ExtStrings.indexOfContain(raccordo, tRaccordi);
            if (i == 0) return Y;
            for (int j = 1; j <= 4; j++)
                if (D <= DHLoc_GPL[j - 1, 0])
                {
                    return DHLoc_GPL[j - 1, i];
                }
            return Y;
        }
 
        


        /// <summary>
        /// Nodes and segments refer to each other by num, not by reference, so every link goes
        /// through findNodo or findTratto.
        /// </summary>
        public List<Nodo> Nodi;
        public List<Tratto> Tratti;
        /// <summary>
        /// Network node; Calculate fills H for the non-supply nodes it reaches and uses bCalc to
        /// mark nodes whose pressure is already set in the current run.
        /// </summary>
        public class Nodo
        {
            public int num;
            public int tipo; //0:normale 1:alimentazione 2:interno 3:utenza
            public double x;
            public double y;
            public double z;
            public double Qn; //Nmc/h portata normale gas
            public double H;        //mbar

            public string linkName; //se utenza o alimentazione effetto del collegamento
            public bool bCalc;

            public Nodo(int num, int tipo, double x,double y,double z)
            {
                this.num = num;
                this.tipo = tipo;
                this.x = x;
                this.y = y;
                this.z = z;
            }
            public string getLinkName()
            {
                // Substring(0, Length - (Length - i)) is Substring(0, i), the text before the
                // first underscore. Example: "abc_2" gives "abc"; a name without an underscore is
                // returned whole.
                int i = linkName.IndexOf('_');
                if (i >= 0) return linkName.Substring(0, linkName.Length - (linkName.Length - i));
                else return linkName;
            }
            public bool isAlimentazione()
            {
                return (tipo == 1);
            }
            public bool isInterno()
            {
                return (tipo == 2);
            }
            public bool isUtenza()
            {
                return (tipo == 3);
            }
            /// <summary>
            /// Scales Qn by 3600 / Hs_gas. Example: Qn = 38162 gives 3600.
            /// </summary>
            public double getQv() //portata volumetrica al tratto la stesso in mc/h
            {
                return (Qn * 3600 / Hs_gas);
            }
        }
        /// <summary>
        /// Segment from node num1 to node num2, with diameter in millimetres and length in metres;
        /// AssociaQ sums Qv, and calcPerdite fills Re, lambda, V and dp.
        /// </summary>
        public class Tratto
        {
            public int num;
            public int num1; //da nodo
            public int num2; //a nodo
            public zenlelixColor color;
            public double di; //mm
            public double Qv; //Mc/h portata volumetrica gas
            public double L; //m
            public double V; //m/s 
            public double Re;
            public double lambda; //coeff distribuito assegnato
            public double dp; //perdita di carico tratto mbar
            public string linkName;
            public bool bCalc;
            public Tratto(int num, int num1, int num2, double L, double D) 
            {
                this.num = num;
                this.num1 = num1;
                this.num2 = num2;
                this.L = L;
                this.di = D;
            }
            public string getLinkName()
            {
                int i = linkName.IndexOf('_');
                if (i >= 0) return linkName.Substring(0, linkName.Length - (linkName.Length - i));
                else return linkName;
            }
            /// <summary>
            /// These locals hide the fields and hold SI units: flow in m³/s and diameter in metres.
            /// </summary>
            public void calcPerdite()
            {
                double Qv = this.Qv / 3600; //m3/s
                double di = this.di / 1000; //m
                double ro = ro_gas;
                // Re takes the field Qv in m³/h. Example: 36 m³/h in a 100 mm pipe gives Re ≈
                // 7724.
                Re = 354e-6 * this.Qv / (di * nic_gas);
                // Zero flow would make 0.612 / Re^0.35 infinite, so the segment gets zero friction
                // factor, speed and loss.
                if (Re == 0) { lambda = 0; V = 0; dp = 0; return; }
                lambda = 0.0072 + 0.612 / Math.Pow(Re, 0.35) + 0.00029 * Math.Pow(Re, 0.109) / di; //formula più usata
                V = Qv / (Math.PI * (di * di) / 4); //Velocità metri al secondo
                // λ·V²·ρ·L / (2·d) is the Darcy–Weisbach loss in pascals, and the extra 100 turns
                // it into millibar. Example: 36 m³/h in 100 mm is 0.01 m³/s over 0.007854 m², so V
                // ≈ 1.27 m/s.
                dp = lambda * Math.Pow(V, 2) * ro * L / (2 * 100 * di);
            }

            public static int formula = 0;
        }
        public ImpGasNet()
        {
            init();
        }
        public void init()
        {
            Nodi = new List<Nodo>();
            Tratti = new List<Tratto>();
        }
        /// <summary>
        /// Returns the first node with this number, or null.
        /// </summary>
        public Nodo findNodo(int num)
        {
            return Nodi.Find(delegate(Nodo nodo)
            {
                return (nodo.num == num);
            });
        }
        public Nodo findNodoByLinkName(string linkName)
        {
            return Nodi.Find(delegate(Nodo nodo)
            {
                return (nodo.linkName.Equals(linkName));
            });
        }
        /// <summary>
        /// Adds up dp along the chain of segments leading to this node, each time taking a segment
        /// that ends at the current segment's origin; the walk stops when none exists or a dp is
        /// NaN. Where several segments end at one node, only the first found is followed.
        /// </summary>
        public double calcDHtot(Nodo nodo)
        {
            double dp = 0;
            Tratto t = Tratti.Find(delegate(Tratto tratto)
            {
                return (tratto.num2 == nodo.num);
            });
            while (t != null)
            {
                // double.Equals treats NaN as equal to NaN, unlike ==, so this comparison does
                // catch NaN.
                if (t.dp.Equals(double.NaN)) break;
                dp = dp + t.dp; 
                // The delegate reads t while Find runs, before t is reassigned, so it matches on
                // the current segment's origin.
                t = Tratti.Find(delegate(Tratto tratto)
                {
                    return (tratto.num2 == t.num1);
                });
            }
            return dp;
        }
        public Tratto findTratto(int num)
        {
            return Tratti.Find(delegate(Tratto tratto)
            {
                return (tratto.num == num);
            });
        }
        public Tratto findTrattoByOrigine(int num)
        {
            return Tratti.Find(delegate(Tratto tratto)
            {
                return (tratto.num1 == num);
            });
        }
        public Tratto findTrattoByRecapito(int num)
        {
            return Tratti.Find(delegate(Tratto tratto)
            {
                return (tratto.num2 == num);
            });
        }
        public Tratto findTrattoByLinkName(string linkName)
        {
            return Tratti.Find(delegate(Tratto tratto)
            {
                return (tratto.linkName.Equals(linkName));
            });
        }
        public List<Nodo> getNodiAlimentazione()
        {
            return Nodi.FindAll(delegate(Nodo nodo)
            {
                return (nodo.tipo==1);
            });
        }
        public List<Nodo> getNodiInterni()
        {
            return Nodi.FindAll(delegate(Nodo nodo)
            {
                return (nodo.tipo == 2);
            });
        }
        public List<Nodo> getNodiUtenza()
        {
            return Nodi.FindAll(delegate(Nodo nodo)
            {
                return (nodo.tipo == 3);
            });
        }
        /// <summary>
        /// Tolerance eps applies to x and y and eps/10 to z; the first node inside it is returned.
        /// </summary>
        public Nodo findNodo(double x, double y, double z,double eps)
        {
            return Nodi.Find(delegate(Nodo nodo)
            {
                return  (  (Math.Abs(nodo.x-x)<=eps) && (Math.Abs(nodo.y - y) <= eps) && (Math.Abs(nodo.z - z) <= (eps/10)) );
            });
        }
        /// <summary>
        /// Aggiunge un nodo alimentazione se non esiste altrimenti ritorna l'esistente
        /// </summary>
        public Nodo addNodoAlimentazione(point3D pt, double H, double eps, string linkName)
        {
            // An existing node within tolerance is returned as is; its type, H and linkName are
            // not changed by this call.
            Nodo nodo = findNodo(pt.x, pt.y, pt.z,eps);
            if (nodo == null)
            {
                // New numbers are Nodi.Count + 1, so they stay unique only while nodes are added
                // through these methods and never removed.
                nodo = new Nodo(Nodi.Count + 1, 1, pt.x, pt.y, pt.z);
                nodo.H = H;
                nodo.linkName = linkName;
                Nodi.Add(nodo);
            }
            return nodo;
        }
        /// <summary>
        /// Aggiunge un nodo utenza se non esiste delle coordinate specificate altrimenti ritorna l'esistente
        /// </summary>
        public Nodo addNodoUtenza(point3D pt, double Qn, double eps, string linkName)
        {
            Nodo nodo = findNodo(pt.x, pt.y, pt.z, eps);
            if (nodo == null)
            {
                nodo = new Nodo(Nodi.Count + 1, 3, pt.x, pt.y, pt.z);
                nodo.Qn = Qn;
                nodo.linkName = linkName;
                Nodi.Add(nodo);
            }
            return nodo;
        }
        /// <summary>
        /// Aggiunge un nodo interno se non esiste delle coordinate specificate altrimenti ritorna l'esistente
        /// </summary>
        public Nodo addNodoInterno(point3D pt, double eps, string linkName)
        {
            Nodo nodo = findNodo(pt.x, pt.y, pt.z, eps);
            if (nodo == null)
            {
                nodo = new Nodo(Nodi.Count + 1, 2, pt.x, pt.y, pt.z);
                nodo.linkName = linkName;
                Nodi.Add(nodo);
            }
            return nodo;
        }

        public double getNodoH(int num)
        {
            Nodo nodo = findNodo(num);
            if (!object.Equals(nodo, null)) return nodo.H;
            else return 0;
        }
        public double getNodoQn(int num)
        {
            Nodo nodo = findNodo(num);
            if (!object.Equals(nodo, null)) return nodo.Qn;
            else return 0;
        }
        

        public double getTrattoQv(int num)
        {
            Tratto tratto = findTratto(num);
            if (!object.Equals(tratto, null)) return tratto.Qv;
            else return 0;
        }
        public double getTrattoDp(int num)
        {
            Tratto tratto = findTratto(num);
            if (!object.Equals(tratto, null)) return tratto.dp;
            else return 0;
        }
        public double getTrattoV(int num)
        {
            Tratto tratto = findTratto(num);
            if (!object.Equals(tratto, null)) return tratto.V;
            else return 0;
        }
        public double getTrattoHIni(int num)
        {
            Tratto tratto = findTratto(num);
            if (!object.Equals(tratto, null)) return getNodoH(tratto.num1);
            else return 0;
        }
        public double getTrattoHEnd(int num)
        {
            Tratto tratto = findTratto(num);
            if (!object.Equals(tratto, null)) return getNodoH(tratto.num2);
            else return 0;
        }
        /// <summary>
        /// A segment with the same linkName is returned unchanged, even if num1, num2, L or D
        /// differ.
        /// </summary>
        public Tratto addTratto(int num1, int num2, double L, double D, string linkName)
        {
            Tratto tratto = findTrattoByLinkName(linkName);//uso il nome del layer cosi posso ripercorrere a ritroso dal collegamento l'inizio
            if (tratto != null) return tratto;
            int num = Tratti.Count + 1;//num progressivo per il tratto
            tratto = new Tratto(num, num1, num2, L, D);
            tratto.linkName = linkName;
            Tratti.Add(tratto);
            return tratto;
        }
        /// <summary>
        /// Adds the user's flow to the segment ending at this node and recurses into that segment's
        /// origin, so each segment on the path back to a supply node carries the sum of all users
        /// beyond it; only the first segment ending at each node is followed. Example: users of 2
        /// and 3 m³/h behind a shared segment make it carry 5. Throws if a non-supply node has no
        /// incoming segment or its origin node is missing.
        /// </summary>
        private void AssociaQ(Nodo nodo, double Qv)
        {
            if (nodo.isAlimentazione()) return;
            Tratto tratto = findTrattoByRecapito(nodo.num);
            if (tratto == null) throw new Exception("Non esiste un tratto che ha come recapito: " + nodo.linkName);
            Nodo nodoOrigine = findNodo(tratto.num1);
            if (nodoOrigine == null) throw new Exception("Nodo " + tratto.num1 + " non trovato");//non dovrebbe succedere
            tratto.Qv = tratto.Qv + Qv;
            AssociaQ(nodoOrigine, Qv);
        }
        private void check()
        {
        }
        public void Calculate()
        {
            Log.add("->Calculate()");
            check();

            Log.add("############################## DATI DI INPUT");

            List<Nodo> nodi;
            nodi = getNodiAlimentazione();
            Log.add("Numero di nodi di alimentazione: " + nodi.Count);
            for (int i = 1; i <= nodi.Count; i++)
            {
                string sxyz = nodi[i - 1].x.ToString("0.##") + "," + nodi[i - 1].y.ToString("0.##") + "," + nodi[i - 1].z.ToString("0.##");
                Log.add("Nodo('" + nodi[i - 1].linkName + "'): n"+ nodi[i - 1].num + " H=" + nodi[i - 1].H.ToString("0.##") + " ->(" + sxyz + ")");
            }

            nodi = getNodiUtenza();
            Log.add("Numero di nodi utenza: " + nodi.Count);
            for (int i = 1; i <= nodi.Count; i++)
            {
                string salert = "";
                string sxyz = nodi[i-1].x.ToString("0.##") + "," + nodi[i-1].y.ToString("0.##") + "," + nodi[i-1].z.ToString("0.##");
                Log.add("Nodo('" + nodi[i - 1].linkName + "'): n" + nodi[i - 1].num + " Qn=" + nodi[i-1].Qn.ToString("0.##") + " Qv=" + nodi[i-1].getQv().ToString("0.##") + " ->(" + sxyz + ")" + salert);
            }
            nodi = getNodiInterni();
            Log.add("Numero di nodi interni: " + nodi.Count);
            for (int i = 1; i <= nodi.Count; i++)
            {
                string salert = "";
                string sxyz = nodi[i-1].x.ToString("0.##") + "," + nodi[i-1].y.ToString("0.##") + "," + nodi[i-1].z.ToString("0.##");
                Log.add("Nodo('" + nodi[i - 1].linkName + "'): n" + nodi[i - 1].num + " ->(" + sxyz + ")" + salert);
            }

            Log.add("Numero di tratti: " + Tratti.Count);
            for (int i = 1; i <= Tratti.Count; i++)
            {
                Nodo Na = findNodo(Tratti[i-1].num1);
                Nodo Nd = findNodo(Tratti[i-1].num2);
                if (Na==null || Nd==null)
                    Log.add("Errore nel tratto: ('" + Tratti[i - 1].linkName + "')");
                else
                    Log.add("Tratto('" + Tratti[i - 1].linkName + "'): t" + Tratti[i - 1].num + " n" + Tratti[i - 1].num1 + " (" + Na.linkName + ")  n" + Tratti[i - 1].num2 + " (" + Nd.linkName + ")  D=" + Tratti[i - 1].di.ToString("0") + " L=" + Tratti[i - 1].L.ToString("0.##"));
            }

            // Flows are reset first because AssociaQ adds onto the current Qv, so a repeated call
            // would otherwise double them.
            foreach(Tratto tratto in Tratti)
                tratto.Qv = 0;
            foreach (Nodo nodo in getNodiUtenza())
                AssociaQ(nodo, nodo.getQv());

            // Segments still at zero lie on no path from any user node; they are only logged, and
            // calcPerdite gives them zero loss.
            Log.add("#CONTROLLO PORTATE NEI TRATTI");
            foreach(Tratto tratto in Tratti)
                if (tratto.Qv == 0)
                {
                    Log.add("Qv=0 nel tratto: " + tratto.linkName);
                }

            foreach (Tratto tratto in Tratti)
                tratto.calcPerdite();

            // Both flags are cleared so the sweep below starts from supply nodes only.
            foreach (Tratto tratto in Tratti)
                tratto.bCalc = false;
            foreach (Nodo nodo in Nodi)
                nodo.bCalc = false;
            
            
            bool bXCalc;
            // Repeats full passes until one pass solves nothing; a segment is solved once its
            // origin is a supply node or already solved. Example: with t2 (n2→n3) listed before t1
            // (n1→n2) and supply n1, the first pass solves t1, the second t2, and the third
            // changes nothing and ends the loop. Nodes never reached keep their previous H.
            do
            {
                bXCalc = false;
                foreach (Tratto tratto in Tratti)
                {
                    if (!tratto.bCalc)
                    {
                        Nodo nodoOrig = findNodo(tratto.num1);
                        if (nodoOrig != null && (nodoOrig.bCalc || nodoOrig.isAlimentazione()))
                        {
                            Nodo nodoRecap = findNodo(tratto.num2);
                            if (nodoRecap == null) continue;
                            // Pressure drops by the segment loss in mbar; if two segments end at
                            // the same node, the one processed later sets its H.
                            nodoRecap.H = nodoOrig.H - tratto.dp;
                            nodoRecap.bCalc = true;
                            tratto.bCalc = true;
                            bXCalc = true;
                        }
                    }
                }
            } while (bXCalc);


            foreach (Tratto tratto in Tratti)
                tratto.calcPerdite();
                
            
            Log.add("#RISULTATI PORTATE NEI TRATTI");
            for (int i = 1; i <= Tratti.Count; i++)
            {
                Log.add("Tratto('" + Tratti[i - 1].linkName + "'): Qv[mc/h]=" + Tratti[i - 1].Qv.ToString("0.##") + " Re=" + Tratti[i - 1].Re.ToString("0.######") + " lambda=" + Tratti[i - 1].lambda.ToString("0.######") + " V[m/s]=" + Tratti[i - 1].V.ToString("0.##") + " dp[mbar]=" + Tratti[i - 1].dp.ToString("0.####"));
            }
            Log.add("#RISULTATI PRESSIONI NEI NODI");
            for (int i = 1; i <= Nodi.Count; i++)
            {
                Log.add("Nodo('" + Nodi[i-1].linkName + "'): H[mbar]=" + Nodi[i-1].H.ToString("0.####"));
            }
            Log.add("<-Calculate()");
        }

    }
}
