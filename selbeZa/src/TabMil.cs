/*
 * Computes shares scaled to 1000 (millesimi) for rooms, external areas and units across a set of
 * named tables. Callers fill tabs, unita, vani and aree through the add methods, then call calc.
 * calc walks the tables in list order: for each one it sums the matching measures with
 * getMillTotali, writes each room's and area's share, then derives each unit's share from per-unit
 * sums. Table membership comes from space-separated name lists on units, rooms and areas, combined
 * by mergeList. Results are also copied into vaniM or unitaM, and combined tables read earlier
 * results back from vaniM.
 */
using System;
using System.Collections.Generic;
using System.Linq;

namespace selbeZa
{
    public class TabMil
    {

        /// <summary>
        /// Tables in processing order; ctab.tab1 and tab2 are 1-based indexes into this list.
        /// </summary>
        public List < ctab> tabs;
        /// <summary>
        /// Units. Rooms and areas refer to them by 1-based position, as returned by addUnità and
        /// findUnità.
        /// </summary>
        public List<cunita> unita;
        public List<cvano> vani;
        public List<carea_esterna> aree; //Aree esterne e aree manuali
        /// <summary>
        /// Outputs of calc, appended to and never cleared here: one copy per room or area per table
        /// in vaniM, and one per covered unit per table in unitaM. A second calc call appends
        /// another full set, and getVanoM returns the earliest match.
        /// </summary>
        public List<cvano> vaniM;
        public List<cunita> unitaM;

        public TabMil()
        {
            tabs = new List<ctab>();
            unita = new List<cunita>();
            vani = new List<cvano>();
            aree = new List<carea_esterna>();
            //vani e unità elaborati
            vaniM = new List<cvano>();
            unitaM = new List<cunita>();
        }

        /// <summary>
        /// Describes one table. Which fields matter depends on tipo, which is set by one of the set
        /// methods. A later set call changes tipo but leaves fields from the earlier call in place.
        /// </summary>
        public class ctab
        {
            public string name;
            public int tipo; //0 per proprietà //1 per riscaldamento //2 per ascensore //3 per combinata
            public bool coeffUnità;
            public bool coeffVano;
            public double percSupRad;
            public double percVolume;
            public double percProp;
            public double percHSuolo;
            public string pianoEscluso;
            public int tab1;
            public double percTab1;
            public int tab2;
            public double percTab2;

            /// <summary>
            /// getMillTotali compares this with each unit's quota_pc for every table type. For
            /// tables not built by setAsc it stays 0, so every unit with a positive quota_pc
            /// counts.
            /// </summary>
            public double quota_ScalaAscensore = 0;

            public ctab(string name)
            {
                this.name = name;
            }

            public void setProp(bool coeffUnità, bool coeffVano)
            {
                this.tipo = 0;
                this.coeffUnità = coeffUnità;
                this.coeffVano = coeffVano;
            }

            public void setRisc(double percSupRad, double percVolume)
            {
                this.tipo = 1;
                this.percSupRad = percSupRad;
                this.percVolume = percVolume;
            }

            public void setAsc(bool coeffUnità, bool coeffVano, double percProp, double percHSuolo, string pianoEscluso, double quota)
            {
                this.tipo = 2;
                this.coeffUnità = coeffUnità;
                this.coeffVano = coeffVano;
                this.percProp = percProp;
                this.percHSuolo = percHSuolo;
                this.pianoEscluso = pianoEscluso;
                this.quota_ScalaAscensore = quota;
            }

            /// <summary>
            /// tab1 and tab2 are 1-based indexes into tabs; the weights are percentages, e.g. 70
            /// and 30.
            /// </summary>
            public void setComb(int tab1, double percTab1, int tab2, double percTab2)
            {
                this.tipo = 3;
                this.tab1 = tab1;
                this.percTab1 = percTab1;
                this.tab2 = tab2;
                this.percTab2 = percTab2;
            }
        }

        public void addTabellaProprietà(string name, bool cUnità, bool cVano)
        {
            ctab a = new ctab(name);
            a.setProp(cUnità, cVano);
            tabs.Add(a);
        }

