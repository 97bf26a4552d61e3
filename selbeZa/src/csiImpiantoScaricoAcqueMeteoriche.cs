/*
 * Models a rainwater drainage installation. The calculate method turns the component's massetti,
 * falde, canali, scarichi, pluviali, collettori and aree esterne into flow segments of an ImpScar
 * network, solves the network, and writes the resulting flows back onto the elements, pozzetti and
 * vasche. Each collecting surface gets its flow from calcQ, which is the intensity hp divided by
 * 3600 times a surface scaled by the C and Cr coefficients. Each segment links an element's own
 * node to the node named after its Recapito. The check method, and the first half of calculate,
 * run each listed element's system check and collect warnings and errors on the component; any
 * error stops calculate before the network is solved. Settings are stored as named variables
 * through getVar and setVar, the fill grades and inlet height are copied into static fields of
 * csiPluviale and csiCollettoreScarico, and three Word-template reports are printed.
 */
using System;
using System.Collections.Generic;
using System.Drawing.Design;
using System.Globalization;
using System.ComponentModel;

namespace selbeZa
{
    /// <summary>
    /// Holds one installation on a csiComponent. The component owns the element objects, the
    /// message list and the progress fields that these methods read and write, so calculation
    /// results end up on those objects and in this object's variables.
    /// </summary>
    public class csiImpiantoScaricoAcqueMeteoriche : csiImpianto
    {
        /// <summary>
        /// Choices that objStringConverter offers for GradoRiempPluviali. They stay strings and are
        /// parsed with the invariant culture in init, in calculate and in the property setters.
        /// </summary>
        public static string[] _ListofRiempPluviali = { "0.2", "0.33"};
        /// <summary>
        /// Choices for GradoRiempCollettori. The 0.70 entry matches the hard default that init
        /// assigns to csiCollettoreScarico.coeffRiemp.
        /// </summary>
        public static string[] _ListofRiempCollettori = { "0.50", "0.70" };
        public static string strDurata = "0.25";
        /// <summary>
        /// Category labels for the property grid. A PropertyGrid sorts categories alphabetically,
        /// so the letter prefix decides where each group appears among the "A) Generale", "C)
        /// Calcolo" and "E) Elementi" groups used below.
        /// </summary>
        const string catSuperfici = "B) Superfici servite";
        const string catCalcolo = "C) Calcolo";
        const string catInvarianza = "I) Invarianza idraulica";
        const string catPrimaPioggia = "P) Prima pioggia";

        /// <summary>
        /// Passes index 0 to the base. Unlike the other two constructors it does not run init, so
        /// defaults such as Wimbocco 100 and tp 0.25 are not applied, and the static coefficients
        /// are not copied, when this one is used.
        /// </summary>
        public csiImpiantoScaricoAcqueMeteoriche(csiComponent component) : base(component, 0)
        {
        }

        /// <summary>
        /// Runs init after the base constructor, so that the static coefficients of csiPluviale and
        /// csiCollettoreScarico reflect this installation's stored settings as soon as it exists.
        /// </summary>
        public csiImpiantoScaricoAcqueMeteoriche(csiComponent component, int index) : base(component, index)
        {
            init();
        }

        public csiImpiantoScaricoAcqueMeteoriche(csiComponent component, int index, bool bInit) : base(component, index)
        {
            init();
        }
        public override void init()
        {
            // The base init runs first, so the variables read below (Wimbocco, the two grade
            // strings and tp) already hold whatever the base loaded or set.
            base.init();
            // A stored inlet height of 0 counts as unset and becomes 100, which is millimetres per
            // the Wimbocco attribute. The setter copies that value to csiPluviale.W, and the next
            // line does the same for a nonzero stored value, which never goes through the setter.
            if(Wimbocco == 0) Wimbocco = 100;
            csiPluviale.W = Wimbocco;
            // Hard defaults for the static fill coefficients, kept when the stored grade strings
            // don't parse. For example, GradoRiempPluviali "0.2" replaces 0.33 with 0.2, while an
            // unparsable value leaves 0.33.
            csiPluviale.coeffRiemp = 0.33;
            csiCollettoreScarico.coeffRiemp = 0.70;
            // Automatic length and slope are switched off on csiEMTrasporto. The flags are reached
            // through the type name, so they are shared by every object that reads them, not only
            // this installation.
            csiEMTrasporto.bLengthAutom = false;
            csiEMTrasporto.bPendAutom = false;
            double tmp;
            // The invariant culture keeps "." as the decimal separator on any machine locale,
            // which matches the option strings such as "0.33". A comma-based locale would
            // otherwise misread them.
            if (double.TryParse(GradoRiempPluviali, NumberStyles.Float, CultureInfo.InvariantCulture, out tmp))
                csiPluviale.coeffRiemp = tmp;
            if (double.TryParse(GradoRiempCollettori, NumberStyles.Float, CultureInfo.InvariantCulture, out tmp))
                csiCollettoreScarico.coeffRiemp = tmp;
            // Rain duration defaults to 0.25, in hours per the tp attribute, when it is stored as
            // 0. calculate multiplies tp by 3600, so this default gives 900 seconds for the vasca
            // and prima-pioggia volumes.
            if (tp == 0) tp = 0.25;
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
            return csiObjectType.oImpiantoMeteorico;
        }
        public override int getIcon(int mode)
        {
            return 441;
        }
        /// <summary>
        /// The wizard works with a csiWizardDataImpianto built from the component. setWizardData
        /// casts its argument back to that type, so it throws InvalidCastException for any other
        /// object.
        /// </summary>
        public override object getWizardData()
        {
            return new csiWizardDataImpianto(component);
        }
        public override void setWizardData(object data)
        {
            csiWizardDataImpianto o = (csiWizardDataImpianto)data;

            // Wizard mode 0 selects "Schema" and every other value selects "Modello". The Modalita
            // string decides whether pluviali are added here, whether the "Disegna schema" command
            // is offered, and whether calculate recomputes lengths.
            if (o.mode == 0) setVar("Modalita", "Schema"); else setVar("Modalita", "Modello");
            csiPiano piano = null;

            // The existing piani and schema elements are cleared before rebuilding, so rerunning
            // the wizard replaces them instead of adding duplicates.
            component.clearData(csiObjectType.oPiano);

            component.clearData(csiObjectType.oPluvialeSchema);
            component.clearData(csiObjectType.oMassetto);
            component.clearData(csiObjectType.oFaldaTetto);
            component.clearData(csiObjectType.oPozzettoFogna);
            for (int i = 1; i <= o.NumPiani; i++)
            {
                // The first floor is named "PianoTerra" and the later ones are numbered from 1.
                // For example, NumPiani 3 gives PianoTerra, Piano1 and Piano2; only PianoTerra is
                // also marked bEsterno.
                string nome = "Piano" + (i - 1).ToString(); if (i == 1) nome = "PianoTerra";
                piano = csiPiano.add(component, nome);
                piano.bInterno = true;
                if (i == 1) piano.bEsterno = true;
            }
            // A roof floor "PianoCopertura" is added only when at least one floor was created.
            // With NumPiani 0 no floors exist at all.
            if (o.NumPiani > 0) { piano = csiPiano.add(component, "PianoCopertura"); piano.bCopertura = true; }
            // Only schema mode populates elements: NumPluviali empty-named pluviali plus the
            // pozzetti that csiPozzettoFogna.addsToSchema adds. Modello mode leaves the element
            // lists empty after the clears above.
            if (Modalita.Equals("Schema"))
            {
                for (int i = 1; i <= o.NumPluviali; i++)
                    csiPluviale.addToSchema(component, "");
                csiPozzettoFogna.addsToSchema(component);
            }
        }

        /// <summary>
        /// Extends the base list of hidden properties. When Invarianza is off, all six invarianza
        /// fields are hidden. When PrimaPioggia is off, only Vpp is hidden. Both sets are added
        /// when both flags are off.
        /// </summary>
        public override string[] getHideProperties()
        {
            List<string> properties = new List<string>(base.getHideProperties());

            if (!Invarianza)
                properties.AddRange(new string[] { "Qrecapito", "Recapito", "SupTer", "SupTot", "QTot", "Qmax"});
            if (!PrimaPioggia)
                properties.AddRange(new string[] { "Vpp" });
            return properties.ToArray();
        }

