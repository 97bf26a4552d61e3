/*
 * Defines two object types: an association type and an association. The type holds a name, a
 * description and two class strings, and the association holds two link strings and a type name.
 * Both keep every property in the base object's variables, read with getVarS and written with
 * setVar by property name. Each reports a fixed type code, passes getCheck in every mode and
 * returns an empty ToString. Only the constructors that take an index call init.
 */
namespace selbeZa
{
    using System;
    using System.ComponentModel;

    #region csiTipoAssociazione
    //===========================================
    // csiTipoAssociazione
    //===========================================
    public class csiTipoAssociazione : csiObject
    {
        /// <summary>
        /// Uses index 0 and does not call init, unlike the indexed constructor below.
        /// </summary>
        public csiTipoAssociazione(csiComponent component) :
            base(component, 0)
        { }
        public csiTipoAssociazione(csiComponent component, int index) :
            base(component, index)
        { init(); }

        //---------------------------------------------------------------------------------
        public override void setDefault()
        {
            // Adds no defaults of its own, so the base class's defaults are the only ones set.
            base.setDefault();

        }

        public override void init()
        { base.init(); }

        public override String objectName()
        { return "TipoAssociazione"; }
        public override String objectListName()
        { return "TipiAssociazione"; }
        /// <summary>
        /// 163 keeps this type distinct from csiAssociazione, which returns 162.
        /// </summary>
        public override int csiType()
        { return 163; }


        /// <summary>
        /// Always valid in every mode, so no property here, including Classe1 and Classe2, is
        /// required or checked against other objects.
        /// </summary>
        public override csiCheck getCheck(csiObject.checkMode mode)
        { return csiCheck.getTrue(); }


        /// <summary>
        /// Returns an empty string, so text built from ToString is blank; the name is read from
        /// Nome.
        /// </summary>
        public override String ToString()
        { return ""; }

        //---------------------------------------------------------------------------------
        [Description("Nome"), Category("A) Generale")]
        public String Nome
        { get { return getVarS("Nome"); } set { setVar("Nome", value); } }
        [Description("Descrizione"), Category("A) Generale")]
        public String Descrizione
        { get { return getVarS("Descrizione"); } set { setVar("Descrizione", value); } }

        /// <summary>
        /// Stored as free text, and nothing here checks that it names an existing class.
        /// </summary>
        [Description("Classe di cui può far parte l'associazione a sinistra"), Category("A) Generale")]
        public String Classe1
        { get { return getVarS("Classe1"); } set { setVar("Classe1", value); } }
        [Description("Classe di cui può far parte l'associazione a destra"), Category("A) Generale")]
        public String Classe2
        { get { return getVarS("Classe2"); } set { setVar("Classe2", value); } }


    } // endregion
    #endregion csiTipoAssociazione

    #region csiAssociazione
    //===========================================
    // csiAssociazione
    //===========================================
    public class csiAssociazione : csiObject
    {
        /// <summary>
        /// Unlike the indexed constructor, this one leaves init uncalled.
        /// </summary>
        public csiAssociazione(csiComponent component) :
            base(component, 0)
        { }
        public csiAssociazione(csiComponent component, int index) :
            base(component, index)
        { init(); }

        //---------------------------------------------------------------------------------
        public override void setDefault()
        {
            base.setDefault();
        }

        public override void init()
        { base.init(); }

        public override String objectName()
        { return "Associazione"; }
        /// <summary>
        /// Unlike the type class, the list name is the same as the object name.
        /// </summary>
        public override String objectListName()
        { return "Associazione"; }
        public override int csiType()
        { return 162; }

        public override csiCheck getCheck(csiObject.checkMode mode)
        { return csiCheck.getTrue(); }

        public override String ToString()
        { return ""; }

        //---------------------------------------------------------------------------------
        [Description("Link alla prima istanza"), Category("A) Generale")]
        public String Link1
        { get { return getVarS("Link1"); } set { setVar("Link1", value); } }
        /// <summary>
        /// Stored as plain text, and getCheck does not verify that it matches any association
        /// type's Nome.
        /// </summary>
        [Description("Nome della tipologia di associazione"), Category("A) Generale")]
        public String Tipo
        { get { return getVarS("Tipo"); } set { setVar("Tipo", value); } }
        [Description("Link alla seconda istanza"), Category("A) Generale")]
        public String Link2
        { get { return getVarS("Link2"); } set { setVar("Link2", value); } }

    } // endregion
    #endregion csiAssociazione
}
