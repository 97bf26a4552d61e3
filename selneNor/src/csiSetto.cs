/*
 * Base class for a wall panel tied to a parent object of type 401, which getMuro casts to csiMuro
 * and matches by comparing the Muro property with the parent's Nome. It defines the
 * stiffness-and-displacement chain that subclasses fill in: K asks calcK, De divides getVu by K,
 * and Du scales De by _mu. Each of these getters writes its result back into the object's
 * variables. The virtual calculation methods return 0 or null here, so K, De and Du stay 0 until a
 * subclass overrides them. The static wall-name list, shared by all instances, feeds the Muro
 * drop-down.
 */
using System;
using System.Collections.Generic;
using System.ComponentModel;
using selneNor.core;

namespace selneNor
{
    public class csiSetto:csiObject
    {
        public const string catGenerale = "A) Generale";
        public const string catGeometria = "B) Geometria";
        public const string catCarichi = "C) Carichi";
        public const string catProfilati = "P) Profilati";
        public const string catRigidezza = "K) Rigidezza";
        public const string catResistenza = "R) Resistenza";
        public double _FC = 1.35;
        public double _RF = 1;
        public double _CM = 1.0;
        /// <summary>
        /// Ductility factor: Du is De times this value, so with the default 1.5 a De of 2 mm gives
        /// a Du of 3 mm.
        /// </summary>
        public double _mu = 1.5;
        public static string[] _ListofMuri = null;

        public csiSetto(csiComponent component) : base(component, 0)
        {
        }

        public csiSetto(csiComponent component, int index) : base(component, index)
        {
        }

        public csiSetto(csiComponent component, int index, bool bInit) : base(component, index)
        {
            if(bInit)
                init();
        }

        /// <summary>
        /// Copies values from the component's object of this same type, then assigns a freshly
        /// generated name so the copied Nome is replaced.
        /// </summary>
        public override void setDefault()
        {
            base.setDefault();
            copyFrom(component.getObject(csiType()));
            Nome = component.getNextName(csiType(), "");
        }

        public override void init()
        {
            base.init();
            // The list is static, so whichever instance ran init last sets the Muro choices for
            // all of them.
            _ListofMuri = component.fillStringList(_ListofMuri, 401, "Nome", false);
        }

        public override int csiParent()                                 //tipo dell'oggetto padre
        {
            return 401;
        }

        public override string[] csiParentRelation()   //{child, parent} rappresenta la variabile  di questo oggetto che deve essere == variabile di quello padre
        {
            return new[] { "Muro", "Nome" };
        }

        public override int getIcon(int mode)
        {
            return 128;
        }

        #region standadard property widgets
        /// <summary>
        /// Turns Muro into an exclusive drop-down of the current wall names; any other property
        /// gets null, so it has no list.
        /// </summary>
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
                if (context.PropertyDescriptor.Name.Equals("Muro"))
                    return new StandardValuesCollection(_ListofMuri);
                else
                    return null;
            }
        }
        #endregion

        #region Proprietà
        [Description("Nome")]
        [Category(catGenerale)]
        public string Nome
        {
            get { return getVarS("Nome"); }
            set { setVar("Nome", value); }
        }

        [Description("Muro")]
        [Category(catGenerale)]
        [TypeConverter(typeof(objStringConverter))]
        [RefKey(2, "Muro.Nome")]
        public string Muro
        {
            // With no wall names loaded this reads as an empty string; otherwise an unset value
            // falls back to the first wall in the list.
            get { if (!object.Equals(_ListofMuri, null) && _ListofMuri.Length > 0) return getCheckString("Muro", _ListofMuri[0]); else return ""; }
            set { setVar("Muro", value); }
        }

        [SdMAttribute(uSdM.kN_m, uSdM.kN_m)]
        [Description("Rigidezza")]
        [Category(catRigidezza)]
        [TypeConverter(typeof(selneNorDoubleConverter))]
        public double K
        {
            get {
                // Recomputed from calcK on every read and written through setVarD, so the stored
                // value follows the latest calculation.
                return setVarD("K", calcK());
                }
        }

        [SdMAttribute(uSdM.mm, uSdM.mm)]
        [Description("Spostamento elastico")]
        [Category(catResistenza)]
        [TypeConverter(typeof(selneNorDoubleConverter))]
        public double De
        {
            get 
            { 
                double res = 0;
                // The K > 0 guard avoids a division by zero, and a zero or negative stiffness
                // yields De = 0. Example: getVu 30 kN and K 15000 kN/m give 30 / 15000 * 1000 = 2
                // mm, where the factor 1000 turns metres into millimetres.
                if(K> 0)
                    res = this.getVu() / K *1000;
                return setVarD("De", res); 
            }
        }

        [SdMAttribute(uSdM.mm, uSdM.mm)]
        [Description("Spostamento ultimo")]
        [Category(catResistenza)]
        [TypeConverter(typeof(selneNorDoubleConverter))]
        public double Du
        {
            get
            {
                return setVarD("Du", De * _mu);
            }
        }
        #endregion

        #region Inner Function

        public virtual double calcK()
        {
            return 0;
        }

        public virtual double calcVt()
        {
            return 0;
        }

        public virtual double getV(double delta)
        {
            return 0;
        }

        public virtual double calcMu()
        {
            return 0;
        }

        public virtual double getVu()
        {
            return 0;
        }

        public virtual List<point2D> getVdPoints()
        {
            return null;
        }


        #endregion

        /// <summary>
        /// Looks up the parent by name among type-401 objects; getTipologia returns null when no
        /// wall matches.
        /// </summary>
        public csiMuro getMuro()
        {
            return (csiMuro)component.getObject(401, "Nome", Muro);
        }

        public csiTipologia getTipologia()
        {
            csiMuro m = getMuro();
            if(m != null)
                return m.getTipologia();
            else
                return null;
        }

    }
}