        public override Dictionary<string, csiActionCommand> getCommands()
        {
            Dictionary<string, csiActionCommand> commands = base.getCommands();
            // A null dictionary from the base is replaced with an empty one, so the command below
            // can always be added.
            if (object.Equals(commands, null)) commands = new Dictionary<string, csiActionCommand>(); ;

            csiActionCommand c2 = new csiActionCommand(component, this);
            c2.cmd = 6;
            c2.ot_type = csiObjectType.oLeggePioggia;
            c2.title = "Legge di pioggia";
            c2.icon = 1180;
            c2.bDataEditView = true;
            c2.bCADView = true;
            c2.bDataTreeView = false;
            // Dictionary.Add throws ArgumentException if the base already supplied a command
            // titled "Legge di pioggia", so that title must stay unique across the hierarchy.
            commands.Add(c2.title, c2);

            // In model mode the "Disegna schema" command is removed. Remove does nothing when that
            // key is absent.
            if (Modalita == "Modello")
            {
                commands.Remove("Disegna schema");
            }
            return commands;
        }

        /// <summary>
        /// Action 99 is handled here by passing param3 to recalc as the name of the changed
        /// property. Every other action goes to the base implementation.
        /// </summary>
        public override bool ExecuteAction(object sender, int action, int param1, int param2, string param3)
        {
            string s = component.getCommandKey(getCommands(), action);
            if (action == 99)
            {
                recalc(param3);
                return true;
            }
            else
                return base.ExecuteAction(sender, action, param1, param2, param3);
        }
        /// <summary>
        /// Recomputes derived values after a property change; name must be non-null. When
        /// Invarianza, Qrecapito or SupTer changes, Qmax = Qrecapito × SupTer / 10000, which
        /// converts m² to hectares against the l/s/ha rate. For example, 20 l/s/ha over 5000 m²
        /// gives Qmax 10 l/s. The verifica status is then reset, because earlier results no longer
        /// match the inputs.
        /// </summary>
        public override bool recalc(string name)
        {
            bool bret = false;

            if(name.Equals("Invarianza") || name.Equals("Qrecapito") || name.Equals("SupTer"))
            {
                setVar("Qmax", Qrecapito*SupTer/10000);
                bret = true;
            }
            if (bret) setVar("verifica", "Non disponibile");
            return true;
        }

        public double getSuperficieServita()
        {
            return 0.0;
        }

        /// <summary>
        /// Turns an intensity in mm/h into a flow in l/s over sup square metres, because 1 mm on 1
        /// m² is one litre. For example, hp 180 and sup 100 give 180 / 3600 × 100 = 5 l/s. Callers
        /// pass surfaces already reduced by C, Cr and, for areas, Phi.
        /// </summary>
        public double calcQ(double sup)
        {
            return (this.hp/3600)* sup;
        }

        public double calcQo()
        {
            double q = 0;
            q = (this.hp/3600) * getSuperficieServita();

            return q;
        }
        /// <summary>
        /// Zeroes Qo and V on every collettore. calculate calls it when the network solver throws,
        /// so that values from an earlier run are not left on the collettori.
        /// </summary>
        private void initRisultati()
        {
            csiObject[] pozzi = component.getObjects(csiObjectType.oCollettoreScarico);
            if (!object.Equals(pozzi, null))
                for (int i = 1; i <= pozzi.Length; i++)
                {
                    pozzi[i - 1].setVar("Qo", 0.0);
                    pozzi[i - 1].setVar("V", 0.0);
                }
        }

        /// <summary>
        /// Checks that a "Tipo.Nome" reference names an existing element. The string must be
        /// non-null, must split on '.' into exactly two parts, must use one of the six known
        /// prefixes, and must have at least one object of that type with that Nome. For example,
        /// "PozzettoFogna.P1" passes only if a pozzetto named P1 exists. "(non assegnato)", a name
        /// containing a dot, or an unknown prefix returns false.
        /// </summary>
        public bool checkRecapito(string recapito)
        {
            if (recapito.Equals("(non assegnato)")) return false;

            string[] parts = recapito.Split('.');
            if (parts.Length != 2) return false;

            int otype = 0;
            if (parts[0].Equals("Pluviale")) otype = csiObjectType.oPluvialeSchema;
            else if (parts[0].Equals("Canale")) otype = csiObjectType.oCanalePluviale;
            else if (parts[0].Equals("PozzettoFogna")) otype = csiObjectType.oPozzettoFogna;
            else if (parts[0].Equals("Massetto")) otype = csiObjectType.oMassetto;
            else if (parts[0].Equals("Scarico")) otype = csiObjectType.oScaricoPluviale;
            else if (parts[0].Equals("VascaAccumulo")) otype = csiObjectType.oVascaAccumulo;
            if (otype == 0) return false;

            return (component.getDataCount(otype, "Nome", parts[1]) > 0);
        }

