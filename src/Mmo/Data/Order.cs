/*
 * Holds one sort criterion: the property name to compare, its direction and an ignore-case flag,
 * all fixed at construction; ignoreCase defaults to false.
 */
namespace Mmo.Data
{
    public class Order
    {
        public Direction direction { get; private set; }
        public string property { get; private set; }
        public bool ignoreCase { get; private set; }

        public Order(Direction direction, string property, bool ignoreCase = false)
        {
            this.direction = direction;
            this.property = property;
            this.ignoreCase = ignoreCase;
        }
    }


}
