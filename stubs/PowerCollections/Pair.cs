// Stand-in for Wintellect.PowerCollections' Pair<,> (the outside library is not served by any registry):
// src only names the type (IPairKeyDictionary.Keys, which nothing implements), so it has no members.
namespace Wintellect.PowerCollections
{
    public struct Pair<TFirst, TSecond>
    {
    }
}