        /// <summary>
        /// Uses the same prefix mapping as checkRecapito but returns the type code without checking
        /// that the element exists. It returns 0 for "(non assegnato)", for malformed references
        /// and for unknown prefixes. calculate uses it to decide whether a target node takes the
        /// "_m" suffix.
        /// </summary>
        public int getTypeRecapito(string recapito)
        {
            if (recapito.Equals("(non assegnato)")) return 0;

            string[] parts = recapito.Split('.');
            if (parts.Length != 2) return 0;

            int otype = 0;
            if (parts[0].Equals("Pluviale")) otype = csiObjectType.oPluvialeSchema;
            else if (parts[0].Equals("Canale")) otype = csiObjectType.oCanalePluviale;
            else if (parts[0].Equals("PozzettoFogna")) otype = csiObjectType.oPozzettoFogna;
            else if (parts[0].Equals("Massetto")) otype = csiObjectType.oMassetto;
            else if (parts[0].Equals("Scarico")) otype = csiObjectType.oScaricoPluviale;
            else if (parts[0].Equals("VascaAccumulo")) otype = csiObjectType.oVascaAccumulo;
            if (otype != 0) return otype;
            return 0;
       }
        /// <summary>
        /// Only the "hp" name is computed here. It reads the first rain-law object and, when both
        /// that object and a positive tp exist, returns its intensity for duration tp rounded to a
        /// whole number. Otherwise, and for any other name, the incoming value is returned
        /// unchanged.
        /// </summary>
        public override double calc(object sender, string varname, double value)
        {
            if (varname.Equals("hp"))
            {
                csiLeggePioggia leg = (csiLeggePioggia)component.getObject(csiObjectType.oLeggePioggia, 1);

                if ((leg != null) && (tp>0))
                {
                    return Math.Round(leg.getIp(tp),0);
                }
                return value;
            }
            return value;
        }
        /// <summary>
        /// Runs a system check over seven element types without building the network. For each
        /// object it triggers ACTION_SYSTEMCHECK, reads the verify-mode check, turns each failed
        /// result into a warning linked to the object's type and ID, and then logs a count line per
        /// non-empty type. The message list is cleared first, so only this run's messages are
        /// returned.
        /// </summary>
        public override List<csiObjectMsgLink> check(int mode)
        {
            int[] types = { csiObjectType.oMassetto, csiObjectType.oFaldaTetto, csiObjectType.oCanalePluviale, csiObjectType.oPluvialeSchema, csiObjectType.oAreaEsterna, csiObjectType.oPozzettoFogna, csiObjectType.oCollettoreScarico };
            component.clearMessages();
            component.addMessage("## CHECK IMPIANTO");

            for (int i = 1; i <= types.Length; i++)
            {
                int count = component.getDataCount(types[i - 1]);
                for (int j = 1; j <= count; j++)
                {
                    csiObject obj = component.getObject(types[i - 1], j);
                    obj.ExecuteAction(this, (int)uAction.ACTION_SYSTEMCHECK, 0, 0, "");
                    csiCheck check = obj.getCheck(csiObject.checkMode.verify);
                    if (!object.Equals(check, null))
                    {
                        if (!check.bResult)
                            component.addWarning(obj.objectName() + "." + obj.getName() + ": " + check.status, obj.csiType(), obj.ID);
                    }
                }
                if (count>0)
                    component.addMessage(component.getObject(types[i-1]).objectListName() + " n." + count.ToString());
                // Progress is the share of types processed. With seven types, i = 1 gives 1 / 7 ×
                // 100 ≈ 14.29, which Convert.ToInt16 rounds to 14, and the last type gives 100.
                component.executeProcess = System.Convert.ToInt16(System.Convert.ToDouble(i) / types.Length * 100);
            }

            // Warnings and errors counted here include those from the element checks above, so any
            // failed element produces the "modify before calculating" message instead of the
            // success line.
            if(component.getCountMessages(csiObjectMsgLink.Tipo.warning)>0 ||
                component.getCountMessages(csiObjectMsgLink.Tipo.error) > 0)
                component.addWarning("Prima di effettuare il calcolo modificare gli elementi di progetto");
            else
                component.addWarning("Controllo elementi di progetto superato");

            return component.messages;
        }
        public override List<csiObjectMsgLink> calculate(int mode)
        {
            // Calcolato starts false and becomes true only at the very end. Early returns (errors
            // during setup, or a solver exception) therefore leave the installation marked as not
            // calculated, which printRelazioneCalcolo later asks about.
            Calcolato = false;

            // Types whose system check runs before solving; unlike the list in check, this one
            // also includes scarichi. The second list holds the types verified hydraulically after
            // the flows are assigned, and only those three receive ACTION_SYSTEMCHECKCALC.
            int[] echeckOrder = { csiObjectType.oMassetto, csiObjectType.oFaldaTetto, csiObjectType.oCanalePluviale, csiObjectType.oScaricoPluviale, csiObjectType.oPluvialeSchema, csiObjectType.oAreaEsterna, csiObjectType.oPozzettoFogna, csiObjectType.oCollettoreScarico };
            int[] echeckCheck = { csiObjectType.oCanalePluviale, csiObjectType.oPluvialeSchema, csiObjectType.oCollettoreScarico };

            // The network is built from named segments. Each AddTrattoQ call takes the segment
            // name, its start node, its end node, the flow entering at that segment, and the
            // surface it serves. Nodes are matched by name, so the "_m" suffixes below must agree
            // between a segment's end and the next element's start.
            ImpScar rete = new ImpScar();
            string sNomeMassetto, sNomePluviale;
            int num = 0;
            double Q;
            double S;
            double SupTotServita = 0;
            double QTotServita = 0;

            component.clearMessages();
            component.executeProcess = 0;
            component.executeProcessLabel = "Creazione modello di calcolo";
            component.addMessage("## VERIFICA IMPIANTO");
            component.addMessage("## Verifica opzioni di calcolo");
            component.addMessage("Altezza di pioggia: " + hp.ToString());
            component.addMessage("Coefficiente di scorrimento: " + C.ToString());
            component.addMessage("Coefficiente di rischio: " + Cr.ToString());
            component.addMessage("Grado di riempimento delle pluviali: " + GradoRiempPluviali);
            component.addMessage("Grado di riempimento dei collettori: " + GradoRiempCollettori);

            // Option checks only log errors and do not stop here. The error count is tested after
            // all elements are added, so these problems are reported together with any element
            // errors before the calculation is abandoned. Cr outside 1–3 can appear here even
            // though the setter refuses such values, for example a stored value of 0.
            if (C == 0) component.addError("ERR: Coeff. di scorrimento fuori limiti: " + C.ToString());
            if (Cr< 1 || Cr>3) component.addError("ERR: Coeff. di rischio fuori limiti" + Cr.ToString());
            if (hp == 0) component.addError("ERR: Valore dell'intensità di pioggia non valido");


            /* VERIFICA ELEMENTI DI RACCOLTA NELLA RETE */
            component.addMessage("## Verifica elementi dell'impianto");
            // Smas and Qmas total the massetti here and are reset and reused for the aree esterne
            // further down. num is likewise reset before each element kind so that each log line
            // counts only its own kind.
            double Smas = 0;
            double Qmas = 0;
            num = 0;

            SupTotServita = 0;
            QTotServita = 0;

            for (int id = 1; id <= component.getDataCount(csiObjectType.oMassetto); id++)
            {
                csiMassettoPendenza massetto = (csiMassettoPendenza)component.getObject(csiObjectType.oMassetto, id);

                sNomeMassetto = massetto.getLinkName();

                // A massetto with an unknown Recapito, a zero reduced surface or a zero flow is
                // reported as an error and skipped. This means a zero hp also produces one error
                // per massetto on top of the option error.
                if (!checkRecapito( massetto.Recapito))
                {
                    component.addError("Il recapito del massetto." + massetto.Nome + " '" + massetto.Recapito + "' non esiste", massetto.csiType(), massetto.ID);
                    continue;
                }
                // The surface is reduced by both coefficients before the flow is computed. For
                // example, 50 m² with C 0.9 and Cr 1 gives S 45, and with hp 180 the flow is 45 ×
                // 0.05 = 2.25 l/s; that reduced S is also passed as the served surface.
                S = massetto.getSuperficie() * C * Cr;
                if (S == 0)
                {
                    component.addError("La superficie del massetto." + massetto.Nome + " è nulla", massetto.csiType(), massetto.ID);
                    continue;
                }
                 
                Q = calcQ(S);
                if (Q == 0)
                {
                    component.addError("La portata del massetto." + massetto.Nome + " è nulla", massetto.csiType(), massetto.ID);
                    continue;
                 }
                // The massetto's segment starts at its own "_m" node and ends at its Recapito's
                // "_m" node, which is the node pluviali and other elements also use as their
                // start.
                rete.AddTrattoQ(sNomeMassetto, sNomeMassetto + "_m", massetto.Recapito + "_m", Q, S);
                num++;
                Smas += S;
                Qmas += Q;
                SupTotServita += S;
                QTotServita += Q;
           }
            // The "#.##" format prints nothing for zero and drops the leading zero, so 0.5 is
            // shown as ".5". The aree esterne line below uses "0.##" and keeps it.
            if (num > 0) component.addMessage("Inseriti n." + num.ToString() + " massetti con S=" + Smas.ToString("#.##") + " e Q=" + Qmas.ToString("#.##"));

            double Sfa = 0;
            double Qfa = 0;
            num = 0;
            SupTotServita = 0;
            QTotServita = 0;
            int ntetti = component.getDataCount(csiObjectType.oFaldaTetto);
            for (int ifa = 1; ifa <= ntetti; ifa++)
            {
                csiFaldaTetto falda = (csiFaldaTetto)component.getObject(csiObjectType.oFaldaTetto, ifa);
                // A falda can split its water between two recapiti. perc1 starts at 100 and perc2
                // at 0, and they change only when a valid second recapito is given.
                double perc1, perc2, s1, s2, q1, q2, sr1=0, sr2=0;

                sNomePluviale = falda.getLinkName();
                perc1 = 100.0;
                perc2 = 0;

                if (!checkRecapito(falda.Recapito))
                {
                    component.addError("Il recapito della falda." + falda.Nome + " '" + falda.Recapito + "' non esiste", falda.csiType(), falda.ID);
                    continue;
                }

                // The split applies only when Recapito2 is non-empty and names an existing
                // element. An invalid second recapito is ignored silently and the whole falda goes
                // to the first one.
                if (!falda.Recapito2.Equals("") && checkRecapito(falda.Recapito2))
                {
                    perc2 = falda.PercRecapito2;
                    perc1 = 100 - falda.PercRecapito2;
                }

                // The flow is computed on the full, unreduced surface, and C and Cr are applied to
                // each share of the flow below. The served surfaces sr1 and sr2 are plain
                // percentages of S, whereas massetti pass their reduced surface.
                S = falda.getSuperficie();
                /* RESTITUISCE LA PORTATA DI PRECIPITAZIONE NELLA SUPERFICIE */
                Q = calcQ(S);
                // Falde with zero flow are skipped without any message, and num counts only falde
                // that were added.
                if (Q > 0)
                {
                    s1 = 0; q1 = 0;
                    s2 = 0; q2 = 0;

                    // Despite its name, s1 holds the first share's flow. For example,
                    // PercRecapito2 30 gives perc1 70. With S 100, hp 180, C 0.9 and Cr 1: Q = 5,
                    // s1 = 0.7 × 5 × 0.9 = 3.15 and sr1 = 70; the second share gets q2 = 1.35 and
                    // sr2 = 30.
                    s1 = perc1  / 100 * Q * C * Cr;
                    sr1 = perc1 / 100 * S;
                    rete.AddTrattoQ(sNomePluviale, sNomePluviale + "_m", falda.Recapito + "_m", s1, sr1);
                    num++;

                    if (perc2 >  0)
                    {
                        q2 = perc2 / 100 * Q * C * Cr;
                        sr2 = perc2 / 100 * S;
                        // The second share uses its own start node, with suffix "_m2", so that two
                        // segments can leave the same falda without sharing a start node.
                        rete.AddTrattoQ(sNomePluviale, sNomePluviale + "_m2", falda.Recapito2 + "_m", q2, sr2);
                    }
                    Sfa += sr1 + sr2;
                    Qfa += s1 + q2;
                    SupTotServita += sr1 + sr2;
                    QTotServita += s1 + q2;
                }
            }
            if (num > 0) component.addMessage("Inseriti n." + num.ToString() + " falde con S=" + Sfa.ToString("#.##") + " e Q=" + Qfa.ToString("#.##"));

            num = 0;
            // Canali carry no rainfall of their own (flow and surface are 0); they only route
            // upstream water to their recapito. In model mode their calculation length is taken
            // from the drawn geometry first.
            for (int ic = 1; ic <= component.getDataCount(csiObjectType.oCanalePluviale); ic++)
            {
                csiCanalePluviale canale = (csiCanalePluviale)component.getObject(csiObjectType.oCanalePluviale, ic);
                sNomePluviale = canale.getLinkName();

                if (!checkRecapito(canale.Recapito))
                {
                    component.addError("Il recapito del canale." + canale.Nome + " '" + canale.Recapito + "' non esiste", canale.csiType(), canale.ID);
                    continue;
                }

                if (Modalita == "Modello")
                    canale.lunghezza_calc = canale.getLunghezza(0);

                string r = canale.Recapito + "_m";
                // The target normally gets the "_m" suffix. When getTypeRecapito returns 116 the
                // bare recapito name is used as the end node instead.
                if (getTypeRecapito(canale.Recapito) == 116) r = canale.Recapito;
                rete.AddTrattoQ(sNomePluviale, sNomePluviale + "_m", r, 0, 0);
                num++;
           }
            if (num > 0) component.addMessage("Inseriti n." + num.ToString() + " canali");


            num = 0;
            // Scarichi add no flow of their own. Their end node keeps the bare recapito name
            // unless the recapito is a canale, whose start node carries "_m". The log line that
            // follows reuses the "canali" wording.
            for (int i = 1; i <= component.getDataCount(csiObjectType.oScaricoPluviale); i++)
            {
                csiScaricoPluviale scarico = (csiScaricoPluviale)component.getObject(csiObjectType.oScaricoPluviale, i);
                sNomePluviale = scarico.getLinkName();
                if (!checkRecapito(scarico.Recapito))
                {
                    component.addError("Il recapito dello scarico." + scarico.Nome + " '" + scarico.Recapito + "' non esiste", scarico.csiType(), scarico.ID);
                    continue;
                }
                {
                    string r = scarico.Recapito;
                    if (getTypeRecapito(scarico.Recapito) == csiObjectType.oCanalePluviale) r = r + "_m";
                    rete.AddTrattoQ(sNomePluviale, sNomePluviale + "_m", r, 0, 0);
                    num++;
                }
            }
            if (num > 0) component.addMessage("Inseriti n." + num.ToString() + " canali");

            num = 0;
            /* VERIFICA PLUVIALI */
            for (int i = 1; i <= component.getDataCount(csiObjectType.oPluvialeSchema); i++)
            {
                csiPluviale pluviale = (csiPluviale)component.getObject(csiObjectType.oPluvialeSchema, i);
                sNomePluviale = pluviale.getLinkName();

                // An unknown recapito is logged as an error, but the pluviale is still added to
                // the network. The error count checked below then stops the calculation before the
                // solver runs.
                if (!checkRecapito(pluviale.Recapito))
                {
                    component.addError("Il recapito della pluviale." + pluviale.Nome + " '" + pluviale.Recapito + "' non esiste", pluviale.csiType(), pluviale.ID);
                }

                string r = pluviale.Recapito;
                if (getTypeRecapito(pluviale.Recapito) == csiObjectType.oCanalePluviale) r = r + "_m";
                double sa = pluviale.SupAccessoria;
                // A pluviale contributes only the flow of its accessory surface, reduced by C and
                // Cr. For example, SupAccessoria 10 with C 1, Cr 1 and hp 180 gives 0.5 l/s, and a
                // zero SupAccessoria adds a segment with no flow.
                rete.AddTrattoQ(sNomePluviale, sNomePluviale + "_m", r, calcQ(sa*C*Cr), sa);
                num++;
            }
            if (num > 0) component.addMessage("Inserite n." + num.ToString() + " pluviali");

            num = 0;
            // The collettori count is taken before the loop so that the end of calculate can warn
            // when the network has none.
            int nettori = component.getDataCount(csiObjectType.oCollettoreScarico);
            for (int i = 1; i <= component.getDataCount(csiObjectType.oCollettoreScarico); i++)
            {
                csiCollettoreScarico collettore = (csiCollettoreScarico)component.getObject(csiObjectType.oCollettoreScarico, i);
                sNomePluviale = collettore.getLinkName();
                if (Modalita == "Modello")
                    collettore.lunghezza_calc = collettore.getLunghezza(0);
                // An invalid Origine is logged as an error but does not skip the collettore. Only
                // an invalid Recapito triggers the continue.
                if (!checkRecapito(collettore.Origine)) component.addError("L'origine del collettore." + collettore.Nome + " '" + collettore.Origine + "' non esiste", collettore.csiType(), collettore.ID);
                if (!checkRecapito(collettore.Recapito))
                {
                    component.addError("Il recapito del collettore." + collettore.Nome + " '" + collettore.Recapito + "' non esiste", collettore.csiType(), collettore.ID);
                    continue;
                }
                // Collettori connect the names stored in Origine and Recapito exactly, with no
                // "_m" suffix, and carry no own flow.
                rete.AddTrattoQ(sNomePluviale, collettore.Origine, collettore.Recapito, 0.0, 0.0);

                num++;
            }
            if (num > 0) component.addMessage("Inseriti n." + num.ToString() + " collettori");


            /* VERIFICA AREE ESTERNE */
            num = 0;
            Smas = 0;
            Qmas = 0;
            for (int i = 1; i <= component.getDataCount(csiObjectType.oAreaEsterna); i++)
            {
                csiAreaEsterna area = (csiAreaEsterna)component.getObject(csiObjectType.oAreaEsterna, i);
                sNomeMassetto = area.getLinkName();

                // For areas an unknown recapito is only a warning: the area is left out of the
                // network but does not stop the calculation.
                if (!checkRecapito(area.Recapito))
                {
                    component.addWarning("Il recapito dell'area " + area.Nome + " '" + area.Recapito + "' non esiste", area.csiType(), area.ID);
                    continue;
                }
                // The area's surface is further reduced by its own Phi factor. For example, 200 m²
                // with C 1, Cr 1 and Phi 0.5 gives S 100, which is 5 l/s at hp 180. The same
                // product is recomputed later for each pozzetto's Qinc.
                S = area.getSuperficie() * C * Cr * area.Phi;
                if (S == 0)
                {
                    component.addError("La superficie dell'area " + area.Nome + " è nulla", area.csiType(), area.ID);
                    continue;
                }
                
                Q = calcQ(S);
                if (Q == 0)
                {
                    component.addError("La portata dell'area " + area.Nome + " è nulla", area.csiType(), area.ID);
                    continue;
                }

                // The area's segment ends at the bare recapito name, without "_m", unlike massetti
                // and falde.
                rete.AddTrattoQ(sNomeMassetto, sNomeMassetto + "_m", area.Recapito, Q, S);
                num++;
                Smas = Smas + S;
                Qmas = Qmas + Q;
            }

            if (num > 0) component.addMessage("Inserite n." + num.ToString() + " aree esterne con Sup.ridotta=" + Smas.ToString("0.##") + "mq e Q=" + Qmas.ToString("0.##") + " l/s");

            /* VERIFICA ALTRI ELEMENTI */
            for (int iv = 1; iv <= echeckOrder.Length; iv++)
            {
                // Every element of the listed types gets a system check, and each failed check
                // becomes a warning. Warnings alone do not block the solver; only errors do.
                for (int i = 1; i <= component.getDataCount(echeckOrder[iv-1]); i++)
                {
                    csiObject obj = component.getObject(echeckOrder[iv-1], i);
                    obj.ExecuteAction(this, (int)uAction.ACTION_SYSTEMCHECK, 0, 0, "");
                    csiCheck check = obj.getCheck(csiObject.checkMode.verify);
                    if (!object.Equals(check, null))
                    {
                        if (!check.bResult)
                            component.addWarning(obj.objectName() + "." + obj.getName() + ": " + check.status, obj.csiType(), obj.ID);
                    }
                }
            }

            // Any error collected so far, including the option checks, ends the run here with
            // progress at 100 and verifica reporting that the calculation is impossible. Calcolato
            // stays false.
            if (component.getCountMessages(csiObjectMsgLink.Tipo.error) > 0)
            {
                component.executeProcess = 100;
                verifica = "Impossibile effettuare il calcolo";
                component.addMessage(verifica);
                return component.messages;
            }

            component.executeProcess = 30;
            component.executeProcessLabel = "Calcolo rete";
            component.addMessage("## Verifica dell'impianto");
            // The network is written to a "_netIn.dat" file in the component's temp path before
            // solving and to "_netOut.dat" afterwards. The second file is written only if the
            // solver returns normally.
            rete.report(component.getTempPath() + component.getActiveFileName(2) + "_netIn.dat", 0);

            try
            {
                rete.Calculate();
            }
            catch(Exception e)
            {
                // A solver exception clears the collettori results, logs the exception message as
                // an error and returns. Calcolato remains false and verifica keeps its previous
                // value.
                initRisultati();
                component.addError("Impossibile calcolare: " + e.Message);
                return component.messages;
            }

            rete.report(component.getTempPath() + component.getActiveFileName(2) + "_netOut.dat", 0);

            component.executeProcess = 60;
            component.executeProcessLabel = "Calcolo portate";

            /* IMPOSTAZIONE QO NEI PLUVIALI */
            for (int i = 1; i <= component.getDataCount(csiObjectType.oPluvialeSchema); i++)
            {
                csiPluviale obj = (csiPluviale)component.getObject(csiObjectType.oPluvialeSchema, i);
                sNomePluviale = obj.getLinkName();
                // Each pluviale and canale receives the flow of the segment named after its link
                // name. A zero flow is logged as an error, but the run continues.
                obj.Qo = rete.getQTratto(sNomePluviale);
                if (obj.Qo == 0) component.addError("ERR: Pluviale '" + sNomePluviale + "' con portata nulla");
                else component.addMessage("Pluviale '" + sNomePluviale + "' ->portata " + obj.Qo.ToString("0.##"));
            }
            /* IMPOSTAZIONE QO NEI CANALI */
            for (int i = 1; i <= component.getDataCount(csiObjectType.oCanalePluviale); i++)
            {
                csiCanalePluviale obj = (csiCanalePluviale)component.getObject(csiObjectType.oCanalePluviale, i);
                sNomePluviale = obj.getLinkName();
                obj.Qo = rete.getQTratto(sNomePluviale);
                if (obj.Qo == 0) component.addError("ERR: Canale '" + sNomePluviale + "' sul piano '"+ obj.Piano + "' con portata nulla");
                else component.addMessage("Canale '" + sNomePluviale + "' sul piano '" + obj.Piano + "' ->portata " + obj.Qo.ToString("0.##"));
            }
            /* IMPOSTAZIONE QO NEI COLLETTORI */
            double Qo;
            for (int i = 1; i <= component.getDataCount(csiObjectType.oCollettoreScarico); i++)
            {
                csiCollettoreScarico obj = (csiCollettoreScarico)component.getObject(csiObjectType.oCollettoreScarico, i);
                sNomePluviale = obj.getLinkName();
                // Collettori store a thousandth of the segment flow. The message multiplies it
                // back by 1000 and labels it l/s, so the stored Qo is in m³/s; for example, a
                // segment flow of 12.5 gives Qo 0.0125. The pozzetti and vasche code below relies
                // on this factor.
                Qo = rete.getQTratto(sNomePluviale) / 1000;
                obj.Qo = Qo;
                if (Qo == 0) component.addError("ERR: Collettore '" + sNomePluviale + "' con portata nulla");
                else component.addMessage("Collettore '" + sNomePluviale + "' ->portata " + (Qo*1000).ToString("0.####") + "l/s");
            }
            /* IMPOSTAZIONE QO NEI POZZETTI */
            for (int i = 1; i <= component.getDataCount(csiObjectType.oPozzettoFogna); i++)
            {
                // The flow entering a pozzetto (Qe) is the sum of the Qo of the pluviali and
                // collettori whose Recapito equals the pozzetto's link name. The collettori values
                // are multiplied back by 1000 so that both sums are in the same unit.
                double q = 0;
                csiPozzettoFogna obj = (csiPozzettoFogna)component.getObject(csiObjectType.oPozzettoFogna, i);
                for (int ip = 1; ip <= component.getDataCount(csiObjectType.oPluvialeSchema); ip++)
                {
                    csiPluviale pluv = (csiPluviale)component.getObject(csiObjectType.oPluvialeSchema, ip);
                    if (pluv.Recapito.Equals(obj.getLinkName()))
                        q += pluv.Qo;
                }
                for (int ip = 1; ip <= component.getDataCount(csiObjectType.oCollettoreScarico); ip++)
                {
                    csiCollettoreScarico pluv = (csiCollettoreScarico)component.getObject(csiObjectType.oCollettoreScarico, ip);
                    if (pluv.Recapito.Equals(obj.getLinkName()))
                        q += pluv.Qo * 1000;
                }
                obj.Qe = q;

                // Qinc is accumulated separately from Qe. It recomputes each matching area's flow
                // with the same surface × hp/3600 × C × Cr × Phi product used when the area
                // entered the network.
                q = 0;
                for (int ip = 1; ip <= component.getDataCount(csiObjectType.oAreaEsterna); ip++)
                {
                    csiAreaEsterna area = (csiAreaEsterna)component.getObject(csiObjectType.oAreaEsterna, ip);
                    if (area.Recapito.Equals(obj.getLinkName()))
                        q += (area.getSuperficie() * (this.hp / 3600) * C * Cr * area.Phi);
                }
                // Qe set above may be overwritten later for the pozzetto named as the final
                // recapito, where the network summary supplies it directly.
                obj.Qinc = q;
            }
            /* IMPOSTAZIONE QO E VOLUMI VASCHE */
            for (int i = 1; i <= component.getDataCount(csiObjectType.oVascaAccumulo); i++)
            {
                // A vasca's inlet is the first collettore whose Recapito is the vasca, and its
                // outlet is the first whose Origine is the vasca. A missing inlet is an error and
                // a missing outlet only a warning.
                csiVascaAccumulo obj = (csiVascaAccumulo)component.getObject(csiObjectType.oVascaAccumulo, i);

                csiCollettoreScarico col = (csiCollettoreScarico)component.getObject(csiObjectType.oCollettoreScarico, "Recapito", obj.getLinkName());
                if (col != null)
                {
                    double q = rete.getQTratto(col.getLinkName());
                    obj.setVar("Qe",q);
                    // The stored volume is the inflow excess over the outlet flow Qu, held for the
                    // rain duration. For example, Qe 30 l/s, Qu 10 l/s and tp 0.25 h give 20 × 900
                    // / 1000 = 18 m³.
                    obj.setVar("Vu", (obj.Qe - obj.Qu)*this.tp*3600/1000);
                    if (PrimaPioggia)
                    {
                        // Fifteen minutes of inflow: q 30 l/s gives 30 × 900 / 1000 = 27 m³. With
                        // several vasche the last one wins. Whenever PrimaPioggia is on, the
                        // prima-pioggia block near the end resets Vpp and may recompute it, so
                        // this value is replaced by the end of the run.
                        double vol = q * 15 * 60 / 1000; /* volume imbocco in 15 minuti */
                        setVar("Vpp", vol);
                    }
                    else
                        setVar("Vpp",0);
                }
                else
                {
                    component.addError("La vasca '" + obj.Nome + "' non ha un ingresso valido");
                }

                col = (csiCollettoreScarico)component.getObject(csiObjectType.oCollettoreScarico, "Origine", obj.getLinkName());
                if (col != null)
                {
                    if (Invarianza) {
                         // Calls the vasca's calc for "Qu" and then gives the outlet collettore Qo
                         // = Qu / 1000, following the collettori convention. Because this runs
                         // before the hydraulic verification, that collettore is verified against
                         // the vasca's outflow instead of the network flow.
                         obj.calc(this, "Qu", obj.Qu);
                        col.Qo = obj.Qu / 1000;
                    }
                }
                else
                {
                    component.addWarning("La vasca '" + obj.Nome + "' non ha una uscita valida");
                }
            }

            component.executeProcess = 80;
            component.executeProcessLabel = "Verifica idraulica elementi";
            component.addMessage("## Verifica idraulica degli elementi");
            double riemp;
            // The static collettori fill coefficient is refreshed from this installation's setting
            // right before verification, because the static value is shared and may have been set
            // elsewhere since init.
            if (double.TryParse(GradoRiempCollettori, NumberStyles.Float, CultureInfo.InvariantCulture, out riemp))
                csiCollettoreScarico.coeffRiemp = riemp;
            // Only canali, pluviali and collettori are verified. Each object runs
            // ACTION_SYSTEMCHECKCALC, and a failed verification becomes an "ERR:" warning, not an
            // error, so it does not stop the run.
            for (int iv = 1; iv <= echeckCheck.Length; iv++)
            {
                for (int i = 1; i <= component.getDataCount(echeckCheck[iv - 1]); i++)
                {
                    csiProduct obj = (csiProduct)component.getObject(echeckCheck[iv - 1], i);
                    obj.ExecuteAction(this, (int)uAction.ACTION_SYSTEMCHECKCALC, 0, 0, "");
                    csiVerifica verifica = obj.getVerifica(0);
                    if (!object.Equals(verifica, null))
                    {
                        if (!verifica.bResult)
                            component.addWarning("ERR: " + obj.objectName() + "." + obj.Nome + ": " + verifica.status, obj.csiType(), obj.ID);
                    }
                }
            }

            /* RIEPILOGO SCARICHI */
            component.addMessage("## Riepilogo scarichi");
            // SupTot and QTot are reset first, so when no final recapito is found they stay 0. The
            // Invarianza and PrimaPioggia tests below then compare against 0.
            this.setVar("SupTot", 0);
            this.setVar("QTot", 0);
            sNomePluviale = rete.findRecapito();
            if (!sNomePluviale.Equals(""))
            {
                // The summary array is read as served surface at index 0 and flow at index 1. A
                // null result skips all updates, including the Recapito variable.
                double[] dati = rete.getRiepilogoPicchetto(sNomePluviale);
                if (dati != null)
                {
                    // The direct cast expects the final recapito's key to name a pozzetto. A null
                    // lookup skips only the pozzetto update, and the installation totals are still
                    // stored.
                    csiPozzettoFogna pozzetto = (csiPozzettoFogna)csiObjectLink.getCsiObjectByKeyName(component, sNomePluviale);
                    if (pozzetto != null)
                    {
                        pozzetto.Qe = dati[1];
                        pozzetto.setVar("SupServita", dati[0]);
                    }
                    setVar("Recapito", sNomePluviale);
                    setVar("SupTot", dati[0]);
                    setVar("QTot", dati[1]);
                    component.addMessage("Portata scaricata nel recapito <" + sNomePluviale + ">: " + QTot.ToString("0.##") + " l/s");
                }
            }

            /* VERIFICA DELLA PORTATA DI SCARICO NEL RECAPITO FINALE */
            if(Invarianza)
            {
                // With Invarianza on, a total discharge above Qmax adds an error. Because the
                // solver has already run, Calcolato is still set true, and the error only shows up
                // in the verifica count.
                if (QTot > Qmax) component.addError("Portata di scarico in l/s superiore a quella limite: " + QTot.ToString("0.##") + ">" + Qmax.ToString("0.##"));
            }

            /* CALCOLO VOLUME PRIMA PIOGGIA */
            if (PrimaPioggia)
            {
                // Vpp is always reset when PrimaPioggia is on, which replaces the value set in the
                // vasche loop. It stays 0 unless QTot exceeds Qmax.
                setVar("Vpp", 0);
                if (QTot > Qmax)
                {
                    // The excess flow held for the rain duration. For example, QTot 40 l/s, Qmax
                    // 10 l/s and tp 0.25 h give 30 / 1000 × 900 = 27 m³.
                    double vol = (QTot - Qmax) / 1000 * (this.tp * 3600);
                    setVar("Vpp", vol);
                    component.addMessage("Volume minimo della vasca di pioggia: " + vol.ToString("0.##") + " mc");
                }
            }
            component.executeProcess = 100;
            component.executeProcessLabel = "";

            if (nettori == 0)
                component.addWarning("Non sono presenti collettori nella rete di smaltimento");

            // The verifica text follows a precedence. Warnings set "N avvertenze riscontrate", and
            // any error then replaces it with the error count ("1 errore riscontrato" for one,
            // plural otherwise). "Verifica OK" is used only when neither warnings nor errors
            // exist. For example, 2 warnings and 0 errors give "2 avvertenze riscontrate".
            if (component.getCountMessages(csiObjectMsgLink.Tipo.warning) > 0)
                verifica = component.getCountMessages(csiObjectMsgLink.Tipo.warning).ToString() + " avvertenze riscontrate";

            if (component.getCountMessages(csiObjectMsgLink.Tipo.error) > 0)
            {
                if (component.getCountMessages(csiObjectMsgLink.Tipo.error) > 1)
                    verifica = component.getCountMessages(csiObjectMsgLink.Tipo.error).ToString() + " errori riscontrati";
                else
                    verifica = component.getCountMessages(csiObjectMsgLink.Tipo.error).ToString() + " errore riscontrato";
            }
            else if (component.getCountMessages(csiObjectMsgLink.Tipo.warning) == 0)
            {
                verifica = "Verifica OK";
                component.addMessage("Verifica eseguita con successo");
            }
            // Reached whenever the solver returned, so Calcolato means the network was solved, not
            // that the verification found no problems.
            Calcolato = true;

            return component.messages;
        }


