/*
 * Declares the connection and activation notifications an online child form receives on top of
 * IShareForm.
 */
namespace NORRENO.UI.Share
{
    public interface IOnlineForm : IShareForm
    {
        void ChildUpdateConnection(ConnectionManager con);
        void ChildSartedConnection();
        void ChildInactive();
        void ChildActive();
        void ChildFirstView();
    }
}
