/*
 * Forwards the year and connection text to the data-layer getSystemNo and returns its result
 * unchanged.
 */
namespace mivoBex.Biz
{
    public class mivoBexBase01
    {
        public int getSystemNo(int tmpDefault_Year, string tmpConnectionTxt)
        {
            // A new instance is made on every call, so this class keeps no state.
            mivoBex.DAT.mivoBex01 vMivoBex01 = new mivoBex.DAT.mivoBex01();
            return vMivoBex01.getSystemNo(tmpDefault_Year, tmpConnectionTxt);
        }
    }
}
