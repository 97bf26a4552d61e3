/*
 * Models one branch of a fire-fighting water network as a specialised plant branch: it limits
 * which element kinds may start or end it, finds the nearest attachable element to a point, and
 * fills the dropdown lists of valid start and end names. Its hydraulic values (flow, velocity,
 * start and end piezometric heads, localized losses) are kept in the object's named variables
 * through getVarD and setVar. The head loss is computed from the pipe type's Kcw parameter, the
 * flow and the length. A check then rates the stored flow and velocity and records the outcome in
 * the "Verifica" variable.
 */
using DocumentFormat.OpenXml;
using selneNor.core;
using System;
using System.Collections.Generic;
using System.ComponentModel;
using System.Linq;

namespace selneNor
{
    public class csiDiramazioneAntincendio : csiDiramazioneImpianto
    {
        /// <summary>
        /// Makes the grid offer a fixed, exclusive dropdown for a property named "Piano", filled
        /// from csiEdificio._ListofPiani; any other property gets null, so it has no standard
        /// values.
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
                if (context.PropertyDescriptor.Name.Equals("Piano"))
                    return new StandardValuesCollection(csiEdificio._ListofPiani);
                return null;
            }
        }

        /// <summary>
        /// This overload skips init(), so the floor list is not refreshed; the index overloads call
        /// it, the three-argument one only when bInit is true.
        /// </summary>
        public csiDiramazioneAntincendio(csiComponent component) : base(component)
        {
        }

        public csiDiramazioneAntincendio(csiComponent component, int index) : base(component, index)
        {
            init();
        }

        public csiDiramazioneAntincendio(csiComponent component, int index, bool bInit) : base(component, index)
        {
            if (bInit) init();
        }

        override public void init()
        {
            base.init();
            // Runs after base.init() so the floor list is checked once the base setup is done.
            csiEdificio.checkPiani(component);
        }

        override public void setDefault()
        {
            base.setDefault();
        }

        override public string objectName()
        {
            return "DiramazioneAntincendio";
        }

        override public string objectListName()
        {
            return "Diramazioni antincendio";
        }

        override public int csiType()
        {
            return 564;
        }

        override public int csiParent()
        {
            return 400;
        }

        /// <summary>
        /// Qo is held in litres per second, so it is multiplied by 60 for litres per minute: Qo = 2
        /// is shown as "Q=120 l/min".
        /// </summary>
        override public string getTooltip(csiDrawMode mode)
        {
            string tooltip = "Diramazione " + Nome + "\r\n" + Tipologia;
            tooltip += "\r\n" + Origine + "-->" + Recapito + "\r\nL=" + getLunghezza().ToString("0.##") + " m";
            tooltip += "\r\nQ=" + (Qo * 60).ToString("0.##") + " l/min V=" + V.ToString("0.##") + " m/s";
            tooltip += "\r\nDH=" + DH.ToString("0.##") + " mca";
            return tooltip;
        }

        override public void copyFrom(csiObject csiObj)
        {
            base.copyFrom(csiObj);
            csiDiramazioneAntincendio d = (csiDiramazioneAntincendio) csiObj;
        }

        /// <summary>
        /// These element types match the ones checkOrigini offers as start names (567, 570 and, on
        /// low floors, 143).
        /// </summary>
        override public List<int> getTipiOrigine()
        {
            List<int> Tipi = new List<int>();
            Tipi.Add(567);
            Tipi.Add(570);
            Tipi.Add(143);
            return Tipi;
        }


        /// <summary>
        /// Matches checkRecapiti, which offers the names of types 570 and 568 as possible ends.
        /// </summary>
        override public List<int> getTipiRecapito()
        {
            List<int> Tipi = new List<int>();
            Tipi.Add(570);
            Tipi.Add(568);
            return Tipi;
        }

        override public List<int> getTipoElementiInterni()
        {
            List<int> types = new List<int>();
            types.Add(568);
            types.Add(194);
            types.Add(570);
            return types;
        }

        override public Dictionary<string, csiActionCommand> getCommands()
        {
            Dictionary<string, csiActionCommand> commands = base.getCommands();
            // A null from the base is replaced by an empty dictionary, so callers can always look
            // up keys and iterate.
            if (commands == null) commands = new Dictionary<string, csiActionCommand>();
            return commands;

        }
        override public bool ExecuteAction(object sender, int action, int param1, int param2, string param3)
        {
            string key = component.getCommandKey(getCommands(), action);
            return base.ExecuteAction(sender, action, param1, param2, param3);
        }

        override public csiShape2D getShape2D(csiDrawMode mode, csiRifInfo rif)
        {
            csiShape2D shape = base.getShape2D(mode, rif);

            return shape;
        }

        override public csiShape3D getShape3D(csiDrawMode mode, csiRifInfo rif)
        {
            csiShape3D shape = base.getShape3D(mode, rif);
            return shape;
        }


        /// <summary>
        /// Scans three element kinds and keeps the link name of the one closest to (x, y). The name
        /// is returned only if that distance is at most prec: with prec 0.5, a nearest element at
        /// 0.3 is returned, one at 0.7 gives null. If nothing is found, minname stays null.
        /// </summary>
        override public string getNearestElemento(bool bLogic, int dir, double x, double y, double prec)
        {
            double dist;
            double mindist = 1000000000;
            string minname = null;
            // Object indices run from 1 to getDataCount inclusive.
            for (int i = 1; i <= component.getDataCount(570); i++)
            {
                csiRaccordoImpianto r = (csiRaccordoImpianto)component.getObject(570, i, false);
                // Fittings and, further down, indoor hydrants count only when their NomePos equals
                // this branch's NomePos.
                if (r.NomePos.Equals(NomePos))
                {
                    dist = geometry.calcDist(x, y, r.getX(), r.getY());
                    if (dist < mindist)
                    {
                        mindist = dist;
                        minname = r.getLinkName();
                    }
                }
            }
            for (int i = 1; i <= component.getDataCount(567); i++)
            {
                // Rising columns (type 567) are compared without the NomePos match used for the
                // other two kinds.
                csiColonnaMontanteAntincendio c = (csiColonnaMontanteAntincendio)component.getObject(567, i, false);
                {
                    dist = geometry.calcDist(x, y, c.getX(), c.getY());
                    if (dist < mindist)
                    {
                        mindist = dist;
                        minname = c.getLinkName();
                    }
                }
            }
            for (int i = 1; i <= component.getDataCount(568); i++)
            {
                csiIdranteAntincendioInterno r = (csiIdranteAntincendioInterno)component.getObject(568, i, false);
                if (r.NomePos.Equals(NomePos))
                {
                    dist = geometry.calcDist(x, y, r.X, r.Y);
                    if (dist < mindist)
                    {
                        mindist = dist;
                        minname = r.getLinkName();
                    }
                }
            }

            if (mindist <= prec)
                return minname;
            else
                return null;
        }

        public override void checkOrigini()
        {
            csiObject[] list = null;
            List<string> result = new List<string>();
            // The first entry is always the "(non assegnato)" placeholder, so the list is never
            // empty even when no elements exist.
            result.Add("(non assegnato)");
            //Colonne montanti
            list = component.getObjects(567);
            if (list != null)
                foreach (csiObject obj in list)
                    result.Add(obj.getLinkName());
            //Raccordi
            list = component.getObjects(570);
            if (list != null)
                foreach (csiObject obj in list)
                    result.Add(obj.getLinkName());

            csiPiano p = this.getPiano();
            // Type 143 objects are offered only when the branch has a floor whose quota_pc is at
            // most 100; with no floor they are left out.
            if(p!=null && p.quota_pc <= 100)
            {
                list = component.getObjects(143);
                if (list != null)
                    foreach (csiObject obj in list)
                        result.Add(obj.getLinkName());
            }
            _ListofOrigini = result.ToArray();
        }

        public override void checkRecapiti()
        {
            csiObject[] list = null;
            List<string> result = new List<string>();
            // Starts with the same placeholder as the start list, followed by fitting names and
            // then indoor hydrant names.
            result.Add("(non assegnato)");
            /* Raccordo */
            list = component.getObjects(570);
            if (list != null)
                foreach (csiObject obj in list)
                    result.Add(obj.getLinkName());
            /* Idranti interno */
            list = component.getObjects(568);
            if (list != null)
                foreach (csiObject obj in list)
                    result.Add(obj.getLinkName());
            _ListofRecapiti = result.ToArray();
        }

        /// <summary>
        /// Only "DH" gives a computed value; any other name returns 0.
        /// </summary>
        public override double getImpiantoProperty(string Name, int dir, ICsiElementoImpianto end)
        {
            double property = 0;
            if (Name.Equals("DH"))
            {
                double Kcw = getTipologia().getParameter("Kcw");
                // A zero Kcw would be a zero roughness, so it falls back to 1 before conversion.
                if (Kcw == 0) Kcw = 1;
                // Each input is divided by 1000: Kcw and diametro for metres, and Qo from litres
                // per second to cubic metres per second (2 l/s becomes 0.002).
                double J = selviRen.libf_QBianche.calcJ(diametro / 1000, Kcw / 1000, Qo / 1000);
                // The loss per metre J is multiplied by the branch length, then localized losses
                // are added: J = 0.05 over 20 m with DHLoc = 0.4 gives 1.4.
                double DH = J * getLunghezza() + DHLoc;
                return DH;
            }else
                return property;
        }

        public override csiImpianto getImpianto()
        {
            // The plant is taken to be the first object of type 820.
            return (csiImpianto)component.getObject(820, 1);
        }

        public override csiVerifica getVerifica(int mode)
        {
            selneNor.csiVerificaIdraulica v = new selneNor.csiVerificaIdraulica();
            double Vmax = csiParser.resolveD(component, "ImpiantoIdrico.VmaxDir");
            // Zero flow is tested before velocity, so a branch with no flow reports "Portata
            // nulla" whatever its velocity.
            if(Qo == 0)
            {
                v.bResult = false;
                v.status = "Portata nulla";
            }else if (Vmax > 0 && V > Vmax)
            {
                v.bResult = false;
                v.status = "Velocità fuori limite";
            }
            else
            {
                v.bResult = true;
                v.status = "Verifica soddisfatta";
            }
            // The status text is also stored as a variable, so it stays with the object after the
            // call.
            setVar("Verifica", v.status);
            return v;
        }

        [SdMAttribute(uSdM.litri_sec, uSdM.litri_sec)]
        [Description("Portata di progetto")]
        [Category("D) Calcolo")]
        [TypeConverter(typeof(selneNorDoubleConverter))]
        public double Qo
        {
            get
            {
                return getVarD("Qo");
            }
            set { setVar("Qo", value); }
        }

        [SdMAttribute(uSdM.m_sec, uSdM.m_sec)]
        [Description("Velocità")]
        [Category("D) Calcolo")]
        [TypeConverter(typeof(selneNorDoubleConverter))]
        public double V
        {
            get
            {
                return getVarD("V");
            }
        }

        [SdMAttribute(uSdM.mca, uSdM.mca)]
        [Description("Quota piezometrica iniziale")]
        [Category("D) Calcolo")]
        [TypeConverter(typeof(selneNorDoubleConverter))]
        public double HIni
        {
            get
            {
                return getVarD("HIni");
            }
            set { setVar("HIni", value); }
        }

        [SdMAttribute(uSdM.mca, uSdM.mca)]
        [Description("Quota piezometrica finale")]
        [Category("D) Calcolo")]
        [TypeConverter(typeof(selneNorDoubleConverter))]
        public double HEnd
        {
            get
            {
                return getVarD("HEnd");
            }
            set { setVar("HEnd", value); }
        }

        [SdMAttribute(uSdM.mca, uSdM.mca)]
        [Description("Perdita di carico totale nel tratto")]
        [Category("D) Calcolo")]
        [TypeConverter(typeof(selneNorDoubleConverter))]
        public double DH
        {
            get
            {
                // The total loss is the absolute head difference, so its sign does not depend on
                // flow direction: HIni = 30 and HEnd = 27.5 give 2.5. Each read also stores this
                // value under "DH" through setVarD, and the getter returns what that call returns.
                return setVarD("DH", Math.Abs(HEnd - HIni));
            }
        }

        [SdMAttribute(uSdM.m, uSdM.m)]
        [DisplayName("DH localizzate")]
        [Description("Perdite di carico localizzate")]
        [Category("D) Calcolo")]
        [TypeConverter(typeof(selneNorDoubleConverter))]
        public double DHLoc
        {
            get
            {
                return getVarD("DHLoc");
            }
            set { setVar("DHLoc", value); }
        }
    }

}