        /// <summary>
        /// Chooses the report from index: 1 is the calculation report, 2 the materials report
        /// (which refreshes type usage first), and 3 the conformity declaration. Any other index
        /// prints nothing, and the method returns an empty string in every case.
        /// </summary>
        public override string printDocument(int index, string title, int mode)
        {
            csiActionCommand ac = new csiActionCommand(component, this);
            string printDir = component.getOutputPath();
            // The template comes from the output path, the model extension without its first
            // character, and the index. For example, index 2 selects "object.Template.2.docx" in
            // that folder.
            string template = printDir + component.getModelExt().Substring(1) + "\\object.Template." + index.ToString() + ".docx";

            switch (index)
            {
                case 1:
                    ac.PrintProcess(title, printRelazioneCalcolo, template, mode);
                    break;
                case 2:
                    component.UpdateUtilizzoTipologie();
                    ac.PrintProcess(title, printRelazioneMateriali, template, mode);
                    break;
                case 3:
                    ac.PrintProcess(title, printDichiarazioneConformità, template, mode);
                    break;
            }
            return "";
        }

        public string printRelazioneCalcolo(string template, int mode)
        {
            // The Calcolato check and the document's object name come from the first installation
            // object of the component, not from this instance. Answering No to the prompt returns
            // an empty string without producing anything.
            csiImpiantoScaricoAcqueMeteoriche impianto = (csiImpiantoScaricoAcqueMeteoriche)component.getObject(csiObjectType.oImpiantoMeteorico, 1);

            if (!impianto.Calcolato)
                if (!csiActionCommand.ShowQueryYesNo(component, this, "Impianto non calcolato. Proseguire?"))
                    return "";
            component.UpdateUtilizzoTipologie();
            if(component.cmpTipologie != null)
                component.cmpTipologie.UpdateUtilizzoTipologie();
            csiPrintDocument p = new csiPrintDocument(component, impianto.objectName(), 1);
            // Mode 0 uses the configured view format (pdf by default), and any other mode uses the
            // edit format (docx by default). The extension also ends the output file name.
            if (mode == 0) p.setFormatExt(csiConfig.getValue("Document.ViewFormat", "pdf"));
            else p.setFormatExt(csiConfig.getValue("Document.EditFormat", "docx"));

            // The final name joins two parts of the active file name with a fixed report title and
            // the chosen extension. Copying over an existing file is allowed by the overwrite
            // flag.
            string output = component.getActiveFileName(3) + component.getActiveFileName(2) + ".Relazione di calcolo." + p.formatExt;
            p.open(template);
            p.setProcess(30);
            p.testConditionalBlocks();
            p.setProcess(50);
            p.expandBlocks();
            p.setProcess(60);
            p.expandTables(true);
            p.setProcess(80);
            p.convertText();
            p.trim();
            p.setProcess(100);
            p.close();
            // The rendered file is copied to the final name and the temporary file is deleted. If
            // either step throws, the exception is swallowed and the temporary path is returned,
            // even when the copy had already succeeded.
            try
            {
                System.IO.File.Copy(p.getOutput(), output, true);
                System.IO.File.Delete(p.getOutput());
                return output;
            }
            catch { }

            return p.getOutput();
        }

