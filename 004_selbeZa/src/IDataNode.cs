namespace selbeZa
{
    public interface IDataNode
    {
        int getLevel();
        int getType();
        string getCaption();
        int getImage();
    }
}
