/*
 * Declares shared A2B types: node configuration roles, discovery state and status codes, and
 * callback signatures for network status and node refresh.
 */
namespace DortaTor.TypeDefinitions.Plugins.A2BAInternals
{
    public enum A2BA_CONFIG_TYPE
    {
        BUSMONITOR,
        SUBNODE,
        MAINNODE,
        /// <summary>
        /// MAIN is an alias with the same underlying value as MAINNODE, so the two compare equal.
        /// </summary>
        MAIN = MAINNODE
    }

    public delegate void A2baNwStatusUpdateEvent(bool status);

    public delegate void A2baNwStatusEvent();

    public delegate void RediscNodeRefreshEvent();

    public enum ADI_A2BA_DISCOVERY_STATE
    {
        PRE_DISCOVERY,
        IN_DISCOVERY,
        POST_DISCOVERY
    }

    public enum ADI_A2BA_DISCOVERY_STATUS
    {
        DISCVRY_SUCCESS,
        DISCVRY_NOT_STARTED,
        DISCVRY_IN_PROGRESS,
        DISCVRY_FAILED
    }
}
