/*
 * Keeps a project's concrete and steel choices as named variables, read and written through getVar
 * and setVar and grouped into the two categories below. Choosing a concrete, at init or through
 * find, copies Rck, fck, fctk and Ecm from the parameters of the chosen csiTipo. Those four
 * properties have no setter, so they change only with the concrete or through copyFrom. Only the
 * constructors that take an index (with bInit true, if given) run init. init puts C20_25 in an
 * empty concrete name and fills the steel-type list that all instances share.
 */
using System;
using System.ComponentModel;
using System.Drawing.Design;

namespace selbeZa
{
    public class csiOpzioniMateriali : csiObject
    {
        public static string[] _ListofTipiCalcestruzzo;
       /// <summary>
       /// Category name used by the concrete properties below; changing the text moves all of them
       /// to another group together.
       /// </summary>
       public const string catCls = "B) Calcestruzzo";
        /// <summary>
        /// Static and shared by every instance; each run of init replaces it with the list that
        /// fillStringList returns.
        /// </summary>
        public static string[] _ListofTipiAcciaio;
        public const string catFeB = "C) Acciaio";

        /// <summary>
        /// Unlike the other two constructors, this one never calls init, so Calcestruzzo may stay
        /// empty and the four strength values stay unset.
        /// </summary>
        public csiOpzioniMateriali(csiComponent component)
            : base(component, 0)
        {
        }

        public csiOpzioniMateriali(csiComponent component, int index)
            : base(component, index)
        {
            init();
        }

        /// <summary>
        /// With bInit false the object is left as the base constructor built it, and init is not
        /// run.
        /// </summary>
        public csiOpzioniMateriali(csiComponent component, int index, bool bInit)
            : base(component, index)
        {
            if (bInit)
                init();
        }

        public override void init()
        {
            base.init();
            // An empty name is replaced before the lookup, so getTipo is never asked for an empty
            // concrete name here.
            if (Calcestruzzo.Equals(""))
                Calcestruzzo = "C20_25";
            // Called even when the lookup returns null; in that case onChangeCls clears the four
            // strength values to empty strings.
            onChangeCls(component.getTipo("Calcestruzzi", Calcestruzzo));

            _ListofTipiAcciaio = component.fillStringList(_ListofTipiAcciaio, 208, "Nome", "Categoria", "Materiali.acciai", false);
        }

        public override void setDefault()
        {
            base.setDefault();
        }

        public override string objectName()
        {
            return "OpzioniMateriali";
        }

        public override int csiType()
        {
            return csiObjType.CSI_OPZIONIMATERIALI;
        }

       public override bool isSingle()
        {
            return true;
        }

        public override int getIcon(int mode)
        {
            return csiIcons.OpzioniMateriali;
        }

        /// <summary>
        /// Maps the two property names to their material class names; any other name goes to the
        /// base class.
        /// </summary>
        public override object getDefaultClass(string tipo)
        {
            if(tipo.Equals("Calcestruzzo"))
                return "Materiali.calcestruzzi";
            if (tipo.Equals("Acciaio"))
                return "Materiali.acciai";
            return base.getDefaultClass(tipo);
        }

        /// <summary>
        /// For the two properties with the find editor, this opens a list of base types filtered by
        /// category and returns the chosen name. A null result or an empty name returns the
        /// unchanged value, so a cancelled choice keeps the current material.
        /// </summary>
        public override string find(object sender, string varname, string value)
        {
            if (varname.Equals("Calcestruzzo"))
            {
                csiTipo t = (csiTipo)csiActionCommand.SelectByListEditor(component.cmpTipiBase,
                    this, "Selezionare il calcestruzzo", csiObjType.CSI_TIPOBASE, "Categoria='Calcestruzzi'", true);

                if (t != null && !t.Nome.Equals(""))
                {
                    // The strengths must be set here, because the Calcestruzzo setter stores only
                    // the name and does not refresh them.
                    onChangeCls(t);
                    return t.Nome;
                }
                else
                    return value;
            }
            else if (varname.Equals("Acciaio"))
            {
                csiTipo t = (csiTipo)csiActionCommand.SelectByListEditor(component.cmpTipiBase,
                    this, "Selezionare il tipo di acciaio", csiObjType.CSI_TIPOBASE, "Categoria='Acciai.ca'", true);

                if (t != null && !t.Nome.Equals(""))
                {
                    onChangeAcciaio(t);
                    return t.Nome;
                }
                else
                    return value;
            }
            // Any other variable name keeps its current value.
            return value;
        }

        /// <summary>
        /// Expects csiObj to be a csiOpzioniMateriali. The four strengths are copied with setVar
        /// directly, because their properties are read-only.
        /// </summary>
        public override void copyFrom(csiObject csiObj)
        {
            base.copyFrom(csiObj);
            csiOpzioniMateriali opz = csiObj as csiOpzioniMateriali;
            setVar("Calcestruzzo", opz.Calcestruzzo);
            setVar("Rck", opz.Rck);
            setVar("fck", opz.fck);
            setVar("fctk", opz.fctk);
            setVar("Ecm", opz.Ecm);

            setVar("Esposizione", opz.Esposizione);
            setVar("Consistenza", opz.Consistenza);
            setVar("Dmax", opz.Dmax);
            setVar("CementoMin", opz.CementoMin);
            setVar("ACmax", opz.ACmax);

            setVar("Acciaio", opz.Acciaio);
            setVar("Copriferro", opz.Copriferro);

        }
        /// <summary>
        /// Copies the four strength values from the named parameters of the type. A null type
        /// writes empty strings instead, so stale values from the previous concrete do not stay.
        /// </summary>
        private void onChangeCls(csiTipo t)
        {
            if (t != null)
            {
                setVar("Rck", t.getParameter("Rck"));
                setVar("fck", t.getParameter("fck"));
                setVar("fctk", t.getParameter("fctk"));
                setVar("Ecm", t.getParameter("Ecm"));
            }
            else
            {
                setVar("Rck", "");
                setVar("fck", "");
                setVar("fctk", "");
                setVar("Ecm", "");
            }
        }
        private void onChangeAcciaio(csiTipo t)
        {
            if (t != null)
            {
            }
            else
            {
            }
        }

