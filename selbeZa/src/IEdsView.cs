/*
 * Declares the base contract that the chart, GIS and list view interfaces extend. It covers
 * refresh, activation, closing, saving, data exchange with csiObject and csiOpenViewInfo, and an
 * associated IEdsView.
 */
namespace selbeZa
{
    public interface IEdsView
    {
        void deleteCsiRef(csiComponent component);
        int getTypeView();
        void RefreshView();
        void RefreshView(csiObject obj);
        void ActivateView();
        void OnSaveAsProject();
        int getObjType();

        void CloseView();
        void getData(csiObject csiObj);
        void getData(csiOpenViewInfo obj);
        void setData(csiObject csiObj);

        IEdsView getAssociateView();

    };
}
