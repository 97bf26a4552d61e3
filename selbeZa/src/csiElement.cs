/*
 * Base of the model elements (building parts, plant parts, network parts): a csiProduct whose derived
 * elements compute their own measures and graphic shapes. Registered by the component as type 210 ("Elemento").
 * The __OT_ constants are the type numbers that the derived elements use by name.
 */
using System;
using System.ComponentModel;

namespace selbeZa
{
    public class csiElement : csiProduct
    {
        public const int __OT_PIANO = 400;
        public const int __OT_POZZETTO_FOGNA = 116;
        public const int __OT_FALDATETTO = 432;
        public const int __OT_MASSETTOPENDENZA = 431;
        public const int __OT_POZZETTIPLUVIALI = 6209;
        public const int __OT_COLONNA_SCARICO = 6022;
        public const int __OT_COLONNA_VENTILAZIONE = 6023;
        public const int __OT_DIRAMAZIONE_SCARICO = 6027;
        public const int __OT_RACCORDO_SCARICO = 456;
        public const int __OT_IDROSANITARIO = 411;
        public const int __OT_SCARICOPLUVIALE = 547;
        public const int __OT_IMPIANTO = 800;
        public const int __OT_ONLY_GRAPH = 0;
        public const int __IT_COLONNASCARICO = 1024;
        public const int __IT_COLONNA_VENTILAZIONE = 1024;
        public const int __IT_SCARICOPLUVIALE = 1068;

        public csiElement(csiComponent component) : base(component)
        {
        }

        public csiElement(csiComponent component, int index) : base(component, index)
        {
        }

        public override string objectName()
        {
            return "Elemento";
        }

        public override string objectListName()
        {
            return "Elementi";
        }

        public override int csiType()
        {
            return 210;
        }

        /// <summary>
        /// modo di inserimento grafico
        /// </summary>
        public virtual string getInputMode()
        {
            return "";
        }

        /// <summary>
        /// forme grafiche dell'elemento
        /// </summary>
        public virtual string getShapes()
        {
            return "";
        }

        /// <summary>
        /// tipo di geometria nella vista in pianta
        /// </summary>
        public virtual string getGeometryType()
        {
            return getGeometryType("pianta");
        }

        /// <summary>
        /// true se l'elemento si disegna nella vista
        /// </summary>
        public virtual bool canDraw(csiDrawMode mode)
        {
            return true;
        }

        /// <summary>
        /// true se l'elemento ha una modalità di disattivazione
        /// </summary>
        public virtual bool hasDisableMode()
        {
            return false;
        }

        /// <summary>
        /// dimensioni (colonne, righe) della serie di elementi disegnati
        /// </summary>
        public virtual int[] getArrayDim(int drawmode)
        {
            return new int[2] { 1, 1 };
        }

        /// <summary>
        /// altezza di estrusione della geometria
        /// </summary>
        public virtual double getAltezzaEstrusione()
        {
            return 0;
        }

        /// <summary>
        /// elementi inseriti nell'elemento
        /// </summary>
        public virtual csiObject[] getElementiInterni()
        {
            return new csiObject[0];
        }

        /// <summary>
        /// disegna la sezione dell'elemento: l'elemento base non ne ha
        /// </summary>
        public virtual void drawSezione(csiDrawMode mode)
        {
        }

        /// <summary>
        /// parametri confrontati fra elemento e configurazione
        /// </summary>
        public virtual string[] getConfigurationParametersForCompare()
        {
            return new string[] { };
        }
    }
}
