/*
 * Gives extra names to command and mode codes for requests, mostly by aliasing constants of
 * csiActionCommand and csiComponent. Several names share one value, so a received code cannot tell
 * them apart.
 */
using System;

namespace selbeZa
{
    /// <summary>
    /// codici comando e modi delle richieste (csiActionCommand.cmd / mode) con i nomi usati dagli oggetti
    /// </summary>
    public static class csiAction
    {
        /// <summary>
        /// Equal to csiActions.__INSERT, CSV_ADD_ROW, csiCommands.DATASET_EDITLIST, TREELIST and
        /// commandResult.select, so a check against any of these matches all of them.
        /// </summary>
        public const int _Identifica = csiActionCommand.CSI_LIST_EDIT;
        public const int _PROPERTIES = 0;
        public const int _SHOW = csiActionCommand.CSI_ACTION_EDIT_PARAMETERS_OBJECT;
        public const int Tree_Print = csiComponent.act_PrintDocument;
        public const int CSI_ACTION_RECALC = 99;
    }

    public static class csiActions
    {
        public const int __INSERT = csiActionCommand.CSI_LIST_EDIT;
        /// <summary>
        /// Same value as __INSERT just above, so a switch on these codes cannot list both as
        /// separate cases.
        /// </summary>
        public const int CSV_ADD_ROW = csiActionCommand.CSI_LIST_EDIT;
        public const int MODE_TABLE = 0;
        public const int __DO_AT_FINISH = csiActionCommand.cmd_addObject;
        public const int CSV_EDIT_DETAILS = csiActionCommand.CSI_ACTION_EDIT_PARAMETERS_OBJECT;
        public const int CSV_SETGRAPH = 12;
    }

    public enum csiCommands
    {
        none = 26,
        /// <summary>
        /// DATASET_EDITLIST and TREELIST have the same value, so Enum.ToString and parsing treat
        /// them as one value and may report either name.
        /// </summary>
        DATASET_EDITLIST = csiActionCommand.CSI_LIST_EDIT,
        TREELIST = csiActionCommand.CSI_LIST_EDIT,
        EDIT = csiActionCommand.CSI_ACTION_EDIT_OBJECT,
        /// <summary>
        /// UPDATE and setAttributes share EXEC_METHOD, so they are the same enum value when
        /// compared or printed.
        /// </summary>
        UPDATE = csiActionCommand.EXEC_METHOD,
        setAttributes = csiActionCommand.EXEC_METHOD,
        new_object = 16,
        new_objectextruded_byline = 25,
        edit_Profilo_by_polilinee = 120
    }

    public enum commandResult
    {
        select = csiActionCommand.CSI_LIST_EDIT
    }
}
