using System;
using System.Data;
using System.Globalization;

namespace selbeZa
{
    /// <summary>
    /// valutazione di un'espressione aritmetica (+ - * / e parentesi) già risolta nelle sue variabili
    /// </summary>
    public static class Evaluator
    {
        public static double Evaluate(string expression)
        {
            object res = new DataTable().Compute(expression, "");
            return Convert.ToDouble(res, CultureInfo.InvariantCulture);
        }
    }
}
