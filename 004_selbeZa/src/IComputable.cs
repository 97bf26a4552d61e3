namespace selbeZa
{
    public interface IComputable
    {
        string getArticolo();
        double resolveCriterioComputo(zenlelixCriterioComputo criterio);
        zenlelixVoceComputo addVoceComputo(zenlelixComponent component, zenlelixCriterioComputo criterio);
        zenlelixRigoComputo addRigoComputo(zenlelixComponent component, zenlelixVoceComputo voce, zenlelixCriterioComputo criterio);
    }
}
