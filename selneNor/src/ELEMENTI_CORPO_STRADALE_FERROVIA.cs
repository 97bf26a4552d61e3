/*
 * Defines three stored data objects that keep their values in named fields through getVar and
 * setVar: a profile segment between two stakes, a layer of a road section, and an element of a
 * road section. The segment resolves its two linked objects from Link1 and Link2 and acts only
 * when both have the same csiType (115, 124, 171 or 484). It reads areas from those objects at the
 * positions in Link1Pos and Link2Pos, then writes AreaIni, AreaEnd and the volumes back into its
 * own fields. addVoceComputo and addRigoComputo turn pricing criteria into bill-of-quantities
 * entries. The "Vscavo" row reads the stored volume, so calcolaVolumi must run first for that
 * value to be current. Road section elements take their Link from a shared static value when they
 * are initialised.
 */
using System;
using System.Collections.Generic;
using System.Text;
using System.Windows.Forms;
using System.ComponentModel;
using System.Drawing.Drawing2D;
using System.Drawing.Imaging;
using System.Drawing.Design;

using selneNor;
using selneNor.core;

namespace selneNor
{
    public class csiTrattoProfilo : csiObject, IComputable
    {
        
        /// <summary>
        /// This overload passes index 0 and skips init(), so _ListofProfili is not refilled. The
        /// other overloads call init() always or when bInit is true.
        /// </summary>
        public csiTrattoProfilo(csiComponent component) : base(component, 0)
        { }
        public csiTrattoProfilo(csiComponent component, int index) : base(component, index)
        { init(); }
        public csiTrattoProfilo(csiComponent component, int index, bool bInit) : base(component, index)
        { if (bInit) init(); }

        public override void setDefault()
        {
            base.setDefault();
        }

        
        /// <summary>
        /// Static, so all segments share one list. Each init() call replaces it with the Nome
        /// values read from the component for type 5026, the same number csiParent returns.
        /// </summary>
        public static string[] _ListofProfili = null;
        public override void init()
        {
            base.init();
            _ListofProfili = component.fillStringList(_ListofProfili, 5026, "Nome", false);
        }

        public override string objectName()
        {
            return "TrattoProfilo";
        }
        public override string objectListName()
        {
            return "TrattiProfilo";
        }
        public override int csiType()
        {
            return 483;
        }
        public override int csiParent()
        {
            return 5026;
        }
        public override string[] csiParentRelation()
        {
            return new string[] { "Profilo", "Nome" };
        }

        public override int getIcon(int mode) { return 0xac; }

        public string getArticolo()
        {
            return "";
        }

        public override string getTooltip(csiDrawMode drawmode)
        {
            string tooltip = "Tratto " + PicIni + "-" + PicEnd;
            tooltip += "\nL=" + ExtConvert.ToString(Lunghezza);
            tooltip += "\nVscavo=" + ExtConvert.ToString(Vscavo) + " Vriporto=" + ExtConvert.ToString(Vriporto);
            return tooltip;
        }

      
        /// <summary>
        /// Evaluates the criterion's Qtà expression against this segment's fields. Any exception is
        /// swallowed and gives 0.0, so a bad expression quietly produces no entry in
        /// addVoceComputo.
        /// </summary>
        public virtual double resolveCriterioComputo(csiCriterioComputo criterio)
        {
            double dQuantita = 0.0;
            try
            {
                dQuantita = csiParser.resolveExpression(component, this, criterio.Qtà);
            }
            catch { }
            return dQuantita;
        }

        public virtual csiVoceComputo addVoceComputo(csiCriterioComputo criterio)
        {
            // The quantity is rounded to two decimals before the test, so 0.004 becomes 0.00 and
            // returns null. Negative quantities also return null.
            double dQuantita = Math.Round(resolveCriterioComputo(criterio), 2);
            if (dQuantita > 0)
            {
                string categoria = criterio.Categoria;
                string articolo = criterio.Articolo;

                // Looks up the price-list entry of type 101 whose Articolo matches. Without one,
                // no entry is created, even when the quantity is positive.
                csiVoceElencoPrezzi oArticolo = (csiVoceElencoPrezzi)component.getObject(101, "Articolo", criterio.Articolo);
 
                if (object.Equals(oArticolo, null))
                    return null;

                // The new entry is labelled with the source "Tratto". It takes the unit of measure
                // from the price-list article.
                csiVoceComputo voce =  csiVoceComputo.add(component, categoria, articolo, "Tratto", dQuantita);

                if (!object.Equals(voce, null))
                    voce.setVar("UnMisura", oArticolo.UnMisura);


                return voce;
            }
            else return null;
        }

