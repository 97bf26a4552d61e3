/*
 * A longitudinal profile (type 5026, "Profilo"): the chain of linear elements (pipes, channels, roads)
 * in the order they are run ("Elementi", as in every section), of network kind Tipo. In the profile
 * view a progressive p and an elevation z are drawn at x = X + p * ScalaX, y = Y + (z - QuotaRif) *
 * ScalaY: getChildRif gives each element this reference shifted to the element's start, invPrfX turns
 * a drawing x back into a progressive. The stakes (dataPic) are the vertices of the elements.
 */
using System;
using System.Collections.Generic;
using System.ComponentModel;

namespace selbeZa
{
    public class csiProfilo : csiSection
    {
        /// <summary>
        /// opzioni della vista profilo
        /// </summary>
        public class ViewOption
        {
            public ViewOption() { }
            /// <summary>
            /// disegna la linea di fondo di progetto, con colore e stile
            /// </summary>
            public bool bFondoProgetto = true;
            public csiColor colFP = csiColor.foreground;
            public PenStyle psFP = PenStyle.solid;
            /// <summary>
            /// disegna le linee piezometriche, riferite alla quota FondPressioni
            /// </summary>
            public bool bPiezometriche = false;
            public csiColor colPz = csiColor.foreground;
            public PenStyle psPz = PenStyle.solid;
            public double FondPressioni = 0;
        }

        /// <summary>
        /// picchetto del profilo
        /// </summary>
        public class dataPic
        {
            public string Nome;
            public double Progressiva;
            public double Quota;

            public dataPic(string Nome, double Progressiva, double Quota)
            {
                this.Nome = Nome;
                this.Progressiva = Progressiva;
                this.Quota = Quota;
            }
        }

        public csiProfilo(csiComponent component) : base(component) { }
        public csiProfilo(csiComponent component, int index) : base(component, index) { }

        public override void setDefault()
        {
            base.setDefault();
            Nome = component.getNextName(csiType(), "P");
            ScalaX = 1;
            ScalaY = 10;
        }

        public override string objectName()
        {
            return "Profilo";
        }

        public override string objectListName()
        {
            return "Profili";
        }

        public override int csiType()
        {
            return 5026;
        }

        #region proprietà
        [Category("A) Generale"), Description("Tipo di rete del profilo")]
        public int Tipo
        {
            get { return getVarI("Tipo"); }
            set { setVar("Tipo", value); }
        }

        [Category("C) Visualizzazione"), Description("Scala delle progressive")]
        public double ScalaX
        {
            get { return getVarD("ScalaX"); }
            set { setVar("ScalaX", value); }
        }

        [Category("C) Visualizzazione"), Description("Scala delle quote")]
        public double ScalaY
        {
            get { return getVarD("ScalaY"); }
            set { setVar("ScalaY", value); }
        }

        [Category("C) Visualizzazione"), Description("Quota di riferimento (m)")]
        public double QuotaRif
        {
            get { return getVarD("QuotaRif"); }
            set { setVar("QuotaRif", value); }
        }

        /// <summary>
        /// elementi del profilo in ordine
        /// </summary>
        [Browsable(false)]
        public csiObjectInSelection[] Elementi
        {
            get { return getElements(); }
        }
        #endregion

        private double sx { get { return ScalaX != 0 ? ScalaX : 1; } }
        private double sy { get { return ScalaY != 0 ? ScalaY : 1; } }

        /// <summary>
        /// posizione (da 1) dell'elemento nel profilo, 0 se non vi appartiene
        /// </summary>
        public int getPos(csiObject elem)
        {
            csiObjectInSelection[] els = getElements();
            for (int i = 1; i <= els.Length; i++)
                if (els[i - 1].ot_type == elem.csiType() && els[i - 1].objID == elem.ID) return i;
            return 0;
        }

        /// <summary>
        /// progressiva di inizio dell'elemento nel profilo
        /// </summary>
        public double getProgElem(csiObject elem)
        {
            double prog = 0;
            foreach (csiObjectInSelection ois in getElements())
            {
                if (ois.ot_type == elem.csiType() && ois.objID == elem.ID) return prog;
                csiProduct p = ois.getCsiObject(component) as csiProduct;
                if (p != null) prog += csiRappresentazioneMultiLinea.getLunghezza(p);
            }
            return prog;
        }

