/*
 * A callback that takes a single integer code; offline forms receive one through
 * SetICustomProgress.
 */
namespace NORRENO.UI.Share
{
    public interface ICustomProgress
    {
        void CustomProgress(int code);
    }
}
