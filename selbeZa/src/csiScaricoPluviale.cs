/*
 * Represents a flow terminal whose parent is a floor object, matched through its "Piano" and
 * "Nome" values, and whose outflow destination is picked from a static list shared by every
 * instance. init rebuilds that list through checkRecapiti. The Recapito property and the nested
 * converter both read the list to offer and check choices in a property grid. Other objects point
 * at this terminal through the link name "Scarico." plus Nome. getSupServita adds up the surfaces
 * that name it as their destination, and getImpiantoNext finds the next element whose Origine
 * equals it.
 */
using System;
using System.Collections.Generic;
using System.ComponentModel;
using System.Linq;
using System;

namespace selbeZa
{
    public class csiScaricoPluviale : csiFlowTerminal
    {
        public csiScaricoPluviale(csiComponent component)
            : base(component)
        {
        }

        /// <summary>
        /// Unlike the single-argument constructor, this one runs init, which refills the shared
        /// destination list from the component's current objects; the three-argument form makes
        /// that call optional.
        /// </summary>
        public csiScaricoPluviale(csiComponent component, int index)
            : base(component, index)
        {
            init();
        }

        public csiScaricoPluviale(csiComponent component, int index, bool bInit)
            : base(component, index)
        {
            if (bInit) init();
        }

        [Description("Recapito"), Category("B) Posizione")
        , Position(-1, -1, 0)
        , TypeConverter(typeof(objStringConverter))
        ]
        public String Recapito
        {
            get
            {
                // A stored value that is no longer in the list is shown as the first entry, which
                // checkRecapiti always makes "(non assegnato)". The stored variable itself is not
                // changed. If the list has not been built yet, the raw stored value is returned.
                String s = getVarS("Recapito");
                if (_ListofRecapiti != null)
                {
                    if (!ExtStrings.existsString(s, _ListofRecapiti))
                    {
                        return _ListofRecapiti[0];
                    }
                    return s;
                }
                return s;
            }
            set { setVar("Recapito", value); }
        }
        #region Variabili Statiche
        /// <summary>
        /// Static, so every instance reads the list built by the most recent init, whichever
        /// component it was built from.
        /// </summary>
        public static String[] _ListofRecapiti;
        #endregion
        #region NonProtected Functions
        public override void init()
        {
            base.init();
            checkRecapiti();
        }
        public override void setDefault()
        {
            base.setDefault();
            // An empty prefix is passed, so the default name is just the component's next name in
            // this type's sequence.
            Nome = component.getNextName(csiType(), "");
        }
        public override string objectName()
        {
            return "ScaricoPluviale";
        }
        public override string objectListName()
        {
            return "ScarichiPluviali";
        }
        public override int csiType()
        {
            return __OT_SCARICOPLUVIALE;
        }
        public override int csiParent()
        {
            return csiEdificio.__OT_PIANO;
        }

        public override string[] csiParentRelation()
        {
            return new string[] { "Piano", "Nome" };
        }
        public override int getIcon(int mode)
        {
            return __IT_SCARICOPLUVIALE;
        }
        /// <summary>
        /// Changing Nome changes this string, so any objects still holding the old link name stop
        /// matching in getSupServita and getImpiantoNext.
        /// </summary>
        public override string getLinkName()
        {
            return "Scarico." + Nome;
        }
        public override void copyFrom(csiObject csiObj)
        {
            base.copyFrom(csiObj);
            csiScaricoPluviale obj = (csiScaricoPluviale)csiObj;
            Recapito = obj.Recapito;
        }
        public override csiCheck getCheck(csiObject.checkMode mode)
        {
            // Verify mode defers to the base check. Insert mode first rejects a name already
            // counted for this type. Then, in every non-verify mode, an empty name fails.
            if (mode == checkMode.verify)
            {                
                return base.getCheck(mode);
            }
            else if (mode == checkMode.insert && component.getDataCount(csiType(), "Nome", Nome) > 0)
                return csiCheck.getFalse("Nome già utilizzato");
            else if (Nome.Equals(""))
                return csiCheck.getFalse("Nome non assegnato");

            return csiCheck.getTrue();
        }