        public void addTabellaRiscaldamento(string name, double percRad, double percVol)
        {
            ctab a = new ctab(name);
            a.setRisc(percRad, percVol);
            tabs.Add(a);
        }

        public void addTabellaAscensore(string name, bool cUnità, bool cVano, double percProp, double percHSuolo, string pianoEscluso, double quota)
        {
            ctab a = new ctab(name);
            a.setAsc(cUnità, cVano, percProp, percHSuolo, pianoEscluso, quota);
            tabs.Add(a);
        }

        public void addTabellaCombinata(string name, int tab1, double percTab1, int tab2, double percTab2)
        {
            ctab a = new ctab(name);
            a.setComb(tab1, percTab1, tab2, percTab2);
            tabs.Add(a);
        }

        /// <summary>
        /// tabs is the unit's space-separated list of table names, and tab records the last table
        /// calc processed it for. quota_pc is the height used for ascensore tables, and piano is
        /// matched against pianoEscluso.
        /// </summary>
        public class cunita
        {
            public string name;
            public double coeff;
            public string tabs;
            public double SupVirtuale;
            public double SupRadiante;
            public double Volume;
            public double quota_pc;
            public double millesimi;
            public string tab;
            public bool bExtern;
            public string piano = "";
            /// <summary>
            /// Builds an external unit with coeff 1 and bExtern true. Its SupVirtuale, SupRadiante
            /// and Volume are set directly and enter the totals as they are, rather than being
            /// summed from rooms.
            /// </summary>
            public cunita(string name, string tabs)
            {
                this.name = name;
                this.tabs = tabs;
                this.coeff = 1.0;
                this.bExtern = true;
            }

            /// <summary>
            /// Builds an internal unit whose measures calc derives from its rooms and areas.
            /// </summary>
            public cunita(string name, double coeff, string tabs, double quota_pc, string piano)
            {
                this.name = name;
                this.coeff = coeff;
                this.tabs = tabs;
                this.quota_pc = quota_pc;
                this.bExtern = false;
                this.piano = piano;
            }

            /// <summary>
            /// Field-by-field copy, used for the snapshots in unitaM and by addUnità.
            /// </summary>
            public cunita(cunita unita)
            {
                this.name = unita.name;
                this.coeff = unita.coeff;
                this.tabs = unita.tabs;
                this.SupVirtuale = unita.SupVirtuale;
                this.SupRadiante = unita.SupRadiante;
                this.Volume = unita.Volume;
                this.quota_pc = unita.quota_pc;
                this.millesimi = unita.millesimi;
                this.tab = unita.tab;
                this.bExtern = unita.bExtern;
                this.piano = unita.piano;
            }
        }

        /// <summary>
        /// Returns the new count, which is the 1-based position that later rooms and areas pass as
        /// unita.
        /// </summary>
        public int addUnità(string name, double coeff, string tabelle, double quota_pc, string piano)
        {
            unita.Add(new cunita(name, coeff, tabelle, quota_pc, piano));
            return unita.Count;
        }

        /// <summary>
        /// Sets the measures on a temporary unit and stores a copy of it. Nothing is returned, so
        /// the caller needs findUnità to get its position.
        /// </summary>
        public void addUnità(string name, double coeff, string tabelle, double SupVirtuale, double SupRadiante, double Volume, double quota_pc, string piano)
        {
            cunita com = new cunita(name, coeff, tabelle, quota_pc, piano);
            com.SupVirtuale = SupVirtuale;
            com.SupRadiante = SupRadiante;
            com.Volume = Volume;
            unita.Add(new cunita(com));
        }

        /// <summary>
        /// unita must be a valid 1-based unit position; 0, findUnità's not-found value, makes
        /// unita[vano.unita - 1] throw.
        /// </summary>
        public class cvano
        {
            public string name;
            public string tipo;
            public string uname;
            public int unita; //indirizzo dell'elemento nella lista cunita
            public double coeff;
            public double sup;
            public double volume;
            public double supRad;
            /// <summary>
            /// Room-level table list. mergeList combines it with the unit's list, where -name drops
            /// a table and +name adds one.
            /// </summary>
            public string tabs;
            public double millesimi;
            public string tab;
            public string piano;

