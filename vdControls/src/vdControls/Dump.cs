namespace vdControls
{
    /// <summary>
    /// Static helper exposing a startup flag.
    /// </summary>
    public static class Dump
    {
        /// <summary>
        /// Always returns true; assigning a value has no effect.
        /// </summary>
        public static bool StartUp
        {
            get { return true; }
            set { }
        }
    }

}
