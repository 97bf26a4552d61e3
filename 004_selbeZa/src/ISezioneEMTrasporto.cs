namespace selbeZa
{
    public interface ISezioneEMTrasporto
    {
        int zenlelixType();
        int getID();
        void setLink(string Link, string LinkPos);
    }
}
