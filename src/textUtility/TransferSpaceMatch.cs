/*
 * Declares no members, so it differs from BaseMatch only as a separate type.
 */
namespace textUtility
{
    public class TransferSpaceMatch : BaseMatch
    {
    }
}
