using selneNor;


namespace selneNor
{
    public class pellelixCalc
    {
        
        public static zenlelixVerificaStatica verificaStaticaTubo(zenlelixObject ele, zenlelixTipologia tTubo, zenlelixTipologia tTerreno, zenlelixTipologia tScavo, double Hr, double Hw)
        {
            zenlelixVerificaStatica res = new zenlelixVerificaStatica();

            res.status = "Non disponibile";

            // costanti
            selviRen.CondInt.FlagPressione = false;

            // ModuloE tubi
            selviRen.CondInt.tubaz_ModuloE = tTubo.getParameter("Et");
            if (selviRen.CondInt.tubaz_ModuloE == 0)
            {
                res.status = "Modulo_E della tubazione non assegnato";
                return res;
            }

            // ModuloE rinfianco
            selviRen.CondInt.terreno_ModuloE = tTerreno.getParameter("Et");
            selviRen.CondInt.terreno_ModuloE = 10;
            if (selviRen.CondInt.terreno_ModuloE == 0)
            {
                res.status = "Modulo_E del terreno non assegnato";
                return res;
            }

            // spessore e diametro
            selviRen.CondInt.tubaz_Spessore = ele.getVarD("spessore");
            selviRen.CondInt.tubaz_De = ele.getVarD("diametro");
            // tubo rigido o flessibile
            int new_type = selviRen.CondInt.CalcRG();

            if (new_type == 0) ele.setVar("CondizionePosa", "Tubo rigido");
            else ele.setVar("CondizionePosa", "Tubo flessibile");

            // variabili
            // profondita
            selviRen.CondInt.posa_Hr = Hr;

            // dinamico
            selviRen.CondInt.carichi_Fd = selneNor.core.ExtStrings.indexOf(ele.getVarS("FattoreDinamico"), selviRen.CondInt._ListofFattoreDinamico) - 1;

            // tipo convoglio
            selviRen.CondInt.carichi_TipoConvoglio = selneNor.core.ExtStrings.indexOf(ele.getVarS("TipoConvoglio"), selviRen.CondInt._ListofTipoConvoglio) - 1; 

            // calcolo carichi localizzati
            selviRen.CondInt.CalcolaPvc();

            // pressione verticale
            selviRen.CondInt.carichi_Pd = ele.getVarD("Pvd");

            // Fattore sicurezza dei carichi
            selviRen.CondInt.carichi_Ai = 2;

            // Fattore sicurezza dei carichi distribuiti
            selviRen.CondInt.carichi_Li = 3;

            // calcolo carichi distribuiti
            selviRen.CondInt.CalcolaQd();

            // calcolo stabilita estradosso
            selviRen.CondInt.TipoVerificaRigide = 0;

            selviRen.CondInt.posa_Hw = Hw;

            selviRen.CondInt.posa_Falda = selviRen.CondInt.posa_Hw > 0;
            // variabili
            selviRen.CondInt.posa_Lt = tScavo.getParameter("Bo") / 100;
            selviRen.CondInt.posa_It = tScavo.getParameter("Scarpa");

            selviRen.CondInt.terreno_gamma = tTerreno.getParameter("ps") / 1000;
            selviRen.CondInt.terreno_fi = tTerreno.getParameter("phi");

            selviRen.CondInt.posa_Coeff_K = 1;

            if (new_type == 0)
            {
                selviRen.CondInt.ClasseRes = 10;
                selviRen.CondInt.CoeffSicR = 1;
                selviRen.CondInt.CalcoloRigido();
                res.bResult = selviRen.CondInt.bVerifica;
                if (res.bResult)
                    res.status = "Verifica soddisfatta mu >= CoeffSicR";
                else
                    res.status = "Verifica non soddisfatta mu(" + selviRen.CondInt.mu.ToString("#.##") + ") < CoeffSicR(" + selviRen.CondInt.CoeffSicR.ToString("#.##") + ")";

            }
            else
            {
                selviRen.CondInt.CalcoloFlessibileAWWA(false, false);
                res.bResult = selviRen.CondInt.bVerifica;
                if (res.bResult)
                    res.status = "Verifica soddisfatta";
                else
                    res.status = "Verifica non soddisfatta";
            }

            return res;
        }
    }
}
