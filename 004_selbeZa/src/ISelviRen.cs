namespace selbeZa
{
    internal interface ISelviRen
    {
        void zenlelixSetData(string jsonData);
        void selviRen(string jsonCmd);
        string zenlelixGetResult();
    }
}
