namespace selbeZa
{
    internal interface ICsiCalc
    {
        void csiSetData(string jsonData);
        void selbeZa(string jsonCmd);
        string csiGetResult();
    }
}
