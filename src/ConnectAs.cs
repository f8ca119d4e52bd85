/*
 * Access levels in ascending order; command filtering compares them with >=.
 */
namespace CalroVex.MercuryDeviceSupport
{
    public enum ConnectAs
    {
        Viewer,
        Master,
        Engineering
    }
}
