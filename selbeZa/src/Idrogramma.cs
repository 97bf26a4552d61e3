namespace selbeZa
{
    /// <summary>
    /// idrogramma 
    /// </summary>
    public class Idrogramma : Ft
    {
        public Idrogramma() : base() { }
    }
}
