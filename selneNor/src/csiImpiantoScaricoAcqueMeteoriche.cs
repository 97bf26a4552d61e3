/*
 * Models a stormwater drainage system. It turns the component's slabs, roof pitches, channels,
 * outlets, downpipes, collectors and external areas into sections of a selviRen.ImpScar network,
 * runs that network and writes the resulting flows back onto the elements. Each surface adds a
 * flow computed by calcQ, which is rain intensity hp divided by 3600 times a reduced area;
 * pass-through elements add zero-flow sections that carry upstream water. Destinations are
 * "Type.Name" strings, validated by checkRecapito and mapped to node names, with an "_m" suffix on
 * nodes that start an element's own section. init must run first, because it caches the territory
 * and cover objects and sets the static coefficients that every downpipe and collector shares,
 * which the property setters also update.
 */
using System;
using System.Collections.Generic;
using System.ComponentModel;
using System.Drawing.Design;
using System.Globalization;
using System.Windows.Forms;

using selneNor.core;


namespace selneNor
{
    /// <summary>
    /// A component object that holds the drainage settings as named variables through
    /// getVar/setVar. It exposes them and derived totals to the property grid, and its check and
    /// calculate methods drive validation and the network calculation over all related elements of
    /// the same component.
    /// </summary>
    public class csiImpiantoScaricoAcqueMeteoriche : csiImpianto
    {
        /// <summary>
        /// Fill degrees offered for downpipes in the property grid dropdown. objStringConverter
        /// supplies this list. The strings are parsed with the invariant culture, so they must use
        /// a dot as the decimal separator.
        /// </summary>
        public static string[] _ListofRiempPluviali = new string[] { "0.2", "0.33" };
        /// <summary>
        /// Fill degrees offered for collectors, with the same rules as the downpipe list. init
        /// parses "0.50" into 0.5 when that choice is stored.
        /// </summary>
        public static string[] _ListofRiempCollettori = new string[] { "0.50", "0.70" };

        /// <summary>
        /// First cover project of the component, assigned in init. calcQo reads its area and
        /// ExecuteAction reads its Superficie, so both need init to have run.
        /// </summary>
        private csiProgettoCopertura copertura;
        /// <summary>
        /// Territory object. init takes it from getTerritorio, and check and calculate take it
        /// again as territorio object 1. SupTer reads its area, so SupTer fails while this is still
        /// null.
        /// </summary>
        private csiTerritorio territorio;
        public static String strDurata = "0.25";


        /// <summary>
        /// Turns the two fill-degree properties into fixed dropdowns. Supported and Exclusive both
        /// return true, so the grid offers only the listed strings and rejects typed text.
        /// </summary>
        public class objStringConverter : StringConverter
        {
            public override Boolean GetStandardValuesSupported(ITypeDescriptorContext context)
            {
                return true;
            }
            public override Boolean GetStandardValuesExclusive(ITypeDescriptorContext context)
            {
                return true;
            }
            public override TypeConverter.StandardValuesCollection GetStandardValues(ITypeDescriptorContext context)
            {
                // Chooses the list by the name of the property being edited. A property with any
                // other name gets null, so it shows no standard values.
                if (context.PropertyDescriptor.Name.Equals("GradoRiempPluviali"))
                    return new TypeConverter.StandardValuesCollection(_ListofRiempPluviali);
                else if (context.PropertyDescriptor.Name.Equals("GradoRiempCollettori"))
                    return new TypeConverter.StandardValuesCollection(_ListofRiempCollettori);
                else
                    return null;
            }
        }

        #region categories

        /// <summary>
        /// The letter prefixes make the categories appear in the order A, B, C, E, I, P when the
        /// property grid sorts categories alphabetically.
        /// </summary>
        private const string catSuperfici = "B) Superfici";
        private const string catCalcolo = "C) Calcolo";
        private const string catElementi = "E) Elementi";
        private const string catInvarianza = "I) Invarianza idraulica";
        private const string catPrimaPioggia = "P) Prima pioggia";

        #endregion

        /// <summary>
        /// Builds the object with index 0 and does not call init in this body. The cached territory
        /// and cover objects and the static coefficients stay unset until init runs.
        /// </summary>
        public csiImpiantoScaricoAcqueMeteoriche(csiComponent component) : base(component, 0)
        {
        }

        /// <summary>
        /// Calls init after base construction, so the cached objects and the shared static
        /// coefficients are ready as soon as the object exists.
        /// </summary>
        public csiImpiantoScaricoAcqueMeteoriche(csiComponent component,int index) : base(component, index)
        {
            init();
        }

        /// <summary>
        /// base.init runs first, then the territory and cover objects are looked up. After that the
        /// static coefficients are reset to 0.33 and 0.7 and replaced by the stored fill degrees
        /// when those parse. An empty or non-numeric stored value leaves the default in place; a
        /// stored "0.2" gives 0.2.
        /// </summary>
        public override void init()
        {
            base.init();
            territorio = (csiTerritorio)component.getTerritorio();
            copertura = (csiProgettoCopertura)component.getObject((int)csiTipo.progettoCopertura, 1);

            // csiPluviale.W is static, so this inlet height applies to every downpipe in the
            // process, not just those of this system.
            csiPluviale.W = Wimbocco;
            csiPluviale.coeffRiemp = 0.33; // coefficiente di riempimento medio delle pluviali
            csiCollettoreScarico.coeffRiemp = 0.7; // coefficiente di riempimento medio dei collettori
            double tmp;
            // The invariant culture keeps "0.33" readable under locales that use a comma as the
            // decimal separator. If parsing fails, tmp is ignored and the default stays.
            if (Double.TryParse(GradoRiempPluviali, NumberStyles.Float, CultureInfo.InvariantCulture, out tmp))
                csiPluviale.coeffRiemp = tmp;
            if (Double.TryParse(GradoRiempCollettori, NumberStyles.Float, CultureInfo.InvariantCulture, out tmp))
                csiCollettoreScarico.coeffRiemp=tmp ;
            // An unset duration of 0 becomes 0.25 hours. calc needs tp > 0 to derive hp from the
            // rainfall law, and calculate uses tp to size the tank volume.
            if (tp == 0)
                tp = 0.25;




        }

        public override string objectName()
        {
            return "ImpiantoScaricoAcqueMeteoriche";
        }
        public override string objectListName()
        {
            return "ImpiantiMeteorici";
        }
        public override int csiType()
        {
            return (int)csiTipo.impiantoMeteorico;
        }
        public override int getIcon(int mode)
        {
            return (int)csiIcone.progetto_acque_meteor;
        }
        /// <summary>
        /// Extends the base command set with an entry that opens the data list of
        /// compliance-declaration object 1 in both list and edit view. The dictionary is keyed by
        /// title, so Add throws if the base set already holds that title.
        /// </summary>
        public override Dictionary<string, csiActionCommand> getCommands()
        {
            Dictionary<string, csiActionCommand> cmds = base.getCommands();
            // The base may return no dictionary, and a new one is used so the extra command can
            // still be added.
            if (Equals(cmds, null))
                cmds = new Dictionary<string, csiActionCommand>();
            csiActionCommand cmd = new csiActionCommand(component, this);
            cmd.cmd = (int)csiPanel.PANEL_ACTION.SHOW_DATALIST;
            cmd.ot_type = (int)csiTipo.dichConfAcqueMeteoriche;
            cmd.objID = 1;
            cmd.title = "Dichiarazione di conformità";
            cmd.icon = (int)csiIcone.import_catalogo;
            cmd.bDataListView = true;
            cmd.bDataEditView = true;
            cmds.Add(cmd.title, cmd);
            return cmds;
        }

