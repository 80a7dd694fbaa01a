using System.Collections.Generic;

namespace Mmo.Data
{
	/// <summary>
	/// The ID parameters below must not be null, as the member docs state.
	/// </summary>
	public interface ICrudRepository<T, ID> : IRepository<T, ID>
	{
		
		/// <summary>
		/// This returns S rather than T, so the caller keeps the subtype without casting.
		/// </summary>
		S Save<S>(S entity) where S : T;

	    /// <summary>
	    /// Saves all given entities.
	    /// </summary>
	    /// <param name="entities">the entities to save.</param>
	    /// <returns>the saved entities.</returns>
	    IEnumerable<S> SaveAll<S>(IEnumerable<S> entities) where S : T;

	    /// <summary>
	    /// Returns whether an entity with the given id exists.
	    /// </summary>
	    /// <param name="id">must not be <c>null</c>.</param>
	    /// <returns><c>true</c> if an entity with the given id exists.</returns>
	    bool ExistsById(ID id);

	    /// <summary>
	    /// Retrieves an entity by its id.
	    /// </summary>
	    /// <param name="id">must not be <c>null</c>.</param>
	    /// <returns>the entity with the given id or <c>null</c> if none found.</returns>
	    T FindById(ID id);
	    

	    /// <summary>
	    /// Returns all instances of the type.
	    /// </summary>
	    /// <returns>all entities.</returns>
	    IEnumerable<T> FindAll();

	    /// <summary>
	    /// Deletes a given entity.
	    /// </summary>
	    void Delete(T entity);

	    /// <summary>
	    /// Deletes all entities.
	    /// </summary>
	    void DeleteAll();

	    /// <summary>
	    /// This overload removes only the given entities. The parameterless DeleteAll removes
	    /// everything.
	    /// </summary>
	    void DeleteAll<S>(System.Collections.Generic.IEnumerable<S> entities) where S : T;

	    /// <summary>
	    /// Returns the number of entities available.
	    /// </summary>
	    /// <returns>the number of entities.</returns>
	    long Count();
	}
}
