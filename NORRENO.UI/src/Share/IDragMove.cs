/*
 * Declares a move from a source index to a destination index for each pairing of Lbx and Dgv.
 */
namespace NORRENO.UI.Share
{
    public interface IDragMove
    {
        void MoveLbx2Dgv(int srcIndex, int dstIndex);
        void MoveDgv2Lbx(int srcIndex, int dstIndex);
        void MoveLbx2Lbx(int srcIndex, int dstIndex);
        void MoveDgv2Dgv(int srcIndex, int dstIndex);
    }
}
