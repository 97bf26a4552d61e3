namespace selbeZa
{
    public interface IEdsView
    {
        void deleteZenlelixRef(zenlelixComponent component);
        int getTypeView();
        void RefreshView();
        void RefreshView(zenlelixObject obj);
        void ActivateView();
        void OnSaveAsProject();
        int getObjType();

        void CloseView();
        void getData(zenlelixObject zenlelixObj);
        void getData(zenlelixOpenViewInfo obj);
        void setData(zenlelixObject zenlelixObj);

        IEdsView getAssociateView();

    };
}
