using System;
using System.Collections.Generic;
using System.Collections;
using Mmo.Util;

namespace Mmo.Data
{
    /**
     * Sort option for queries. You have to provide at least a list of properties to sort for that must not include {@literal null} or empty strings.
     */

    public class Sort : IEnumerable<Order>
    {
        private readonly IList<Order> orders;

        /**
         * Returns a {@link Sort} instance for no sorting at all.
         *
         * @return
         */
        public static Sort Unsorted()
        {
            return UNSORTED;
        }


        /// <summary>
        /// Every property gets the same direction, in the order given. An empty array fails the
        /// assert.
        /// </summary>
        public static Sort By(Direction direction, params string[] properties)
        {
            Assert.NotNull(direction, "Direction must not be null!");
            Assert.NotNull(properties, "Properties must not be null!");
            Assert.IsTrue(properties.Length != 0, "At least one property must be given!");

            return By(CollectionUtils.Collect(properties, new TransformerFunc<String, Order>(src => new Order(direction, src))));
        }

        /**
         * Creates a new {@link Sort} instance using the given {@link Order}s. Note that if you use unsafe properties, an
         * Exception will be thrown at a later stage.
         *
         * @param orders must not be {@literal null}.
         * @return
         */
        public static Sort By(IList<Order> orders)
        {
            Assert.NotNull(orders, "Orders must not be null!");
            // An empty list returns the shared UNSORTED instance rather than a new Sort.
            return orders.Count == 0 ? UNSORTED : new Sort(orders);
        }

        protected Sort(IList<Order> orders)
        {
            // The list is kept, not copied, so changing it afterwards changes this Sort.
            this.orders = orders;
        }

        /// <summary>
        /// Yields the orders in priority order, primary first.
        /// </summary>
        public IEnumerator<Order> GetEnumerator()
        {
            return orders.GetEnumerator();
        }

        IEnumerator IEnumerable.GetEnumerator()
        {
            return GetEnumerator();
        }

        /**
         * Returns whether the sorting is sorted at all.
         *
         * @return
         */
        public bool IsSorted()
        {
            return orders.Count != 0;
        }

        /**
         * Returns whether the sorting is unsorted at all.
         *
         * @return
         */
        public bool IsUnsorted()
        {
            return !IsSorted();
        }

        /// <summary>
        /// Shared by every empty Sort, so nothing may ever be added to its list.
        /// </summary>
        private static readonly Sort UNSORTED = new Sort(new List<Order>(0));
    }
}
