using System;
using System.Collections.Generic;

namespace selbeZa
{
    #region delegati
    /// <summary>
    /// Definizione del metodo che gestisce gli eventi di aggiornamento del processo principale
    /// </summary>
    public delegate bool executeProcessDelegate();
    /// <summary>
    /// Definizione del metodo che gestisce gli eventi di aggiornamento del processo principale
    /// </summary>
    public delegate bool executeProcessDelegateI(int mode);
    /// <summary>
    /// Definizione del metodo che gestisce gli eventi di aggiornamento del processo principale
    /// </summary>
    public delegate bool executeProcessDelegateIS(int mode, string parameters);

    /// <summary>
    /// restituisce una lista di oggetti con associato un messaggio di errore
    /// </summary>
    public delegate List<csiObjectMsgLink> executeProcess2DelegateRefresh(string objLink, IEdsCADView cadView);
    /// <summary>
    /// Definizione del metodo che gestisce gli eventi di aggiornamento del processo principale
    /// </summary>
    public delegate List<csiObjectMsgLink> executeProcess2DelegateI(int mode);
    /// <summary>
    /// Definizione del metodo che gestisce gli eventi di aggiornamento del processo principale
    /// </summary>
    public delegate bool executeProcessDelegateS(string filename);
    /// <summary>
    /// Definizione del metodo che gestisce gli eventi di aggiornamento del processo principale
    /// </summary>
    public delegate bool executeProcessDelegateSS(string filename, string filter);

    /// <summary>
    /// per ritornare la lista di valori selezionabili da un processo
    /// </summary>
    public delegate string[] getList();

    public delegate string[] getListS(string Nome);

    /// <summary>
    /// Funzione reale di variabile reale
    /// </summary>
    public delegate double funcD2D(double param);

    /// <summary>
    /// Definizione del metodo che gestisce gli eventi di aggiornamento del processo principale
    /// </summary>
    public delegate bool simulateProcessDelegate(DateTime from, DateTime to);
    #endregion

    [Serializable]
    public enum typeUndoCommand
    {
        /// <summary>Cancellazione di uno o più vertici</summary>
        erase = 0,
        /// <summary>Spostamentpo vertici o adiacenti</summary>
        move = 1,
        /// <summary>Spostamentpo vertici o adiacenti</summary>
        move_vertex = 2,
        /// <summary>Inserimento di vertici</summary>
        insert_vertex = 3,
        /// <summary>Cancellazione di vertici</summary>
        remove_vertex = 4
    }

    /// <summary>
    /// Operazioni di trasformazione
    /// </summary>
    public enum trasformOp
    {
        translate = 0,
        rotateX = 1,
        rotateY = 2,
        rotateZ = 3,
        scale = 4
    }

}