        /// <summary>
        /// Only W carries the quantity; L, l and h are always passed as 0.
        /// </summary>
        public virtual csiRigoComputo addRigoComputo(csiVoceComputo voce, csiCriterioComputo criterio)
        {
            double L = 0.0;
            double l = 0.0;
            double h = 0.0;
            double W = 0.0;
            string sDescrizione ="-Tratto L="+Lunghezza.ToString("0.##");

            // The match is exact, so only the literal text "Vscavo" uses the stored volume, and
            // that value is not rounded. For example, with AreaIni 2, AreaEnd 4 and Lunghezza 10,
            // the third description line reads "(2+4) / 2 x 10". Any other expression is resolved
            // again and rounded to two decimals.
            if (criterio.Qtà.Equals("Vscavo"))
            {
                System.Text.StringBuilder oS = new StringBuilder();
                oS.AppendLine("Profilo: " + Profilo + " da pic: " + PicIni + " a pic: " + PicEnd + " ");
                oS.AppendLine("Volume = (Ai+Af) / 2 x L ");
                oS.AppendLine("(" + AreaIni.ToString("0.##") + "+" + AreaEnd.ToString("0.##") + ") / 2 x " + Lunghezza.ToString("0.##"));
                sDescrizione = oS.ToString();
                W = Vscavo;
            }
            else
                W = Math.Round(resolveCriterioComputo(criterio), 2);

            csiRigoComputo rigo = csiRigoComputo.add(component, voce, sDescrizione, L, l, h, W);
                        
            return rigo;
        }
        //*** PROPERTIES ***
        [Description("Profilo")]
        [Category("A) Generale")]
        public string Profilo { get { return getVarS("Profilo"); } }

        /// <summary>
        /// Link1 and Link2 are resolved to the two end objects by calcolaVolumi. Link1Pos and
        /// Link2Pos hold each end's position in one of two forms: an integer index, or "p" followed
        /// by a percentage.
        /// </summary>
        [Browsable(false)]
        public string Link1 { get { return getVarS("Link1"); } set { setVar("Link1", value); } }
        [Browsable(false)]
        public string Link1Pos { get { return getVarS("Link1Pos"); } set { setVar("Link1Pos", value); } }
        [Browsable(false)]
        public string Link2 { get { return getVarS("Link2"); } set { setVar("Link2", value); } }
        [Browsable(false)]
        public string Link2Pos { get { return getVarS("Link2Pos"); } set { setVar("Link2Pos", value); } }


        /// <summary>
        /// Stake labels that are shown only in the tooltip and in the "Vscavo" row description.
        /// </summary>
        [Description("Picchetto iniziale")]
        [Category("A) Generale")]
        public string PicIni { get { return getVarS("PicIni"); } }
        [Description("Picchetto finale")]
        [Category("A) Generale")]
        public string PicEnd { get { return getVarS("PicEnd"); } }
        
        /// <summary>
        /// Shared by every volume computation in calcolaVolumi. Changing it does not refresh the
        /// stored volumes until calcolaVolumi runs again.
        /// </summary>
        [SdM(uSdM.m, uSdM.ft)]
        [Description("Lunghezza")]
        [Category("A) Generale")]
        [TypeConverter(typeof(selneNorDoubleConverter))]
        public double Lunghezza { get { return getVarD("Lunghezza"); } set { setVar("Lunghezza", value); } }
        
