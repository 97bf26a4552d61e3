/*
 * Holds the project-wide material options for concrete and reinforcing steel and shows them in a
 * property grid. The concrete class name is the one stored choice that drives four read-only
 * strength values. Both init and find pass the matching csiTipo to onChangeCls, which copies Rck,
 * fck, fctk and Ecm from it into the object's variables. The other properties are plain values
 * read and written by name through getVarS, getVarD and setVar, and copyFrom moves all twelve
 * across from another instance. The two static string arrays are shared by every instance, and
 * init refills the steel one.
 */
using System;
using System.ComponentModel;
using System.Drawing.Design;
using selneNor.core;

namespace selneNor
{
    public class csiOpzioniMateriali : csiObject
    {
        public const string catCls = "B) Calcestruzzo";
        public const string catFeB = "C) Acciaio";
        public static string[] _ListofTipiCalcestruzzo = null;
        /// <summary>
        /// Shared by all instances; each init passes the current array back to fillStringList and
        /// stores what it returns.
        /// </summary>
        public static string[] _ListofTipiAcciaio = null;

        public csiOpzioniMateriali(csiComponent component) : base(component, 0)
        {
        }

        /// <summary>
        /// Only this constructor runs init; the single-argument one leaves the derived concrete
        /// values and the steel list untouched.
        /// </summary>
        public csiOpzioniMateriali(csiComponent component, int index) : base(component, index)
        {
            init();
        }

        public override void init()
        {
            base.init();
            // An empty concrete name falls back to C20_25 before the lookup, so a new object
            // starts with a resolved class and filled strength values.
            if (Calcestruzzo.Equals(""))
                Calcestruzzo = "C20_25";
            // If getTipo finds no match and returns null, onChangeCls blanks the four derived
            // values instead of leaving stale ones.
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
            return 3147;
        }

        public override bool isSingle()
        {
            return true;
        }

        public override int getIcon(int mode)
        {
            return 390;
        }

        /// <summary>
        /// Maps a property name to the material class path used for it; any other name is passed on
        /// to the base class.
        /// </summary>
        public override object getDefaultClass(string tipo)
        {
            if (tipo.Equals("Calcestruzzo"))
                return "Materiali.calcestruzzi";
            else
                if (tipo.Equals("Acciaio"))
                return "Materiali.acciai";
            return base.getDefaultClass(tipo);
        }

        /// <summary>
        /// Called by the find editor for Calcestruzzo and Acciaio. It opens a list of base types
        /// filtered by category and returns the chosen name. It returns the current value if the
        /// dialog yields nothing or an unnamed type, so cancelling leaves the property unchanged.
        /// For concrete, the derived strengths are refreshed before the new name is returned, so
        /// they never lag behind it.
        /// </summary>
        public override string find(object sender, string varname, string value)
        {
            if (varname.Equals("Calcestruzzo"))
            {
                csiTipo t = (csiTipo)csiActionCommand.SelectByListEditor(component.cmpTipiBase, this, "Selezionare il calcestruzzo", 262, "Categoria='Calcestruzzi'", true);
                if (t != null && !t.Nome.Equals(""))
                {
                    onChangeCls(t);
                    return t.Nome;
                }
                else
                    return value;
            }
            else
                if (varname.Equals("Acciaio"))
            {
                csiTipo t = (csiTipo)csiActionCommand.SelectByListEditor(component.cmpTipiBase, this, "Selezionare il tipo di acciaio", 262, "Categoria='Acciai.ca'", true);
                if (t != null && !t.Nome.Equals(""))
                {
                    onChangeAcciaio(t);
                    return t.Nome;
                }
                else
                    return value;
            }
            else
                return value;
        }