        /// <summary>
        /// Resolves the stored name on every call; nothing is cached, so a renamed Calcestruzzo
        /// takes effect at once.
        /// </summary>
        public csiTipo getCls()
        {
            return component.getTipo("Calcestruzzi", Calcestruzzo);
        }
        /// <summary>
        /// Like getCls, this looks up the stored steel name each time it is called.
        /// </summary>
        public csiTipo getAcciaio()
        {
            return component.getTipo("Acciai", Acciaio);
        }

        /// <summary>
        /// Setting this name alone leaves Rck, fck, fctk and Ecm as they were; only init and find
        /// reload them.
        /// </summary>
        [Editor(typeof(edsFindObjectEditor), typeof(UITypeEditor))]
        [Description("Calcestruzzo")]
        [Category(csiOpzioniMateriali.catCls)]
        [Position(-1, 1, 1)]
        public string Calcestruzzo
        {
            get
            {
                return getVarS("Calcestruzzo");
            }
            set
            {
                setVar("Calcestruzzo", value);
            }
        }

        /// <summary>
        /// Read-only: set only by onChangeCls from the selected concrete or by copyFrom.
        /// </summary>
        [Description("Resistenza caratteristica cubica a compressione")]
        [Category(csiOpzioniMateriali.catCls)]
        [Position(-1, 1, 2)]
        public double Rck
        {
            get
            {
                return getVarD("Rck");
            }
        }
        
        [Description("Resistenza caratteristica cilindrica a compressione")]
        [Category(csiOpzioniMateriali.catCls)]
        [Position(-1, 1, 3)]
        public double fck
        {
            get
            {
                return getVarD("fck");
            }
        }
        
        [Description("Resistenza caratteristica cilindrica a trazione")]
        [Category(csiOpzioniMateriali.catCls)]
        [Position(-1, 1, 4)]
        public double fctk
        {
            get
            {
                return getVarD("fctk");
            }
        }

        [Description("Modulo elastico")]
        [Category(csiOpzioniMateriali.catCls)]
        [Position(-1, 1, 5)]
        public double Ecm
        {
            get
            {
                return getVarD("Ecm");
            }
        }


        /// <summary>
        /// Read through getCheckString with an empty fallback, unlike the plain getVarS used for
        /// Calcestruzzo.
        /// </summary>
        [Description("Classe di esposizione")]
        [Category(csiOpzioniMateriali.catCls)]
        public string Esposizione
        {
            get
            {
                string strCls = getCheckString("Esposizione", "");
                return strCls;
            }
            set
            {
                setVar("Esposizione", value);
            }
        }

        /// <summary>
        /// Read the same way as Esposizione, with an empty fallback.
        /// </summary>
        [Description("Classe di consistenza")]
        [Category(csiOpzioniMateriali.catCls)]
        public string Consistenza
        {
            get
            {
                string strCls = getCheckString("Consistenza", "");
                return strCls;
            }
            set
            {
                setVar("Consistenza", value);
            }
        }

        [SdMAttribute(uSdM.mm, uSdM.inch)]
        [Description("Diametro massimo inerti")]
        [Category(csiOpzioniMateriali.catCls)]
        public double Dmax
        {
            get
            {
                return getVarD("Dmax");
            }
            set
            {
                setVar("Dmax", value);
            }
        }

        [SdMAttribute(uSdM.kg, uSdM.kg)]
        [Description("Quantità minima di cemento per mc")]
        [Category(csiOpzioniMateriali.catCls)]
        public double CementoMin
        {
            get
            {
                return getVarD("CementoMin");
            }
            set
            {
                setVar("CementoMin", value);
            }
        }

        [Description("Rapporto acqua cemento A/C")]
        [Category(csiOpzioniMateriali.catCls)]
        public double ACmax
        {
            get
            {
                return getVarD("ACmax");
            }
            set
            {
                setVar("ACmax", value);
            }
        }

        /// <summary>
        /// Stores only the name; the steel object itself is found through getAcciaio when needed.
        /// </summary>
        [Editor(typeof(edsFindObjectEditor), typeof(UITypeEditor))]
        [Description("Tipologia di acciaio")]
        [Category(csiOpzioniMateriali.catFeB)]
        [Position(-1, 1, 0)]
        public string Acciaio
        {
            get
            {
                return getVarS("Acciaio");
            }
            set
            {
                setVar("Acciaio", value);
            }
        }


        [SdMAttribute(uSdM.mm, uSdM.inch)]
        [Description("Copriferro nominale")]
        [Category(csiOpzioniMateriali.catFeB)]
        public double Copriferro
        {
            get
            {
                return getVarD("Copriferro");
            }
            set
            {
                setVar("Copriferro", value);
            }
        }




   }
}