        /// <summary>
        /// lunghezza del profilo (somma degli elementi)
        /// </summary>
        public override double getLunghezza(int drawmode)
        {
            double l = 0;
            foreach (csiObjectInSelection ois in getElements())
            {
                csiProduct p = ois.getCsiObject(component) as csiProduct;
                if (p != null) l += csiRappresentazioneMultiLinea.getLunghezza(p);
            }
            return l;
        }

        /// <summary>
        /// inserisce un elemento alla posizione pos (da 1)
        /// </summary>
        public void insertElement(int pos, csiObjectInSelection ois)
        {
            List<csiObjectInSelection> list = new List<csiObjectInSelection>(getElements());
            if (pos < 1) pos = 1;
            if (pos > list.Count + 1) pos = list.Count + 1;
            list.Insert(pos - 1, ois);
            saveElements(list.ToArray());
        }

        /// <summary>
        /// progressiva corrispondente all'ascissa x del disegno
        /// </summary>
        public double invPrfX(double x)
        {
            return (x - getX(false)) / sx;
        }

        /// <summary>
        /// riferimento di disegno dell'elemento: origine spostata all'inizio dell'elemento
        /// </summary>
        public override csiRifInfo getChildRif(csiObject elem)
        {
            return new csiRifInfo(getX(false) + getProgElem(elem) * sx, getY(false) - QuotaRif * sy, 0, sx, sy, 0);
        }

        #region picchetti
        /// <summary>
        /// picchetti: i vertici degli elementi, per progressiva crescente
        /// </summary>
        public List<dataPic> getPics()
        {
            List<dataPic> pics = new List<dataPic>();
            double prog0 = 0;
            foreach (csiObjectInSelection ois in getElements())
            {
                csiProduct p = ois.getCsiObject(component) as csiProduct;
                if (p == null) continue;
                p.coords = p.loadCoords(0);
                if (p.coords == null) continue;
                int n = csiRappresentazioneMultiLinea.getNumVertex(p);
                for (int v = 1; v <= n; v++)
                {
                    double prog = prog0 + csiRappresentazioneMultiLinea.getProg(p, v, false);
                    if (pics.Count > 0 && Math.Abs(pics[pics.Count - 1].Progressiva - prog) < 1e-6) continue;
                    pics.Add(new dataPic(p.getName() + "." + v.ToString(), prog, p.coords[v - 1].z));
                }
                prog0 += csiRappresentazioneMultiLinea.getLunghezza(p);
            }
            return pics;
        }

        public dataPic getNextPic(double prog)
        {
            foreach (dataPic d in getPics())
                if (d.Progressiva > prog + 1e-6) return d;
            return null;
        }

        public dataPic getPreviousPic(double prog)
        {
            dataPic prev = null;
            foreach (dataPic d in getPics())
            {
                if (d.Progressiva >= prog - 1e-6) break;
                prev = d;
            }
            return prev;
        }

        public dataPic getFirstPic(double prog)
        {
            List<dataPic> pics = getPics();
            return pics.Count > 0 ? pics[0] : null;
        }

        public dataPic getLastPic(double prog)
        {
            List<dataPic> pics = getPics();
            return pics.Count > 0 ? pics[pics.Count - 1] : null;
        }
        #endregion

        /// <summary>
        /// aggiunge un profilo della rete tipo con gli elementi indicati ("tipo.ID;tipo.ID;...")
        /// </summary>
        public static csiProfilo add(csiComponent component, int tipo, string descrizione, string keys)
        {
            if (string.IsNullOrEmpty(keys)) return null;
            csiProfilo p = new csiProfilo(component);
            p.createDataRow();
            p.setDefault();
            p.Tipo = tipo;
            p.Descrizione = descrizione.Equals("") ? "Profilo " + p.Nome : descrizione;
            p.setElements(keys);
            component.addNewObject(p);
            return p;
        }
    }
}
