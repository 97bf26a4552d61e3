// [Sdm(...)] e [SdMAttributeAttribute(...)] sono l'attributo SdM (unità di misura) scritto in altro modo: si risolvono in SdMAttribute

using System;

namespace selbeZa
{
    /// <summary>
    /// icone degli oggetti
    /// </summary>
    public static class icon
    {
        public const int geometry = 264;
        public const int opzioneGenerica = 390;
        public const int struttura2D = 1155;
        public const int checkDocument = 1135;
        public const int eseguiCalcolo = 1055;
    }

    /// <summary>
    /// iconAttribute: icona della classe
    /// </summary>
    [AttributeUsage(AttributeTargets.Class)]
    public class iconAttribute : Attribute
    {
        public int icon;
        public iconAttribute(int icon)
        {
            this.icon = icon;
        }
    }

    /// <summary>
    /// IOCAttribute: tipo dell'oggetto (tipo e codice persistente), nome, nome della lista e icona
    /// </summary>
    [AttributeUsage(AttributeTargets.Class)]
    public class IOCAttribute : Attribute
    {
        public object tipo;
        public int code;
        public string Nome = "";
        public string ListName = "";
        public int Icon = 0;
        public IOCAttribute(object tipo, int code)
        {
            this.tipo = tipo;
            this.code = code;
        }
    }
}
