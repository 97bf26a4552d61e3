/*
 * Exposes one summary row as typed properties, each reading or writing a named field through the
 * inherited getVarS, getVarD and setVar calls, so the string keys must stay as written.
 */
using System;
using System.ComponentModel;
using System.Data.OleDb;
using System.Diagnostics.SymbolStore;

namespace selbeZa
{
    public class csiVoceRiepilogo : csiObject
    {
        /// <summary>
        /// Passes index 0 to the base constructor, the same as calling the second constructor with
        /// index 0.
        /// </summary>
        public csiVoceRiepilogo(csiComponent component) : base(component,0)
        {
        }
        public csiVoceRiepilogo(csiComponent component,int index) : base(component,index)
        {
        }

        /// <summary>
        /// Pairs with objectListName: one names a single row, the other the list holding such rows.
        /// </summary>
        public override string objectName()
        {
            return "VoceRiepilogo";
        }
        public override string objectListName()
        {
            return "Riepilogo";
        }
        public override int csiType()
        {
            return 130;
        }
        [Description("Periodo")]
        public string Periodo { get { return getVarS("Periodo"); } set { setVar("Periodo", value); } }
        [Decimal(2)]
        [TypeConverter(typeof(selneNorDoubleConverter))]
        [Description("DARE")]
        public double DARE { get { return getVarD("DARE"); } set { setVar("DARE", value); } }
        [Decimal(2)]
        [TypeConverter(typeof(selneNorDoubleConverter))]
        [Description("AVERE")]
        public double AVERE { get { return getVarD("AVERE"); } set { setVar("AVERE", value); } }
        /// <summary>
        /// SALDO is read from its own field rather than computed from DARE and AVERE, so setting
        /// those two leaves it unchanged.
        /// </summary>
        [Decimal(2)]
        [TypeConverter(typeof(selneNorDoubleConverter))]
        [Description("SALDO")]
        public double SALDO { get { return getVarD("SALDO"); } set { setVar("SALDO", value); } }
    }
}