        /// <summary>
        /// Calcolo della portata defluente dalla superficie in base all'intensità di pioggia
        /// </summary>
        /// <param name="sup">superficie da calcolare</param>
        /// <returns>La portata risultante</returns>
        public double calcQ(double sup)
        {
            // Divides the hourly intensity by 3600 to get a per-second value and scales it by the
            // area passed in. Callers pass areas already divided by 10000 and usually multiplied
            // by C and Cr. For example, hp 180 and sup 0.05 give 0.05 × 0.05 = 0.0025. Zero hp
            // makes every flow zero.
            return (hp / 3600) * sup;
        }
        /// <summary>
        /// Calcolo della portata meteorica in base alla superficie della copertura e alla pioggia
        /// </summary>
        public double calcQo()
        {
            // Uses the whole cover area converted by /10000 and does not apply C or Cr. For
            // example, 2000 and hp 120 give 0.0333 × 0.2 ≈ 0.0067. It needs copertura from init.
            double Qo = 0;
            Qo = (hp / 3600) * (copertura.getSuperficie() / 10000);
            return Qo;
        }

        /// <summary>
        /// Inizializza la quota variabile delle portate dei collettori.
        /// Utile dopo un calcolo per rimuori l'eventuale risultato delle operazioni di reset
        /// dell'analisi.
        /// </summary>
        private void initRisultati()
        {

            // Clears Qo and V on every collector, so a network run that threw leaves no flows from
            // an earlier run on them. The loop counts from 1, so element i − 1 of the zero-based
            // array is used.
            csiObject[] collettori = component.getObjects((int)csiTipo.collettoreScarico);
            if (!Equals(collettori, null))
            {
                for (int i = 1; i <= collettori.Length; i++)
                {
                    collettori[i - 1].setVar("Qo", 0);
                    collettori[i - 1].setVar("V", 0);
                }

            }
        }
        /// <summary>
        /// Controllo dell'esitenza del recapito
        /// </summary>
        /// <param name="recapito">collegamento al recapito finale tipo</param>
        /// <returns>true se esiste il recapito</returns>
        public bool checkRecapito(string recapito)
        {
            // "(non assegnato)" marks an unassigned destination. Any other value must split on '.'
            // into exactly two parts, so a name that contains a dot is rejected. A null value
            // throws on Equals.
            if (recapito.Equals("(non assegnato)"))
                return false;
            string[] vars = recapito.Split(new char[] { '.' });
            if (vars.Length != 2)
                return false;
            // 546 canale
            // 115 collettore
            int tip = 0;
            // Only these six prefixes are accepted. "Pluviale.P1" maps to the downpipe type, while
            // a collector prefix such as "Collettore.X" leaves tip at 0 and the check fails.
            if (vars[0].Equals("Pluviale"))
                tip = (int)csiTipo.pluviale;
            else if (vars[0].Equals("Canale"))
                tip = (int)csiTipo.canalePluviale;
            else if (vars[0].Equals("PozzettoFogna"))
                tip = (int)csiTipo.pozzettoFogna;
            else if (vars[0].Equals("Massetto"))
                tip=(int)csiTipo.massettoPendenza;
            else if (vars[0].Equals("Scarico"))
                tip = (int)csiTipo.scaricoPluviale;
            else if (vars[0].Equals("VascaAccumulo"))
                tip = (int)csiTipo.vascaAccumulo;

            // The destination exists when at least one object of that type has a Nome equal to the
            // part after the dot.
            if (tip != 0)
                return component.getDataCount(tip, "Nome", vars[1]) > 0;
            else
                return false;
        }
        /// <summary>
        /// Ritorna il tipo del recapito dato
        /// </summary>
        /// <param name="recapito">stringa di collegamento tipo "Pluviale.nomepluviale"</param>
        public int getTypeRecapito(string recapito)
        {
            // Parses the destination the same way as checkRecapito but does not look the name up.
            // It only returns the type code, or 0 for unassigned, malformed or unknown prefixes.
            // calculate uses it to choose node names.
            if (recapito.Equals("(non assegnato)"))
                return 0;
            string[] vars = recapito.Split(new char[] { '.' });
            if (vars.Length != 2)
                return 0;
            int tip = 0;
            if (vars[0].Equals("Pluviale"))
                tip = (int)csiTipo.pluviale;
            else if (vars[0].Equals("Canale"))
                tip = (int)csiTipo.canalePluviale;
            else if (vars[0].Equals("PozzettoFogna"))
                tip = (int)csiTipo.pozzettoFogna;
            else if (vars[0].Equals("Massetto"))
                tip = (int)csiTipo.massettoPendenza;
            else if (vars[0].Equals("Scarico"))
                tip = (int)csiTipo.scaricoPluviale;
            else if (vars[0].Equals("VascaAccumulo"))
                tip = (int)csiTipo.vascaAccumulo;

            if (tip != 0)
                return tip;
            else
                return 0;
        }

        /// <summary>
        /// Runs the SET_RESULT_CHECK action on every object of seven element types and turns each
        /// failed check into a warning linked to that object. It reports how many objects each type
        /// has and advances the progress bar after each type. Outlets are not in this list,
        /// although calculate includes them.
        /// </summary>
        public override List<csiObjectMsgLink> check(int mode)
        {
            territorio = (csiTerritorio)component.getObject((int)csiTipo.territorio, 1);
            int[] tipi = new[] {(int)csiTipo.massettoPendenza, (int)csiTipo.faldaTetto, (int)csiTipo.canalePluviale,
                (int)csiTipo.pluviale,(int)csiTipo.areaEsterna,(int)csiTipo.pozzettoFogna,(int)csiTipo.collettoreScarico};

            // Clearing first means the returned list and the final warning and error counts cover
            // only this run.
            component.clearMessages();
            component.addMessage("## CHECK IMPIANTO");
            for (int j = 1; j <= tipi.Length; j++)
            {
                int n = component.getDataCount(tipi[j - 1]);
                for (int i = 1; i <= n; i++)
                {
                    csiObject obj = component.getObject(tipi[j - 1], i);
                    obj.ExecuteAction(this, (int)csiObject.action.SET_RESULT_CHECK, 0, 0, "");
                    csiCheck chk = obj.getCheck(csiObject.checkMode.verify);
                    if (!Equals(chk, null))
                        if (!chk.bResult)
                            component.addWarning(obj.objectName() + "." + obj.getName() + ": " + chk.status, obj.csiType(), obj.ID);
                }
                // The list name comes from getObject without an index, and only when the type has
                // objects.
                if (n > 0)
                    component.addMessage(component.getObject(tipi[j - 1]).objectListName() + " n." + n.ToString());
                // Progress is the share of types processed so far. After 3 of 7 types it is 3 / 7
                // × 100 = 42.86, which Convert.ToInt16 rounds to 43.
                component.executeProcess = Convert.ToInt16(Convert.ToDouble(j) / tipi.Length * 100);

            }
            // The summary is added as a warning only after the counts are taken, so the outcome
            // depends on the element checks alone.
            if (component.getCountMessages(csiObjectMsgLink.Tipo.warning) > 0 || component.getCountMessages(csiObjectMsgLink.Tipo.error) > 0)
                component.addWarning("Prima di effettuare il calcolo modificare gli elementi di progetto");
            else
                component.addWarning("Controllo elementi di progetto superato");
            return (component.messages);
        }