        /// <summary>
        /// csiObj must be a csiOpzioniMateriali: the as-cast gives null for any other type, and the
        /// first access to o then throws. The read-only strengths are copied as stored values
        /// rather than looked up again from the concrete name.
        /// </summary>
        public override void copyFrom(csiObject csiObj)
        {
            base.copyFrom(csiObj);
            csiOpzioniMateriali o = csiObj as csiOpzioniMateriali;
            setVar("Calcestruzzo", o.Calcestruzzo);
            setVar("Rck", o.Rck);
            setVar("fck", o.fck);
            setVar("fctk", o.fctk);
            setVar("Ecm", o.Ecm);
            setVar("Esposizione", o.Esposizione);
            setVar("Consistenza", o.Consistenza);
            setVar("Dmax", o.Dmax);
            setVar("CementoMin", o.CementoMin);
            setVar("ACmax", o.ACmax);
            setVar("Acciaio", o.Acciaio);
            setVar("Copriferro", o.Copriferro);
        }

        #region Proprietà
        [Editor(typeof(edsFindObjectEditor), typeof(UITypeEditor))]
        [Description("Calcestruzzo")]
        [Category(catCls)]
        [Position(-1, 1, 1)]
        public string Calcestruzzo
        {
            get { return getVarS("Calcestruzzo"); }
            set { setVar("Calcestruzzo", value); }
        }

        /// <summary>
        /// Has no setter: its value changes only through onChangeCls or copyFrom, as with fck, fctk
        /// and Ecm.
        /// </summary>
        [Description("Resistenza caratteristica cubica a compressione")]
        [Category(catCls)]
        [Position(-1, 1, 2)]
        public double Rck
        {
            get { return getVarD("Rck"); }
        }

        [Description("Resistenza caratteristica cilindrica a compressione")]
        [Category(catCls)]
        [Position(-1, 1, 3)]
        public double fck
        {
            get { return getVarD("fck"); }
        }

        [Description("Resistenza caratteristica cilindrica a trazione")]
        [Category(catCls)]
        [Position(-1, 1, 4)]
        public double fctk
        {
            get { return getVarD("fctk"); }
        }

        [Description("Modulo elastico")]
        [Category(catCls)]
        [Position(-1, 1, 5)]
        public double Ecm
        {
            get { return getVarD("Ecm"); }
        }

        [Description("Classe di esposizione")]
        [Category(catCls)]
        public string Esposizione
        {
            get { 
                // The empty default means an unset exposure class reads as an empty string;
                // Consistenza below works the same way.
                string res = getCheckString("Esposizione", "");
                return res;
            }
            set { setVar("Esposizione", value); }
        }

        [Description("Classe di consistenza")]
        [Category(catCls)]
        public string Consistenza
        {
            get
            {
                string res = getCheckString("Consistenza", "");
                return res;
            }
            set { setVar("Consistenza", value); }
        }

        [SdMAttribute(uSdM.mm, uSdM.inch)]
        [Description("Diametro massimo inerti")]
        [Category(catCls)]
        public double Dmax
        {
            get { return getVarD("Dmax"); }
            set { setVar("Dmax", value); }
        }

        [SdMAttribute(uSdM.kg, uSdM.kg)]
        [Description("Quantità minima di cemento per mc")]
        [Category(catCls)]
        public double CementoMin
        {
            get { return getVarD("CementoMin"); }
            set { setVar("CementoMin", value); }
        }

        [Description("Rapporto acqua cemento A/C")]
        [Category(catCls)]
        public double ACmax
        {
            get { return getVarD("ACmax"); }
            set { setVar("ACmax", value); }
        }

        [Editor(typeof(edsFindObjectEditor), typeof(UITypeEditor))]
        [Description("Tipologia di acciaio")]
        [Category(catFeB)]
        [Position(-1, 1, 0)]
        public string Acciaio
        {
            get { return getVarS("Acciaio"); }
            set { setVar("Acciaio", value); }
        }

        [SdMAttribute(uSdM.mm, uSdM.inch)]
        [Description("Copriferro nominale")]
        [Category(catFeB)]
        public double Copriferro
        {
            get { return getVarD("Copriferro"); }
            set { setVar("Copriferro", value); }
        }
        #endregion

        #region Inner Function
        /// <summary>
        /// Copies the four strength parameters from the chosen concrete type into this object's
        /// variables. A null type writes empty strings to all four, and the double getters then
        /// read those back.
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
        #endregion
    }
}
