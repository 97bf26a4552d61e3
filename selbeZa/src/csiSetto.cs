/*
 * Models a wall panel that belongs to a parent wall and exposes its name, parent wall, stiffness
 * and displacements as categorised, unit-tagged properties for a property editor. The parent wall
 * is picked from a static list of wall names that init fills. The converter nested at the end
 * serves that list as the only allowed values. De and Du are computed each time they are read and
 * stored back through setVarD.
 */
using System;
using System.ComponentModel;
using System.Collections.Generic;
using DocumentFormat.OpenXml.Wordprocessing;
using System.Drawing.Design;
using System.Drawing.Drawing2D;

namespace selbeZa
{
    public class csiSetto : csiObject
    {
        public const string catGenerale = "A) Generale";
        public const string catGeometria = "B) Geometria";
        public const string catCarichi = "C) Carichi";
        public const string catProfilati = "P) Profilati";
        public const string catRigidezza = "K) Rigidezza";
        public const string catResistenza = "R) Resistenza";

        public csiSetto(csiComponent component) : base(component, 0)
        {
        }

        public csiSetto(csiComponent component, int index) : base(component, index)
        {
        }

        /// <summary>
        /// Only this overload calls init, and only when bInit is true, so panels built by the other
        /// constructors leave the shared wall list as it was.
        /// </summary>
        public csiSetto(csiComponent component, int index, bool bInit) : base(component, index)
        {
            if (bInit)
                init();
        }

        public override void setDefault()
        {
            base.setDefault();
            // Copies the values of the object that component returns for this type, then replaces
            // the name with the next free one.
            copyFrom(component.getObject(csiType()));
            
            Nome = component.getNextName(csiType(), "");
        }

        public override void init()
        {
            base.init();
            // Refreshes the shared array of wall names; every panel's dropdown reads the same
            // static list.
            _ListofMuri = component.fillStringList(_ListofMuri, 401, "Nome", false);
        }

        public override int csiParent()
        {
            return 401; // Muri.
        }

        /// <summary>
        /// Links this panel's Muro field to the parent's Nome field, the same pair getMuro uses to
        /// look up the parent.
        /// </summary>
        public override string[] csiParentRelation()
        {
            return new string[] { "Muro", "Nome" };
        }

        
        public override int getIcon(int mode)
        {
            return 128;
        }

        /// <summary>
        /// Each base method returns zero or null, so a plain panel reports no strength and De stays
        /// 0 until a subclass overrides getVu.
        /// </summary>
        public virtual double calcKm(double cm, double fc, double rf)
        {
            return 0;
        }
        public virtual double calcKa()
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
        /// <summary>
        /// Returns null when component finds no wall with that name, and getTipologia then returns
        /// null as well.
        /// </summary>
        public csiMuro getMuro()
        {
            return ((csiMuro)(component.getObject(401, "Nome", Muro)));
        }
        public override csiTipologia getTipologia()
        {
            csiMuro muro = getMuro();
            if (muro != null) return muro.getTipologia();
            return null;

        }
        /// <summary>
        /// This static ductility factor is shared by all panels, so changing it alters Du for every
        /// instance.
        /// </summary>
        public static double mu = 1.5;

        #region Proprietà

        [DescriptionAttribute("Nome"),
        CategoryAttribute(catGenerale)]
        public string Nome
        {
            get { return getVarS("Nome"); }
            set { setVar("Nome", value); }
        }

        [DescriptionAttribute("Muro"),
        CategoryAttribute(catGenerale),
        TypeConverter(typeof(objStringConverter))]
        public string Muro
        {
            get { return getVarS("Muro"); }
            set { setVar("Muro", value); }
        }

        [SdMAttribute(uSdM.kN_m, uSdM.kN_m),
        DescriptionAttribute("Rigidezza"),
        CategoryAttribute(catRigidezza),
        TypeConverter(typeof(selneNorDoubleConverter))]
        public double K
        {
            get { return getVarD("K"); }
        }

        [SdMAttribute(uSdM.mm, uSdM.mm),
        DescriptionAttribute("Spostamento elastico"),
        CategoryAttribute(catResistenza),
        TypeConverter(typeof(selneNorDoubleConverter))]
        public double De
        {
            get
            {
                double d = 0;
                // A zero or negative K leaves d at 0. Example: getVu 50 and K 25000 give 50 /
                // 25000 * 1000 = 2.
                if(K>0) d = getVu() / K * 1000;
                return setVarD("De", d);
            }
        }

        [SdMAttribute(uSdM.mm, uSdM.mm),
        DescriptionAttribute("Spostamento ultimo"),
        CategoryAttribute(catResistenza),
        TypeConverter(typeof(selneNorDoubleConverter))]
        public double Du
        {
            // Reads De, which recomputes and stores it, then scales it by mu. Example: De 2 with
            // mu 1.5 gives Du 3.
            get { return setVarD("Du", De*mu); }
        }

        #endregion
        public static string[] _ListofMuri = null;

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
                // The list is returned only for the Muro property; any other property gets null.
                if (context.PropertyDescriptor.Name.Equals("Muro")) return new TypeConverter.StandardValuesCollection(_ListofMuri);
                return null;
            }
        }
    }
}