        /// <summary>
        /// Simulazione idraulica
        /// </summary>
        public override List<csiObjectMsgLink> calculate(int mode)
        {
            // tipi lists the eight element types for the model checks. tipiCalcolo lists the three
            // types that get hydraulic verification after the network run. The territory is
            // fetched again so that SupTer reflects the current object.
            territorio = (csiTerritorio)component.getObject((int)csiTipo.territorio, 1);
            int[] tipi = new[] {(int)csiTipo.massettoPendenza, (int)csiTipo.faldaTetto, (int)csiTipo.canalePluviale,(int)csiTipo.scaricoPluviale,
                (int)csiTipo.pluviale,(int)csiTipo.areaEsterna,(int)csiTipo.pozzettoFogna,(int)csiTipo.collettoreScarico};
            int[] tipiCalcolo = new int[] { 
            (int)csiTipo.canalePluviale,
            (int)csiTipo.pluviale,
            (int)csiTipo.collettoreScarico
            };
            // calcolo delle Q dei collettori
            selviRen.ImpScar impScar = new selviRen.ImpScar();
            // Holds the link name of the element being processed. It is used as the section name,
            // so results can be read back with getQTratto under the same name.
            string collettore;
            string recapitoPozzetti = component.getObject((int)csiTipo.pozzettoFogna).objectName();
            string recapitoPluviali = component.getObject((int)csiTipo.pluviale).objectName();
            string recapitoCanali = component.getObject((int)csiTipo.canalePluviale).objectName();

            int n1 = 0;
            double sup, Q;
            Q = 0;
            double SupTot = 0, QTot = 0;
            
            // Clears earlier messages so the error count that decides whether the network runs
            // covers only this calculation.
            component.clearMessages();
            component.executeProcess = 0;
            component.executeProcessLabel = "Creazione modello di calcolo";
            component.addMessage("## VERIFICA IMPIANTO");
           // calcolo superifici masssetti pendenza
            component.addMessage("## Verifica opzioni di calcolo");
            component.addMessage("Altezza di pioggia: " + hp.ToString());
            component.addMessage("Coefficiente di scorrimento: " + C.ToString());
            component.addMessage("Coefficiente di rischio: " + Cr.ToString());
            component.addMessage("Grado di riempimento delle pluviali: " + GradoRiempPluviali );
            component.addMessage("Grado di riempimento dei collettori: " + GradoRiempCollettori );
            // Parameter errors are recorded but do not stop the model from being built. Any error
            // stops the run later, just before the network calculation.
            if (C == 0)
               component.addError("ERR: Coeff. di scorrimento fuori limiti: " + C.ToString());
            // The Cr setter ignores values outside 1–3, so this catches a stored value that never
            // went through it, such as 0.
            if (Cr<1 || Cr>3)
                component.addError("ERR: Coeff. di rischio fuori limiti" + Cr.ToString());
            component.addMessage("## Verifica elementi dell'impianto");
            double SupMassetti = 0;
            double QMassetti = 0;
            n1 = 0;
            SupTot = 0;
            QTot = 0;
            // Each slab becomes a section named by its link name, from its own "_m" node to the
            // "_m" node of its destination. Its flow comes from area/10000 × C × Cr. For example,
            // 500, C 0.9 and Cr 1 give sup 0.045, and hp 180 then gives Q = 0.05 × 0.045 =
            // 0.00225.
            int n = component.getDataCount((int)csiTipo.massettoPendenza);
            int i = 1;
            while (i<=n )
            {
                csiMassettoPendenza mass = ((csiMassettoPendenza)component.getObject((int)csiTipo.massettoPendenza, i));
                collettore = mass.getLinkName();
                // A missing destination, a zero reduced area or a zero flow each add an error and
                // skip the slab. Because of this, hp = 0 stops the whole run.
                if (!checkRecapito(mass.Recapito))
                {
                    component.addError("Il recapito del massetto." + mass.Nome + " '" + mass.Recapito + "' non esiste", mass.csiType(), mass.ID);
                }
                else
                {
                    sup = mass.getSuperficie() / 10000 * C * Cr;
                    if (sup == 0)
                        component.addError("La superficie del massetto." + mass.Nome + " è nulla", mass.csiType(), mass.ID);
                    else
                    {
                        Q = calcQ(sup);
                        if (Q == 0)
                            component.addError("La portata del massetto." + mass.Nome + " è nulla", mass.csiType(), mass.ID);
                        else
                        {
                            impScar.AddTrattoQ(collettore, collettore + "_m", mass.Recapito + "_m", Q, sup);
                            n1++;
                            SupMassetti += sup;
                            QMassetti += Q;
                            SupTot += sup;
                            QTot += Q;
                        }
                    }
                }
                i++;
            }
            if (n1 > 0)
                component.addMessage("Inseriti n." + n1 + " massetti con S=" + SupMassetti.ToString("#.##") + " e Q=" + QMassetti.ToString("#.##"));
            // calcolo superifici falde
            SupMassetti = 0;
            QMassetti = 0;
            n1 = 0;
            SupTot = 0;
            QTot =0;
            n = component.getDataCount((int)csiTipo.faldaTetto);
            i = 1;
            while (i<=n)
            {
                // Q2 and Q3 are the percentages sent to the first and second destination. Qp is
                // the area divided by 10000, Rv its raw flow, Qs1 and Qs3 the flow and area of the
                // first share, and Qs2 and Qt those of the second. They are reset for every pitch.
                double Q2 = 100, Q3=0,Qp=0, Qs1=0, Qs2=0, Qs3=0, Qt=0,Rv=0;
                csiFaldaTetto falda = ((csiFaldaTetto)component.getObject((int)csiTipo.faldaTetto, i));
                collettore = falda.getLinkName();
                Q2 = 100; Q3 = 0; Qp = 0; Qs1 = 0; Qs2 = 0; Qs3 = 0; Qt = 0; Rv = 0;
                if (!checkRecapito(falda.Recapito))
                {
                    component.addError("Il recapito della falda." + falda.Nome + " '" + falda.Recapito + "' non esiste", falda.csiType(), falda.ID);
                }
                else
                {
                    // The split is used only when a second destination is given and exists.
                    // Otherwise all 100% goes to the first, and an invalid second destination adds
                    // no message.
                    if (!falda.Recapito2.Equals("") && checkRecapito(falda.Recapito2))
                    {
                        Q3 = falda.PercRecapito2;
                        Q2 = 100 - falda.PercRecapito2;

                    }
                    Qp = falda.getSuperficie() / 10000;
                    Rv = calcQ(Qp);
                    // A pitch with zero raw flow, from zero area or zero hp, is skipped without an
                    // error, unlike slabs.
                    if (Rv > 0)
                    {
                        Qs1 = 0;
                        Qs2 = 0;
                        Qs3 = 0;
                        Qt = 0;
                        // C and Cr scale the flows but not the areas. For example, area 1000 with
                        // 40% to the second destination gives Qp 0.1. With hp 180, Rv is 0.005,
                        // Qs1 = 0.6 × 0.005 × 0.9 = 0.0027 and Qs3 = 0.06.
                        Qs1 = ((Q2 / 100) * Rv) * C * Cr;
                        Qs3 = (Q2 / 100) * Qp;
                        impScar.AddTrattoQ(collettore, collettore + "_m", falda.Recapito + "_m", Qs1, Qs3);
                        n1++;
                        if (Q3 > 0)
                        {
                            Qs2 = (Q3 / 100) * Rv * C * Cr;
                            Qt = (Q3 / 100) * Qp;
                            // The second share gets a section with the same name, starting at a
                            // separate "_m2" node and ending at the second destination's "_m"
                            // node. Continuing the example, Qs2 = 0.0018 and Qt = 0.04.
                            impScar.AddTrattoQ(collettore, collettore + "_m2", falda.Recapito2 + "_m", Qs2, Qt);
                        }
                        SupTot += Qs3 + Qt;
                        QTot += Qs1 + Qs2;
                        SupMassetti += Qs3 + Qt;
                        QMassetti += Qs1 + Qs2;
                    }
                    
                }
                
                i++;
            }
            
            if (n1 > 0)
                component.addMessage("Inseriti n." + n1 + " falde con S=" + SupMassetti.ToString("#.##") + " e Q=" + QMassetti.ToString("#.##"));
            //calcolo dei canali
            n1 = 0;
            // Channels only carry water received from upstream, so their sections have zero flow
            // and zero area. They end at the destination's "_m" node, or at the bare name when the
            // destination is a sewer manhole; for example, "PozzettoFogna.P1" stays unchanged.
            n = component.getDataCount((int)csiTipo.canalePluviale);
            i = 1;
            while (i<=n)
            {
                csiCanalePluviale canale = ((csiCanalePluviale)component.getObject((int)csiTipo.canalePluviale, i));
                collettore = canale.getLinkName();
                if (!checkRecapito(canale.Recapito))
                {
                    component.addError("Il recapito del canale." + canale.Nome + " '" + canale.Recapito + "' non esiste", canale.csiType(), canale.ID);
                }
                else
                {
                    string recap=canale.Recapito+"_m";
                    if (getTypeRecapito(canale.Recapito)==(int)csiTipo.pozzettoFogna)
                        recap=canale.Recapito;
                    impScar.AddTrattoQ(collettore, collettore + "_m", recap, 0, 0);
                    n1++;
                }
                i++;
            }
            if (n1 > 0)
                component.addMessage("Inseriti n." + n1 + " canali");
            // calcolo scarichi
            n1 = 0;
            // Outlets also add zero-flow sections. Their end node is the bare destination name,
            // and the "_m" suffix is added only when the destination is a channel.
            n=component.getDataCount((int)csiTipo.scaricoPluviale);
            i=1;
            while (i<=n)
            {
                csiScaricoPluviale scarico = ((csiScaricoPluviale)component.getObject((int)csiTipo.scaricoPluviale, i));
                collettore = scarico.getLinkName();
                if (!checkRecapito(scarico.Recapito))
                {
                    component.addError("Il recapito dello scarico." + scarico.Nome + " '" + scarico.Recapito + "' non esiste", scarico.csiType(), scarico.ID);
                }
                else
                {
                    string recap = scarico.Recapito;
                    if (getTypeRecapito(scarico.Recapito) == (int)csiTipo.canalePluviale)
                        recap += "_m";
                    impScar.AddTrattoQ(collettore, collettore + "_m", recap, 0, 0);
                    n1++;
                }
                i++;
            }
            if (n1 > 0)
                component.addMessage("Inseriti n." + n1 + " canali");
// verifina i vani per calcolare la superficie comune
            n1 = 0;
            // Each downpipe becomes a section carrying its own contributing area. A missing
            // destination adds an error but the section is still added; that error then stops the
            // run before the network calculation.
            n = component.getDataCount((int)csiTipo.pluviale);
            i = 1;
            while (i<=n)
            {

                csiPluviale pluviale = ((csiPluviale)component.getObject((int)csiTipo.pluviale, i));
                collettore = pluviale.getLinkName();
                if (!checkRecapito(pluviale.Recapito))
                {
                    component.addError("Il recapito della pluviale." + pluviale.Nome + " '" + pluviale.Recapito + "' non esiste", pluviale.csiType(), pluviale.ID);
                }

                // The end node is the bare destination name, with "_m" only for channel
                // destinations, as with outlets.
                string recap = pluviale.Recapito;
                if (getTypeRecapito(pluviale.Recapito) == (int)csiTipo.canalePluviale)
                    recap += "_m";
                // The area starts from SupAccessoria and adds each room whose Recapito equals this
                // downpipe's link name, weighted by Phi. For example, 0 plus one room of 20 with
                // Phi 0.5 gives 10. The flow applies C and Cr, but the section area does not.
                double Sup = pluviale.SupAccessoria;
                int y = 1;
                // The room count is read again on every pass, and every room is scanned for every
                // downpipe.
                while (y<=component.getDataCount((int)csiTipo.vano))
                {
                    csiVano vano = ((csiVano)component.getObject((int)csiTipo.vano, y));
                    if (vano.Recapito.Equals(pluviale.getLinkName()))
                    {
                        Sup += vano.getSuperficie() * vano.Phi;
                        component.addMessage("Superficie vano " + vano.Nome +" '"+vano.Tipologia+ "' S="+vano.getSuperficie().ToString("0.##") + " phi="+vano.Phi);
                    }
                    y++;
                }
                sup = Sup;
                impScar.AddTrattoQ(collettore, collettore + "_m", recap, calcQ(sup * C * Cr), sup);
                n1++;
                i++;

            }
            if (n1 > 0)
                component.addMessage("Inserite n." + n1 + " pluviali");

            n1 = 0;
            // calcolo collettori di scarico
            n = component.getDataCount((int)csiTipo.collettoreScarico);
            i = 1;
            while (i<=n)
            {
                // Collectors link two bare node names, Origine and Recapito, so water reaches them
                // through nodes that upstream sections end at. A missing origin adds an error but
                // still lets the section in; a missing destination skips it.
                csiCollettoreScarico collettor = ((csiCollettoreScarico)component.getObject((int)csiTipo.collettoreScarico, i));
                collettore = collettor.getLinkName();
                if (!checkRecapito(collettor.Origine))
                    component.addError("L'origine del collettore." + collettor.Nome + " '" + collettor.Origine + "' non esiste", collettor.csiType(), collettor.ID);
                if (!checkRecapito(collettor.Recapito))
                {
                    component.addError("Il recapito del collettore." + collettor.Nome + " '" + collettor.Recapito + "' non esiste", collettor.csiType(), collettor.ID);
                }
                else
                {
                    impScar.AddTrattoQ(collettore, collettor.Origine, collettor.Recapito, 0, 0);
                    n1++;
                }
                i++;
            }
            if (n1 > 0)
                component.addMessage("Inseriti n." + n1 + " collettori");

            // calcolo delle sup ext

            n1 = 0;
            SupTot = 0;
            QTot = 0;
            // Unlike the other elements, a missing destination here is only a warning and does not
            // block the run. Phi also scales the reduced area. For example, 2000 with C 0.8, Cr 1
            // and Phi 0.5 gives 0.08, reported as 800 mq; with hp 180 the flow is 0.004, reported
            // as 4 l/s.
            n=component.getDataCount((int)csiTipo.areaEsterna);
            i=1;
            while (i<=n)
            {
                csiAreaEsterna esterna = ((csiAreaEsterna)component.getObject((int)csiTipo.areaEsterna, i));
                collettore = esterna.getLinkName();
                if (!checkRecapito(esterna.Recapito))
                    component.addWarning("WRN: Il recapito dell'area " + esterna.Nome + " '" + esterna.Recapito + "' non esiste", esterna.csiType(), esterna.ID);
                else
                {
                    sup = esterna.getSuperficie() / 10000 * C * Cr * esterna.Phi;
                    if (sup == 0)
                        component.addError("La superficie dell'area " + esterna.Nome + " è nulla", esterna.csiType(), esterna.ID);
                    else
                    {
                        Q = calcQ(sup);
                        if (Q == 0)
                            component.addError("La portata dell'area " + esterna.Nome + " è nulla", esterna.csiType(), esterna.ID);
                        else
                        {
                            // External areas end at the bare destination name, with no "_m"
                            // suffix.
                            impScar.AddTrattoQ(collettore, collettore + "_m", esterna.Recapito, Q, sup);
                            n1++;
                            SupTot += sup;
                            QTot += Q;
                        }
                    }
                }
                i++;
            }
            if (n1 > 0)
                component.addMessage("Inserite n." + n1 + " aree esterne con Sup.ridotta=" + (SupTot*10000).ToString("0.##") + "mq e Q="+(QTot*1000).ToString("0.##")+ "l/s");
            // check modelli
            for (int j = 1; j <=tipi.Length; j++)
            {
                for (int k = 1; k <= component.getDataCount(tipi[j - 1]); k++)
                {
                    csiObject obj = component.getObject(tipi[j - 1], k);
                    obj.ExecuteAction(this, (int)csiObject.action.SET_RESULT_CHECK, 0, 0, "");
                    csiCheck chk = obj.getCheck(csiObject.checkMode.verify);
                    if (!Equals(chk, null))
                        if (!chk.bResult)
                            component.addWarning(obj.objectName() + "." + obj.getName() + ": " + chk.status, obj.csiType(), obj.ID);
                }
            }
            // calcolo della rete dalla quale si ricava la Q in uscita dal collettore
            if ( component.getCountMessages(csiObjectMsgLink.Tipo.error)>0)
            {
                // The network calculation is skipped when any error was recorded during model
                // building. Progress is set to complete, and verifica records that the calculation
                // was impossible.
                component.executeProcess = 100;
                verifica = "Impossibile effettuare il calcolo";
                component.addMessage(verifica);
                return (component.messages);
            }
            component.executeProcess = 30;
            component.executeProcessLabel = "Calcolo rete";
            component.addMessage("## Verifica dell'impianto");
            // The network is written to temporary files before and after Calculate, with the
            // "_netIn.dat" and "_netOut.dat" suffixes, so both the input and the result can be
            // inspected.
            impScar.report(component.getTempPath()  + component.getActiveFileName(2) + "_netIn.dat", 0);
            // If the network run throws, collector flows and volumes are reset, the exception
            // message becomes an error, and the method returns without updating verifica.
            try
            {
                impScar.Calculate();
            }
            catch (Exception e)
            {
                // reinizzializza le portate dell'impianto
                initRisultati();
                component.addError("Impossibile calcolare: " + e.Message);
                return (component.messages);
            }
            impScar.report(component.getTempPath()  + component.getActiveFileName(2) + "_netOut.dat", 0);
            component.executeProcess = 60;
            component.executeProcessLabel = "Calcolo portate";
            // Flows are read back by the same section names used when building, and stored on
            // downpipes, channels and collectors. A zero flow adds an error, but processing
            // continues. Collector flows are reported multiplied by 1000 as l/s.
            for (int j = 1; j <= component.getDataCount((int)csiTipo.pluviale); j++)
            {
                csiPluviale pluv = (csiPluviale)component.getObject((int)csiTipo.pluviale, j);
                collettore = pluv.getLinkName();
                pluv.Qo = impScar.getQTratto(collettore);
                if (pluv.Qo == 0)
                    component.addError("ERR: Pluviale '" + collettore + "' con portata nulla");
                else
                    component.addMessage("Pluviale '" + collettore + "' ->portata " + pluv.Qo.ToString("0.##"));
            }
            for (int j = 1; j <= component.getDataCount((int)csiTipo.canalePluviale); j++)
            {
                csiCanalePluviale cpluv = (csiCanalePluviale)component.getObject((int)csiTipo.canalePluviale, j);
                collettore = cpluv.getLinkName();
                cpluv.Qo = impScar.getQTratto(collettore);
                if (cpluv.Qo == 0)
                    component.addError("ERR: Canale '" + collettore + "' sul piano '"+cpluv.Piano+"' con portata nulla");
                else
                    component.addMessage("Canale '" + collettore + "' sul piano '" + cpluv.Piano + "' ->portata " + cpluv.Qo.ToString("0.##"));
            }
            for (int j = 1; j <= component.getDataCount((int)csiTipo.collettoreScarico); j++)
            {
                csiCollettoreScarico coll = (csiCollettoreScarico)component.getObject((int)csiTipo.collettoreScarico, j);
                collettore = coll.getLinkName();
                coll.Qo = impScar.getQTratto(collettore);
                if (coll.Qo == 0)
                    component.addError("ERR: Collettore '" + collettore + "' con portata nulla");
                else
                    component.addMessage("Collettore '" + collettore + "' ->portata " + (coll.Qo * 1000).ToString("0.##")+"l/s");
            }
            // A manhole's Qe sums the flows of the downpipes and collectors whose Recapito equals
            // its link name; channels and outlets are not counted. Qinc adds the external areas
            // that end there, using the same formula as their sections.
            for (int j = 1; j <= component.getDataCount((int)csiTipo.pozzettoFogna); j++)
            {
                csiPozzettoFogna poz = (csiPozzettoFogna)component.getObject((int)csiTipo.pozzettoFogna, j);
                poz.Qe = 0;
                for (int k = 1; k <= component.getDataCount((int)csiTipo.pluviale); k++)
                {
                    csiPluviale pluv = (csiPluviale)component.getObject((int)csiTipo.pluviale, k);
                    if (pluv.Recapito.Equals(poz.getLinkName()))
                        poz.Qe += pluv.Qo;
                }
                for (int k = 1; k <= component.getDataCount((int)csiTipo.collettoreScarico); k++)
                {
                    csiCollettoreScarico coll = (csiCollettoreScarico)component.getObject((int)csiTipo.collettoreScarico, k);
                    if (coll.Recapito.Equals(poz.getLinkName()))
                        poz.Qe += coll.Qo;
                }
                // aggiunta portate aree esterne
                poz.Qinc = 0;
                for ( int k=1;k<=component.getDataCount((int)csiTipo.areaEsterna);k++)
                {
                    csiAreaEsterna esterna = (csiAreaEsterna)component.getObject((int)csiTipo.areaEsterna, k);
                    if (esterna.Recapito.Equals(poz.getLinkName()))
                        poz.Qinc += (esterna.getSuperficie()/10000)*(hp/3600)* C * Cr* esterna.Phi;
                }
            }
            // controllo e calcolo delle altre parti dell'impianto
            for (int j = 1; j <= component.getDataCount((int)csiTipo.vascaAccumulo); j++)
            {
                // A tank's inlet is the collector whose Recapito equals the tank's link name. Its
                // network flow becomes Qe, and the volume is Vu = (Qe − Qu) × tp × 3600 / 1000.
                // For example, a difference of 20 with tp 0.25 gives 20 × 900 / 1000 = 18.
                csiVascaAccumulo vasca = (csiVascaAccumulo)component.getObject((int)csiTipo.vascaAccumulo, j);
                // verifica l'ingresso nella vasca
                csiCollettoreScarico coll = (csiCollettoreScarico)component.getObject((int)csiTipo.collettoreScarico, "Recapito", vasca.getLinkName());
                if (coll!=null)
                {
                    double Qe = impScar.getQTratto(coll.getLinkName());
                    vasca.setVar("Qe", Qe);
                    vasca.setVar("Vu", (vasca.Qe - vasca.Qu) * tp * 3600/1000);
                    if (PrimaPioggia)
                    {
                        // The first-flush volume covers 15 minutes of inlet flow; Qe 10 gives 10 ×
                        // 900 / 1000 = 9. It is stored on this system, not on the tank, so with
                        // several tanks the last one processed sets Vpp.
                        double Vpp = Qe * 15 * 60/1000; // prima pioggia di 15 min ipotetica
                        setVar("Vpp", Vpp);
                    }
                    else
                        setVar("Vpp", 0);

                }
                else
                    component.addError("La vasca '" + vasca.Nome + "' non ha un ingresso valido");
                // The outlet is the collector whose Origine is the tank. When invariance is
                // enabled, the tank computes Qu and the outlet flow is replaced by it after the
                // network run. A tank with no outlet only adds a warning.
                coll = (csiCollettoreScarico)component.getObject((int)csiTipo.collettoreScarico, "Origine", vasca.getLinkName());
                if (coll!= null)
                {
                    // calcola la vasca di accumulo se l'invarianza è prevista
                    if (Invarianza)
                    {
                        vasca.calc(this, "Qu", vasca.Qu);
                        coll.Qo = vasca.Qu; // adatta la portata uscente al calcolo della vasca
                    }
                }
                else
                    component.addWarning("La vasca '" + vasca.Nome + "' non ha una uscita valida");
            }

            // verifiche idrauliche
            component.executeProcess = 80;
            component.executeProcessLabel = "Verifica idraulica elementi";
            component.addMessage("## Verifica idraulica degli elementi");
            double riemp;
            // The collector coefficient is synchronised again from the stored text before
            // verification. If parsing fails, the current static value is kept.
            if (Double.TryParse(GradoRiempCollettori, NumberStyles.Float, CultureInfo.InvariantCulture, out riemp))
                csiCollettoreScarico.coeffRiemp = riemp; // setta il grado di riempimento dei collettori
            // Runs automatic verification on channels, downpipes and collectors, which uses the
            // flows set above. Failures are logged as warnings even though their text starts with
            // "ERR:".
            for (int j = 1; j <= tipiCalcolo.Length; j++)
            {
                for (int k = 1; k <= component.getDataCount(tipiCalcolo[j - 1]); k++)
                {
                    csiProduct prod = (csiProduct)component.getObject(tipiCalcolo[j - 1], k);
                    prod.ExecuteAction(this, (int)csiProduct.action.SET_RESULT_VERIFY_AUTO, 0, 0, "");
                    csiVerifica verif = prod.getVerifica(0);
                    if (!Equals(verif, null))
                        if (!verif.bResult)
                            component.addWarning("ERR: " + prod.objectName() + "." + prod.Nome + ": " + verif.status, prod.csiType(), prod.ID);
                }
            }

           // The totals are reset first, so they stay 0 unless a final destination is found and
           // has a summary. Recapito is written only on success and otherwise keeps its earlier
           // value.
           setVar("SupTot", 0);
            setVar("QTot", 0);
            string recapitoFinale = impScar.findRecapito();
            if (!recapitoFinale.Equals(""))
            {
                double[] valori = impScar.getRiepilogoPicchetto(recapitoFinale);
                if (valori != null)
                {
                    setVar("Recapito", recapitoFinale);
                    setVar("SupTot", valori[0]);
                    setVar("QTot", valori[1]);
                }
            }

            component.executeProcess = 100;
            component.executeProcessLabel = "";
            if (component.getDataCount((int)csiTipo.collettoreScarico)==0)
                component.addWarning("Non sono presenti collettori nella rete di smaltimento");
            // Errors take precedence over warnings in verifica. With 2 warnings and 1 error the
            // text is "1 errori riscontrati", and "Verifica OK" appears only when there are none
            // of either.
            if (component.getCountMessages(csiObjectMsgLink.Tipo.warning) > 0)
                verifica = component.getCountMessages(csiObjectMsgLink.Tipo.warning).ToString() + " avvertenze riscontrate";
            if (component.getCountMessages(csiObjectMsgLink.Tipo.error) > 0)
                verifica = component.getCountMessages(csiObjectMsgLink.Tipo.error).ToString() + " errori riscontrati";
            else if (component.getCountMessages(csiObjectMsgLink.Tipo.warning) == 0)
            {
                verifica = "Verifica OK";
                component.addMessage("Verifica eseguita con successo");
            }
            return (component.messages);
        }

