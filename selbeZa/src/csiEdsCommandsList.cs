namespace selbeZa
{
    /// <summary>
    /// comandi della collezione di elementi (csiActionCommand.cmd): crea l'oggetto grafico, come "cmd = 8" dei newGraphObject delle altre classi
    /// </summary>
    public enum csiEdsCommandsList
    {
        cmdCreaGraphObject = csiActionCommand.cmd_addObject
    }
}
