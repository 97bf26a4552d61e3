/*
 * Models a gas pipe branch running from a boiler, valve or fitting to an appliance, user point,
 * fitting or valve. checkOrigini and checkRecapiti fill the pick lists with the link names of
 * existing objects of those types. getTipiOrigine and getTipiRecapito declare the same types. The
 * flow Qv is pulled from the downstream element through getRecapito. The pressure loss is a
 * friction gradient times the pipe length plus Leq, which calc derives from the fitting counts.
 * All values live in the object's named variable store.
 */
using System;
using System.Collections.Generic;
using System.Linq;
using System.Resources;
using System.Drawing.Design;
using System.Windows.Forms;
using selbeZa.Properties;
using DocumentFormat.OpenXml.Drawing;

namespace selbeZa
{
    public class csiDiramazioneGas : csiFlowSegment
    {
        /// <summary>
        /// Property-grid category shared by the five fitting-count properties.
        /// </summary>
        const string catRaccordi = "C.2) Raccordi";

        /// <summary>
        /// This constructor does not run init, so _ListofTipo keeps whatever the base set.
        /// </summary>
        public csiDiramazioneGas(csiComponent component) : base(component)
        {
        }
        public csiDiramazioneGas(csiComponent component, int index) : base(component, index) { init(); }
        public csiDiramazioneGas(csiComponent component, int index, bool bInit) : base(component, index)
        {
            if (bInit) init();
        }

        public override void init()
        {
            base.init();

            // After the base init, the type list holds only the unassigned placeholder; Tipo is
            // hidden from the grid anyway.
            _ListofTipo = new string[] { "(non assegnato)" };
        }

        public override void setDefault()
        {
            base.setDefault();
            
        }

        /// <summary>
        /// Restituisce il nome dell'oggetto
        /// </summary>
        public override string objectName()
        {
            return "DiramazioneGas";
        }

        public override string objectListName()
        {
            return "Diramazioni impianto gas";
        }

        /// <summary>
        /// Restituisce il tipo dell'oggetto
        /// </summary>
        public override int csiType()
        {
            return edsCsiType.DiramazioneGas;
        }

        
        public override string[] getHideProperties()
        {
            List<string> l = new List<string>(base.getHideProperties());
            // Verifica is written by getVerifica but kept out of the property grid.
            l.AddRange(new string[] { "Verifica","Tipo" });

            return l.ToArray();
        }

        public override string getTooltip(csiDrawMode mode)
        {
            string txt = "Diramazione " + Nome;
            txt += "\r\n" + Tipologia;
            txt += "\r\n" + Origine + "-->" + Recapito;
            // The tooltip shows lunghezza_calc, while the DH calculation uses getLunghezza(0).
            txt += "\r\nL=" + lunghezza_calc.ToString("0.##") + " m";
            txt += "\r\nQo=" + Qv.ToString("0.##") + " mc/h DH=" + DH.ToString("0.##") + " mbar";
            return txt;
        }

        
        public override void copyFrom(csiObject csiObj)
        {
            base.copyFrom(csiObj);

            csiDiramazioneGas d = (csiDiramazioneGas)csiObj;
        }

        /// <summary>
        /// These types match the ones scanned by checkOrigini, as getTipiRecapito matches
        /// checkRecapiti. Editing one list without the other makes the pick lists disagree with the
        /// allowed types.
        /// </summary>
        public override List<int> getTipiOrigine()
        {
            List<int> tipi = new List<int>();
            tipi.Add(edsCsiType.Caldaia);
            tipi.Add(edsCsiType.ValvolaGas);
            tipi.Add(edsCsiType.RaccordoGas);
            return tipi;
        }
        public override List<int> getTipiRecapito()
        {
            List<int> tipi = new List<int>();
            tipi.Add(edsCsiType.ApparecchioGas);
            tipi.Add(edsCsiType.UtenzaGas);
            tipi.Add(edsCsiType.RaccordoGas);
            tipi.Add(edsCsiType.ValvolaGas);
            return tipi;
        }

        public override void checkOrigini()
        {
            csiObject[] objs = null;
            List<string> ll = new List<string>();
            // The placeholder comes first. Link names follow grouped by type in scan order, with
            // no duplicate filtering.
            ll.Add("(non assegnato)");

            objs = component.getObjects(edsCsiType.Caldaia);
            if (!Equals(objs, null))
            {
                // Each object is cast to csiElement for its link name, e.g. a fitting named T1
                // appears as "RaccordoGas.T1".
                foreach (csiObject o in objs)
                    ll.Add(((csiElement)o).getLinkName());
            }
            objs = component.getObjects(edsCsiType.ValvolaGas);
            if (!Equals(objs, null))
            {
                foreach (csiObject o in objs)
                    ll.Add(((csiElement)o).getLinkName());
            }
            objs = component.getObjects(edsCsiType.RaccordoGas);
            if (!Equals(objs, null))
            {
                foreach (csiObject o in objs)
                    ll.Add(((csiElement)o).getLinkName());
            }

            _ListofOrigini = ll.ToArray();
        }

