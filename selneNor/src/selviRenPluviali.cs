/*
 * Checks whether a set of downpipes can carry the roof's rain flow. ip and Superficie give the
 * demand Qtot, Diametro and Riempimento give one pipe's capacity Qmax, and Numero scales that
 * capacity to Qmaxtot. Values live in the base object's named variable store, which recalc writes
 * and the read-only properties return. Qtot and Qmaxtot are derived on read from the stored r and
 * Qmax, so recalc must set those two before it compares them.
 */
using System.ComponentModel;

using selneNor.core;


namespace selneNor
{
    /// <summary>
    /// Class for downpipes calculation
    /// </summary>
    public class selviRenPluviali : selviRenObject
    {
 


        // category names
        private const string catPluviali = "B) Pluviali";
        public selviRenPluviali(zenlelixComponent component)
            : base(component, 0)
        {
        }
        public selviRenPluviali(zenlelixComponent component, int index)
            : base(component, index)
        {
        }
        #region object override procedures
        public override void setDefault()
        {
            base.setDefault();
        }
        public override string objectName()
        {
            return "CalcPluviali";
        }
        public override int zenlelixType()
        {
            return (int)ZenlelixObjType.ctCalcPluviali;
        }
        public override int getIcon(int mode)
        {
            return (int)ZenlelixIcons.selviRenPluviale;
        }
        /// <summary>
        /// Results are reset first, so without a diameter Verifica reads "-" and Qmax, and hence
        /// Qmaxtot, reads 0. The method returns true in every case.
        /// </summary>
        public override bool recalc(string name)
        {

            // reset results
            setVarS("Verifica", "-");
            setVar("Qmax", 0);
            // ip / 3600 turns mm/h on one m² into l/s, so 180 mm/h gives 0.05.
            setVar("r", ip / 3600);
            // calcs
            if (Diametro != 0)
            {
                // The third argument is fixed at 0.25 and follows no property; Riempimento goes in
                // as the second argument.
                double Qmax = selviRen.libf_QMeteoriche.calcQmaxPluviale(Diametro, Riempimento, 0.25);

                setVar("Qmax", Qmax);
                
                // Both sides are derived on read. For example, Numero 3 and Qmax 1.5 give Qmaxtot
                // 4.5, and Superficie 80 with r 0.05 gives Qtot 4, so the check passes. Equality
                // also passes.
                if (Qmaxtot < Qtot) setVarS("Verifica", "pluviali insufficienti");
                else setVarS("Verifica", "verifica soddisfatta");
            }
            return true;
        }
        #endregion

        #region member list
        /// <summary>
        /// Intensity
        /// </summary>
        [RangeAttribute("[1;300]")]
        [SdMAttribute(uSdM.mm_h, uSdM.mm_h)]
        [DisplayName("Intensità di pioggia")]
        [Description("Intensità di pioggia in mm/h")]
        [Category("A) Generale")]
        public double ip
        {
            get { return getVarD("ip"); }
            set
            {
                // A value is stored only when checkRange accepts it; otherwise showRange is called
                // and the previous value stays. The other setters work the same way.
                if (checkRange("ip", value)) setVar("ip", value);
                else showRange("ip");
            }
        }

        /// <summary>
        /// Rain intensity per second
        /// </summary>
        
        [DisplayName("Intensità di pioggia")]
        [Description("Intensità di pioggia [l/s/mq]\npari a ip mm/h/mq / 3600")]
        [Category("A) Generale")]
        [TypeConverter(typeof(selneNorDoubleConverter))]
        public double r
        {
            get { return getVarD("r"); }
        }

        /// <summary>
        /// Surface
        /// </summary>
        [SdMAttribute(uSdM.mq, uSdM.mq)]
        [RangeAttribute("[1;1000]")]
        [Description("Area effettiva impermeabile della copertura")]
        [Category("A) Generale")]
        public double Superficie
        {
            get { return getVarD("Superficie"); }
            set
            {
                if (checkRange("Superficie", value)) setVar("Superficie", value);
                else showRange("Superficie");
            }
        }

        /// <summary>
        /// Total portata
        /// </summary>
        [SdMAttribute(uSdM.litri_sec, uSdM.litri_sec)]
        [DisplayName("Portata totale da smaltire")]
        [Description("Portata totale da smaltire")]
        [Category("A) Generale")]
        [TypeConverter(typeof(selneNorDoubleConverter))]
        public double Qtot
        {
            // Qtot is recomputed on every read as Superficie × r through setVarD. It uses the
            // stored r, so a new ip counts only after recalc.
            get { return setVarD("Qtot", Superficie * r); }
        }



        /// <summary>
        /// Numero
        /// </summary>
        [RangeAttribute("[1;100]")]
        [Description("Numero")]
        [Category("B) Pluviali")]
        public int Numero
        {
            // The value is read as an integer with getVarI; its range requires at least one pipe.
            get { return getVarI("Numero"); }
            set
            {
                if (checkRange("Numero", value)) setVar("Numero", value);
                else showRange("Numero");
            }
        }

        /// <summary>
        /// Diametro
        /// </summary>
        [SdMAttribute(uSdM.mm, uSdM.mm)]
        [RangeAttribute("[80;300]")]
        [Description("Diametro")]
        [Category("B) Pluviali")]
        public double Diametro
        {
            get { return getVarD("Diametro"); }
            set
            {
                if (checkRange("Diametro", value)) setVar("Diametro", value);
                else showRange("Diametro");
            }
        }

        /// <summary>
        /// Riempimento
        /// </summary>
        [RangeAttribute("[0.2;0.33]")]
        [Description("Grado di riempimento")]
        [Category("B) Pluviali")]
        public double Riempimento
        {
            // The range runs from 0.2 to 0.33, and the value is passed directly to the capacity
            // calculation.
            get { return getVarD("Riempimento"); }
            set
            {
                if (checkRange("Riempimento", value)) setVar("Riempimento", value);
                else showRange("Riempimento");
            }
        }

        /// <summary>
        /// Qmax
        /// </summary>
        [SdMAttribute(uSdM.litri_sec, uSdM.litri_sec)]
        [DisplayName("Qmax pluviale")]
        [Description("Portata massima della singola pluviale")]
        [Category("B) Pluviali")]
        [TypeConverter(typeof(selneNorDoubleConverter))]
        public double Qmax
        {
            // This is the capacity of one pipe as last stored by recalc; it reads 0 after a run
            // without a diameter.
            get { return getVarD("Qmax"); }
        }

        /// <summary>
        /// Qmax totale
        /// </summary>
        [SdMAttribute(uSdM.litri_sec, uSdM.litri_sec)]
        [DisplayName("Qmax totale")]
        [Description("Portata complessiva smaltita dalle pluviali")]
        [Category("B) Pluviali")]
        [TypeConverter(typeof(selneNorDoubleConverter))]
        public double Qmaxtot
        {
            // Qmaxtot is Numero × Qmax on every read, through setVarD. A change of Numero shows
            // here at once, while Qmax changes only on recalc.
            get { return setVarD("Qmaxtot", Numero * Qmax); }
        }

        /// <summary>
        /// Verifica
        /// </summary>
        [Description("Verifica")]
        [Category("B) Pluviali")]
        public string Verifica
        {
            // Verifica holds "-" until a check runs, then one of the two messages set in recalc.
            get { return getVarS("Verifica"); }
        }


        #endregion


    }

}
