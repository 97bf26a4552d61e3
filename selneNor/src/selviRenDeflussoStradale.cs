/*
 * Computes the runoff flow Q and the water film height y for a road section. L, b and the rain
 * intensity j give Q, while b, both slopes and j give y. setDefault copies values from the
 * component's object of this type, assigns a new name and fills any input still zero with a
 * working value. Action 99 then runs recalc, which does no work while any input is zero. Slopes
 * are entered in percent and divided by 100 before the film height routine sees them.
 */
using System;

namespace selneNor
{
    public class selviRenDeflussoStradale : selviRenObject
    {
        public const string catGenerale = "A) Generale";
        public const string catTroncoStradale = "B) Tronco stradale";
        public const string catDeflusso = "C) Deflusso";

        public selviRenDeflussoStradale(csiComponent component) : base(component, 0)
        {
        }

        public selviRenDeflussoStradale(csiComponent component, int index) : base(component, index)
        {
        }

        /// <summary>
        /// Zero counts as unset, so only missing inputs receive the fallbacks of 65 mm/h, 100 m, 8
        /// m, 1 % and 2.5 %; nonzero copied values are kept, and the name is assigned after the
        /// copy, so it is never copied.
        /// </summary>
        public override void setDefault()
        {
            base.setDefault();

            copyFrom(component.getObject(csiType()));
            Nome = component.getNextName(csiType(), "");

            if (j == 0) j = 65; //mm/h
            if (L == 0) L = 100; //m
            if (b == 0) b = 8; //m
            if (Il == 0) Il = 1; //%
            if (It == 0) It = 2.5; //%

        }

        public override string objectName()
        {
            return "CalcDeflussoStradale";
        }

        public override int csiType()
        {
            return 3257;
        }


        public override int getIcon(int mode)
        {
            return 1223;
        }


        /// <summary>
        /// Only insertion is validated: a name the component already counts for this type, or an
        /// empty name, rejects the insert; all other modes pass.
        /// </summary>
        public override csiCheck getCheck(checkMode mode)
        {

            if (mode == checkMode.insert)
            {
                if (component.getDataCount(csiType(), "Nome", Nome) > 0) return csiCheck.getFalse("Nome già utilizzato");
                if (Nome.Equals("")) return csiCheck.getFalse("Nome non assegnato");
                csiCheck.getTrue();

            };
            return csiCheck.getTrue();
        }


        /// <summary>
        /// Action 99 runs recalc with param3; everything else goes to the base handler.
        /// </summary>
        public override bool ExecuteAction(object sender, int action, int param1, int param2, string param3)
        {
            string cmd = component.getCommandKey(getCommands(), action);

            if (action == 99) return recalc(param3);

            return base.ExecuteAction(sender, action, param1, param2, param3);
        }

        /// <summary>
        /// In list mode 0 of command 1 the columns are Nome, Descrizione, L and Q.
        /// </summary>
        public override csiActionCommand checkActionCommand(csiActionCommand ac)
        {
            if (ac.cmd == 1)
            {
                if (ac.mode == 0) ac.columns = "Nome;Descrizione;L;Q";
            }

            return ac;
        }

        public override bool recalc(string name)
        {
            // Any zero input returns false with nothing written, so Q and y keep their previous
            // values; with It = 0, for example, Q is not updated either, although its routine does
            // not take the slopes.
            if ((L == 0) || (b == 0) || (j == 0) || (Il == 0) || (It == 0)) return (false);
            double q = selviRen.libf_Qstrade.calcQ_Strada(L, b, j);
            // The local y hides the read-only property of the same name, and the result reaches
            // the property only through setVar below. Slopes are divided by 100, so Il = 1 arrives
            // as 0.01 and It = 2.5 as 0.025.
            double y = selviRen.libf_Qstrade.calc_hVeloStrada(b, Il / 100.0, It / 100.0, j);

            setVar("Q", q);
            setVar("y", y);
            return true;
        }


        [SdMAttribute(selneNor.core.uSdM.mm_h, selneNor.core.uSdM.mm_h)]
        [System.ComponentModel.DisplayName("Intensità di pioggia")]
        [System.ComponentModel.Description("Intensità di pioggia nel brevissimo periodo")]
        [System.ComponentModel.Category(selviRenDeflussoStradale.catGenerale)]
        public double j { get { return getVarD("j"); } set { setVar("j", value); } }

        [SdMAttribute(selneNor.core.uSdM.m, selneNor.core.uSdM.ft)]
        [System.ComponentModel.DisplayName("Lunghezza tronco")]
        [System.ComponentModel.Description("Lunghezza del tronco stradale")]
        [System.ComponentModel.Category(selviRenDeflussoStradale.catTroncoStradale)]
        public double L { get { return getVarD("L"); } set { setVar("L", value); } }


        [SdMAttribute(selneNor.core.uSdM.m, selneNor.core.uSdM.yd)]
        [System.ComponentModel.DisplayName("Larghezza falda stradale")]
        [System.ComponentModel.Description("Larghezza della falda stradale tipicamente:\r\nin rettilineo metà della carreggiata\r\nin curva larghezza carreggiata")]
        [System.ComponentModel.Category(selviRenDeflussoStradale.catTroncoStradale)]
        public double b { get { return getVarD("b"); } set { setVar("b", value); } }

        /// <summary>
        /// The two slopes have no unit attribute; they are plain percentages that recalc scales
        /// itself.
        /// </summary>
        [System.ComponentModel.DisplayName("Pendenza longitudinale")]
        [System.ComponentModel.Description("Pendenza longitudinale del tronco stradale [%]")]
        [System.ComponentModel.Category(selviRenDeflussoStradale.catTroncoStradale)]
        public double Il { get { return getVarD("Il"); } set { setVar("Il", value); } }

        [System.ComponentModel.DisplayName("Pendenza trasversale")]
        [System.ComponentModel.Description("Pendenza trasversale del tronco stradale [%]")]
        [System.ComponentModel.Category(selviRenDeflussoStradale.catTroncoStradale)]
        public double It { get { return getVarD("It"); } set { setVar("It", value); } }

        /// <summary>
        /// No setter: Q and y are results that recalc writes through setVar.
        /// </summary>
        [SdMAttribute(selneNor.core.uSdM.litri_sec, selneNor.core.uSdM.litri_sec)]
        [System.ComponentModel.DisplayName("Portata")]
        [System.ComponentModel.Description("Portata")]
        [System.ComponentModel.Category(selviRenDeflussoStradale.catDeflusso)]
        [System.ComponentModel.TypeConverter(typeof(selneNorDoubleConverter))]
        public double Q { get { return getVarD("Q"); } }

        [SdMAttribute(selneNor.core.uSdM.mm, selneNor.core.uSdM.inch)]
        [System.ComponentModel.DisplayName("Altezza velo liquido")]
        [System.ComponentModel.Description("Altezza del velo liquido sulla strada")]
        [System.ComponentModel.Category(selviRenDeflussoStradale.catDeflusso)]
        [System.ComponentModel.TypeConverter(typeof(selneNorDoubleConverter))]
        public double y { get { return getVarD("y"); } }
    }
}