        /// <summary>
        /// Written by calcolaVolumi. For type 484 it stores the net area, which is excavation minus
        /// fill.
        /// </summary>
        [SdM(uSdM.mq, uSdM.mq)]
        [TypeConverter(typeof(selneNorDoubleConverter))]
        [Description("Area della sezione nel picchetto iniziale")]
        [Category("A) Generale")]
        public double AreaIni { get { return getVarD("AreaIni"); } set { setVar("AreaIni", value); } }
        [SdM(uSdM.mq, uSdM.mq)]
        [TypeConverter(typeof(selneNorDoubleConverter))]
        [Description("Area della sezione nel picchetto finale")]
        [Category("A) Generale")]
        public double AreaEnd { get { return getVarD("AreaEnd"); } set { setVar("AreaEnd", value); } }


        
        /// <summary>
        /// Both volumes are recomputed for every matching pair of types in calcolaVolumi.
        /// </summary>
        [SdM(uSdM.mc, uSdM.mc)]
        [TypeConverter(typeof(selneNorDoubleConverter))]
        [Description("Volume di scavo")]
        [Category("A) Generale")]
        public double Vscavo { get { return getVarD("Vscavo"); } set { setVar("Vscavo", value); } }

        [SdM(uSdM.mc, uSdM.mc)]
        [TypeConverter(typeof(selneNorDoubleConverter))]
        [Description("Volume di riporto")]
        [Category("A) Generale")]
        public double Vriporto { get { return getVarD("Vriporto"); } set { setVar("Vriporto", value); } }

        /// <summary>
        /// This group and the following ones are filled, in order, from Aree[0] through Aree[8] of
        /// the end sections. Only types 115 and 124 fill them; for the other types they keep their
        /// previous values.
        /// </summary>
        [SdM(uSdM.mc, uSdM.mc)]
        [TypeConverter(typeof(selneNorDoubleConverter))]
        [Description("Volume di posa")]
        [Category("V) Volumi di scavo elementari")]
        public double Vposa { get { return getVarD("Vposa"); } set { setVar("Vposa", value); } }
        [SdM(uSdM.mc, uSdM.mc)]
        [TypeConverter(typeof(selneNorDoubleConverter))]
        [Description("Volume di rinfianco")]
        [Category("V) Volumi di scavo elementari")]
        public double Vrinfianco { get { return getVarD("Vrinfianco"); } set { setVar("Vrinfianco", value); } }
        [SdM(uSdM.mc, uSdM.mc)]
        [TypeConverter(typeof(selneNorDoubleConverter))]
        [Description("Volume di ricoprimento")]
        [Category("V) Volumi di scavo elementari")]
        public double Vricoprimento { get { return getVarD("Vricoprimento"); } set { setVar("Vricoprimento", value); } }
        [SdM(uSdM.mc, uSdM.mc)]
        [TypeConverter(typeof(selneNorDoubleConverter))]
        [Description("Volume di rinterro")]
        [Category("V) Volumi di scavo elementari")]
        public double Vrinterro { get { return getVarD("Vrinterro"); } set { setVar("Vrinterro", value); } }
        [SdM(uSdM.mc, uSdM.mc)]
        [TypeConverter(typeof(selneNorDoubleConverter))]
        [Description("Volume relativo allo strato di fondazione")]
        [Category("V) Volumi di scavo elementari")]
        public double Vfondazione { get { return getVarD("Vfondazione"); } set { setVar("Vfondazione", value); } }
        [SdM(uSdM.mc, uSdM.mc)]
        [TypeConverter(typeof(selneNorDoubleConverter))]
        [Description("Volume relativo allo strato di misto")]
        [Category("V) Volumi di scavo elementari")]
        public double Vmisto { get { return getVarD("Vmisto"); } set { setVar("Vmisto", value); } }
        [SdM(uSdM.mc, uSdM.mc)]
        [TypeConverter(typeof(selneNorDoubleConverter))]
        [Description("Volume relativo allo strato di base")]
        [Category("V) Volumi di scavo elementari")]
        public double Vbase { get { return getVarD("Vbase"); } set { setVar("Vbase", value); } }
        [SdM(uSdM.mc, uSdM.mc)]
        [TypeConverter(typeof(selneNorDoubleConverter))]
        [Description("Volume relativo allo strato di binder")]
        [Category("V) Volumi di scavo elementari")]
        public double Vbinder { get { return getVarD("Vbinder"); } set { setVar("Vbinder", value); } }
        [SdM(uSdM.mc, uSdM.mc)]
        [TypeConverter(typeof(selneNorDoubleConverter))]
        [Description("Volume relativo allo strato di usura")]
        [Category("V) Volumi di scavo elementari")]
        public double Vusura { get { return getVarD("Vusura"); } set { setVar("Vusura", value); } }


