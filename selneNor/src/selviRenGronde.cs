/*
 * Sizes a roof gutter. Rain intensity ip and served area Superficie give the incoming flow Qtot.
 * The gutter's water height W, surface width T, bottom width S, length L and slope Pendenza give
 * its capacity Qmax. Values live in the base object's named variable store through setVar and
 * getVarD, which the properties and recalc share. recalc must run before r, Qmax and Verifica are
 * read, since those getters only return what it last stored, and Qtot uses the stored r.
 */
using System.ComponentModel;

using selneNor.core;

namespace selneNor
{
    /// <summary>
    /// Class for hydraulic calculation of gutters
    /// </summary>
    public class selviRenGronde : selviRenObject
    {
        // category names
        private const string catGronda = "B) Gronda";

        /// <summary>
        /// Uses index 0; the other constructor passes a caller-chosen index to the base.
        /// </summary>
        public selviRenGronde(zenlelixComponent component)
            : base(component, 0)
        {
        }
        public selviRenGronde(zenlelixComponent component, int index)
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
            return "CalcGronde";
        }
        public override int zenlelixType()
        {
            return (int)ZenlelixObjType.ctCalcGronde;
        }
        public override int getIcon(int mode)
        {
            return (int)ZenlelixIcons.selviRenGronda;
        }
        /// <summary>
        /// Verifica is reset to "-" first, so a skipped check never shows an outcome from earlier
        /// inputs; the method returns true in every case.
        /// </summary>
        public override bool recalc(string name)
        {
            setVarS("Verifica", "-");
            // calcs
            setVar("r", ip / 3600);
            // W, T and S must all be non-zero. Their ranges admit no zero, so a zero skips the
            // calculation and Verifica stays "-".
            if( ((W != 0) && (T != 0)) & (S !=0))
            {
                // L and Pendenza may be 0, which their descriptions use for a short gutter; they
                // are passed on unchanged.
                double Qmax = selviRen.libf_QMeteoriche.calcQmaxGrondaTrap(W, T, S, L, Pendenza);
                setVar("Qmax", Qmax);
                
                // The comparison is strict, so a capacity equal to the demand passes. For example,
                // Superficie 60 m² with r ≈ 0.0333 gives Qtot = 2 l/s, so Qmax = 1.8 fails and
                // Qmax = 2 passes.
                if (Qmax < Qtot ) setVarS("Verifica", "gronda insufficiente");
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
                // and the previous value stays. The other setters follow the same pattern.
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
            // This property is read-only: it returns what recalc last stored, not ip / 3600
            // recomputed from the current ip.
            get { return getVarD("r"); }
        }


        /// <summary>
        /// Surface
        /// </summary>
        [SdMAttribute(uSdM.mq, uSdM.mq)]
        [RangeAttribute("[1;1000]")]
        [Description("Superficie servita dalla gronda")]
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
        [DisplayName("Portata affluente alla gronda")]
        [Description("Portata totale da smaltire che arriva alla gronda")]
        [Category("A) Generale")]
        [TypeConverter(typeof(selneNorDoubleConverter))]
        public double Qtot
        {
            // Qtot is recomputed on every read as Superficie × r and passed through setVarD, whose
            // result is returned. Because it uses the stored r, it lags a change of ip until
            // recalc runs.
            get { return setVarD("Qtot", Superficie * r); }
        }



                /// <summary>
        /// W
        /// </summary>
        [SdMAttribute(uSdM.mm, uSdM.mm)]
        [RangeAttribute("[50;100]")]
        [DisplayName("Altezza")]
        [Description("Altezza d'acqua presente nella gronda")]
        [Category("B) Gronda")]
        public double W
        {
            get { return getVarD("W"); }
            set
            {
                if (checkRange("W", value)) setVar("W", value);
                else showRange("W");
            }
        }

        /// <summary>
        /// T
        /// </summary>
        [SdMAttribute(uSdM.mm, uSdM.mm)]
        [RangeAttribute("[50;100]")]
        [DisplayName("Larghezza in superficie")]
        [Description("Larghezza della gronda in corrispondenza del pelo libero")]
        [Category("B) Gronda")]
        public double T
        {
            get { return getVarD("T"); }
            set
            {
                if (checkRange("T", value)) setVar("T", value);
                else showRange("T");
            }
        }

        /// <summary>
        /// S
        /// </summary>
        [SdMAttribute(uSdM.mm, uSdM.mm)]
        [RangeAttribute("[20;100]")]
        [DisplayName("Larghezza fondo")]
        [Description("Larghezza della gronda al fondo")]
        [Category("B) Gronda")]
        public double S
        {
            get { return getVarD("S"); }
            set
            {
                if (checkRange("S", value)) setVar("S", value);
                else showRange("S");
            }
        }

        /// <summary>
        /// Lunghezza
        /// </summary>
        [SdMAttribute(uSdM.m, uSdM.m)]
        [RangeAttribute("[0;5]")]
        [DisplayName("Lunghezza")]
        [Description("Lunghezza della gronda\nUtilizzare il valore 0 in caso di gronda corta")]
        [Category("B) Gronda")]
        public double L
        {
            get { return getVarD("L"); }
            set
            {
                if (checkRange("L", value)) setVar("L", value);
                else showRange("L");
            }
        }

        /// <summary>
        /// Pendenza
        /// </summary>
        [RangeAttribute("[0;3]")]
        [Description("Pendenza [%] 0=gronda corta")]
        [Category("B) Gronda")]
        public double Pendenza
        {
            get { return getVarD("Pendenza"); }
            set
            {
                if (checkRange("Pendenza", value)) setVar("Pendenza", value);
                else showRange("Pendenza");
            }
        }

        /// <summary>
        /// Qmax
        /// </summary>
        [SdMAttribute(uSdM.litri_sec, uSdM.litri_sec)]
        [Description("Portata massima")]
        [Category("B) Gronda")]
        [TypeConverter(typeof(selneNorDoubleConverter))]
        public double Qmax
        {
            // This is the result written by recalc, in litres per second, the same unit as the
            // Qtot it is compared with.
            get { return getVarD("Qmax"); }
        }

        /// <summary>
        /// Verifica
        /// </summary>
        [Description("Verifica")]
        [Category("B) Gronda")]
        public string Verifica
        {
            // Verifica holds "-" until a check runs, then one of the two messages set in recalc.
            get { return getVarS("Verifica"); }
        }

        #endregion


    }

}