        #region proprietà calcolo
        [Description("Normativa")]
        [Category("A) Generale")]
        public string Normativa
        {
            get
            {
                return setVarS("Normativa", "UNI EN 12056-2");
            }
        }

        /// <summary>
        /// Rain intensity used by calcQ for every flow and by the downpipe sizing command. The
        /// editor button can fill it through calc from the rainfall law.
        /// </summary>
        [Editor(typeof(edsCalcObjectEditor), typeof(UITypeEditor))]
        [DisplayName("Intensità di pioggia")]
        [Description("Intensità di pioggia di progetto mm/h/mq\r\nUtilizzare il pulsante per calcolo automatico da legge di pioggia")]
        [Category("A) Generale")]
        [Position(0, 1)]
        public double hp
        {
            get
            {
                return getVarD("hp");
            }
            set
            {
                setVar("hp", value);
            }
        }
        /// <summary>
        /// Rain duration in hours. init sets 0.25 when it is 0, calc passes it to the rainfall law,
        /// and calculate uses it to size tank volumes.
        /// </summary>
        [SdMAttribute(uSdM.ore, uSdM.ore)]
        [DisplayName("Durata della pioggia")]
        [Description("Durata della pioggia di progetto")]
        [Category("A) Generale")]
        [Position(0, 1)]
        public double tp
        {
            get
            {
                return getVarD("tp");
            }
            set
            {
                setVar("tp", value);
            }
        }

