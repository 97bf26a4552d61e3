/*
 * A water-main pipe (type 124, "Condotta"): a pressure pipe of the water network. It adds the fixture
 * units it serves (UCf cold, UCc hot, summed by the water plant), the elements inserted along it
 * (elemInterni: manholes, anchor blocks... linked to it by Link/LinkPos) and the creation helpers.
 */
using System;
using System.ComponentModel;

namespace selbeZa
{
    public class csiCondotta : csiCondottaPressione
    {
        /// <summary>
        /// elementi inseriti lungo la condotta (caricati dal chiamante)
        /// </summary>
        public csiObject[] elemInterni = null;

        public csiCondotta(csiComponent component) : base(component) { }
        public csiCondotta(csiComponent component, int index) : base(component, index) { }

        public override string objectName()
        {
            return "Condotta";
        }

        public override string objectListName()
        {
            return "Condotte";
        }

        public override int csiType()
        {
            return 124;
        }

        [Category("V) Verifica"), Description("Unità di carico acqua fredda")]
        public double UCf
        {
            get { return getVarD("UCf"); }
            set { setVar("UCf", value); }
        }

        [Category("V) Verifica"), Description("Unità di carico acqua calda")]
        public double UCc
        {
            get { return getVarD("UCc"); }
            set { setVar("UCc", value); }
        }

        [Category("V) Verifica"), Description("Portata nera (l/s)")]
        public double Qn
        {
            get { return getVarD("Qn"); }
            set { setVar("Qn", value); }
        }

        [Category("V) Verifica"), Description("Area colante")]
        public double Ac
        {
            get { return getVarD("Ac"); }
            set { setVar("Ac", value); }
        }

        [Category("V) Verifica"), Description("Coefficiente di afflusso")]
        public double Phi
        {
            get { return getVarD("Phi"); }
            set { setVar("Phi", value); }
        }

        /// <summary>
        /// collega l'elemento alla condotta al vertice indicato (da 1) e lo posiziona sul vertice
        /// </summary>
        public void inserisciElemento(csiObject elem, int vertice)
        {
            coords = loadCoords(0);
            elem.setVar("Link", getLink());
            elem.setVar("LinkPos", vertice.ToString());
            if (coords != null && vertice >= 1 && vertice <= coords.Length)
            {
                csiRifInfo rif = getRif();
                elem.setVar("X", rif.x + coords[vertice - 1].x);
                elem.setVar("Y", rif.y + coords[vertice - 1].y);
            }
        }

        /// <summary>
        /// aggiunge una condotta con le coordinate indicate e la tipologia di default delle tubazioni
        /// </summary>
        public static csiCondotta add(csiComponent component, string Name, point3D[] coords)
        {
            csiCondotta c = new csiCondotta(component);
            c.createDataRow();
            c.setDefault();
            if (Object.Equals(component.getObject(c.csiType(), "Nome", Name), null)) c.Nome = Name;
            c.saveCoords(0, coords);
            csiTipologia t = component.getFirstTipologia(c.csiType(), "Materiali.tubazioni");
            if (t != null) c.Tipologia = t.Nome;
            component.addNewObject(c);
            return c;
        }
    }
}
