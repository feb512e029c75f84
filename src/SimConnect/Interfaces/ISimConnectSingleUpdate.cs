/*
 * Declares a parameterless BeginUpdate and EndUpdate pair for implementers.
 */
namespace IXROREN.neXt.SimConnect.Interfaces
{
    public interface ISimConnectSingleUpdate {
        void BeginUpdate();
        void EndUpdate();
        }
}