        [DisplayName("Riempimento pluviali")]
        [Description("Grado di riempimento pluviali")]
        [Category("A) Generale")]
        [TypeConverter(typeof(objStringConverter))]
        public string GradoRiempPluviali
        {
            get
            {
                return getVarS("GradoRiempPluviali");
            }
            set
            {
                setVar("GradoRiempPluviali", value);
                csiPluviale.coeffRiemp = Convert.ToDouble(value, CultureInfo.InvariantCulture);
            }
        }
        /// <summary>
        /// Same pattern for collectors: the value is stored and then pushed to the shared static
        /// coefficient. calculate re-parses it before verification.
        /// </summary>
        [DisplayName("Riempimento collettori")]
        [Description("Grado di riempimento collettori")]
        [Category("A) Generale")]
        [TypeConverter(typeof(objStringConverter))]
        public string GradoRiempCollettori
        {
            get
            {
                return getVarS("GradoRiempCollettori");
            }
            set
            {
                setVar("GradoRiempCollettori", value);
                csiCollettoreScarico.coeffRiemp = Convert.ToDouble(value, CultureInfo.InvariantCulture);
            }
        }
        /// <summary>
        /// The setter does no range check; calculate reports an error for a value of 0.
        /// </summary>
        [DisplayName("Coeff. scorrimento")]
        [Description("Coeff. di scorrimento")]
        [Category("A) Generale")]
        public double C
        {
            get
            {
                return getVarD("C");
            }
            set
            {
                setVar("C", value);
            }
        }
        /// <summary>
        /// Values outside 1–3 are silently ignored and the previous value stays. For example,
        /// setting 4 leaves Cr unchanged.
        /// </summary>
        [DisplayName("Coeff. rischio")]
        [Description("Coeff. di rischio (1-3)")]
        [Category("A) Generale")]
        public double Cr
        {
            get
            {
                return getVarD("Cr");
            }
            set
            {
                if (value >= 1 && value <= 3)
                    setVar("Cr", value);
            }
        }