            public cvano(string name, string tipo, string uname, int unita, double coeff, double sup, double volume, double supRad, string tabs, string piano)
            {
                this.name = name;
                this.tipo = tipo;
                this.uname = uname;
                this.unita = unita;
                this.coeff = coeff;
                this.sup = sup;
                this.volume = volume;
                this.supRad = supRad;
                this.tabs = tabs;
                this.piano = piano;
            }

            public cvano(cvano vano)
            {
                this.name = vano.name;
                this.tipo = vano.tipo;
                this.uname = vano.uname;
                this.unita = vano.unita;
                this.coeff = vano.coeff;
                this.sup = vano.sup;
                this.volume = vano.volume;
                this.supRad = vano.supRad;
                this.tabs = vano.tabs;
                this.millesimi = vano.millesimi;
                this.tab = vano.tab;
                this.piano = vano.piano;
            }

            /// <summary>
            /// Turns an area into a room entry for vaniM; volume, supRad and piano stay at their
            /// defaults of 0, 0 and null.
            /// </summary>
            public cvano(carea_esterna area)
            {
                this.name = area.name;
                this.tipo = area.tipo;
                this.uname = area.uname;
                this.unita = area.unita;
                this.coeff = area.coeff;
                this.sup = area.sup;
                this.tabs = area.tabs;
                this.millesimi = area.millesimi;
                this.tab = area.tab;
            }

            /// <summary>
            /// Room coefficient times floor area, e.g. coeff 0.8 and sup 20 give 16.
            /// </summary>
            public double getSupVirtuale()
            {
                return coeff * sup;
            }
        }

        public void addVano(string name, string tipo, string uname, int unita, double coeff, double sup, double volume, double supRad, string tabelle, string piano)
        {
            vani.Add(new cvano(name, tipo, uname, unita, coeff, sup, volume, supRad, tabelle, piano));
        }

        public class carea_esterna
        {
            public string name;
            public string tipo;
            public string uname;
            public int unita; //indirizzo dell'elemento nella lista cunita
            public double coeff;
            public double sup;
            public string tabs;
            public double millesimi;
            public string tab;

            public carea_esterna(string name, string tipo, string uname, int unita, double coeff, double sup, string tabs)
            {
                this.name = name;
                this.tipo = tipo;
                this.uname = uname;
                this.unita = unita;
                this.coeff = coeff;
                this.sup = sup;
                this.tabs = tabs;
            }

            public carea_esterna(carea_esterna area)
            {
                this.name = area.name;
                this.tipo = area.tipo;
                this.uname = area.uname;
                this.unita = area.unita;
                this.coeff = area.coeff;
                this.sup = area.sup;
                this.tabs = area.tabs;
                this.millesimi = area.millesimi;
                this.tab = area.tab;
            }

            public double getSupVirtuale()
            {
                return coeff * sup;
            }
        }

        public void addAreaEsterna(string name, string tipo, string uname, int unita, double coeff, double sup, string tabelle)
        {
            aree.Add(new carea_esterna(name, tipo, uname, unita, coeff, sup, tabelle));
        }

        /// <summary>
        /// Linear search by exact name. Returns the 1-based position of the first match, or 0 if
        /// there is none.
        /// </summary>
        public int findUnità(string nome)
        {
            int i;
            cunita com;
            for (i = 1; i <= unita.Count; i++)
            {
                com = unita[i - 1];
                if (com.name.Equals(nome)) return i;
            }
            return 0;
        }

        /// <summary>
        /// Returns the first table with this exact name, or null; among duplicate names the later
        /// ones are never returned.
        /// </summary>
        public ctab getTab(string tabName)
        {
            ctab res = null;
            foreach (ctab d in tabs)
                if (d.name.Equals(tabName)) return d;
            return res;
        }

