namespace mygame
{
}
