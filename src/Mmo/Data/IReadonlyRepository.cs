using System.Collections.Generic;

namespace Mmo.Data
{
    /// <summary>
    /// Read-only extension of <code>IRepository</code>.
    /// </summary>
    public interface IReadonlyRepository<T, ID> : IRepository<T, ID>
    {
        /// <summary>
        /// These signatures match ICrudRepository, so a class implementing both needs one body for
        /// each member.
        /// </summary>
        bool ExistsById(ID id);

        IEnumerable<T> FindAll();

        T FindById(ID id);
    }
}