        /// <summary>
        /// Besides storing the value, the setter updates the static inlet height that every
        /// downpipe shares, as init does.
        /// </summary>
        [SdMAttribute(uSdM.mm, uSdM.mm)]
        [DisplayName("Altezza acqua nelle pluviali")]
        [Description("Altezza d'acqua per la verifica d'imbocco delle pluviali")]
        [Category("A) Generale")]
        public double Wimbocco
        {
            get
            {
                return getVarD("Wimbocco");
            }
            set
            {
                setVar("Wimbocco", value);
                csiPluviale.W = value;
            }
        }
        [DisplayName("Effetto del vento")]
        [Description("Effetto vento sulla pioggia")]
        [Category("A) Generale")]
        [TypeConverter(typeof(selneNor.edsBooleanConverter))]
        public bool EffettoVento
        {
            // Stored text "0" or empty is treated as false before getVarB is called.
            get
            {
                string var = getVarS("EffettoVento");
                if (var.Equals("0") || var.Equals(""))
                    return false;
                else
                    return getVarB("EffettoVento");
            }
            set
            {
                setVar("EffettoVento", value);
            }
        }

        #endregion

        [SdMAttribute(uSdM.mq, uSdM.mq)]
        [DisplayName("Superficie territoriale")]
        [Description("Superficie territoriale")]
        [Category(catSuperfici)]
        [Position(0, 1)]
        [TypeConverter(typeof(selneNorDoubleConverter))]
        public double SupTer
        {
            // Depends on territorio having been set by init, check or calculate. The area is
            // divided by 10000 and stored through setVarD on each read, and Qmax builds on it.
            get
            {
                double var = territorio.getSuperficie() / 10000;
                return setVarD("SupTer", var);
            }
        }


