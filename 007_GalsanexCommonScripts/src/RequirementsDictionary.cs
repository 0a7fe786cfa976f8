namespace Galsanex.Common.Scripts
{
}
