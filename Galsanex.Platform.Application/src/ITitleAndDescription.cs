/*
 * Read-write title and description pair shared by implementing types.
 */
namespace Galsanex.Platform.Application
{
    public interface ITitleAndDescription
    {
        string Title { get; set; }
        string Description { get; set; }
    }
}
