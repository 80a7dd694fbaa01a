/*
 * Service contract the lottery module uses to obtain a user id, returned as an untyped object.
 */
namespace RedLottery
{
    public interface ILotterySpi
    {
        object GetUserId();
    }
}
