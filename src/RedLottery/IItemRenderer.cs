/*
 * Item renderer contract for the lottery UI, exposing an untyped data object that can be read and
 * set.
 */
namespace RedLottery{
    public interface IItemRenderer
    {
        object data{
            get;
            set;
        }
    }
}