        /// <summary>
        /// Sums the measures of everything in table tabName, limited to the unit named uName unless
        /// uName is empty. The result slots are: 0 area, 1 virtual area, 2 area times unit coeff, 3
        /// virtual area times unit coeff, 4 volume, 5 radiant area, 6 external units' height
        /// excess, 7 current millesimi, 8 height excess of units owning rooms. Slot 7 holds
        /// whatever millesimi the items carry at call time.
        /// </summary>
        public double[] getMillTotali(string tabName, string uName)
        {
            List<string> quote_pc = new List<string>(); //lista per sommare una sola volta le quote (es. vano scala è duplicato in unità)
            ctab tabella = getTab(tabName);
            double[] res;
            res = new double[9];
            // A room counts when the merged list of its unit and itself contains tabName. Height
            // excess is quota_pc minus the table's quota_ScalaAscensore, added only when positive
            // and once per unit name. If tabName matches no table, the excess stays 0.
            foreach (cvano vano in vani)
            {
                cunita unità = unita[vano.unita - 1];
                if (!uName.Equals("") && !unità.name.Equals(uName)) continue;
                string al = mergeList(unità.tabs, vano.tabs);
                String[] spezzato = al.Split(' ');
                if (!spezzato.Contains(tabName)) continue;
                res[0] += vano.sup;
                res[1] += vano.getSupVirtuale();
                res[2] += vano.sup * unità.coeff;
                res[3] += vano.getSupVirtuale() * unità.coeff;
                res[4] += vano.volume;
                res[5] += vano.supRad;
                res[6] += 0;
                res[7] += vano.millesimi;
                if (tabella != null)
                    if (unità.quota_pc > tabella.quota_ScalaAscensore)
                    {
                        if (!ExtStrings.existsString(unità.name, quote_pc.ToArray()))
                        {
                            res[8] += Math.Abs(unità.quota_pc - tabella.quota_ScalaAscensore);
                            quote_pc.Add(unità.name);
                        }
                    }
            }

            // Areas add only to the area and millesimi slots; they carry no volume, radiant area
            // or height.
            foreach (carea_esterna area in aree)
            {
                cunita unità = unita[area.unita - 1];
                if (!uName.Equals("") && !unità.name.Equals(uName)) continue;
                string al = mergeList(unità.tabs, area.tabs);
                String[] spezzato = al.Split(' ');
                if (!spezzato.Contains(tabName)) continue;

                res[0] += area.sup;
                res[1] += area.getSupVirtuale();
                res[2] += area.sup * unità.coeff;
                res[3] += area.getSupVirtuale() * unità.coeff;
                res[4] += 0;
                res[5] += 0;
                res[6] += 0;
                res[7] += area.millesimi;
            }
            quote_pc.Clear();
            // External units use only their own tables list and add their stored measures
            // directly. Internal units are skipped here because their rooms have already been
            // counted.
            foreach (cunita com_p in unita)
            {
                if (!com_p.bExtern) continue;
                if (!uName.Equals("") && !com_p.name.Equals(uName)) continue;
                string com_s = com_p.tabs;
                String[] spezzato = com_s.Split(' ');
                if (!spezzato.Contains(tabName)) continue;
                res[0] += 0;
                res[1] += com_p.SupVirtuale;
                res[2] += 0;
                res[3] += 0;
                res[4] += com_p.Volume;
                res[5] += com_p.SupRadiante;
                if (tabella != null)
                    if (com_p.quota_pc > tabella.quota_ScalaAscensore)
                    {
                        if (!ExtStrings.existsString(com_p.name, quote_pc.ToArray()))
                        {
                            res[6] += Math.Abs(com_p.quota_pc - tabella.quota_ScalaAscensore);
                            quote_pc.Add(com_p.name);
                        }
                    }
                res[7] += com_p.millesimi;
            }

            return res;
        }

        /// <summary>
        /// The accessors below only pick a slot of getMillTotali's result, and several share one.
        /// getMillRisc, getMillPropU and getMillSupVirtualeUnita all read slot 2, while
        /// getMillScala and getMillAsc both read slot 6.
        /// </summary>
        public double getMillSup(double[] millTotali)
        {
            return millTotali[0];
        }

        public double getMillSupVirtuale(double[] millTotali)
        {
            return millTotali[1];
        }