        public override string getTooltip(csiDrawMode mode)
        {
            string s;
            s = "Scarico " + Nome;
            s += "\r\n" + Tipologia;
            // The raw stored variable is used here, not the Recapito property, so the tooltip
            // shows the value even when it has dropped out of the list.
            s += "\n->" + getVarS("Recapito");
            return s;
        }
        public override string[] getHideProperties()
        {
            // Removing X2 and Y2 from the base class's hidden list makes them visible, while Tipo
            // is added to the hidden ones.
            List<string> s = new List<string>(base.getHideProperties());
            s.Add("Tipo");
            s.Remove(csiShape.__PROP_X2);
            s.Remove(csiShape.__PROP_Y2);
            return s.ToArray();
        }
        public override csiActionCommand checkActionCommand(csiActionCommand ac)
        {
            if (ac.cmd == csiActions.__INSERT)
            {
                if (ac.mode == csiActions.MODE_TABLE)
                    ac.columns = "Nome;Recapito";
            }
            return ac;
        }
        #endregion
        #region Protected Functions
        /// <summary>
        /// Before the graphic object is created, its style is forced, and a default typology is
        /// filled in only when none is set.
        /// </summary>
        public override void onBeforeGraphCreate(csiObject.csiNewObjectRequest req)
        {
            if (req.ac.csiObj != null)
            {
                req.ac.csiObj.setVar("Stile", "ScaricoPluviale");
                if (req.ac.csiObj.getVarS("Tipologia").Equals(""))
                    req.ac.csiObj.setVar("Tipologia", "imbuto30_12l");
            }
        }
        public virtual int getTipoDiramazione()
        {
            return __OT_ONLY_GRAPH;
        }
        public point3D getImpiantoPoint()
        {
            return new point3D(X, Y, Z);
        }
        public double getImpiantoProperty(string Name, int dir, ICsiElementoImpianto end)
        {
            double r = 0;
            return r;
        }
        public String getNomePiano()
        {
            return Piano;
        }
        public virtual ICsiElementoImpianto getImpiantoNext()
        {
            // Looks up an object of the type given by getTipoDiramazione whose "Origine" equals
            // this terminal's link name; subclasses can change the type searched.
            return (ICsiElementoImpianto)component.getObject(getTipoDiramazione(), "Origine", getLinkName());
        }
        public ICsiElementoImpianto getImpiantoPrevious()
        {
            return null;
        }
        public double getSupServita()
        {
            double sFalde = 0;
            int ot_type = csiMassettoPendenza.__OT_MASSETTOPENDENZA;
            // Objects are read by 1-based index, up to and including the count. Each matching
            // surface is divided by 10,000, so a surface of 250,000 adds 25.
            for (int i = 1; i <= component.getDataCount(ot_type); i++)
            {
                csiMassettoPendenza o = (csiMassettoPendenza)component.getObject(ot_type, i);
                if (o.Recapito.Equals(getLinkName()))
                    sFalde += o.getSuperficie() / (100 * 100);
            }
            ot_type = csiFaldaTetto.__OT_FALDATETTO;
            for (int i = 1; i <= component.getDataCount(ot_type); i++)
            {
                csiFaldaTetto o = (csiFaldaTetto)component.getObject(ot_type, i);
                if (o.Recapito.Equals(getLinkName()))
                    sFalde += o.getSuperficie() / (100 * 100);
            }
            return sFalde;
        }
        public void checkRecapiti()
        {
            csiObject[] vObj = null;
            List<String> ls = new List<string>();

            // This entry is always first, which is what the Recapito getter falls back to.
            ls.Add("(non assegnato)");
            //pozzetto fognario
            vObj = component.getObjects(eTypeObject.esob_pluviale);
            // A null result from getObjects is skipped; each object returned is cast to csiProduct
            // to read its link name.
            if (!ReferenceEquals(vObj, null))
            {
                foreach (csiObject o in vObj)
                {
                    ls.Add(((csiProduct)o).getLinkName());
                }
            }
            vObj = component.getObjects(csiPozzettoPluviale.__OT_POZZETTIPLUVIALI);
            if (!ReferenceEquals(vObj, null))
            {
                foreach (csiObject o in vObj)
                {
                    ls.Add(((csiProduct)o).getLinkName());
                }
            }


            _ListofRecapiti = ls.ToArray();
        }
        public Boolean viewCheckMode()
        {
            return true;
        }
        #endregion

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
                // One converter serves both Piano and Recapito. Because the values are exclusive,
                // the grid only offers list entries. Any other property name gets null.
                if (context.PropertyDescriptor.Name.Equals("Piano"))
                    return new StandardValuesCollection(csiEdificio._ListofPiani);
                else if (context.PropertyDescriptor.Name.Equals("Recapito"))
                    return new StandardValuesCollection(csiScaricoPluviale._ListofRecapiti);
                return null;
            }
        }
    }
}
