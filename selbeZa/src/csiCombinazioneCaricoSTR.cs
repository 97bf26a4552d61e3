using System;
using System.ComponentModel;

namespace selbeZa
{
    public class csiCombinazioneCaricoSTR : csiCombinazioneCarico
    {

        /// <summary>
        /// incrementa il contatore di uno e restituisce un csiCombinazioneCarico con index=numerodiobject,non inizializzato.
        /// </summary>
        /// <param name="component">componente grasshopper a cui appartiene l'oggetto</param>
        public csiCombinazioneCaricoSTR(csiComponent component) : base(component, 0)
        {
        }

        /// <summary>
        /// restituisce un csiCombinazioneCarico con index=index, inizializzandolo.
        /// </summary>
        /// <param name="component">componente grasshopper a cui appartiene l'oggetto</param>
        /// <param name="index">codice dell'oggetto</param>
        public csiCombinazioneCaricoSTR(csiComponent component, int index) : base(component, index)
        {
            init();
        }

        /// <summary>
        /// restituisce un csiCombinazioneCarico con index=index, ed eventualmente lo inizializza
        /// </summary>
        /// <param name="component">componente grasshopper a cui appartiene l'oggetto</param>
        /// <param name="index">codice dell'oggetto</param>
        /// <param name="bInit">true => inizializzazione</param>
        public csiCombinazioneCaricoSTR(csiComponent component, int index, bool bInit) : base(component, index)
        {
            if (bInit) init();
        }

        public override void init()
        {
            base.init();
        }

        public override void setDefault()
        {
            base.setDefault();
        }

        public override csiCheck getCheck(checkMode mode)
        {
            if (mode == checkMode.insert && component.getDataCount(csiType(), "Nome", Nome) > 0)
                return csiCheck.getFalse("Nome già esistente");
            else if (Nome.Equals(""))
                return csiCheck.getFalse("Nome non assegnato");

            return csiCheck.getTrue();
        }

        public override string objectName()
        {
            return "CombinazioneCaricoSTR";
        }

        public override int csiType()
        {
            return 139;
        }

        public static void checkExists(csiComponent component, string Nome, string Descrizione, double sigmac, double tauc, double sigmaf,
                                    double G1_fav, double G1_sfav, double G2_fav, double G2_sfav,
                                    double Q_fav, double Q_sfav, double E_fav, double E_sfav)
        {
            // verifico se la combinazione di carico esiste già:
            //      nel caso non esista la aggiungo al model 
            csiCombinazioneCaricoSTR obj = (csiCombinazioneCaricoSTR)component.getObject(139, "Nome", Nome);

            if (Equals(obj, null))
            {
                // la combinazione di carico non esiste la aggiungo al model
                obj = new csiCombinazioneCaricoSTR(component);

                // inizializzazione
                obj.createDataRow();
                obj.setDefault();

                // assegnazione
                obj.Nome = Nome;
                obj.Descrizione = Descrizione;
                obj.sigmac = sigmac;
                obj.tauc = tauc;
                obj.sigmaf = sigmaf;
                obj.G1_fav = G1_fav;
                obj.G1_sfav = G1_sfav;
                obj.G2_fav = G2_fav;
                obj.G2_sfav = G2_sfav;
                obj.Q_fav = Q_fav;
                obj.Q_sfav = Q_sfav;
                obj.E_fav = E_fav;
                obj.E_sfav = E_sfav;

                component.addNewObject(obj);
            }
        }

        /// <summary>
        /// Coefficiente parziale G1 favorevole
        /// </summary>
        [Description("Coefficiente parziale G1 favorevole"), Category("B) Azioni")]
        public double G1_fav
        {
            get
            {
                return getVarD("G1_fav");
            }
            set
            {
                setVar("G1_fav", value);
            }
        }

        /// <summary>
        /// Coefficiente parziale G1 sfavorevole
        /// </summary>
        [Description("Coefficiente parziale G1 sfavorevole"), Category("B) Azioni")]
        public double G1_sfav
        {
            get
            {
                return getVarD("G1_sfav");
            }
            set
            {
                setVar("G1_sfav", value);
            }
        }

        /// <summary>
        /// Coefficiente parziale G2 favorevole
        /// </summary>
        [Description("Coefficiente parziale G2 favorevole"), Category("B) Azioni")]
        public double G2_fav
        {
            get
            {
                return getVarD("G2_fav");
            }
            set
            {
                setVar("G2_fav", value);
            }
        }

        /// <summary>
        /// Coefficiente parziale G2 sfavorevole
        /// </summary>
        [Description("Coefficiente parziale G2 sfavorevole"), Category("B) Azioni")]
        public double G2_sfav
        {
            get
            {
                return getVarD("G2_sfav");
            }
            set
            {
                setVar("G2_sfav", value);
            }
        }

        /// <summary>
        /// Coefficiente parziale Q favorevole
        /// </summary>
        [Description("Coefficiente parziale Q favorevole"), Category("B) Azioni")]
        public double Q_fav
        {
            get
            {
                return getVarD("Q_fav");
            }
            set
            {
                setVar("Q_fav", value);
            }
        }

        /// <summary>
        /// Coefficiente parziale Q sfavorevole
        /// </summary>
        [Description("Coefficiente parziale Q sfavorevole"), Category("B) Azioni")]
        public double Q_sfav
        {
            get
            {
                return getVarD("Q_sfav");
            }
            set
            {
                setVar("Q_sfav", value);
            }
        }

        /// <summary>
        /// Coefficiente parziale E favorevole
        /// </summary>
        [Description("Coefficiente parziale E favorevole"), Category("B) Azioni")]
        public double E_fav
        {
            get
            {
                return getVarD("E_fav");
            }
            set
            {
                setVar("E_fav", value);
            }
        }

        /// <summary>
        /// Coefficiente parziale E sfavorevole
        /// </summary>
        [Description("Coefficiente parziale E sfavorevole"), Category("B) Azioni")]
        public double E_sfav
        {
            get
            {
                return getVarD("E_sfav");
            }
            set
            {
                setVar("E_sfav", value);
            }
        }

        //--

        /// <summary>
        /// Coefficiente di sicurezza per fattori di resistenza limite sigmac
        /// </summary>
        [Description("Fattore di resistenza limite sigmac"), Category("M) Materiali")]
        public double sigmac
        {
            get
            {
                return getVarD("sigmac");
            }
            set
            {
                setVar("sigmac", value);
            }
        }

        /// <summary>
        /// Coefficiente di sicurezza per fattori di resistenza limite tauc
        /// </summary>
        [Description("Fattore di resistenza limite tauc"), Category("M) Materiali")]
        public double tauc
        {
            get
            {
                return getVarD("tauc");
            }
            set
            {
                setVar("tauc", value);
            }
        }

        /// <summary>
        /// Coefficiente di sicurezza per fattori di resistenza limite sigmaf
        /// </summary>
        [Description("Fattore di resistenza limite sigmaf"), Category("M) Materiali")]
        public double sigmaf
        {
            get
            {
                return getVarD("sigmaf");
            }
            set
            {
                setVar("sigmaf", value);
            }
        }
    }
}