        public double getMillSupVirtualeUnita(double[] millTotali)
        {
            return millTotali[2];
        }

        public double getMillSupVirtualeVani(double[] millTotali)
        {
            return millTotali[3];
        }

        public double getMillVolumi(double[] millTotali)
        {
            return millTotali[4];
        }

        public double getMillSupRad(double[] millTotali)
        {
            return millTotali[5];
        }

        public double getMillRisc(double[] millTotali)
        {
            return millTotali[2];
        }

        public double getMillScala(double[] millTotali)
        {
            return millTotali[6];
        }
        
        public double getMillAsc(double[] millTotali)
        {
            return millTotali[6];
        }

        public double getMillPropUV(double[] millTotali)
        {
            return millTotali[3];
        }

        public double getMillPropV(double[] millTotali)
        {
            return millTotali[1];
        }

        public double getMillPropU(double[] millTotali)
        {
            return millTotali[2];
        }
        
        public double getMillVano(double[] millTotali)
        {
            return millTotali[7];
        }

        public double getMillQuota_pc(double[] millTotali)
        {
            return millTotali[8];
        }

        /// <summary>
        /// Looks up a stored result by room or area name, 1-based unit position and table name.
        /// Returns the first match in insertion order, or null.
        /// </summary>
        public cvano getVanoM(string nome, int unita, string tab)
        {
            foreach (cvano c in vaniM)
                if (@c.name.Equals(nome) && @c.unita == unita && @c.tab.Equals(tab)) return c;
            return null;
        }