        /// <summary>
        /// Uses the same document pipeline as the calculation report but has no Calcolato prompt
        /// and no type-usage refresh here; printDocument refreshes usage before calling it.
        /// </summary>
        public string printRelazioneMateriali(string template, int mode)
        {
            csiPrintDocument p = new csiPrintDocument(component, "ImpiantoScaricoAcqueMeteoriche", 1);
            if (mode == 0) p.setFormatExt(csiConfig.getValue("Document.ViewFormat", "pdf"));
            else p.setFormatExt(csiConfig.getValue("Document.EditFormat", "docx"));

            string output = component.getActiveFileName(3) + component.getActiveFileName(2) + ".Relazione dei materiali." + p.formatExt;
            p.open(template);
            p.setProcess(30);
            p.testConditionalBlocks();
            p.setProcess(50);
            p.expandBlocks();
            p.setProcess(60);
            p.expandTables(true);
            p.setProcess(80);
            p.convertText();
            p.trim();
            p.setProcess(100);
            p.close();
            try
            {
                System.IO.File.Copy(p.getOutput(), output, true);
                System.IO.File.Delete(p.getOutput());
                return output;
            }
            catch { }

            return p.getOutput();
        }

        public string printDichiarazioneConformità(string template, int mode)
        {
            csiPrintDocument p = new csiPrintDocument(component, "DichiarazioneConformità", 1);
            if (mode == 0) p.setFormatExt(csiConfig.getValue("Document.ViewFormat", "pdf"));
            else p.setFormatExt(csiConfig.getValue("Document.EditFormat", "docx"));

            string output = component.getActiveFileName(3) + component.getActiveFileName(2) + ".Dichiarazione di conformità." + p.formatExt;
            p.open(template);
            p.setProcess(30);
            p.testConditionalBlocks();
            // The conformity declaration skips block expansion and goes straight from the
            // conditional blocks to tables. Otherwise it follows the same format choice, output
            // naming and copy-then-delete steps.
            p.setProcess(50);
            p.expandTables(true);
            p.setProcess(80);
            p.convertText();
            p.trim();
            p.setProcess(100);
            p.close();
            try
            {
                System.IO.File.Copy(p.getOutput(), output, true);
                System.IO.File.Delete(p.getOutput());
                return output;
            }
            catch { }

            return p.getOutput();
        }

