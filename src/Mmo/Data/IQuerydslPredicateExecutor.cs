using System;
using System.Collections.Generic;

namespace Mmo.Data
{
    /// <summary>
    /// Predicate&lt;T&gt; is the System delegate. Queries are therefore plain code called once per
    /// entity rather than expressions that can be translated.
    /// </summary>
    public interface IQuerydslPredicateExecutor<T> {

        /**
   * Returns a single entity matching the given {@link Predicate}.
   *
   * @param predicate must not be {@literal null}.
   * @return a single entity matching the given {@link Predicate}.
   */
  T FindOne(Predicate<T> predicate);

  /**
   * Returns all entities matching the given {@link Predicate}.
   *
   * @param predicate must not be {@literal null}.
   * @return all entities matching the given {@link Predicate}.
   */
  IEnumerable<T> FindAll(Predicate<T> predicate);

        /**
   * Returns all entities matching the given {@link Predicate} applying the given {@link Sort}.
   *
   * @param predicate must not be {@literal null}.
   * @param sort      the {@link Sort} specification to sort the results by, must not be {@literal null}.
   * @return all entities matching the given {@link Predicate} applying the given {@link Sort}.
   */
    IEnumerable<T> FindAll(Predicate<T> predicate, Sort sort);
}
}
