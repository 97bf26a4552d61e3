namespace selbeZa
{
}