        [DisplayName("Superficie massetti")]
        [Description("Superficie massetti")]
        [Category(catSuperfici)]
        [Position(0, 1)]
        [TypeConverter(typeof(selneNorDoubleConverter))]
        public double SupMassetti
        {
            // The sum of raw slab areas divided by 10000, without C, Cr or Phi. It is recomputed
            // and stored on every read.
            get
            {
                double var = 0;
                int n = component.getDataCount((int)csiTipo.massettoPendenza);
                for (int i = 1; i <= n; i++)
                {
                    csiMassettoPendenza mass = ((csiMassettoPendenza)component.getObject((int)csiTipo.massettoPendenza, i));
                    var += mass.getSuperficie() / 10000;
                }
                return setVarD("SupMassetti", var);
            }
        }

        [DisplayName("Superficie falde")]
        [Description("Superfici falde")]
        [Category(catSuperfici)]
        [Position(0, 1)]
        [TypeConverter(typeof(selneNorDoubleConverter))]
        public double SupFalde
        {
            get
            {
                double var = 0;
                int n = component.getDataCount((int)csiTipo.faldaTetto);
                for (int i = 1; i <= n; i++)
                {
                    csiFaldaTetto falda = ((csiFaldaTetto)component.getObject((int)csiTipo.faldaTetto, i));
                    var += falda.getSuperficie() / 10000;
                }
                return setVarD("SupFalde", var);
            }
        }


        [DisplayName("Superficie vani")]
        [Description("Superficie vani (balconi,terrazzi)")]
        [Category(catSuperfici)]
        [Position(0, 1)]
        [TypeConverter(typeof(selneNorDoubleConverter))]
        public double SupVani
        {
            // Unlike the other area totals, room areas are summed without the /10000 division and
            // without Phi.
            get
            {
                double var = 0;
                int n = component.getDataCount((int)csiTipo.vano);
                for (int i = 1; i <= n; i++)
                {
                    csiVano vano = ((csiVano)component.getObject((int)csiTipo.vano, i));
                    var += vano.getSuperficie();
                }
                return setVarD("SupVani", var);
            }
        }

        [DisplayName("Superficie aree")]
        [Description("Superficie aree")]
        [Category("B) Superfici")]
        [Position(0, 1)]
        [TypeConverter(typeof(selneNorDoubleConverter))]
        public double SupAree
        {
            get
            {
                double var = 0;
                int n = component.getDataCount((int)csiTipo.areaEsterna);
                for (int i = 1; i <= n; i++)
                {
                    csiAreaEsterna area = ((csiAreaEsterna)component.getObject((int)csiTipo.areaEsterna, i));
                    var += area.getSuperficie() / 10000;
                }
                return setVarD("SupAree", var);
            }
        }
        [SdMAttribute(uSdM.m, uSdM.m)]
        [DisplayName("Lunghezza canali")]
        [Description("Lunghezza totale dei canali pluviali")]
        [Category(catElementi)]
        [Position(0, 1)]
        [TypeConverter(typeof(selneNorDoubleConverter))]
        public double LungCanali
        {
            // Channel lengths come from getLunghezza, while collectors use their Lunghezza
            // property.
            get
            {
                double var = 0;
                int n = component.getDataCount((int)csiTipo.canalePluviale);
                for (int i = 1; i <= n; i++)
                {
                    csiCanalePluviale canale = ((csiCanalePluviale)component.getObject((int)csiTipo.canalePluviale, i));
                    var += canale.getLunghezza();
                }
                return setVarD("LungCanali", var);
            }
        }
        [SdMAttribute(uSdM.m, uSdM.m)]
        [DisplayName("Lunghezza collettori")]
        [Description("Lunghezza totale dei collettori di scarico")]
        [Category(catElementi)]
        [Position(0, 1)]
        [TypeConverter(typeof(selneNorDoubleConverter))]
        public double LungCollettori
        {
            get
            {
                double var = 0;
                int n = component.getDataCount((int)csiTipo.collettoreScarico);
                for (int i = 1; i <= n; i++)
                {
                    csiCollettoreScarico coll = ((csiCollettoreScarico)component.getObject((int)csiTipo.collettoreScarico, i));
                    var += coll.Lunghezza;
                }
                return setVarD("LungCollettori", var);
            }
        }

