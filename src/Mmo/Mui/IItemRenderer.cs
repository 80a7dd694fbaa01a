/*
 * Lets a UI item renderer be given an untyped data object and read it back.
 */
namespace Mmo.Mui {
	public interface IItemRenderer
	{
		object data {
			get;
			set;
		}
	}
}