        /// <summary>
        /// Recomputes the areas and volumes from the two linked objects. If either link does not
        /// resolve, or the two types differ or match none of the four cases, no field changes. The
        /// four checks are independent, but one pair can only match one of them.
        /// </summary>
        public void calcolaVolumi()
        {
            csiObject op1 = csiObjectLink.getCsiObject(component,Link1);
            csiObject op2 = csiObjectLink.getCsiObject(component,Link2);
            if (object.Equals(op1, null) || object.Equals(op2, null))
                return;

            //Calcolo su collettore scarico
            if (op1.csiType() == 115 && op2.csiType() == 115)
            {
                csiCollettoreScarico col1 = (csiCollettoreScarico)op1;
                csiCollettoreScarico col2 = (csiCollettoreScarico)op2;

                if (object.Equals(col1,null) || object.Equals(col2,null))
                   return;

                // The internal elements of type 116 that share each collector's link are loaded
                // before getSezioneScavo is called on that collector.
                col1.elemInterni = component.getObjects(116, "Link", col1.getLink());
                col2.elemInterni = component.getObjects(116, "Link", col2.getLink());

                // A position such as "3" selects section index 3 via Convert.ToInt16. A position
                // such as "p50" is passed as 0.5 to the overload that takes a fraction. Text that
                // is neither form makes the conversion throw, and this method does not catch it.
                csiSezioneScavo sez1=null;
                csiSezioneScavo sez2=null;

               //dove il collettore è a p100 vuol dire che la prima sezione del picchetto è anche l'ultima del collettore e che quindi
               //tutto il tratto di collettore scarico sarà incluso
                if (!Link1Pos.StartsWith("p"))
                     sez1 = col1.getSezioneScavo((int)Convert.ToInt16(Link1Pos));
                else sez1 = col1.getSezioneScavo(Convert.ToDouble(Link1Pos.Substring(1)) / 100.0);

                if (!Link2Pos.StartsWith("p"))
                    sez2 = col2.getSezioneScavo((int)Convert.ToInt16(Link2Pos));
                else sez2 = col2.getSezioneScavo(Convert.ToDouble(Link2Pos.Substring(1)) / 100.0);

                // If either section is missing, the method writes nothing for this case, so
                // earlier values stay.
                if (sez1 != null && sez2 != null)
                {
                    // Areas are recalculated on both sections before Ascavo and Aree are read.
                    sez1.calcolaAree();
                    sez2.calcolaAree();

                    AreaIni = sez1.Ascavo;
                    AreaEnd = sez2.Ascavo;

                    Vscavo = selviRen.Movimenti_Terra.calcVscavoSezioniRagguagliate(AreaIni, AreaEnd, Lunghezza);
                    Vriporto = selviRen.Movimenti_Terra.calcVriportoSezioniRagguagliate(AreaIni, AreaEnd, Lunghezza);

                    // Each sub-volume pairs the same Aree index at both ends, so each section
                    // needs at least nine entries.
                    Vposa = selviRen.Movimenti_Terra.calcVscavoSezioniRagguagliate(sez1.Aree[0], sez2.Aree[0], Lunghezza);
                    Vrinfianco = selviRen.Movimenti_Terra.calcVscavoSezioniRagguagliate(sez1.Aree[1], sez2.Aree[1], Lunghezza);
                    Vricoprimento = selviRen.Movimenti_Terra.calcVscavoSezioniRagguagliate(sez1.Aree[2], sez2.Aree[2], Lunghezza);
                    Vrinterro = selviRen.Movimenti_Terra.calcVscavoSezioniRagguagliate(sez1.Aree[3], sez2.Aree[3], Lunghezza);
                    Vfondazione = selviRen.Movimenti_Terra.calcVscavoSezioniRagguagliate(sez1.Aree[4], sez2.Aree[4], Lunghezza);
                    Vmisto = selviRen.Movimenti_Terra.calcVscavoSezioniRagguagliate(sez1.Aree[5], sez2.Aree[5], Lunghezza);
                    Vbase = selviRen.Movimenti_Terra.calcVscavoSezioniRagguagliate(sez1.Aree[6], sez2.Aree[6], Lunghezza);
                    Vbinder = selviRen.Movimenti_Terra.calcVscavoSezioniRagguagliate(sez1.Aree[7], sez2.Aree[7], Lunghezza);
                    Vusura = selviRen.Movimenti_Terra.calcVscavoSezioniRagguagliate(sez1.Aree[8], sez2.Aree[8], Lunghezza);
                }
               
            }

            //Calcolo su condotta
            if (op1.csiType() == 124 && op2.csiType() == 124)
            {
                // Pipes accept only integer positions; a "p" position throws in Convert.ToInt16.
                csiCondotta con1 = (csiCondotta)op1;
                csiCondotta con2 = (csiCondotta)op2;

                if (object.Equals(con1, null) || object.Equals(con2, null))
                    return;

                // Unlike the collector case, internal elements are not loaded before the sections
                // are fetched.
                csiSezioneScavo sez1 = con1.getSezioneScavo((int)Convert.ToInt16(Link1Pos));
                csiSezioneScavo sez2 = con2.getSezioneScavo((int)Convert.ToInt16(Link2Pos));

                 if (sez1 != null && sez2 != null)
                {
                    sez1.calcolaAree();
                    sez2.calcolaAree();

                    AreaIni = sez1.Ascavo;
                    AreaEnd = sez2.Ascavo;

                    Vscavo = selviRen.Movimenti_Terra.calcVscavoSezioniRagguagliate(AreaIni, AreaEnd, Lunghezza);
                    Vriporto = selviRen.Movimenti_Terra.calcVriportoSezioniRagguagliate(AreaIni, AreaEnd, Lunghezza);
                    Vposa = selviRen.Movimenti_Terra.calcVscavoSezioniRagguagliate(sez1.Aree[0], sez2.Aree[0], Lunghezza);
                    Vrinfianco = selviRen.Movimenti_Terra.calcVscavoSezioniRagguagliate(sez1.Aree[1], sez2.Aree[1], Lunghezza);
                    Vricoprimento = selviRen.Movimenti_Terra.calcVscavoSezioniRagguagliate(sez1.Aree[2], sez2.Aree[2], Lunghezza);
                    Vrinterro = selviRen.Movimenti_Terra.calcVscavoSezioniRagguagliate(sez1.Aree[3], sez2.Aree[3], Lunghezza);
                    Vfondazione = selviRen.Movimenti_Terra.calcVscavoSezioniRagguagliate(sez1.Aree[4], sez2.Aree[4], Lunghezza);
                    Vmisto = selviRen.Movimenti_Terra.calcVscavoSezioniRagguagliate(sez1.Aree[5], sez2.Aree[5], Lunghezza);
                    Vbase = selviRen.Movimenti_Terra.calcVscavoSezioniRagguagliate(sez1.Aree[6], sez2.Aree[6], Lunghezza);
                    Vbinder = selviRen.Movimenti_Terra.calcVscavoSezioniRagguagliate(sez1.Aree[7], sez2.Aree[7], Lunghezza);
                    Vusura = selviRen.Movimenti_Terra.calcVscavoSezioniRagguagliate(sez1.Aree[8], sez2.Aree[8], Lunghezza);

                }
            }
            //Calcolo su altri oggetti (csiTrinceaScavo)
            if (op1.csiType() == 171 && op2.csiType() == 171)
            {
                // Only AreaIni, AreaEnd, Vscavo and Vriporto are updated here. Positions are
                // parsed with Convert.ToInt32, which has a wider range than the Int16 used in the
                // other cases.
                csiTrinceaScavo ele1 = (csiTrinceaScavo)op1;
                csiTrinceaScavo ele2 = (csiTrinceaScavo)op2;

                if (ele1 != null && ele2 != null)
                {
                    AreaIni = ele1.getAreaScavo(Convert.ToInt32(Link1Pos));
                    AreaEnd = ele2.getAreaScavo(Convert.ToInt32(Link2Pos));

                    Vscavo = selviRen.Movimenti_Terra.calcVscavoSezioniRagguagliate(AreaIni, AreaEnd, Lunghezza);
                    Vriporto = selviRen.Movimenti_Terra.calcVriportoSezioniRagguagliate(AreaIni, AreaEnd, Lunghezza);

                }
            }
            
            //Calcolo su altri oggetti (csiSezioneTracciato)
           if (op1.csiType() == 484 && op2.csiType() == 484)
            {
                csiSezioneTracciato ele1 = (csiSezioneTracciato)op1;
                csiSezioneTracciato ele2 = (csiSezioneTracciato)op2;

                if (ele1 != null && ele2 != null)
                {
                    ele1.calcolaAree();
                    ele2.calcolaAree();

                    // The stored end areas are net values; for example, AreaScavo 5 and
                    // AreaRiporto 2 give 3.
                    AreaIni = ele1.AreaScavo - ele1.AreaRiporto;
                    AreaEnd = ele2.AreaScavo - ele2.AreaRiporto;

                    Vscavo = selviRen.Movimenti_Terra.calcVscavoSezioniRagguagliate(ele1.AreaScavo, ele2.AreaScavo, Lunghezza);
                    // Fill areas are passed with their sign flipped, so an AreaRiporto of 2 enters
                    // the calculation as -2.
                    Vriporto = selviRen.Movimenti_Terra.calcVriportoSezioniRagguagliate(-ele1.AreaRiporto, -ele2.AreaRiporto, Lunghezza);

                }

            }
 
        }