        public override void checkRecapiti()
        {
            csiObject[] objs = null;
            List<string> ll = new List<string>();
            ll.Add("(non assegnato)");

            objs = component.getObjects(edsCsiType.ApparecchioGas);
            if (!Equals(objs, null))
            {
                foreach (csiObject o in objs)
                    ll.Add(((csiElement)o).getLinkName());
            }
            objs = component.getObjects(edsCsiType.UtenzaGas);
            if (!Equals(objs, null))
            {
                foreach (csiObject o in objs)
                    ll.Add(((csiElement)o).getLinkName());
            }
            objs = component.getObjects(edsCsiType.RaccordoGas);
            if (!Equals(objs, null))
            {
                foreach (csiObject o in objs)
                    ll.Add(((csiElement)o).getLinkName());
            }
            objs = component.getObjects(edsCsiType.ValvolaGas);
            if (!Equals(objs, null))
            {
                foreach (csiObject o in objs)
                    ll.Add(((csiElement)o).getLinkName());
            }
            _ListofRecapiti = ll.ToArray();
        }

        public override csiActionCommand checkActionCommand(csiActionCommand ac)
        {
            if (ac.cmd == (int)edsCmdListMnu.cmd_Aggiungi)
            {
                if (ac.mode == 0) ac.columns = "Nome;Tipologia;Lunghezza";
            }

            return ac;
        }
        public override Dictionary<string, csiActionCommand> getCommands()
        {
            Dictionary<string, csiActionCommand> commands = base.getCommands();
            // No commands are added here; this only guarantees a non-null dictionary for
            // getCommandKey.
            if (Equals(commands, null)) commands = new Dictionary<string, csiActionCommand>();
            return commands;
        }

        public override Boolean ExecuteAction(object sender, int action, int param1, int param2, string param3)
        {
            string key = component.getCommandKey(getCommands(), action);
            // Every action is handed to the base class.
            return base.ExecuteAction(sender, action, param1, param2, param3);
        }

        public override void onBeforeGraphCreate(csiObject.csiNewObjectRequest req)
        {
            if (req.ac.csiObj != null)
            {
                // The new object gets the DiramazioneGas style. When this branch's own Tipologia
                // is empty or "0", it is set to "D-AZ15".
                req.ac.csiObj.setVar("Stile", "DiramazioneGas");
                if (Tipologia.Equals("") || Tipologia.Equals("0")) setVar("Tipologia", "D-AZ15");
            }
        }

        /// <summary>
        /// Qv is fetched downstream and stored. With no recipient it falls through to return 0 and
        /// leaves Qv untouched. DH is computed and returned but not stored.
        /// </summary>
        public override double getImpiantoProperty(string Name, int dir, ICsiElementoImpianto end)
        {
            double value = 0;

            if (Name.Equals("Qv"))
            {
                ICsiElementoImpianto recap = getRecapito();
                if (!Equals(recap, null))
                {
                    // The same name is passed on, so the recipient answers "Qv" for itself.
                    Qv = recap.getImpiantoProperty(Name, dir, end);
                    return Qv;
                }
            }
            else if (Name.Equals("DH"))
            {
                double kcw = getTipologia().getParameter("Kcw");
                // A roughness of 0 is replaced by 1, so calcJ never gets a zero roughness from
                // here.
                if (kcw == 0) kcw = 1;
                // Diameter, roughness and flow are each divided by 1000, e.g. diametro 20, Kcw 0
                // and Qv 2 pass 0.02, 0.001 and 0.002.
                double J = libf_QBianche.calcJ((double)diametro / 1000,kcw/1000, Qv / 1000);

                // Loss is the gradient times the first length plus Leq, e.g. J = 0.5 with 10 m of
                // pipe and Leq 2 gives 6.
                double DH_calc = J * (getLunghezza(0) + Leq);
                return DH_calc;
            }
            return value;
        }

        public override csiObject getImpianto()
        {
            // The gas plant is the ImpiantoGas object at index 1.
            return component.getObject(edsCsiType.ImpiantoGas, 1);
        }

        public override csiVerifica getVerifica(int mode)
        {
            // A new check object is made on each call and its status is stored in the hidden
            // Verifica variable.
            csiVerificaIdraulica verifica = new csiVerificaIdraulica();
            setVar("Verifica", verifica.status);

            return verifica;
        }