        [Description("Pluviali")]
        [Category(catElementi)]
        [Position(0, 1)]
        public int Pluviali
        {
            get
            {
                // Counts are stored through setVarI on every read, so the stored variable follows
                // the current number of elements.
                int var = component.getDataCount((int)csiTipo.pluviale);
                return setVarI("Pluviali", var);
            }
        }
        [Description("Scarichi")]
        [Category(catElementi)]
        [Position(0, 1)]
        public int Scarichi
        {
            get
            {
                int var = component.getDataCount((int)csiTipo.scaricoPluviale);
                return setVarI("Scarichi", var);
            }
        }
        [Description("Pozzetti di scarico")]
        [Category(catElementi)]
        [Position(0, 1)]
        public int Pozzetti
        {
            get
            {
                int var = component.getDataCount((int)csiTipo.pozzettoFogna);
                return setVarI("Pozzetti", var);
            }
        }
        #region Invarianza

        [DisplayName("Invarianza idraulica prevista")]
        [Description("L'impianto prevede la verifica dell'invarianza idraulica")]
        [Category(catInvarianza)]
        [TypeConverter(typeof(selneNor.edsBooleanConverter))]
        public bool Invarianza
        {
            get
            {
                // When true, calculate lets each tank compute its outflow and overrides the outlet
                // collector flow with it.
                return getVarB("Invarianza");
            }
            set
            {
                setVar("Invarianza", value);
            }
        }

        [SdMAttribute(uSdM.litri_sec_ha, uSdM.litri_sec_ha)]
        [DisplayName("Qamm recapito")]
        [Description("Portata massima specifica ammissibile nel recapito finale")]
        [Category(catInvarianza)]
        public double Qrecapito
        {
            get
            {
                return getVarD("Qrecapito");
            }
            set
            {
                setVar("Qrecapito", value);
            }
        }

        [Description("Recapito finale")]
        [Category(catInvarianza)]
        public string Recapito
        {
            get
            {
                // Read-only here; calculate writes it when the network reports a final
                // destination.
                return getVarS("Recapito");
            }
        }

        [SdMAttribute(uSdM.mq, uSdM.mq)]
        [DisplayName("Superficie totale")]
        [Description("Superficie totale scolante nel recapito finale")]
        [Category(catInvarianza)]
        [TypeConverter(typeof(selneNorDoubleConverter))]
        public double SupTot
        {
            get
            {
                // Read-only; written by calculate from the first value of the network summary, and
                // 0 when no summary is found.
                return getVarD("SupTot");
            }
        }

        [SdMAttribute(uSdM.litri_sec, uSdM.litri_sec)]
        [DisplayName("Portata totale")]
        [Description("Portata massima nel recapito finale")]
        [Category(catInvarianza)]
        [TypeConverter(typeof(selneNorDoubleConverter))]
        public double QTot
        {
            get
            {
                // Read-only; written by calculate from the second value of the network summary.
                return getVarD("QTot");
            }
        }

        [SdMAttribute(uSdM.litri_sec, uSdM.litri_sec)]
        [DisplayName("Portata massima")]
        [Description("Portata massima ammissibile nel recapito finale")]
        [Category(catInvarianza)]
        [TypeConverter(typeof(selneNorDoubleConverter))]
        public double Qmax
        {
            get
            {
                // Multiplies the specific allowed flow by SupTer, which is already divided by
                // 10000, and divides again by 10000. For example, 20 with a territory of 50000
                // gives 20 × 5 / 10000 = 0.01.
                return setVarD("Qmax", Qrecapito * SupTer / (10000));
            }
        }

        [DisplayName("Vasca di prima pioggia presente")]
        [Description("L'impianto prevede una vasca con funzioni di prima pioggia")]
        [Category(catPrimaPioggia)]
        [TypeConverter(typeof(selneNor.edsBooleanConverter))]
        public bool PrimaPioggia
        {
            get
            {
                // When true, calculate stores a 15-minute first-flush volume in Vpp; otherwise it
                // stores 0.
                return getVarB("PrimaPioggia");
            }
            set
            {
                setVar("PrimaPioggia", value);
            }
        }
        [SdMAttribute(uSdM.mc,uSdM.mc)]
        [DisplayName("Volume di prima pioggia")]
        [Description("Volume necessario per la funzione di prima pioggia")]
        [Category(catPrimaPioggia)]
        [TypeConverter(typeof(selneNorDoubleConverter))]
        public double Vpp
        {
            get
            {
                // Read-only; calculate sets it while processing tanks.
                return getVarD("Vpp");
            }
        }

        #endregion

        /// <summary>
        /// Verifica elementi
        /// </summary>
        [Description("Verifica elementi")]
        [Category("C) Calcolo")]
        [Position(0, 1)]
        public string verifica
        {
            get
            {
                // Stored "0" or empty shows as "non disponibile". calculate and a failed model
                // build write the outcome text here.
                string var = getVarS("verifica");
                if (var.Equals("0") || var.Equals(""))
                    return "non disponibile";
                else
                    return var;
            }
            set
            {
                setVar("verifica", value);
            }
        }

        /// <summary>
        /// Property che ritorna 1 se nell'impianto è presente la rete dei canali
        /// </summary>
        [Browsable(false)]
        public int IsCanali
        {
            get
            {
                // Any positive channel count becomes 1. The result is also stored through setVar
                // on every read.
                int var = component.getDataCount((int)csiTipo.canalePluviale);
                if (var > 0)
                    var = 1;
                setVar("IsCanali", var);
                return var;
            }
        }
        /// <summary>
        /// Esecuzione del comando di updateView, è la clausola con la quale il programma compila le istruzioni al variare di un parametro
        /// </summary>
        public override bool ExecuteAction(object sender, int action, int param1, int param2, string param3)
        {
            // The action code is mapped to a command key through getCommands. For "Calcolo
            // pluviali", sizing object 1 is filled with r = hp/3600, the cover area and the fill
            // text, and Diametro defaults to 100 when it is 0, before the edit view opens. true is
            // returned even when the object is missing.
            string sCmd = component.getCommandKey(this.getCommands(), action);

            if (sCmd.Equals("Calcolo pluviali"))
            {
                csiObject pluv = component.getObject((int)csiTipo.dimensionamentoPluviali, 1);
                if (!Equals(pluv, null))
                {
                    pluv.setVar("r", hp / 3600);
                    pluv.setVar("Superficie", copertura.Superficie);
                    pluv.setVar("Riempimento", GradoRiempPluviali);
                    if (pluv.getVarD("Diametro") == 0)
                        pluv.setVar("Diametro", 100);
                    csiActionCommand.ShowDataEdit(component, this, (int)csiTipo.dimensionamentoPluviali);
                }
                return (true);
            }
            else
                return base.ExecuteAction(sender, action, param1, param2, param3);
        }

        /// <summary>
        /// Only "hp" is computed here: the first rainfall law gives an intensity for duration tp,
        /// rounded to a whole number with Math.Round, so 72.5 gives 72. Without a law, or with tp ≤
        /// 0, and for any other variable, the value passed in is returned unchanged.
        /// </summary>
        public override double calc(object sender,  string varname, double value)
        {
            if (varname.Equals("hp"))
            {
                
                csiLeggePioggia legge = (csiLeggePioggia)component.getObject((int)csiTipo.leggePioggia, 1);
                if (legge != null && tp>0)
                {
                    double valueLocal = Math.Round( legge.getIp(tp),0);
                    return valueLocal;
                }
                else
                    return value;

            }
            else
                return value;
        }

    }
}
