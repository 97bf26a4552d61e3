namespace selbeZa
{
    /// <summary>
    /// tipi dei nodi dell'albero dei dati (csiDataNode.tipo), come li legge il costruttore dal tipo scritto in tree.xml
    /// </summary>
    public enum NodeType
    {
        DataList = 1,
        DataEdit = 2,
        Draw = 6,
        Browser = 7,
        PrintList = 9,
        Print = 10,
        PrintDocument = 11,
        Help = 12,
        OpenDocument = 13,
        Draw3D = 14,
        Draw2 = 15,
        DataTree = 16,
        Html = 17,
        PrintObject = 18
    }

    /// <summary>
    /// azione predefinita di un nodo dell'albero: il codice act_* che csiComponent.ExecuteAction esegue per quel tipo di nodo
    /// </summary>
    public enum CsiActions2
    {
        actLoad = csiComponent.act_ShowListEditor,
        actTreeLoad = csiComponent.act_ShowTreeViewObject,
        actNew = csiComponent.act_EditObject,
        actClear = csiComponent.act_DrawObject,
        actLoadURL = csiComponent.act_ShowWebPage,
        actPrintPreview = csiComponent.act_PrintObjectList,
        actPreview = csiComponent.act_PrintObject,
        actPrintDocument = csiComponent.act_PrintDocument,
        actHelpWeb = csiComponent.act_Help,
        actOpenDocument = csiComponent.act_ShowDocumentEditor,
        actRefresh = csiComponent.act_Draw3DObject,
        actClearDraw2 = csiComponent.act_Draw2Object,
        actLoadHtml = csiComponent.act_Html
    }
}
