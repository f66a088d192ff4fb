namespace MELRILIX.CommonUIFramework.Controls.MultiSelection
{
}
