using System;
using System.Collections.Generic;
using System.ComponentModel;
using System.Drawing.Design;
using System.Windows.Forms.Design;
using System.Xml.Serialization;
using System.Data.SqlClient;
using System.Data;
using System.Data.Odbc;

namespace selbeZa
{
    /// <summary>
    /// Classe per la gestione delle info di Forma 3D
    /// </summary>
    public class csiForma3D : csiObject
    {
        public csiForma3D(csiComponent component) : base(component, 0)
        { }
        /// <summary>
        /// Costruttore con definizione dal parametri definita in una stringa formattata
        /// </summary>
        /// <param name="component"></param>
        /// <param name="parameters"></param>
        public csiForma3D(csiComponent component, string parameters) : base(component, 0)
        {
            createDataRow();
            set(parameters);
        }
        /// <summary>
        /// Costruttore con definizione da indice nell'elenco
        /// </summary>
        /// <param name="component"></param>
        /// <param name="index"></param>
        public csiForma3D(csiComponent component, int index) : base(component, index)
        {
            init();
        }
        /// <summary>
        /// Override: imposta i valori iniziali delle variabili di classe
        /// </summary>
        public override void setDefault()
        {
            base.setDefault();
        }
        /// <summary>
        /// Override: impostazioni dopo l'inserimento del DataRow nell Layers
        /// </summary>
        public override void init()
        {
            base.init();
        }
        /// <summary>
        /// Override: Restituisce il nome dll'oggetto
        /// </summary>
        /// <returns></returns>
        public override string objectName()
        {
            return "Forma3D";
        }
        /// <summary>
        /// Override: Restituisce il nome dll'oggetto
        /// </summary>
        /// <returns></returns>
        public override string objectListName()
        {
            return "Forme3D";
        }
        /// <summary>
        /// Override: restituisce il tipo di oggetto (come da csiType.h)
        /// </summary>
        /// <returns></returns>
        public override int csiType()
        {
            return 265;
        }
        /// <summary>
        /// Override: Restituisce True se l'oggetto appartiene a livello singolo
        /// </summary>
        /// <returns></returns>
        public override bool isSingle()
        {
            return true;
        }
        /// <summary>
        /// Colonne da nascondere per la visualizzazione da proprietà
        /// </summary>
        /// <returns></returns>
        public override string[] getHideProperties()
        {
            List<string> cols = new List<string>();
            // modalità di disegno
            if (Tipo.Equals("Cubo"))
                cols.AddRange(new string[] { "Raggio", "Punti" });
            else if (Tipo.Equals("Cilindro"))
                cols.AddRange(new string[] { "Lunghezza", "Larghezza", "Punti" });
            else if (Tipo.Equals("Sfera"))
                cols.AddRange(new string[] { "Lunghezza", "Larghezza", "Altezza", "Punti" });
            return cols.ToArray();
        }
        // elenco forme disponibili
        public static string[] _ListofForme = new string[] { "Cubo", "Cilindro", "Sfera" };
        private class objStringConverter : StringConverter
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
                if (context.PropertyDescriptor.Name.Equals("Tipo"))
                    return new StandardValuesCollection(_ListofForme);
                return null;
            }
        }


        #region Proprietà

        /// <summary>
        /// Override ToString: Restituisce la stringa di indentificazione dell'istanza
        /// </summary>
        public override string ToString()
        {
            if (Tipo.Equals("Cubo"))
                return Tipo + "(" + ExtConvert.ToString(Lunghezza) + "m x" + ExtConvert.ToString(Larghezza) + "m x" + ExtConvert.ToString(Altezza) + "m)";
            else if (Tipo.Equals("Cilindro"))
                return Tipo + "(" + ExtConvert.ToString(Raggio) + "m x" + ExtConvert.ToString(Altezza) + "m)";
            else if (Tipo.Equals("Sfera"))
                return Tipo + "(" + ExtConvert.ToString(Raggio) + "m)";
            return Tipo;
        }

        [Description("Tipo di geometria della forma")]
        [Category("C) Geometria")]
        [TypeConverter(typeof(objStringConverter))]
        [Refresh(true, false, false)]
        public string Tipo
        {
            get { return getCheckString("Tipo", _ListofForme[0]); }
            set { setVar("Tipo", value); }
        }
        [SdM(uSdM.m, uSdM.ft)]
        [Description("Lunghezza")]
        [Category("C) Geometria")]
        [TypeConverter(typeof(selneNorDoubleConverter))]
        [Decimal(4)]
        public double Lunghezza
        {
            get { return getVarD("Lunghezza"); }
            set { setVar("Lunghezza", value); }
        }
        [SdM(uSdM.m, uSdM.ft)]
        [Description("Larghezza")]
        [Category("C) Geometria")]
        [TypeConverter(typeof(selneNorDoubleConverter))]
        [Decimal(4)]
        public double Larghezza
        {
            get { return getVarD("Larghezza"); }
            set { setVar("Larghezza", value); }
        }
        [SdM(uSdM.m, uSdM.ft)]
        [Description("Altezza")]
        [Category("C) Geometria")]
        [TypeConverter(typeof(selneNorDoubleConverter))]
        [Decimal(4)]
        public double Altezza
        {
            get { return getVarD("Altezza"); }
            set { setVar("Altezza", value); }
        }
        [SdM(uSdM.m, uSdM.ft)]
        [Description("Raggio")]
        [Category("C) Geometria")]
        [TypeConverter(typeof(selneNorDoubleConverter))]
        [Decimal(4)]
        public double Raggio
        {
            get { return getVarD("Raggio"); }
            set { setVar("Raggio", value); }
        }
        [SdM(uSdM.m, uSdM.inch)]
        [Editor(typeof(edsCoordsEditor), typeof(UITypeEditor))]
        [Description("Punti")]
        [Category("C) Geometria")]
        [Decimal(4)]
        public point3D[] Punti
        {
            get { return loadCoords(0); }
            set { saveCoords(0, value); }
        }

        /// <summary>
        /// Carica le coordinate dal datarow (in formato stringa)
        /// </summary>
        /// <returns></returns>
        public override point3D[] loadCoords(int drawmode)
        {
            string s = getVarS("Punti");
            if (Object.Equals(s, null)) return null;
            if (s.Equals("")) return null;
            // lettura
            string[] val = s.Split(';');
            if (val.Length < 9) return null;
            point3D[] coords = new point3D[val.Length / 3];
            for (int i = 1, j = 1; i <= val.Length; i += 3, j++)
                coords[j-1] = new point3D(ToDouble(val[i-1]), ToDouble(val[i]), ToDouble(val[i+1]));
            // restituisce
            return coords;
        }
        /// <summary>
        /// Salva le coordinate dal datarow (in formato stringa)
        /// </summary>
        /// <returns></returns>
        public override void saveCoords(int drawmode, point3D[] coords)
        {
            if (Object.Equals(row, null) || coords == null) return;
            // converte in stringa
            string s = "";
            for (int i = 1; i <= coords.Length; i++)
            {
                if (i > 1) s += ";";
                s = s + coords[i - 1].x.ToString() + ";" + coords[i - 1].y.ToString() + ";" + coords[i - 1].z.ToString();
            }
            setVar("Punti", s);
        }

        #endregion

        #region ---------------  Funzioni  ----------------------------------------------------

        /// <summary>
        /// Funzione per creare un nuovo oggetto della classe csiForma3D
        /// </summary>
        /// <param name="component"></param>
        /// <param name="ID"></param>
        /// <returns></returns>
        public static csiForma3D add(csiComponent component, int ID)
        {
            csiForma3D opt = new csiForma3D(component);
            opt.createDataRow();
            opt.setDefault();
            if (ID > 0)
                opt.ID = ID;
            // inserisce come nuovo oggetto nell'archivio
            component.addNewObject(opt);
            return opt;
        }
        /// <summary>
        /// Definisce la forma dai parametri
        /// </summary>
        /// <param name="parameters"></param>
        public void set(string parameters)
        {
            string[] par = parameters.Split(';');
            if (par == null) return;
            if (par.Length < 2) return;
            Tipo = par[0];
            if (Tipo.Equals("Cubo") && par.Length >= 4)
            {
                Lunghezza = ExtConvert.ToDouble(par[1]);
                Larghezza = ExtConvert.ToDouble(par[2]);
                Altezza = ExtConvert.ToDouble(par[3]);
            }
            else if (Tipo.Equals("Cilindro") && par.Length >= 3)
            {
                Raggio = ExtConvert.ToDouble(par[1]);
                Altezza = ExtConvert.ToDouble(par[2]);
            }
            else if (Tipo.Equals("Sfera") && par.Length >= 2)
            {
                Raggio = ExtConvert.ToDouble(par[1]);
            }
        }
        /// <summary>
        /// Restituisce i parametri di definizione
        /// </summary>
        /// <returns></returns>
        public string get()
        {
            if (Tipo.Equals("Cubo"))
                return Tipo + ";" + ExtConvert.ToString(Lunghezza) + ";" + ExtConvert.ToString(Larghezza) + ";" + ExtConvert.ToString(Altezza);
            else if (Tipo.Equals("Cilindro"))
                return Tipo + ";" + ExtConvert.ToString(Raggio) + ";" + ExtConvert.ToString(Altezza);
            else if (Tipo.Equals("Sfera"))
                return Tipo + ";" + ExtConvert.ToString(Raggio);
            return "Cubo;1;1;1";
        }

        /// <summary>
        /// Restituisce il valore di Lunghezza nell'unità di misura indicata: m, mm, cm, ft, inch (default m)
        /// </summary>
        /// <param name="u">Unità di misura: uSdM_L.m, uSdM_L.mm, uSdM_L.cm, uSdM_L.ft, uSdM_L.inch</param>
        /// <returns></returns>
        public double getLunghezza(uSdM_L u)
        {
            return SdM.Convert(uSdM_L.m, u, Lunghezza);
        }
        /// <summary>
        /// Restituisce il valore di Larghezza nell'unità di misura indicata: m, mm, cm, ft, inch (default m)
        /// </summary>
        /// <param name="u">Unità di misura: uSdM_L.m, uSdM_L.mm, uSdM_L.cm, uSdM_L.ft, uSdM_L.inch</param>
        /// <returns></returns>
        public double getLarghezza(uSdM_L u)
        {
            return SdM.Convert(uSdM_L.m, u, Larghezza);
        }
        /// <summary>
        /// Restituisce il valore di Altezza nell'unità di misura indicata: m, mm, cm, ft, inch (default m)
        /// </summary>
        /// <param name="u">Unità di misura: uSdM_L.m, uSdM_L.mm, uSdM_L.cm, uSdM_L.ft, uSdM_L.inch</param>
        /// <returns></returns>
        public double getAltezza(uSdM_L u)
        {
            return SdM.Convert(uSdM_L.m, u, Altezza);
        }
        /// <summary>
        /// Restituisce il valore di Raggio nell'unità di misura indicata: m, mm, cm, ft, inch (default m)
        /// </summary>
        /// <param name="u">Unità di misura: uSdM_L.m, uSdM_L.mm, uSdM_L.cm, uSdM_L.ft, uSdM_L.inch</param>
        /// <returns></returns>
        public double getRaggio(uSdM_L u)
        {
            return SdM.Convert(uSdM_L.m, u, Raggio);
        }

        /// <summary>
        /// Override: Restituisce un elenco di comandi
        /// </summary>
        /// <returns></returns>
        public override Dictionary<string, csiActionCommand> getCommands()
        {
            Dictionary<string, csiActionCommand> commands = new Dictionary<string, csiActionCommand>();
            // comando disegna 3D
            csiActionCommand cmd1 = new csiActionCommand(component, this);
            cmd1.cmd = 5;
            cmd1.ot_type = csiType();
            cmd1.objID = ID;
            cmd1.drawmode = 1;
            cmd1.title = "Disegna 3D";
            cmd1.icon = 1058;
            commands.Add(cmd1.title, cmd1);
            // ritorna
            return commands;
        }
        #endregion
    }
}
