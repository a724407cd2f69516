/*
 * Holds toast message text for two A2B chain rules: sub nodes need a main-node chain, and at most
 * four main nodes.
 */
namespace DortaTor.SSPlus.A2BConstants
{
    public class MessageConstants
    {
        public const string TOAST_ERROR_SUBNODE_CONNECTED_FIRST_TO_A2B_CHAIN_WITH_MAIN_NODE = "Sub nodes must be connected first to an A2B chain with a main node.";
        public const string TOAST_WARNING_TOTAL_MAIN_NODE_COUNT_CANNOT_EXCEED_4 = "Total main node count in the system cannot exceed 4";
    }
}
