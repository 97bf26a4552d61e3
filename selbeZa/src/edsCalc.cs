/*
 * Runs the static check of a buried pipe. It copies parameters from the pipe, soil and trench
 * typologies and from the element's variables into static fields of CondInt, then calls CondInt's
 * routines in a fixed order. Each routine reads fields set by the steps before it, so reordering
 * the assignments can feed a calculation stale values from an earlier call. The verdict and a
 * readable message come back in a csiVerificaStatica, and the rigid/flexible classification is
 * also written onto the element.
 */
using selbeZa;


namespace selbeZa
{
    public class edsCalc
    {
        
        public static csiVerificaStatica verificaStaticaTubo(csiObject ele, csiTipologia tTubo, csiTipologia tTerreno, csiTipologia tScavo, double Hr, double Hw)
        {
            csiVerificaStatica res = new csiVerificaStatica();

            res.status = "Non disponibile";

            // costanti
            selbeZa.CondInt.FlagPressione = false;

            // ModuloE tubi
            selbeZa.CondInt.tubaz_ModuloE = tTubo.getParameter("Et");
            // A modulus of 0 means the typology parameter is unset. The method returns at once and
            // runs none of the CondInt calculations.
            if (selbeZa.CondInt.tubaz_ModuloE == 0)
            {
                res.status = "Modulo_E della tubazione non assegnato";
                return res;
            }

            // ModuloE rinfianco
            selbeZa.CondInt.terreno_ModuloE = tTerreno.getParameter("Et");
            if (selbeZa.CondInt.terreno_ModuloE == 0)
            {
                res.status = "Modulo_E del terreno non assegnato";
                return res;
            }

            // spessore e diametro
            selbeZa.CondInt.tubaz_Spessore = ele.getVarD("spessore");
            // Thickness and diameter come from the element, not the typology, and are set just
            // before CalcRG. Its return value then picks the branch: 0 is rigid, any other value
            // is flexible.
            selbeZa.CondInt.tubaz_De = ele.getVarD("diametro");
            // tubo rigido o flessibile
            int new_type = selbeZa.CondInt.CalcRG();

            // The classification is stored on the element as text in "CondizionePosa", and the
            // same new_type value picks the check further down.
            if (new_type == 0) ele.setVar("CondizionePosa", "Tubo rigido");
            else ele.setVar("CondizionePosa", "Tubo flessibile");

            // variabili
            // profondita
            selbeZa.CondInt.posa_Hr = Hr;

            // dinamico
            selbeZa.CondInt.carichi_Fd = selbeZa.core.ExtStrings.indexOf(ele.getVarS("FattoreDinamico"), selbeZa.CondInt._ListofFattoreDinamico) - 1;

            // tipo convoglio
            selbeZa.CondInt.carichi_TipoConvoglio = selbeZa.core.ExtStrings.indexOf(ele.getVarS("TipoConvoglio"), selbeZa.CondInt._ListofTipoConvoglio) - 1; 

            // calcolo carichi localizzati
            selbeZa.CondInt.CalcolaPvc();

            // pressione verticale
            selbeZa.CondInt.carichi_Pd = ele.getVarD("Pvd");

            // Fattore sicurezza dei carichi
            selbeZa.CondInt.carichi_Ai = 2;

            // Fattore sicurezza dei carichi distribuiti
            selbeZa.CondInt.carichi_Li = 3;

            // calcolo carichi distribuiti
            selbeZa.CondInt.CalcolaQd();

            // calcolo stabilita estradosso
            selbeZa.CondInt.TipoVerificaRigide = 0;

            // Hw also sets the groundwater flag. Only a positive value turns it on, so Hw = 0
            // gives posa_Falda = false.
            selbeZa.CondInt.posa_Hw = Hw;

            selbeZa.CondInt.posa_Falda = selbeZa.CondInt.posa_Hw > 0;
            // variabili
            selbeZa.CondInt.posa_Lt = tScavo.getParameter("Bo") / 100;
            selbeZa.CondInt.posa_It = tScavo.getParameter("Scarpa");

            // The soil weight parameter is divided by 1000 before use: ps = 1800 becomes
            // terreno_gamma = 1.8.
            selbeZa.CondInt.terreno_gamma = tTerreno.getParameter("ps") / 1000;
            selbeZa.CondInt.terreno_fi = tTerreno.getParameter("phi");

            selbeZa.CondInt.posa_Coeff_K = 1;

            // The rigid branch fixes ClasseRes at 10 and CoeffSicR at 1 before CalcoloRigido. The
            // verdict is read from bVerifica and the ratio from mu.
            if (new_type == 0)
            {
                selbeZa.CondInt.ClasseRes = 10;
                selbeZa.CondInt.CoeffSicR = 1;
                selbeZa.CondInt.CalcoloRigido();
                res.bResult = selbeZa.CondInt.bVerifica;
                // "#.##" drops trailing and leading zeros, so a mu of 0.5 prints as ".5" and a
                // value of 0 prints as an empty string.
                if (res.bResult)
                    res.status = "Verifica soddisfatta mu >= CoeffSicR";
                else
                    res.status = "Verifica non soddisfatta mu(" + selbeZa.CondInt.mu.ToString("#.##") + ") < CoeffSicR(" + selbeZa.CondInt.CoeffSicR.ToString("#.##") + ")";

            }
            else
            {
                // The flexible check runs with both flags false. Only bVerifica is reported, with
                // no numeric detail.
                selbeZa.CondInt.CalcoloFlessibileAWWA(false, false);
                res.bResult = selbeZa.CondInt.bVerifica;
                if (res.bResult)
                    res.status = "Verifica soddisfatta";
                else
                    res.status = "Verifica non soddisfatta";
            }

            return res;
        }
    }
}