        #region PROPRIETà

        /// <summary>
        /// Makes the two fill-grade properties dropdowns. Exclusive standard values restrict input
        /// to the listed strings, chosen by the property's name. Any other property gets null,
        /// which means no list.
        /// </summary>
        public class objStringConverter : StringConverter
        {
            public override bool GetStandardValuesSupported(ITypeDescriptorContext context)
            {
                return true;
            }

            public override bool GetStandardValuesExclusive(ITypeDescriptorContext context)
            {
                return true;
            }

            public override StandardValuesCollection GetStandardValues(ITypeDescriptorContext context)
            {
                if (context.PropertyDescriptor.Name.Equals("GradoRiempPluviali"))
                    return new StandardValuesCollection(csiImpiantoScaricoAcqueMeteoriche._ListofRiempPluviali);
                else if (context.PropertyDescriptor.Name.Equals("GradoRiempCollettori"))
                    return new StandardValuesCollection(csiImpiantoScaricoAcqueMeteoriche._ListofRiempCollettori);
                else return null;
            }
        }

        [Category("A) Generale")]
        [DescriptionAttribute("Normativa")]
        public string Normativa
        {
            get { return setVarS("Normativa", "UNI EN 12056-2"); }
        }

        /// <summary>
        /// Read and written as the "hp" variable. calc answers the same name with the rounded
        /// intensity from the first rain law when one exists. calculate logs an error when hp is 0.
        /// </summary>
        [Category("A) Generale")]
        [DisplayName("Intensità di pioggia")]
        [DescriptionAttribute("Intensità di pioggia di progetto mm/h/mq\r\nUtilizzare il pulsante per calcolo automatico da legge di pioggia")]
        [Editor(typeof(edsCalcObjectEditor), typeof(UITypeEditor))]
        [Position(0, 1)]
        public double hp
        {
            get { return getVarD("hp"); }
            set { setVar("hp", value); }
        }

