namespace selbeZa
{
    internal interface ISelviRen
    {
        void csiSetData(string jsonData);
        void selbeZa(string jsonCmd);
        string csiGetResult();
    }
}
