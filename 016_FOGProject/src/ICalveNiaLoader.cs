namespace FOG.Project
{
}