        public override double calc(object sender, string varname, double value)
        {
            if (varname.Equals("Leq"))
            {
                // Leq is each fitting count times the local loss ImpGasNet returns for that
                // fitting kind at the internal diameter truncated to int. For example, 2 curves
                // and 1 tee give twice the "90" value plus the "a T" value. Any other variable
                // returns the value passed in.
                double l = curve90 * ImpGasNet.getDHLoc_CH4((int)diametro_interno, "90") +
                        raccT * ImpGasNet.getDHLoc_CH4((int)diametro_interno, "a T") +
                        raccCroce * ImpGasNet.getDHLoc_CH4((int)diametro_interno, "croce") +
                        raccGomito * ImpGasNet.getDHLoc_CH4((int)diametro_interno, "gomito") +
                        rubinetti * ImpGasNet.getDHLoc_CH4((int)diametro_interno, "rubinetto");
                return l;
            }

            return value;
        }

        [System.ComponentModel.DisplayName("Curve 90°")]
        [System.ComponentModel.Description("Numero di curve a 90°")]
        [System.ComponentModel.Category(catRaccordi)]
        public int curve90
        {
            get { return getVarI("curve90"); }
            set { setVar("curve90", value); }
        }

        [System.ComponentModel.DisplayName("Raccordi a T")]
        [System.ComponentModel.Description("Numero di raccordi a T")]
        [System.ComponentModel.Category(catRaccordi)]
        public int raccT
        {
            get { return getVarI("raccT"); }
            set { setVar("raccT", value); }
        }

        [System.ComponentModel.DisplayName("Raccordi a croce")]
        [System.ComponentModel.Description("Numero di raccordi a croce")]
        [System.ComponentModel.Category(catRaccordi)]
        public int raccCroce
        {
            get { return getVarI("raccCroce"); }
            set { setVar("raccCroce", value); }
        }

        [System.ComponentModel.DisplayName("Raccordi a gomito")]
        [System.ComponentModel.Description("Numero di raccordi a gomito")]
        [System.ComponentModel.Category(catRaccordi)]
        public int raccGomito
        {
            get { return getVarI("raccGomito"); }
            set { setVar("raccGomito", value); }
        }
        [System.ComponentModel.DisplayName("Rubinetti")]
        [System.ComponentModel.Description("Numero di rubinetti")]
        [System.ComponentModel.Category(catRaccordi)]
        public int rubinetti
        {
            get { return getVarI("rubinetti"); }
            set { setVar("rubinetti", value); }
        }

        [SdMAttribute(uSdM.mc_h, uSdM.mc_h)]
        [System.ComponentModel.Description("Portata volumica")]
        [System.ComponentModel.Category("D) Calcolo")]
        [System.ComponentModel.TypeConverter(typeof(selneNorDoubleConverter))]
        public double Qv
        {
            // Overwritten whenever getImpiantoProperty("Qv") finds a recipient.
            get { return getVarD("Qv"); }
            set { setVar("Qv", value); }
        }

        [SdMAttribute(uSdM.m, uSdM.m)]
        [System.ComponentModel.Editor(typeof(edsCalcObjectEditor), typeof(UITypeEditor))]
        [System.ComponentModel.DisplayName("Lunghezza equivalente")]
        [System.ComponentModel.Description("Lunghezza equivalente dei pezzi speciali")]
        [System.ComponentModel.Category("D) Calcolo")]
        [System.ComponentModel.TypeConverter(typeof(selneNorDoubleConverter))]
        public double Leq
        {
            get
            {
                // The stored value is what the DH calculation adds to the pipe length.
                return getVarD("Leq");
            }
            set { setVar("Leq", value); }
        }

        [SdMAttribute(uSdM.mbar, uSdM.mbar)]
        [DecimalAttribute(4)]
        [System.ComponentModel.DisplayName("Perdita totale a metro")]
        [System.ComponentModel.Description("Perdita di carico totale a metro")]
        [System.ComponentModel.Category("D) Calcolo")]
        [System.ComponentModel.TypeConverter(typeof(selneNorDoubleConverter))]
        public double DH_m
        {
            // Read-only; nothing in this class writes "DH_m".
            get { return getVarD("DH_m"); }
        }
        
        [SdMAttribute(uSdM.mbar, uSdM.mbar)]
        [DecimalAttribute(4)]
        [System.ComponentModel.DisplayName("Perdita totale")]
        [System.ComponentModel.Description("Perdita di carico totale")]
        [System.ComponentModel.Category("D) Calcolo")]
        [System.ComponentModel.TypeConverter(typeof(selneNorDoubleConverter))]
        public double DH
        {
            // Read-only; getImpiantoProperty("DH") does not write here, so this shows whatever is
            // already stored under "DH".
            get { return getVarD("DH"); }
        }

    }
}
