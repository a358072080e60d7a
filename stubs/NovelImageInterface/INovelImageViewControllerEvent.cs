// Stand-in for the workstation's image view events (NovelImageInterface); the activity handles none
// of them.
namespace NovelImageInterface
{
    public interface INovelImageViewControllerEvent
    {
    }
}