        /// <summary>
        /// Provides a closed drop-down list for a property named "Profilo", using
        /// csiPicchettoProfilo._ListofProfili. For any other property it returns null.
        /// </summary>
        class objStringConverter : StringConverter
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
                if (context.PropertyDescriptor.Name.Equals("Profilo"))
                    return new StandardValuesCollection(csiPicchettoProfilo._ListofProfili);
                else return null;
            }
        }
    }

    /// <summary>
    /// A road section layer that holds only a name. It always passes its check.
    /// </summary>
    public class csiStratoSezioneStradale : csiObject
    { 
       //*** METHODS ***
        public csiStratoSezioneStradale(csiComponent component) : base(component)
        { }
        /// <summary>
        /// As in the other classes, only the overloads that take an index can run init().
        /// </summary>
        public csiStratoSezioneStradale(csiComponent component, int index) : base(component, index)
        { init(); }
        public csiStratoSezioneStradale(csiComponent component, int index, bool bInit) : base(component, index)
        { if (bInit) init(); }

        public override void setDefault()
        {
            base.setDefault();
        }

        public override void init()
        { 
            base.init();
        }

        public override string objectName()
        {
            return "StratoSezioneStradale";
        }
        public override string objectListName()
        {
            return "StratiSezioneStradale";
        }
        /// <summary>
        /// Type number 601; the element class below uses 600.
        /// </summary>
        public override int csiType() { return 601; }


        public override int getIcon(int mode) { return 0x456; }

        public override csiCheck getCheck(csiObject.checkMode mode)
       { return csiCheck.getTrue(); }

        //*** PROPERTIES ***
        [Description("Nome")]
        [Category("A) Generale")]
        public string Nome { get { return getVarS("Nome"); } set { setVar("Nome", value); } }
    }

    /// <summary>
    /// A road section element with a type, a side, a position, sizes, a slope and an editable
    /// outline. Its Link defaults to the static link_sezione.
    /// </summary>
    public class csiElementoSezioneStradale : csiObject
    {
        /// <summary>
        /// The choices offered for Tipo. The first entry, "corsia", is the fallback that the Tipo
        /// getter passes to getCheckString.
        /// </summary>
        public static string[] _ListofTipo = new string[] { "corsia","banchina","marciapiede","cordolo","cunetta","canaletta","muro","scarpata"};
        public static string[] _ListofDirezione = new string[] { "destra","sinistra" };
        /// <summary>
        /// Shared by all instances. init() copies it into Link only when Link is empty, so it must
        /// be set before an element is constructed for the copy to take effect.
        /// </summary>
        public static string link_sezione="";

        /// <summary>
        /// Holds the points last built by setGeomLine or setGeomRectangle. Geometria reads from the
        /// stored field instead.
        /// </summary>
        public point3D[] coords = null;

        public csiElementoSezioneStradale(csiComponent component) : base(component)
        { }
        public csiElementoSezioneStradale(csiComponent component, int index) : base(component, index)
        { init(); }
        public csiElementoSezioneStradale(csiComponent component, int index, bool bInit) : base(component, index)
        { if (bInit) init(); }

        public override void setDefault()
        {
            base.setDefault();
            // Pos comes from the component's next name for this type and field, parsed to a short.
            // Text that is not numeric makes Convert.ToInt16 throw.
            Pos = Convert.ToInt16(component.getNextName(csiType(), "Pos", ""));
        }

        public override void init()
        { base.init();
            if (Link.Equals(""))
                Link = link_sezione;
        }

        public override string objectName()
        { return "ElementoSezioneStradale"; }
        public override string objectListName()
        { return "ElementiSezioneStradale"; }
        public override int csiType() { return 600; }

        /// <summary>
        /// Order matters here: the data row is created before setDefault and the setters write into
        /// it, and addNewObject runs last, once all fields are set. The constructor with index 0
        /// runs init(), which may copy link_sezione; the Link argument then overwrites it.
        /// </summary>
        public static csiElementoSezioneStradale add(csiComponent component, string Link, string Nome, string Tipo,
            string Direzione, double X, double Y, double Lunghezza, double Pendenza, point3D[] points)
        {
            csiElementoSezioneStradale obj = new csiElementoSezioneStradale(component, 0);

            obj.createDataRow();
            obj.setDefault();
            // An empty Nome keeps whatever setDefault left in place.
            if (!Nome.Equals(""))
                obj.Nome = Nome;
            obj.Link = Link;
            obj.Tipo = Tipo;
            obj.Direzione = Direzione;
            obj.X = X;
            obj.Y = Y;
            obj.Lunghezza = Lunghezza;
            obj.Pendenza = Pendenza;
            // With null points no geometry is stored, and the first read of Geometria then writes
            // the default rectangle.
            if (points != null)
                obj.saveCoords(points);
            component.addNewObject(obj);
            return obj;
        }
 


        public override int getIcon(int mode) { return 0x456; }
        public override csiCheck getCheck(csiObject.checkMode mode) { return csiCheck.getTrue(); }
        public override bool isLogicPos() { return true; }

        /// <summary>
        /// Only corsia, banchina and marciapiede elements get the single "Strati" command. Its
        /// number, res.Count + 1, is therefore always 1, and its key is the title.
        /// </summary>
        public override Dictionary<string, csiActionCommand> getCommands()
        {
            Dictionary<string, csiActionCommand> res = new Dictionary<string, csiActionCommand>();
            csiActionCommand cmd=null;
            if (Tipo.Equals("corsia") || Tipo.Equals("banchina") || Tipo.Equals("marciapiede"))
            {
                cmd = new csiActionCommand(component, this);
                cmd.bSend2obj = true;
                cmd.cmd = res.Count + 1;
                cmd.title = "Strati";
                cmd.bDataEditView = true;
                cmd.icon = 0x186;
                res.Add(cmd.title, cmd);
            }
            return res;
        }

        public override string getTooltip(csiDrawMode mode)
        {
            string tooltip = Nome;
            tooltip += "\nL=" + ExtConvert.ToString(Lunghezza) + " H=" + ExtConvert.ToString(Altezza);
            return tooltip;
        }

        /// <summary>
        /// Stores a two-point segment using the two-argument point3D constructor and saves it at
        /// once.
        /// </summary>
        public void setGeomLine(double x1, double y1, double x2, double y2)
        {
            coords = new point3D[2];
            coords[0] = new point3D(x1, y1);
            coords[1] = new point3D(x2, y2);
            saveCoords(coords);
        }
        /// <summary>
        /// Builds a rectangle anchored at the origin. For Lx 3 and Ly 2 the points are (0,0),
        /// (3,0), (3,2) and (0,2), and they are saved immediately.
        /// </summary>
        public void setGeomRectangle(double Lx, double Ly)
        {
            coords = new point3D[4];
            coords[0] = new point3D(0, 0, 0);
            coords[1] = new point3D(Lx, 0, 0);
            coords[2] = new point3D(Lx, Ly, 0);
            coords[3] = new point3D(0, Ly, 0);
            saveCoords(coords);
        }


        //*** PROPERTIES ***
        [Description("Nome")]
        [Category("A) Generale")]
        public string Nome { get { return getVarS("Nome"); } set { setVar("Nome", value); } }

        [Description("Tipo")]
        [Category("A) Generale")]
        [TypeConverter(typeof(objStringConverter))]
        public string Tipo { get { return getCheckString("Tipo",_ListofTipo[0]); } set { setVar("Tipo", value); } }

        [Description("Direzione")]
        [Category("A) Generale")]
        [TypeConverter(typeof(objStringConverter))]
        public string Direzione { get { return getCheckString("Direzione", _ListofDirezione[0]); } 
            set { setVar("Direzione", value); } }

        [SdM(uSdM.m, uSdM.ft)]
        [Description("Coordinata X")]
        [Category("D) Calcolo")]
        [TypeConverter(typeof(selneNorDoubleConverter))]
        public double X { get { return getVarD("X"); } set { setVar("X", value); } }

        [SdM(uSdM.m, uSdM.ft)]
        [Description("Coordinata Y")]
        [Category("D) Calcolo")]
        [TypeConverter(typeof(selneNorDoubleConverter))]
        public double Y { get { return getVarD("Y"); } set { setVar("Y", value); } }

        [SdM(uSdM.m, uSdM.m)]
        [DisplayName("Lunghezza")]
        [Description("Lunghezza dell'elemento")]
        [Category("A) Generale")]
        public double Lunghezza { get { return getVarD("Lunghezza"); } set { setVar("Lunghezza", value); } }

        [SdM(uSdM.m, uSdM.m)]
        [DisplayName("Altezza")]
        [Description("Altezza dell'elemento")]
        [Category("A) Generale")]
        public double Altezza { get { return getVarD("Altezza"); } set { setVar("Altezza", value); } }


        /// <summary>
        /// Given in percent according to its description. Unlike X and Y, it has no unit attribute
        /// or converter.
        /// </summary>
        [DisplayName("Pendenza")]
        [Description("Pendenza dell'elemento %")]
        [Category("A) Generale")]
        public double Pendenza { get { return getVarD("Pendenza"); } set { setVar("Pendenza", value); } }


        [Editor(typeof(edsCoordsEditor),typeof(System.Drawing.Design.UITypeEditor))]
        [Extended(true)]
        [Description("Geometria")]
        [Category("D) Calcolo")]
        [Position(0,1)]
        public point3D[] Geometria
        {
            // Reading has a side effect: when the stored text is empty or "0", the getter first
            // saves a 1000 by 1000 rectangle and then returns it.
            get
            {
                string s = getVarS("Geometria");
                if (s.Equals("") || s.Equals("0"))
                {
                    setGeomRectangle(1000, 1000);
                }

                return loadCoords();

            }
            set { saveCoords(value); }
        }

        /// <summary>
        /// Supplies closed drop-down lists: _ListofTipo for Tipo and _ListofDirezione for
        /// Direzione. Any other property gets null.
        /// </summary>
        class objStringConverter : StringConverter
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
                if (context.PropertyDescriptor.Name.Equals("Tipo"))
                    return new StandardValuesCollection(csiElementoSezioneStradale._ListofTipo);
                else if (context.PropertyDescriptor.Name.Equals("Direzione"))
                    return new StandardValuesCollection(csiElementoSezioneStradale._ListofDirezione);
                else return null;
            }
        }
    }

}