        /// <summary>
        /// Processes tables one at a time in list order, so a combined table only finds results in
        /// vaniM for tables earlier in the list. For a later table getVanoM returns null, and that
        /// part adds 0.
        /// </summary>
        public void calc()
        {
            double t1, t2;
            double mvano = 0;
            int k, i, t;
            for (i = 1; i <= tabs.Count; i++)
            {
                ctab com = tabs[i - 1];
                // These totals are taken before this table's pass writes any millesimi, so slot 7
                // still holds values from earlier tables.
                double[] ml = getMillTotali(com.name, "");
                Log.add("-TABELLA: " + com.name +
                    " millSup=" + ml[0].ToString("0.##") +
                    " millQuota_pc=" + ml[8].ToString("0.##"));
                Log.add(" -CALCOLO MILLESIMI VANI n°" + vani.Count.ToString());
                // Ascensore tables skip the room pass. Rooms keep the millesimi written by the
                // last earlier table that covered them, and those values feed the unit share
                // below.
                if (com.tipo != 2)
                {
                    for (k = 1; k <= vani.Count; k++)
                    {
                        cvano vano = vani[k - 1];
                        cunita unità = unita[vano.unita - 1];
                        Log.add("Vano: " + vano.name + " unità: " + unità.name);
                        // Rooms with no tables on either level are skipped and get no copy in
                        // vaniM.
                        if (unità.tabs.Equals("") && vano.tabs.Equals("")) continue;
                        string al = mergeList(unità.tabs, vano.tabs);
                        String[] spezzato = al.Split(' ');
                        if (!spezzato.Contains(com.name))
                        {
                            Log.add("Vano escluso perchè non incluso nella tabella");
                            continue;
                        }
                        if (com.tipo == 0)
                        {//proprietà
                            // The share is the chosen measure over the same measure summed for the
                            // table, times 1000. Example with both coefficients: sup 20, room
                            // coeff 0.8 and unit coeff 1.1 give 17.6, so against a slot-3 total of
                            // 176 the room gets 100. A zero total gives NaN or infinity, not an
                            // exception.
                            if (com.coeffUnità && com.coeffVano)
                                vano.millesimi = (vano.getSupVirtuale() * unità.coeff) / getMillPropUV(ml) * 1000;
                            else if (com.coeffUnità)
                                vano.millesimi = (vano.sup * unità.coeff) / getMillPropU(ml) * 1000;
                            else if (com.coeffVano)
                                vano.millesimi = vano.getSupVirtuale() / getMillPropV(ml) * 1000;
                            else
                                vano.millesimi = vano.sup / getMillSup(ml) * 1000;
                            Log.add("  millesimi=" + vano.millesimi.ToString("0.##"));
                        }
                        else if (com.tipo == 1)
                        {//riscaldamento
                            t1 = getMillVolumi(ml);
                            t2 = getMillSupRad(ml);
                            vano.millesimi = 0;
                            // The share is weighted by the table's percentages, and a zero total
                            // skips its part. Example: percVolume 60 with volume 50 of 500 gives
                            // 60, and percSupRad 40 with supRad 10 of 200 gives 20, for millesimi
                            // 80.
                            if (!t1.Equals(0)) vano.millesimi += com.percVolume / 100 * vano.volume / t1 * 1000;
                            if (!t2.Equals(0)) vano.millesimi += com.percSupRad / 100 * vano.supRad / t2 * 1000;
                            Log.add("  millesimiVolumi=" + t1.ToString("0.##"));
                            Log.add("  millesimiSupRadiante=" + t2.ToString("0.##"));
                            Log.add("  millesimi=" + vano.millesimi.ToString("0.##"));
                        }
                        else if (com.tipo == 2)
                        {//ascensore
                        }
                        else if (com.tipo == 3)//comb
                        {
                            // Example: percTab1 70 with 100 from the first table and percTab2 30
                            // with 50 from the second give 85. If either index is 0 or less,
                            // millesimi is left as it was and still copied.
                            if (com.tab1 > 0 && com.tab2 > 0)
                            {
                                cvano a = getVanoM(vano.name, vano.unita, tabs[com.tab1 - 1].name);
                                cvano b = getVanoM(vano.name, vano.unita, tabs[com.tab2 - 1].name);
                                vano.millesimi = 0;
                                if (!Equals(a, null)) vano.millesimi += (tabs[i - 1].percTab1 / 100) * a.millesimi;
                                if (!Equals(b, null)) vano.millesimi += (tabs[i - 1].percTab2 / 100) * b.millesimi;
                            }
                        }
                        // The same vano object is overwritten by each later table, so a copy
                        // tagged with the table name is kept for getVanoM.
                        vano.tab = com.name;
                        vaniM.Add(new cvano(vano));
                    }
                }
                Log.add(" -CALCOLO MILLESIMI AREE n°" + aree.Count.ToString());
                for (k = 1; k <= aree.Count; k++)
                {
                    carea_esterna area = aree[k - 1];
                    cunita unità = unita[area.unita - 1];
                    // Areas follow the same share rules as rooms. For ascensore tables no branch
                    // matches, so the area keeps its previous millesimi but is still copied.
                    if (unità.tabs.Equals("") && area.tabs.Equals("")) continue;
                    string al = mergeList(unità.tabs, area.tabs);
                    String[] spezzato = al.Split(' ');
                    if (!spezzato.Contains(com.name)) continue;
                    if (com.tipo == 0)
                    {//proprietà
                        if (com.coeffUnità && com.coeffVano)
                            area.millesimi = (area.getSupVirtuale() * unità.coeff) / getMillPropUV(ml) * 1000;
                        else if (com.coeffUnità)
                            area.millesimi = (area.sup * unità.coeff) / getMillPropU(ml) * 1000;
                        else if (com.coeffVano)
                            area.millesimi = area.getSupVirtuale() / getMillPropV(ml) * 1000;
                        else
                            area.millesimi = area.sup / getMillSup(ml) * 1000;
                    }
                    else if (com.tipo == 1)//riscaldamento: l'area non ha volume né superficie radiante
                        area.millesimi = 0;
                    else if (com.tipo == 3)//comb
                    {
                        if (com.tab1 > 0 && com.tab2 > 0)
                        {
                            cvano a = getVanoM(area.name, area.unita, tabs[com.tab1 - 1].name);
                            cvano b = getVanoM(area.name, area.unita, tabs[com.tab2 - 1].name);
                            area.millesimi = 0;
                            if (!Equals(a, null)) area.millesimi += (tabs[i - 1].percTab1 / 100) * a.millesimi;
                            if (!Equals(b, null)) area.millesimi += (tabs[i - 1].percTab2 / 100) * b.millesimi;
                        }
                    }
                    area.tab = com.name;
                    vaniM.Add(new cvano(area));
                }
                Log.add(" -CALCOLO MILLESIMI UNITA' n°" + unita.Count.ToString());
                mvano = 0;
                t = 1;
                // Each continue increments t first; without that the loop would never end. Units
                // belong to a table only through their own tables list, not through their rooms'
                // lists.
                while (t <= unita.Count)
                {
                    cunita com2 = unita[t - 1];
                    if (com2.tabs.Equals(""))
                    {
                        t += 1;
                        continue;
                    }
                    String[] spezzato = com2.tabs.Split(' ');
                    if (!spezzato.Contains(com.name))
                    {
                        t += 1;
                        continue;
                    }
                    com2.tab = com.name;
                    if (!(com2.bExtern))
                    {
                        // This table's room and area millesimi are already written, so slot 7 of
                        // these per-unit totals is the unit's share of this table.
                        double[] tm = getMillTotali(com.name, com2.name);
                        // For ascensore tables the share is percProp% of the unit's part of slot 7
                        // plus percHSuolo% of its height excess over the table total, each scaled
                        // to 1000; units on pianoEscluso get 0. Example: percProp 50 with slot 7
                        // at 100 of 1000, and percHSuolo 50 with quota_pc 9 over quota 0 against a
                        // total of 30, give 50 + 150 = 200.
                        if (com.tipo != 2)
                        {
                            com2.SupVirtuale = getMillSupVirtualeVani(tm);
                            com2.SupRadiante = getMillSupRad(tm);
                            com2.Volume = getMillVolumi(tm);
                            com2.millesimi = getMillVano(tm);
                            // mvano sums only internal units of non-ascensore tables; it is reset
                            // for each table and then logged.
                            mvano += com2.millesimi;
                        }
                        else if (!com2.piano.Equals(com.pianoEscluso))//se il piano non é quello escluso allora lo conteggiamo
                            com2.millesimi =
                                com.percProp / 100 * (getMillVano(tm) / getMillVano(ml)) * 1000 +
                                com.percHSuolo / 100 * (Math.Abs(com2.quota_pc - com.quota_ScalaAscensore) / getMillQuota_pc(ml)) * 1000;
                        else
                            com2.millesimi = 0;
                    }
                    else
                    {//unità esterna
                        // Reassigns ml, so later units in this same pass use these recomputed
                        // totals. An external unit's share is its SupVirtuale over slot 1, times
                        // 1000.
                        ml = getMillTotali(com.name, "");
                        com2.millesimi = com2.SupVirtuale / getMillSupVirtuale(ml) * 1000;
                    }
                    // Snapshot copy, as with rooms, because com2 is rewritten by later tables.
                    unitaM.Add(new cunita(com2));
                    t += 1;
                }
                Log.add("  -millesimi totali unità=" + mvano.ToString("0.##"));
            }
        }
        

        //durante il join viene preso dalla prima tabella anche lo stato d'eccezione se esiste
        public static string mergeList(string list1, string list2)
        {
            // Keeps each name of list1 unless list2 holds it with a leading -, then appends each
            // +name of list2 not already in list1; unsigned names in list2 are ignored. Example:
            // "A B C" and "-B +D" give "A C D", and "+A" would add nothing since A is already
            // there.
            string res = "";
            string[] l1 = list1.Split(' ');
            string[] l2 = list2.Split(' ');
            if (list1.Length > 0)
                for (int i = 1; i <= l1.Length; i++)
                    if (!l2.Contains("-" + l1[i - 1]))
                    {
                        if (!res.Equals("")) res += " ";
                        res += l1[i - 1];
                    }
            if (list2.Length > 0)
                for (int i = 1; i <= l2.Length; i++)
                    if (!Equals(l2[i - 1], null) && !l2[i - 1].Equals(""))
                        if (l2[i - 1][0] == '+')
                        {
                            string cont = l2[i - 1].Substring(1);
                            if (!l1.Contains(cont))
                            {
                                if (!res.Equals("")) res += " ";
                                res += cont;
                            }
                        }
            return res;
        }
    }

}