        /// <summary>
        /// Duration in hours. init sets 0.25 when it is 0, calc needs it positive to use the rain
        /// law, and calculate multiplies it by 3600 for both volumes.
        /// </summary>
        [Category("A) Generale")]
        [DisplayName("Durata della pioggia")]
        [DescriptionAttribute("Durata della pioggia di progetto")]
        [SdMAttribute(uSdM.ore, uSdM.ore)]
        [Position(0, 1)]
        public double tp
        {
            get { return getVarD("tp"); }
            set { setVar("tp", value); }
        }

        [Category("A) Generale")]
        [DisplayName("Riempimento pluviali")]
        [DescriptionAttribute("Grado di riempimento pluviali")]
        [TypeConverter(typeof(objStringConverter))]
        public string GradoRiempPluviali
        {
            get { return getVarS("GradoRiempPluviali"); }
            set { setVar("GradoRiempPluviali", value);
                csiPluviale.coeffRiemp = System.Convert.ToDouble(value, CultureInfo.InvariantCulture);
            }
        }
        [Category("A) Generale")]
        [DisplayName("Riempimento collettori")]
        [DescriptionAttribute("Grado di riempimento collettori")]
        [TypeConverter(typeof(objStringConverter))]
        public string GradoRiempCollettori
        {
            get { return getVarS("GradoRiempCollettori"); }
            set
            {
                setVar("GradoRiempCollettori", value);
                csiCollettoreScarico.coeffRiemp = System.Convert.ToDouble(value, CultureInfo.InvariantCulture);
            }
        }

        [Category("A) Generale")]
        [DisplayName("Coeff. scorrimento")]
        [DescriptionAttribute("Coeff. di scorrimento")]
        public double C
        {
            get { return getVarD("C"); }
            set { setVar("C", value); }
        }
        /// <summary>
        /// Values outside 1–3 are ignored without notice, so the stored value stays as it was.
        /// calculate still reports an error if the stored value lies outside that range.
        /// </summary>
        [Category("A) Generale")]
        [DisplayName("Coeff. rischio")]
        [DescriptionAttribute("Coeff. di rischio (1-3)")]
        public double Cr
        {
            get { return getVarD("Cr"); }
            set { if (value>=1 && value<=3) setVar("Cr", value); }
        }
        [Category("A) Generale")]
        [DisplayName("Altezza acqua nelle pluviali")]
        [DescriptionAttribute("Altezza d'acqua per la verifica d'imbocco delle pluviali")]
        [SdMAttribute(uSdM.mm, uSdM.mm)]
        public double Wimbocco
        {
            get { return getVarD("Wimbocco"); }
            // Stores the inlet height and copies it to the static csiPluviale.W, so every pluviale
            // uses the latest value set on any installation.
            set
            {
                setVar("Wimbocco", value);
                csiPluviale.W = value;
            }
        }
        [Category("A) Generale")]
        [DisplayName("Effetto del vento")]
        [DescriptionAttribute("Effetto vento sulla pioggia")]
        [TypeConverter(typeof(edsBooleanConverter))]
        public bool EffettoVento
        {
            get { return getVarB("EffettoVento"); }
            set { setVar("EffettoVento", value); }
        }

        [Category(catInvarianza)]
        [DisplayName("Superficie territoriale")]
        [DescriptionAttribute("Superficie territoriale")]
        [SdMAttribute(uSdM.mq, uSdM.mq)]
        [TypeConverter(typeof(selneNorDoubleConverter))]
        [Position(0, 1)]
        public double SupTer
        {
            get { return getVarD("SupTer"); }
            set { setVar("SupTer", value); }
        }
        [Category(catSuperfici)]
        [DisplayName("Massetti")]
        [DescriptionAttribute("Superficie massetti")]
        [TypeConverter(typeof(selneNorDoubleConverter))]
        [Position(0, 1)]
        public double SupMassetti
        {
            // Each read sums the surfaces of all massetti again and stores the total through
            // setVarD, returning its result. The falde and aree totals below work the same way.
            get { double s = 0; 
                for (int id = 1; id <= component.getDataCount(csiObjectType.oMassetto); id++)
                {
                    csiMassettoPendenza massetto = (csiMassettoPendenza)component.getObject(csiObjectType.oMassetto, id);
                    s += massetto.getSuperficie();
                }
                return setVarD("SupMassetti", s); ; }
        }
        [Category(catSuperfici)]
        [DisplayName("Falde")]
        [DescriptionAttribute("Superfici falde")]
        [TypeConverter(typeof(selneNorDoubleConverter))]
        [Position(0, 1)]
        public double SupFalde
        {
            get
            {
                double s;
                s = 0;
                for (int ifa = 1; ifa <= component.getDataCount(csiObjectType.oFaldaTetto); ifa++)
                {
                    csiFaldaTetto falda = (csiFaldaTetto)component.getObject(csiObjectType.oFaldaTetto, ifa);

                    s += falda.getSuperficie();
                }

                return setVarD("SupFalde", s); ;
            }
        }

        [Category(catSuperfici)]
        [DisplayName("Aree esterne")]
        [DescriptionAttribute("Superficie aree")]
        [TypeConverter(typeof(selneNorDoubleConverter))]
        [Position(0, 1)]
        public double SupAree
        {
            get
            {
                double s;
                s = 0;
                for (int ia = 1; ia <= component.getDataCount(csiObjectType.oAreaEsterna); ia++)
                {
                    csiAreaEsterna area = (csiAreaEsterna)component.getObject(csiObjectType.oAreaEsterna, ia);

                    s += area.getSuperficie();
                }

                return setVarD("SupAree", s); ; 
            }
        }

        [Category("E) Elementi")]
        [DisplayName("Lunghezza canali")]
        [DescriptionAttribute("Lunghezza totale dei canali pluviali")]
        [SdMAttribute(uSdM.m, uSdM.m)]
        [TypeConverter(typeof(selneNorDoubleConverter))]
        [Position(0, 1)]
        public double LungCanali
        {
            // Canali lengths come from getLunghezza(0), while the collettori total below sums the
            // Lunghezza property. The two totals can therefore rely on different length sources.
            get { double s = 0;
                for (int id = 1; id <= component.getDataCount(csiObjectType.oCanalePluviale); id++)
                {
                    csiCanalePluviale obj = (csiCanalePluviale)component.getObject(csiObjectType.oCanalePluviale, id);
                    s += obj.getLunghezza(0);
                }
                return setVarD("LungCanali", s); ; }
        }
        [Category("E) Elementi")]
        [DisplayName("Lunghezza collettori")]
        [DescriptionAttribute("Lunghezza totale dei collettori di scarico")]
        [SdMAttribute(uSdM.m, uSdM.m)]
        [TypeConverter(typeof(selneNorDoubleConverter))]
        [Position(0, 1)]
        public double LungCollettori
        {
            get
            {
                double s = 0;
                for (int id = 1; id <= component.getDataCount(csiObjectType.oCollettoreScarico); id++)
                {
                    csiCollettoreScarico obj = (csiCollettoreScarico)component.getObject(csiObjectType.oCollettoreScarico, id);
                    s += obj.Lunghezza;
                }
                return setVarD("LungCollettori", s); ;
            }
        }

        [Category("E) Elementi")]
        [DescriptionAttribute("Pluviali")]
        [Position(0, 1)]
        public int Pluviali
        {
            get
            {
                // Counts are read live from the component and stored through setVarI on every
                // read. Pluviali, scarichi and pozzetti follow this same pattern.
                int s = component.getDataCount(csiObjectType.oPluvialeSchema);
                return setVarI("Pluviali", s); ;
            }
        }

        [Category("E) Elementi")]
        [DescriptionAttribute("Scarichi")]
        [Position(0, 1)]
        public int Scarichi
        {
            get
            {
                int s = component.getDataCount(csiObjectType.oScaricoPluviale);
                return setVarI("Scarichi", s); ;
            }
        }

        [Category("E) Elementi")]
        [DescriptionAttribute("Pozzetti di scarico")]
        [Position(0, 1)]
        public int Pozzetti
        {
            get
            {
                int s = component.getDataCount(csiObjectType.oPozzettoFogna);
                return setVarI("Pozzetti", s); ;
            }
        }

        [Category("A) Generale")]
        [DisplayName("Invarianza idraulica")]
        [DescriptionAttribute("L'impianto prevede la verifica dell'invarianza idraulica")]
        [TypeConverter(typeof(edsBooleanConverter))]
        public bool Invarianza
        {
            get { return getVarB("Invarianza"); }
            set { setVar("Invarianza", value); }
        }
        [Category(catInvarianza)]
        [DisplayName("Qamm recapito")]
        [DescriptionAttribute("Portata massima specifica ammissibile nel recapito finale")]
        [SdMAttribute(uSdM.litri_sec_ha, uSdM.litri_sec_ha)]
        public double Qrecapito
        {
            // The rate is in l/s per hectare. recalc turns it into Qmax using SupTer whenever one
            // of the two, or Invarianza, changes.
            get { return getVarD("Qrecapito"); }
            set { setVar("Qrecapito", value); }
        }
        [Category(catInvarianza)]
        [DescriptionAttribute("Recapito finale")]
        public string Recapito
        {
            // Recapito, SupTot, QTot and Qmax have no setter. calculate and recalc write them
            // through setVar, so they show results, not inputs.
            get { return getVarS("Recapito"); }
        }
        [Category(catInvarianza)]
        [DisplayName("Superficie servite")]
        [DescriptionAttribute("Superficie totale scolante nel recapito finale")]
        [SdMAttribute(uSdM.mq, uSdM.mq)]
        [TypeConverter(typeof(selneNorDoubleConverter))]
        public double SupTot
        {
            get { return getVarD("SupTot"); }
        }
        [Category(catInvarianza)]
        [DisplayName("Portata totale")]
        [DescriptionAttribute("Portata massima nel recapito finale")]
        [SdMAttribute(uSdM.litri_sec, uSdM.litri_sec)]
        [TypeConverter(typeof(selneNorDoubleConverter))]
        public double QTot
        {
            get { return getVarD("QTot"); }
        }
        [Category(catInvarianza)]
        [DisplayName("Portata massima")]
        [DescriptionAttribute("Portata massima ammissibile nel recapito finale")]
        [SdMAttribute(uSdM.litri_sec, uSdM.litri_sec)]
        [TypeConverter(typeof(selneNorDoubleConverter))]
        public double Qmax
        {
            get { return  getVarD("Qmax"); }
        }

        [Category("A) Generale")]
        [DisplayName("Vasca di prima pioggia")]
        [DescriptionAttribute("L'impianto prevede una vasca con funzioni di prima pioggia")]
        [TypeConverter(typeof(edsBooleanConverter))]
        public bool PrimaPioggia
        {
            get { return getVarB("PrimaPioggia"); }
            set { setVar("PrimaPioggia", value); }
        }

        [Category(catPrimaPioggia)]
        [DisplayName("Volume di prima pioggia")]
        [DescriptionAttribute("Volume necessario per la funzione di prima pioggia")]
        [SdMAttribute(uSdM.mc, uSdM.mc)]
        [TypeConverter(typeof(selneNorDoubleConverter))]
        public double Vpp
        {
            // Written only by calculate: the prima-pioggia volume in m³, which is 0 when
            // PrimaPioggia is off or QTot does not exceed Qmax.
            get { return getVarD("Vpp"); }
        }

        [Category("C) Calcolo")]
        [DescriptionAttribute("Verifica elementi")]
        [Position(0,1)]
        public string verifica
        {
            get
            {
                // A stored "0" or an empty string is shown as "non disponibile". Otherwise the
                // text written by calculate or recalc is returned.
                string s = getVarS("verifica");
                if (s.Equals("0") || s.Equals("")) return "non disponibile"; else return s;
            }
            set { setVar("verifica", value); }
        }
        [Browsable(false)]
        public int IsCanali
        {
            get
            {
                // A flag of 1 when at least one canale exists and 0 otherwise. It is stored as the
                // "IsCanali" variable on each read and hidden from the grid.
                int s = component.getDataCount(csiObjectType.oCanalePluviale);
                if (s > 0) s = 1;
                setVar("IsCanali", s);  
                return s;
            }
        }
     
        #endregion
    }
}
